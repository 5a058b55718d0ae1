/*
 * Shows result rows as pairs of read-only number boxes, an Aussenluft column on the left and an
 * Abluft column on the right. Initialize stores the exchanger parameters and the case.
 * AktualisiereLayout then copies the row descriptions, grows or shrinks two parallel box lists to
 * one pair per row, positions them and fits the control height. After that, AktualisiereAnzeige
 * fills each pair through UIUtilities.HoleErgebnisZeilenWert, or blanks them. Until
 * AktualisiereLayout has run, AktualisiereAnzeige does nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CalvoNor.Net
{
    internal partial class ErgebnisControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Set only by Initialize and passed unchanged to UIUtilities.HoleErgebnisZeilenWert for
        /// every value lookup.
        /// </summary>
        TauscherParameter m_Tauscher;
        Fall m_Fall;
        /// <summary>
        /// Parallel to m_AussenluftTextBoxes and to m_Zeilen: index k in each list belongs to row
        /// k, and ManageTextBoxes keeps all three the same length.
        /// </summary>
        readonly List<NumberOutputTextBox> m_AbluftTextBoxes;
        readonly List<NumberOutputTextBox> m_AussenluftTextBoxes;
        /// <summary>
        /// Null until the first AktualisiereLayout call, which is why AktualisiereAnzeige returns
        /// early while it is null.
        /// </summary>
        List<ErgebnisZeilenBeschreibung> m_Zeilen;
        #endregion

        #region Constructions

        public ErgebnisControl()
        {
            m_AbluftTextBoxes = new List<NumberOutputTextBox>();
            m_AussenluftTextBoxes = new List<NumberOutputTextBox>();
            InitializeComponent();
        }
        #endregion

        #region Layout-Definitionen

        /// <summary>
        /// Layout values are unscaled pixels that UIUtilities.GetScaledX/GetScaledY convert. The
        /// Abluft column starts 76 pixels after the Aussenluft column, so a box spanning both
        /// columns is 69 + 76 = 145 wide.
        /// </summary>
        public int TextBoxAussenluftLinks
        {
            get
            {
                return 2;
            }
        }
        public int TextBoxAbluftLinks
        {
            get
            {
                return 78;
            }
        }
        public int TextBoxBreite
        {
            get
            {
                return 69;
            }

        }
        public int TextBoxHöhe
        {
            get
            {
                return 22;
            }
        }
        #endregion

        #region öffentliche Methoden

        /// <summary>
        /// Only stores the references; nothing is redrawn until AktualisiereAnzeige is called.
        /// </summary>
        public void Initialize(TauscherParameter tauscher, Fall fall)
        {
            m_Tauscher = tauscher;
            m_Fall = fall;
        }
        public void AktualisiereLayout(IEnumerable<ErgebnisZeilenBeschreibung> zeilen)
        {
            // Copies the sequence into a new list, so the boxes stay matched to this snapshot of
            // rows.
            m_Zeilen = new List<ErgebnisZeilenBeschreibung>(zeilen);
            ManageTextBoxes();
            LayoutTextBoxes();
            // With no rows there are no boxes, and the height is left as it was.
            if (m_AussenluftTextBoxes != null && m_AbluftTextBoxes.Count > 0)
            {
                // The height becomes the bottom of the last row's box plus a scaled 2-pixel
                // margin; both boxes of a row share the same top and height.
                this.Height = m_AbluftTextBoxes[m_AbluftTextBoxes.Count - 1].Bottom + UIUtilities.GetScaledY(2);
            }
        }
        /// <summary>
        /// When gültig is false, every box is cleared; when true, each row's values are looked up
        /// again.
        /// </summary>
        public void AktualisiereAnzeige(bool gültig)
        {
            if (m_Zeilen == null)
            {
                return;
            }
            if (!gültig)
            {
                LöscheAnzeige();
                return;
            }
            foreach (ErgebnisZeilenBeschreibung zeile in m_Zeilen)
            {
                // If the row does not support the current case, both boxes of that row get a null
                // value.
                bool istUnterstützt = zeile.IstFallUnterstützt(m_Fall);

                // wert-Ausgabe für Aussenluft; eine Zeile mit einem Wert pro Fall nur für Abluft
                // (Wasserbedarf) zeigt ihren Abluftwert hier, da das Abluftfeld verborgen ist.
                double wert;
                double? zweiter;

                zweiter = null;
                NumberOutputTextBox ausw = HoleAussenluftTextBox(zeile.ErgebnisZeile);
                // For other rows this reads the Aussenluft value. HoleZeilenWert returns false
                // when the row lacks that air type, and the box is blanked.
                if (istUnterstützt && HoleZeilenWert(zeile, zeile.ErgebnisZeilenTyp == ErgebnisZeilenTyp.WertProFall && zeile.UnterstützteLuftTypen == LuftTyp.Abluft ? LuftTyp.Abluft : LuftTyp.Aussenluft, out wert, out zweiter))
                {
                    // AusgabeInfos[0] formats the main value and AusgabeInfos[1] the second value,
                    // so a row that yields a second value needs at least two entries with
                    // ErgebnisAusgabeTyp set.
                    ausw.Precision = zeile.AusgabeInfos[0].Genauigkeit;
                    ausw.PhysicalQuantityType = zeile.AusgabeInfos[0].Grösse;
                    ausw.Value = wert;
                    if (zweiter != null)
                    {
                        NumberValueOutputDescription wertBeschreibung = new NumberValueOutputDescription(
                            wertNrImArray: 0,
                            isSecondValue: true,
                            grösse: zeile.AusgabeInfos[1].Grösse,
                            genauigkeit: zeile.AusgabeInfos[1].Genauigkeit,
                            ausgabeTyp: zeile.AusgabeInfos[1].ErgebnisAusgabeTyp.Value);
                        ausw.SecondValue = zweiter.Value;
                        ausw.SecondValueDescription = wertBeschreibung;
                    }
                    else
                    {
                        // Cleared explicitly so that a second value from an earlier call does not
                        // stay on the box.
                        ausw.SecondValue = null;
                        ausw.SecondValueDescription = null;
                    }
                }
                else
                {
                    // Only Value is reset here; precision, quantity type and second value keep
                    // their earlier settings.
                    ausw.Value = null;
                }

                // wert-Ausgabe für Abluft
                zweiter = null;
                NumberOutputTextBox abw = HoleAbluftTextBox(zeile.ErgebnisZeile);
                // Rows that are not WertProLuftTyp still get their Abluft box filled here, but
                // LayoutTextBoxes has made that box invisible.
                if (istUnterstützt && HoleZeilenWert(zeile, LuftTyp.Abluft, out wert, out zweiter))
                {
                    abw.Precision = zeile.AusgabeInfos[0].Genauigkeit;
                    abw.PhysicalQuantityType = zeile.AusgabeInfos[0].Grösse;
                    abw.Value = wert;
                    if (zweiter != null)
                    {
                        NumberValueOutputDescription wertBeschreibung = new NumberValueOutputDescription(
                            wertNrImArray: 0,
                            isSecondValue: true,
                            grösse: zeile.AusgabeInfos[1].Grösse,
                            genauigkeit: zeile.AusgabeInfos[1].Genauigkeit,
                            ausgabeTyp: zeile.AusgabeInfos[1].ErgebnisAusgabeTyp.Value);
                        abw.SecondValue = zweiter.Value;
                        abw.SecondValueDescription = wertBeschreibung;
                    }
                    else
                    {
                        abw.SecondValue = null;
                        abw.SecondValueDescription = null;
                    }
                }
                else
                {
                    abw.Value = null;
                }

                // Textfeld-Formatierung
                ausw.Font = new Font(ausw.Font.FontFamily, ausw.Font.Size, UIUtilities.IstErgebnisZeileFett(zeile.ErgebnisZeile) ? FontStyle.Bold : FontStyle.Regular);
                // Each call builds new Font objects with the same family and size; only the bold
                // style changes, as UIUtilities.IstErgebnisZeileFett decides for the row.
                abw.Font = new Font(abw.Font.FontFamily, abw.Font.Size, UIUtilities.IstErgebnisZeileFett(zeile.ErgebnisZeile) ? FontStyle.Bold : FontStyle.Regular);
            }
        }
        /// <summary>
        /// Returns false with wert 0.0 and zweiterWert null when the row lacks the air type.
        /// Otherwise it passes the full row list and exchanger parameters to
        /// UIUtilities.HoleErgebnisZeilenWert and returns its result.
        /// </summary>
        bool HoleZeilenWert(ErgebnisZeilenBeschreibung zeile, LuftTyp luftTyp, out double wert, out double? zweiterWert)
        {
            wert = 0.0;
            zweiterWert = null;
            bool unterstützt = zeile.IstLuftTypUnterstützt(luftTyp);
            if (!unterstützt)
            {
                return false;
            }
            return UIUtilities.HoleErgebnisZeilenWert(m_Zeilen, m_Tauscher, zeile, luftTyp, out wert, out zweiterWert);
        }
        void LöscheAnzeige()
        {
            // The foreach casts every child control to NumberOutputTextBox, so it relies on
            // ErzeugeTextBox having added all children; a child of another type would throw
            // InvalidCastException.
            foreach (NumberOutputTextBox c in this.Controls)
            {
                c.Value = null;
            }
        }
        #endregion

        #region Textfelder managen


        /// <summary>
        /// Makes both lists exactly m_Zeilen.Count long. Surplus pairs are taken from the front, so
        /// with 5 boxes and 3 rows the first two pairs go. Missing pairs are appended, and
        /// LayoutTextBoxes then repositions all pairs by index.
        /// </summary>
        void ManageTextBoxes()
        {
            if (m_AbluftTextBoxes.Count > m_Zeilen.Count)
            {
                int n = m_AbluftTextBoxes.Count - m_Zeilen.Count;
                for (int k = 0; k < n; k++)
                {
                    // Abluft
                    NumberOutputTextBox textBoxAbluft = m_AbluftTextBoxes[0];
                    this.Controls.Remove(textBoxAbluft);
                    m_AbluftTextBoxes.Remove(textBoxAbluft);

                    // Außenluft
                    NumberOutputTextBox textBoxAussenluft = m_AussenluftTextBoxes[0];
                    this.Controls.Remove(textBoxAussenluft);
                    m_AussenluftTextBoxes.Remove(textBoxAussenluft);
                }
            }
            if (m_AbluftTextBoxes.Count < m_Zeilen.Count)
            {
                int n = m_Zeilen.Count - m_AbluftTextBoxes.Count;
                for (int k = 0; k < n; k++)
                {
                    // Abluft
                    NumberOutputTextBox textBoxAbluft = ErzeugeTextBox();
                    m_AbluftTextBoxes.Add(textBoxAbluft);

                    // Außenluft
                    NumberOutputTextBox textBoxAussenluft = ErzeugeTextBox();
                    m_AussenluftTextBoxes.Add(textBoxAussenluft);
                }
            }
        }    
        /// <summary>
        /// A new box starts hidden at a placeholder location and is added to Controls at once;
        /// LayoutTextBoxes later sets its position and makes it visible.
        /// </summary>
        NumberOutputTextBox ErzeugeTextBox()
        {
            NumberOutputTextBox b = new NumberOutputTextBox();
            b.BackColor = SystemColors.Control;
            b.Font = new Font("Microsoft Sans Serif", 9.75F);
            b.Location = new Point(1, 50);
            b.Margin = new Padding(4);
            b.ReadOnly = true;
            b.Size = new Size(UIUtilities.GetScaledX(TextBoxBreite), UIUtilities.GetScaledY(TextBoxHöhe));
            b.TabIndex = 52;
            b.TabStop = false;
            b.TextAlign = HorizontalAlignment.Right;
            b.Visible = false;
            this.Controls.Add(b);
            return b;
        }
        /// <summary>
        /// Places each row 22-based scaled units below the previous one. The running Y starts at 2
        /// and grows by ZeilenHöheInMaske per row. Before Leistung, Druckverlust,
        /// StandardDruckverlust and DichtigkeitOACFUndEATR rows, an extra AbsatzZeilenHöheInMaske
        /// gap starts a new section, so a first Leistung row sits at 2 + AbsatzZeilenHöheInMaske.
        /// </summary>
        void LayoutTextBoxes()
        {
            // Konstanten
            int TextboxX_AussenluftLinks = TextBoxAussenluftLinks;
            int TextboxX_AbluftLinks = TextBoxAbluftLinks;
            int MaskY_ZeileWert = 2; // oberster Rand

            // Layout der Textfelder aktualisieren
            for (int nr = 0; nr < m_Zeilen.Count; nr++)
            {
                ErgebnisZeile zeile = m_Zeilen[nr].ErgebnisZeile;
                // A WertProLuftTyp row gets two right-aligned 69-wide boxes. Any other type gets
                // one centered Aussenluft box widened to 145 over both columns, and its Abluft box
                // is hidden.
                ErgebnisZeilenTyp zeilenTyp = m_Zeilen[nr].ErgebnisZeilenTyp;
                TextBox wAussenluft = this.m_AussenluftTextBoxes[nr];
                TextBox wAbluft = this.m_AbluftTextBoxes[nr];

                // Leistung
                if (zeile == ErgebnisZeile.Leistung)
                {
                    MaskY_ZeileWert += UIUtilities.AbsatzZeilenHöheInMaske;
                }

                // Druckverlust
                else if (zeile == ErgebnisZeile.Druckverlust ||
                    zeile == ErgebnisZeile.StandardDruckverlust)
                {
                    MaskY_ZeileWert += UIUtilities.AbsatzZeilenHöheInMaske;
                }

                // Dichtigkeitsanforderung
                else if (zeile == ErgebnisZeile.DichtigkeitOACFUndEATR)
                {
                    MaskY_ZeileWert += UIUtilities.AbsatzZeilenHöheInMaske;
                }

                // Aussenluft
                wAussenluft.SetBounds(
                    UIUtilities.GetScaledX(TextboxX_AussenluftLinks),
                    UIUtilities.GetScaledY(MaskY_ZeileWert),
                    UIUtilities.GetScaledX(zeilenTyp == ErgebnisZeilenTyp.WertProLuftTyp ? TextBoxBreite : TextBoxBreite + (TextBoxAbluftLinks - TextBoxAussenluftLinks)),
                    UIUtilities.GetScaledY(TextBoxHöhe)
                    );

                wAussenluft.TextAlign = (zeilenTyp == ErgebnisZeilenTyp.WertProLuftTyp ? HorizontalAlignment.Right : HorizontalAlignment.Center);
                wAussenluft.Visible = true;

                // Abluft
                wAbluft.Location = new Point(
                    UIUtilities.GetScaledX(TextboxX_AbluftLinks),
                    UIUtilities.GetScaledY(MaskY_ZeileWert));
                // The Abluft box only gets a new location; its size stays as set in
                // ErzeugeTextBox.
                wAbluft.Visible = zeilenTyp == ErgebnisZeilenTyp.WertProLuftTyp;

                MaskY_ZeileWert += UIUtilities.ZeilenHöheInMaske;
            }
        }
        NumberOutputTextBox HoleAbluftTextBox(ErgebnisZeile zeile)
        {
            // The same index is used for both box lists, so the two lookups for a row always
            // return the two boxes of one pair.
            int index = UIUtilities.IndexOfErgebnisZeile(m_Zeilen, zeile);
            return m_AbluftTextBoxes[index];
        }
        NumberOutputTextBox HoleAussenluftTextBox(ErgebnisZeile zeile)
        {
            int index = UIUtilities.IndexOfErgebnisZeile(m_Zeilen, zeile);
            return m_AussenluftTextBoxes[index];
        }
        #endregion
    }
}
