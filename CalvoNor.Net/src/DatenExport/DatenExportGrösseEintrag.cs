/*
 * Combo box entry pairing its display text with a DatenExportGrösseTypen value.
 */
namespace CalvoNor.Net.DatenExport {
    internal sealed class DatenExportGrösseEintrag : TypedComboBoxEintrag<DatenExportGrösseTypen> {
        public DatenExportGrösseEintrag(string text, DatenExportGrösseTypen typ)
            : base(text, typ, true) {
        }
    }
}
