using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace CalvoNor.Net
{
    /// <summary>
    /// Druck-Funktionen für alle Druck-Klassen. 
    /// </summary>
    internal static class DruckFunktionen
    {
        [DllImport("gdi32.dll")]
        static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
        /// <summary>
        /// Fixed line height in millimetres, independent of the font HoleFont returns.
        /// </summary>
        private const float m_LineHeight = 3.8f;
        /// <summary>
        /// GDI GetDeviceCaps indices. The offsets come back in device pixels, the sizes in
        /// millimetres.
        /// </summary>
        const int PHYSICALOFFSETX = 112;
        const int PHYSICALOFFSETY = 113;
        const int HORZSIZE = 4;
        const int VERTSIZE = 6;

        /// <summary>
        /// Berechnet das in Millimeter vorliegende Druck-Rechteck für Grafik g. x und y-Werte
        /// beziehen sich auf die obere linke Ecke
        /// die zurückgelieferten Koordinaten (in Millimeter) beziehen sich jedoch auf die
        /// Position vom Pixel links-oben. Etwaige nicht bedruckbare automatisch freibleibende
        /// Randstelle sind allso automatisch vom Koordinatensystem eliminiert.       
        /// </summary>
        /// <param name="g">Grafik-Objekt, von dem aus gerechnet wird. </param>
        /// <returns>druckbare Fläche in Millimeter</returns>
        public static System.Drawing.RectangleF GetPrintAreaInMillimeters(Graphics g)
        {
            // While the HDC is held, g must not be drawn on. It is released before any further use
            // of g.
            IntPtr hdc = g.GetHdc();
            float physicalOffsetX = GetDeviceCaps(hdc, PHYSICALOFFSETX);
            float physicalOffsetY = GetDeviceCaps(hdc, PHYSICALOFFSETY);
            float horzPageSize = GetDeviceCaps(hdc, HORZSIZE);
            float vertPageSize = GetDeviceCaps(hdc, VERTSIZE);
            g.ReleaseHdc(hdc);

            // Only the offsets need converting. Example: 50 px at 600 dpi gives 50 / 600 * 25.4 ≈
            // 2.12 mm. HORZSIZE and VERTSIZE are already in millimetres.
            return new RectangleF(physicalOffsetX / g.DpiX * 25.4f, physicalOffsetY / g.DpiY * 25.4f,
                horzPageSize, vertPageSize);
        }

        /// <summary>
        /// Wandelt das in Einheiten von 1/100 Zoll und von 0,0 ausgehende System in ein Millimeter-
        /// Rechteck in einem System ebenfalls ab 0,0 um.
        /// </summary>
        /// <param name="rect">Ausgangs-Rechteck.</param>
        /// <returns>umgerechnetes Ergebnis.</returns>
        public static System.Drawing.RectangleF Zoll100StelRechteckInMillimeterRechteckUmwandeln(
            System.Drawing.RectangleF rect)
        {
            // One hundredth of an inch is 0.254 mm, so 100 units become 25.4 mm.
            const float UMRECHNER = 0.254f;

            return new RectangleF(rect.Left * UMRECHNER, rect.Top * UMRECHNER,
                rect.Width * UMRECHNER, rect.Height * UMRECHNER);
        }


        /// <summary>
        /// Holt die Zeilenhöhe in Millimeter
        /// </summary>
        public static float LineHightInMillimeters
        {
            get
            {
                return m_LineHeight;
            }
        }


        /// <summary>
        /// Schreibt einen Text in die Aufnahmeobjekt g. x und y sind in Millimeter
        /// bezogen auf das Raster obere linke Ecke.
        /// </summary>
        public static void SchreibeText(Graphics g, float x, float y, TextTyp typ, string text)
        {
            // Left-aligned with no width limit, so the text is drawn on one line and 1 is
            // returned.
            SchreibeText(g, x, y, typ, text, null, TextAusrichtung.Links, false, false);
        }

        /// <summary>
        /// Berechnet die Zeilenbreite des reservierten Grafikobjekts
        /// </summary>
        /// <param name="g">das betroffene Grafik-Objekt</param>
        /// <param name="text">angegebener Text</param>
        /// <param name="textTyp">Texttyp</param>
        /// <returns>Grösse des Textes</returns>
        public static SizeF MeasureString(Graphics g, string text, TextTyp textTyp = TextTyp.Standard)
        {
            // Empty text returns a zero size without creating a font. The size is in g's current
            // page unit.
            if (g == null)
                throw new ArgumentNullException("g");

            if (string.IsNullOrEmpty(text))
                return new SizeF(0, 0);

            using (Font fo = HoleFont(textTyp))
            {
                return g.MeasureString(text, fo);
            }
        }

        /// <summary>
        /// Schreibt einen Text in die Aufnahmeobjekt g. x und y sind in Millimeter
        /// bezogen auf das Raster obere linke Ecke. maxX legt, falls gesetzt, die 
        /// maximale Objektebreite fest. Der Text wird so gequetscht, dass er "horizontal" passt.
        /// ausrichtung legt die horizontale Ausrichtung fest.
        /// </summary>
        public static int SchreibeText(Graphics g, float x, float y, TextTyp typ, string text, float? maxX,
            TextAusrichtung ausrichtung = TextAusrichtung.Links, bool ellipses = false, Boolean nurZeilenBerechnen = false) {

            // Returns the number of lines. It is 1 for empty text, for unbounded text and for
            // ellipsis mode. With nurZeilenBerechnen nothing is drawn, but the count is the same.
            int zeilen = 1;
            if (string.IsNullOrEmpty(text))
                   return zeilen;

            System.Drawing.StringFormat format = new StringFormat();

            // Any other alignment value keeps the StringFormat default, which is left.
            switch (ausrichtung)
            {
                case TextAusrichtung.Links:
                    format.Alignment = System.Drawing.StringAlignment.Near;
                    break;
                case TextAusrichtung.Rechts:
                    format.Alignment = System.Drawing.StringAlignment.Far;
                    break;
                case TextAusrichtung.Zentriert:
                    format.Alignment = System.Drawing.StringAlignment.Center;
                    break;
            }

            using (Font standard_Schrift = HoleFont(typ))
            {
                using (Brush pinsel = HoleBrush(typ))
                {
                    // maxX is an absolute right edge, not a width. Example: x = 20 and maxX = 120
                    // give a 100 wide box.
                    if (maxX.HasValue)
                    {
                        if (ellipses)
                        {
                            zeilen = 1;
                            format.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
                            // The height is taken from an unbounded single-line measurement, so
                            // the rectangle holds one line. Overflow is cut with an ellipsis.
                            SizeF hSize = g.MeasureString(text, standard_Schrift);
                            if (!nurZeilenBerechnen) {
                                g.DrawString(text, standard_Schrift, pinsel,
                                     new System.Drawing.RectangleF(x, y, maxX.Value - x, hSize.Height),
                                     format);
                            }
                        }
                        else
                        {
                            int c;
                            int l;
                            // A height of 0 leaves the height unlimited, so the text wraps within
                            // the width. l reports how many lines it needs.
                            SizeF sizeTextAusgabe = g.MeasureString(text, standard_Schrift,
                                new SizeF(maxX.Value - x, 0), format, out c, out l);
                            zeilen = l;
                            if (!nurZeilenBerechnen) { 
                                g.DrawString(text, standard_Schrift, pinsel,
                                    new System.Drawing.RectangleF(x, y, sizeTextAusgabe.Width, sizeTextAusgabe.Height), format);
                            }
                        }
                    }
                    else
                    {
                        if (!nurZeilenBerechnen) { 
                            g.DrawString(text, standard_Schrift, pinsel, x, y, format);
                        }
                    }
                }
            }
            return zeilen;

        }

        /// <summary>
        /// Each call creates a new brush, which the caller must dispose. Types not listed are
        /// black.
        /// </summary>
        private static Brush HoleBrush(TextTyp typ)
        {
            Color color = Color.Black;
            if (typ == TextTyp.Farbig || typ == TextTyp.FarbigeÜberschrift)
                color = Color.DarkBlue;
            else if (typ == TextTyp.ÜberschriftWeiss || typ == TextTyp.StandardWeiss)
                color = Color.White;
            else if (typ == TextTyp.StandardRot)
                color = Color.Red;
            return new SolidBrush(color);
        }

        /// <summary>
        /// Holt den zu verwendenden Font
        /// </summary>
        /// <param name="typ">Texttyp</param>
        /// <returns>Zu verwendender Font (muss explizit vom Aufrufer disposed werden)</returns>
        internal static Font HoleFont(TextTyp typ)
        {
            // The three heading types are bold, all others regular. All use Tahoma 9 pt.
            FontStyle style = (typ == TextTyp.FarbigeÜberschrift || typ == TextTyp.Überschrift || typ == TextTyp.ÜberschriftWeiss ? FontStyle.Bold : FontStyle.Regular);
            return new Font("Tahoma", 9, style);
        }

    }
}
