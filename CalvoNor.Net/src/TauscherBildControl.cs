using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CalvoNor.Net
{
    /// <summary>
    /// Shows one exchanger picture, scaled to fit the control with its aspect ratio kept and
    /// centred. Without a picture the control stays empty.
    /// </summary>
    internal class TauscherBildControl : UserControl
    {
        private Image m_Bild;

        public TauscherBildControl()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public void AktualisiereBild(Image bild)
        {
            m_Bild = bild;
            Invalidate();
        }

        /// <summary>
        /// Takes the picture from the resources; as in the bypass dialog only the text before the
        /// first dot is the resource name ("GSV_OhneBypass.jpg" → "GSV_OhneBypass"). An unknown
        /// name shows no picture.
        /// </summary>
        public void AktualisiereBild(string bildName)
        {
            Image bild = null;
            if (!String.IsNullOrEmpty(bildName))
            {
                bild = Properties.Resources.ResourceManager.GetObject(bildName.Split('.')[0], Properties.Resources.Culture) as Image;
            }
            AktualisiereBild(bild);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (m_Bild == null || m_Bild.Width <= 0 || m_Bild.Height <= 0 || ClientSize.Width <= 0 || ClientSize.Height <= 0)
            {
                return;
            }

            var massstab = Math.Min((double)ClientSize.Width / m_Bild.Width, (double)ClientSize.Height / m_Bild.Height);
            var breite = (int)(m_Bild.Width * massstab);
            var höhe = (int)(m_Bild.Height * massstab);

            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            e.Graphics.DrawImage(m_Bild, (ClientSize.Width - breite) / 2, (ClientSize.Height - höhe) / 2, breite, höhe);
        }
    }
}
