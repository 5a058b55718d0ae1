/*
 * Builds a panel of BypassItem buttons from a list of BypassItemBeschreibung records and arranges
 * them in a grid by their row number, sized by the current DPI scale factor. Assigning
 * BypassItemBeschreibungen removes the previous buttons, creates new ones and lays them out.
 * Clicking an enabled button goes through SelectedItem, which selects the button with the matching
 * Id and deselects the rest. Selection changes reported by the buttons are passed on as
 * SelectedItemIdChanged, and with no descriptions assigned the control paints a localized notice
 * instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace CalvoNor.Net
{
    internal class BypassItemContainer : UserControl
    {
        #region Öffentliche Ereignisse

        /// <summary>
        /// Tritt ein, sobald es sich der ausgewählte Wert der <see cref="BypassItemContainer"/>-Schaltflächen ändert.
        /// </summary>
        public event EventHandler SelectedItemIdChanged;

        #endregion

        /// <summary>
        /// Copy of the assigned descriptions; its order sets the left-to-right order of buttons in
        /// each row. Null means none are assigned, which LayoutControls and OnPaint check.
        /// </summary>
        private List<BypassItemBeschreibung> m_Beschreibungen;
        /// <summary>
        /// Maps each description Id to its button so LayoutControls can find the control for a
        /// description.
        /// </summary>
        private Dictionary<string, BypassItem> m_BypassItems;
        private IContainer components;

        #region Höhe und Breite der Icons, zur Verhinderung der Fehler bei Veränderung der Auflösung
		/// <summary>
		/// Unscaled button size in logical pixels, 50 by default from the constructor.
		/// </summary>
		public int BoxHöhe { get; set; }
        public int BoxBreite { get; set; }
	
		/// <summary>
		/// Multiplies by the last scale factor; Convert.ToInt32 rounds to the nearest even number,
		/// so 50 at a factor of 1.25 gives 62.5 and then 62.
		/// </summary>
		private int ScaledBoxHöhe
        {
            get { return Convert.ToInt32(this.BoxHöhe * m_CurrentScaleFactor.Height); }
        }

        
        private int ScaledBoxBreite
        {
            get { return Convert.ToInt32(this.BoxBreite * m_CurrentScaleFactor.Width); }
        }

        /// <summary>
        /// Starts at 1,1 and is replaced, not multiplied, by each ScaleControl call.
        /// </summary>
        private SizeF m_CurrentScaleFactor;

        /// <summary>
        /// Records the factor WinForms passes when scaling for DPI so button sizes follow it; the
        /// sizes are only applied when descriptions are next assigned, since LayoutControls runs
        /// from that setter.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            m_CurrentScaleFactor = new SizeF(factor.Width, factor.Height);
        }

        #endregion

        /// <summary>
        /// Gibt die ausgewählte <see cref="BypassItem"/>-Schaltfläche zurück bzw. wählt eine solche aus.
        /// </summary>
        public BypassItemBeschreibung SelectedItem
        {
            // Returns the Tag of the first selected button in control order, or null if none is
            // selected.
            get
            {
                foreach (Control control in this.Controls)
                {
                    BypassItem item = control as BypassItem;
                    if (item != null && item.IsSelected)
                        return (BypassItemBeschreibung)item.Tag;
                }
                return null;
            }
            set
            {
                // A null value yields a null id, so every button with a non-null Id is deselected.
                string id = (value != null ? value.Id : null);
                foreach (Control control in this.Controls)
                {
                    BypassItem item = control as BypassItem;
                    if (item != null && item.Id != id)
                    {
                        item.IsSelected = false;
                    }
                    else if (item != null && item.Id == id)
                    {
                        item.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Gibt die aktuell hinterlegten <see cref="BypassItemBeschreibung"/>-Datensätze zurück oder setzt diese.
        /// </summary>
        public IEnumerable<BypassItemBeschreibung> BypassItemBeschreibungen
        {
            get { return m_Beschreibungen; }
            set
            {
                // Iterates over a copy because removing from Controls while enumerating it would
                // break the enumeration; handlers are detached first so removed buttons no longer
                // call back.
                foreach (Control control in new ArrayList(this.Controls))
                {
                    BypassItem item = control as BypassItem;
                    if (item != null)
                    {
                        item.IsSelectedChanged -= new EventHandler(item_IsSelectedChanged);
                        item.Click -= new EventHandler(item_Click);
                        this.Controls.Remove(item);
                    }
                }
                m_Beschreibungen = null;
                m_BypassItems = null;
                if (value != null)
                {
                    m_Beschreibungen = new List<BypassItemBeschreibung>(value);
                    m_BypassItems = new Dictionary<string, BypassItem>();
                    foreach (BypassItemBeschreibung beschreibung in m_Beschreibungen)
                    {
                        BypassItem item = new BypassItem(beschreibung.Bild, beschreibung.Text, beschreibung.Id, beschreibung.IsDisabled);
                        item.Tag = beschreibung;
                        item.IsSelectedChanged += new EventHandler(item_IsSelectedChanged);
                        item.Click += new EventHandler(item_Click);
                        this.Controls.Add(item);
                        // Ids must be unique and non-null; a duplicate or null Id makes
                        // Dictionary.Add throw.
                        m_BypassItems.Add(beschreibung.Id, item);
                    }
                    // Skipped for null input, leaving the control empty so OnPaint shows its
                    // notice.
                    LayoutControls();
                }
            }
        }

        private void item_Click(object sender, EventArgs e)
        {
            BypassItem item = (BypassItem)sender;
            // Clicks on disabled buttons leave the selection unchanged.
            if (!item.IsDisabled)
            {
                this.SelectedItem = (BypassItemBeschreibung)item.Tag;
            }
        }

        public BypassItemContainer()
        {
			this.BoxHöhe = 50;
            this.BoxBreite = 50;
			m_CurrentScaleFactor = new SizeF(1.0f, 1.0f);
        }

        /// <summary>
        /// Places buttons row by row from the lowest to the highest Zeile, left to right in list
        /// order, with a 1-pixel gap. Descriptions without Zeile are placed in the first row with a
        /// height spanning all rows and keep their column free in every row. Example with box 50,
        /// factor 1 and the list A (row 1), B (none), C (row 2): A lands at (0,0), B at (51,0)
        /// sized 50x101, and C at (51,51) because B's column shifts it.
        /// </summary>
        private void LayoutControls()
        {
            if (m_Beschreibungen != null)
            {
                int minZeile = int.MaxValue;
                int maxZeile = int.MinValue;
                foreach (BypassItemBeschreibung beschreibung in m_Beschreibungen)
                {
                    if (beschreibung.Zeile.HasValue)
                    {
                        if (minZeile > beschreibung.Zeile.Value)
                            minZeile = beschreibung.Zeile.Value;
                        if (maxZeile < beschreibung.Zeile.Value)
                            maxZeile = beschreibung.Zeile.Value;
                    }
                }
                // No description has a row, so everything is treated as a single row 1.
                if (minZeile == int.MaxValue)
                {
                    minZeile = 1;
                    maxZeile = 1;
                }

                int margin = 1;
                int ypos = 0;
                // Row numbers between min and max that have no buttons still take height and leave
                // a gap.
                for (int zeile = minZeile; zeile <= maxZeile; zeile++)
                {
                    int xpos = 0;
                    foreach (BypassItemBeschreibung beschreibung in m_Beschreibungen)
                    {
                        if (beschreibung.Zeile.HasValue)
                        {
                            if (beschreibung.Zeile == zeile)
                            {
                                BypassItem item = m_BypassItems[beschreibung.Id];
                                item.Location = new Point(xpos, ypos);
                                #region Anpassung der Höhe der Schaltflächen
                                item.Size = new Size(ScaledBoxBreite, ScaledBoxHöhe); 
                                #endregion
                                xpos = xpos + margin + ScaledBoxBreite;
                            }
                        }
                        else
                        {
                            if (zeile == minZeile)
                            {
                                BypassItem item = m_BypassItems[beschreibung.Id];
                                item.Location = new Point(xpos, ypos);
                                int maxZeilen2 = maxZeile - minZeile + 1;
                                #region Anpassung der Höhe der Schaltflächen
                                // Covers all rows plus the gaps between them: 2 rows give 2*50+1 =
                                // 101.
                                int Z2Höhe = maxZeilen2 * ScaledBoxHöhe + (maxZeilen2 - 1) * margin;
                                item.Size = new Size(ScaledBoxBreite, Z2Höhe);
                                #endregion
                            }
                            // Advances in every row, not just the first, so the spanning button's
                            // column stays free.
                            xpos = xpos + margin + ScaledBoxBreite;
                        }
                    }
                    #region Anpassung der Höhe der Schaltflächen
                    ypos = ypos + margin + ScaledBoxHöhe; 
                    #endregion
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Applies only when no descriptions are set; an empty list counts as set and paints
            // nothing.
            if (m_Beschreibungen == null)
            {
                RectangleF rect = new RectangleF(0, 0, this.ClientSize.Width, this.ClientSize.Height);
                StringFormat stringFormat = new StringFormat();
                stringFormat.Alignment = StringAlignment.Center;
                stringFormat.LineAlignment = StringAlignment.Center;
                using (Font font = new Font(this.Font, FontStyle.Regular))
                using (Brush brush = new SolidBrush(Color.Black))
                    e.Graphics.DrawString(TextService.Get("Plattentauscher.Bypass.AuswahlNichtMöglich"), font, brush, rect);
            }
        }

        private void item_IsSelectedChanged(object sender, EventArgs e)
        {
            // Passes the container as sender, so subscribers read SelectedItem rather than the
            // button.
            if (this.SelectedItemIdChanged != null)
                this.SelectedItemIdChanged(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Name = "BypassItemContainer";
            this.ResumeLayout(false);
        }
    }
}
