/*
 * Combo box entry that pairs a display text with a DatenExportGrösseTypen value and passes both to
 * the typed base entry with a fixed true flag.
 */
namespace CalvoNor.Net.DatenExport
{
    internal sealed class DatenExportGrösseEintrag : TypedComboBoxEintrag<DatenExportGrösseTypen>
    {
        public DatenExportGrösseEintrag(string text, DatenExportGrösseTypen typ)
            : base(text, typ, true)
        {
        }
    }
} // Ende Namensraum
