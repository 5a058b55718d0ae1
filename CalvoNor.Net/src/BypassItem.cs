/*
 * A double-buffered tile that paints an image with an optional caption band above it, or its Id
 * when it has no image, and frames itself to show selection or hover. IsSelected, IsDisabled and
 * the mouse enter and leave handlers only update flags and call Invalidate. OnPaint then draws
 * everything from the fixed image, caption and Id plus those flags. The constructor fixes image,
 * caption and Id, so afterwards only the flags change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalvoNor.Net
{
    internal class BypassItem : UserControl
    {
        #region Felder

        /// <summary>
        /// Repaint state: selection and disabled status change through the properties, and hovering
        /// changes only through the mouse handlers.
        /// </summary>
        bool m_IsSelected;
        bool m_IsHovering;

        bool m_IsDisabled;

        readonly string m_Id;
        readonly Bitmap m_Image;
        readonly string m_Description;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Grayed copy of the image, created on the first disabled paint and reused after that.
        /// </summary>
        private Bitmap m_DisabledImage;
        #endregion

        #region Events

        public event EventHandler IsSelectedChanged;
        #endregion

        #region Überschriebene Properties

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                if (m_DisabledImage != null)
                {
                    m_DisabledImage.Dispose();
                    m_DisabledImage = null;
                }
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Properties

        public string Id
        {
            get { return m_Id; }
        }

        public bool IsSelected
        {
            get
            {
                return m_IsSelected;
            }
            set
            {
                // Setting the current value does nothing; a real change raises IsSelectedChanged
                // before the repaint is requested.
                if (m_IsSelected != value)
                {
                    m_IsSelected = value;
                    if (IsSelectedChanged != null)
                        IsSelectedChanged(this, EventArgs.Empty);

                    SetBackgroundColor();
                    Invalidate();
                }
            }
        }

        public bool IsDisabled
        {
            get
            {
                return m_IsDisabled;
            }
            set
            {
                // Unlike IsSelected, a change here raises no event.
                if (m_IsDisabled != value)
                {
                    m_IsDisabled = value;
                    SetBackgroundColor();
                    Invalidate();
                }
            }
        }
        #endregion

        #region Konstruktor
        public BypassItem()
        {
            InitializeComponent();

            // All painting in WM_PAINT plus double buffering keeps the hand-drawn image and frame
            // from flickering on every Invalidate.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            UpdateStyles();
        }

        public BypassItem(Image image, string description, string id, bool disabled)
            : this()
        {
            // image must be a Bitmap or null, because any other Image type makes this cast throw.
            // The fields are set after this() so the designer setup runs first, and disabled skips
            // the property because the tile is not shown yet.
            m_Image = (Bitmap)image;
            m_IsDisabled = disabled;
            m_Description = description;
            m_Id = id;
        }
        #endregion

        #region Event-Methoden (Überschrieben)
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Hover only affects the frame, so a repaint is enough.
            m_IsHovering = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            m_IsHovering = false;
            Invalidate();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            SetBackgroundColor();

            BorderStyle = BorderStyle.FixedSingle;
            DoubleBuffered = true;
            AllowDrop = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (m_Image != null)
            {
                SizeF bildSize = UIUtilities.GetRealImageSize(m_Image, e.Graphics);

                // A caption reserves a 50-pixel band at the top, and the image is fitted below it.
                // Example: a 120×170 client area with a caption fits the image into 116×118 and
                // shifts it down by 50.
                int yOffset = 0;
                if (!string.IsNullOrEmpty(m_Description))
                    yOffset = 50;

                SizeF neueBildgröße;
                PointF imageStartPunkt;
                UIUtilities.HoleRechteckFürBild(m_Image.Size, new SizeF(ClientSize.Width - 4, ClientSize.Height - 2 - yOffset), out neueBildgröße, out imageStartPunkt);

                e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                if (!m_IsDisabled)
                    e.Graphics.DrawImage(m_Image, new RectangleF(new PointF(imageStartPunkt.X, imageStartPunkt.Y + yOffset), neueBildgröße));
                else
                {
                    // The bitmap covers only the area below the band, so the image is drawn into
                    // it at imageStartPunkt without the offset, and the whole bitmap is then
                    // placed at y = yOffset on a white background.
                    if (m_DisabledImage == null)
                    {
                        m_DisabledImage = new Bitmap(this.ClientSize.Width, this.ClientSize.Height - yOffset);
                        using (Graphics g = Graphics.FromImage(m_DisabledImage))
                        {
                            g.Clear(Color.White);
                            g.DrawImage(m_Image, new RectangleF(imageStartPunkt, neueBildgröße));
                        }
                    }
                    ControlPaint.DrawImageDisabled(e.Graphics, m_DisabledImage, 0, yOffset, Color.Transparent);
                }

                if (!string.IsNullOrEmpty(m_Description))
                {
                    // The caption is centred in the band, inset 3 pixels at top and bottom (44
                    // pixels for the 50-pixel band), in an 8-point font that turns dark gray when
                    // disabled.
                    RectangleF labelRect = new RectangleF(0, 3, ClientSize.Width, yOffset - 6);
                    StringFormat StrFormat = new StringFormat();
                    StrFormat.Alignment = StringAlignment.Center;
                    StrFormat.LineAlignment = StringAlignment.Center;
                    using (Font schrift = new Font(this.Font.FontFamily, 8, FontStyle.Regular))
                    {
                        using(Brush brush = new SolidBrush(m_IsDisabled ? SystemColors.ControlDarkDark : Color.Black))
                        e.Graphics.DrawString(m_Description, schrift, brush, labelRect, StrFormat);
                    }
                }
            }
            else
            {
                // Without an image, the Id uses the whole client area, grayed when disabled.
                RectangleF labelRect = new RectangleF(0, 0, ClientSize.Width, ClientSize.Height);
                StringFormat StrFormat = new StringFormat();
                StrFormat.Alignment = StringAlignment.Center;
                StrFormat.LineAlignment = StringAlignment.Center;
                using (Font schrift = new Font(Font, FontStyle.Regular))
                {
                    if (m_IsDisabled)
                        ControlPaint.DrawStringDisabled(e.Graphics, Id, schrift, Color.Black, labelRect, StrFormat);
                    else
                    {
                        using (Brush brush = new SolidBrush(Color.Black))
                            e.Graphics.DrawString(Id, schrift, brush, labelRect);
                    }
                }
            }

            // Frames are two pixels wide, drawn as two nested rectangles; selection wins over
            // hover and a disabled tile gets neither. The -1 and -3 keep the right and bottom
            // edges inside the client area.
            if (!m_IsDisabled)
            {
                if (m_IsSelected)
                {
                    using (Pen p = new Pen(SystemColors.Highlight))
                    {
                        e.Graphics.DrawRectangle(p, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
                        e.Graphics.DrawRectangle(p, 1, 1, ClientSize.Width - 3, ClientSize.Height - 3);
                    }
                }
                else if (m_IsHovering)
                {
                    using (Pen p = new Pen(SystemColors.ControlLight))
                    {
                        e.Graphics.DrawRectangle(p, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
                        e.Graphics.DrawRectangle(p, 1, 1, ClientSize.Width - 3, ClientSize.Height - 3);
                    }
                }
            }
        }

        #endregion

        #region Event-Methoden
        #endregion

        #region Sonstige öffentliche Methoden

        #endregion

        #region Sonstige Hilfsmethoden
        /// <summary>
        /// The background is white in every state; selection and disabled status show only through
        /// the frame, image and text.
        /// </summary>
        private void SetBackgroundColor()
        {
                BackColor = Color.White;
        }
        #endregion

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BypassItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "BypassItem";
            this.ResumeLayout(false);

        }
    }
}
