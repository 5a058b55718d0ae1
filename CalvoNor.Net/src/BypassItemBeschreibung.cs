/*
 * Immutable description of one tile: an Id, image, text, optional row, two untyped caller tags and
 * a disabled flag. The constructor sets all of them once, because every setter is private; tags
 * and disabled default to null and false.
 */
using System.Drawing;


namespace CalvoNor.Net
{
    internal class BypassItemBeschreibung
    {
        #region Properties

        public int? Zeile { get; private set; }
        public string Id { get; private set; }
        public Image Bild { get; private set; }
        public string Text { get; private set; }

        public object Tag1 { get; private set; }
        public object Tag2 { get; private set; }

        public bool IsDisabled { get; private set; }
        #endregion

        #region Konstruktor
        public BypassItemBeschreibung(string id, Image image, string text, int? zeile, object tag1 = null, object tag2 = null, bool disabled = false)
        {
            Id = id;
            Bild = image;
            Text = text;
            Zeile = zeile;
            Tag1 = tag1;
            Tag2 = tag2;
            IsDisabled = disabled;
        }
        #endregion

    }
}
