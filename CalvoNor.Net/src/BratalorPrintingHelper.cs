/*
 * Holds the GDI+ drawing helpers used for printed output. A fixed set of fonts is created once in
 * static fields, and read-only properties hand out those same instances. The two public
 * rounded-rectangle methods check their arguments, build an outline with RoundedRect, fill or
 * stroke it, and dispose the path after use. NameWertAusgeben draws a regular label and, at an
 * offset to its right, a bold value that can fall back to a default text.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CalvoNor.Net
{
    internal static class BratalorPrintingHelper
    {
        //############################################################################################################
        //############################################################################################################
        //############################################################################################################

        #region Private fields

            private const float m_DefaultFontSize = 8.5f;

            /// <summary>
            /// Every font is created once when the class is first used and shared by all callers.
            /// The properties return these same instances, so a caller that disposes one breaks it
            /// for every later drawing.
            /// </summary>
            private static readonly Font m_DefaultFont = new Font("Calibri", m_DefaultFontSize);
            private static readonly Font m_DefaultFontBold = new Font("Calibri", m_DefaultFontSize, FontStyle.Bold);
            private static readonly Font m_DefaultFontBoldItalic = new Font("Calibri", m_DefaultFontSize, FontStyle.Bold | FontStyle.Italic);
            private static readonly Font m_DefaultFontBoldItalicUnderline = new Font("Calibri", m_DefaultFontSize, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline);
            /// <summary>
            /// Section headers and the title use Arial Black instead of Calibri. The title uses a
            /// larger size of 13 instead of the 8.5 default.
            /// </summary>
            private static readonly Font m_SectionHeaderFont = new Font("Arial Black", m_DefaultFontSize, FontStyle.Bold);
            private static readonly Font m_TitleFont = new Font("Arial Black", 13f, FontStyle.Bold);
        #endregion

        //############################################################################################################
        //############################################################################################################
        //############################################################################################################

        #region Public properties

            #region DefaultFont

                public static Font DefaultFont
                {
                    // Returns the same shared instance on every call. This holds for each font
                    // property below as well.
                    get { return m_DefaultFont; }
                }
            #endregion

            #region DefaultFontBold

                public static Font DefaultFontBold
                {
                    get { return m_DefaultFontBold; }
                }
            #endregion

            #region DefaultFontBoldItalic

                public static Font DefaultFontBoldItalic
                {
                    get { return m_DefaultFontBoldItalic; }
                }
            #endregion

            #region DefaultFontBoldItalicUnderline

                public static Font DefaultFontBoldItalicUnderline
                {
                    get { return m_DefaultFontBoldItalicUnderline; }
                }
            #endregion

            #region SectionHeaderFont

                public static Font SectionHeaderFont
                {
                    get { return m_SectionHeaderFont; }
                }
            #endregion

            #region TitleFont

                public static Font TitleFont
                {
                    get { return m_TitleFont; }
                }
            #endregion
        #endregion

        //############################################################################################################
        //############################################################################################################
        //############################################################################################################

        #region Public methods

            #region FillRoundedRectangle

                public static void FillRoundedRectangle(Graphics graphics, Brush brush, RectangleF bounds, float cornerRadius, bool spezielleAnmerkungenBox)
                {
                    // Both arguments are checked before the path is built, so a null argument
                    // creates no GraphicsPath that would need disposing.
                    if (graphics == null)
                    {
                        throw new ArgumentNullException("graphics");
                    }
                    if (brush == null)
                    {
                        throw new ArgumentNullException("brush");
                    }

                    // The path from RoundedRect belongs to this method, and the using block
                    // disposes it once the fill is done.
                    using (var path = RoundedRect(bounds, cornerRadius, spezielleAnmerkungenBox))
                    {
                        graphics.FillPath(brush, path);
                    }
                }
            #endregion

            #region DrawRoundedRectangle

                public static void DrawRoundedRectangle(Graphics graphics, Pen pen, RectangleF bounds, float cornerRadius, bool spezielleAnmerkungenBox)
                {
                    if (graphics == null)
                    {
                        throw new ArgumentNullException("graphics");
                    }
                    if (pen == null)
                    {
                        throw new ArgumentNullException("pen");
                    }

                    // Same ownership as in FillRoundedRectangle: the path is disposed as soon as
                    // it has been drawn.
                    using (var path = RoundedRect(bounds, cornerRadius, spezielleAnmerkungenBox))
                    {
                        graphics.DrawPath(pen, path);
                    }
                }
            #endregion

            #region NameWertAusgeben

            /// <summary>
            /// The label is drawn at x and the value at x + labelBreite, both on the same y.
            /// </summary>
            public static void NameWertAusgeben(Graphics graphics, string name, string wert, float x, float y, float gesamtBreite, float labelBreite, string fallbackWert = null)
            {
                if (!string.IsNullOrEmpty(name))
                {
                    graphics.DrawString(name, DefaultFont, Brushes.Black, new PointF(x, y));
                }

                // A null or empty value is replaced by fallbackWert. Example: wert "" with
                // fallbackWert "-" prints "-" in bold.
                if (string.IsNullOrEmpty(wert))
                {
                    wert = fallbackWert;
                }
                // If the value and the fallback are both null or empty, nothing is drawn in the
                // value column, so the name appears alone.
                if (!string.IsNullOrEmpty(wert))
                {
                    graphics.DrawString(wert, DefaultFontBold, Brushes.Black, new PointF(x + labelBreite, y));
                }
            }
            #endregion
        #endregion

        //############################################################################################################
        //############################################################################################################
        //############################################################################################################

        #region Private methods

            #region RoundedRect

                private static GraphicsPath RoundedRect(RectangleF bounds, float radius, bool spezielleAnmerkungenBox)
                {
                    // Each rounded corner is the arc of a circle that fits a square of side
                    // diameter placed in that corner of bounds.
                    float diameter = radius * 2f;
                    var sizeF = new SizeF(diameter, diameter);
                    var arc = new RectangleF(bounds.Location, sizeF);
                    // A second corner square one thousandth of the diameter wide, used for the
                    // special box. Example: radius 5 gives diameter 10 and a square of 0.01, so
                    // those corners look square.
                    var sizeF2 = new SizeF(diameter / 1000f, diameter / 1000f);
                    var arc2 = new RectangleF(bounds.Location, sizeF2);
                    GraphicsPath graphicsPath = new GraphicsPath();

                    // An exact zero radius gives a plain rectangle and skips the arc logic. Any
                    // non-zero radius, however small, takes the arc path.
                    if (radius == 0.0f)
                    {
                        graphicsPath.AddRectangle(bounds);
                    }
                    else
                    {
                        //top left arc  
                        graphicsPath.AddArc(arc, 180f, 90f);

                        //top right arc  
                        arc2.X = bounds.Right - arc2.Size.Width;
                        // Moves the full-size square to the right edge. Both squares are moved,
                        // but only one of them is used, chosen by the flag.
                        arc.X = bounds.Right - diameter;
                        if (spezielleAnmerkungenBox)
                        {
                            // In the special box the top-right corner is the tiny arc. AddArc
                            // joins each arc to the previous one with a straight line, and this
                            // forms the top edge.
                            graphicsPath.AddArc(arc2, 270f, 90f);
                        }
                        else
                        {
                            graphicsPath.AddArc(arc, 270f, 90f);
                        }

                        //bottom right arc  
                        arc.Y = bounds.Bottom - diameter;
                        // Both squares move to the bottom edge. The bottom-right corner below
                        // always uses the full-radius arc, whatever the flag says.
                        arc2.Y = bounds.Bottom - arc2.Height;
                        graphicsPath.AddArc(arc, 0f, 90f);

                        //bottom left arc 
                        if (spezielleAnmerkungenBox)
                        {
                            // arc2 already lies on the bottom edge, so moving it to the left edge
                            // places it in the bottom-left corner.
                            arc2.X = bounds.Left;
                            graphicsPath.AddArc(arc2, 90f, 90f);
                        }
                        else
                        {
                            arc.X = bounds.Left;
                            graphicsPath.AddArc(arc, 90f, 90f);
                        }
                        // Adds the left edge back to the start of the top-left arc. Without it, a
                        // drawn outline would leave that side open.
                        graphicsPath.CloseFigure();
                    }

                    // The caller owns the returned path and must dispose it, as both public
                    // methods in this class do.
                    return graphicsPath;
                }
            #endregion
        #endregion
    }
}
