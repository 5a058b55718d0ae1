/*
 * Shows one ProjektDaten object in a dialog, lets the user edit it, and writes the control values
 * back into that same object only when the dialog closes with OK or the user agrees to save. The
 * constructor fills the controls, and because InitializeComponent has already wired the change
 * handlers, this loading also marks the dialog as changed. A ClearChanged call is therefore posted
 * once the handle exists, to reset that flag. Each of the three terms fields is coupled to its
 * Standard check box through a reentrancy flag, and OnClosing chooses between saving with
 * Speichern, discarding and asking the user.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;

namespace CalvoNor.Net
{
    internal partial class frmProjektDaten : WinpolyForm, IUnitSystemMangerSupport
    {
        #region Member-Variablen

        /// <summary>
        /// The object being edited; Speichern writes into it directly, so the caller sees the edits
        /// through its own reference.
        /// </summary>
        private readonly ProjektDaten m_ProjektDaten;

        private readonly LocalUnitSystemManager m_LocalUnitSystemManager;

        /// <summary>
        /// Text shown when the delivery-time Standard box is checked; the parameterless constructor
        /// passes null here and for the two terms below.
        /// </summary>
        private readonly string m_StandardLieferzeit;

        private readonly string m_StandardLieferbedingungen;

        private readonly string m_StandardZahlungsbedingungen;

        /// <summary>
        /// Set by every text or check-box change; decides in OnClosing whether the save prompt
        /// appears.
        /// </summary>
        private bool m_Changed;

        /// <summary>
        /// Set only by the Abbrechen button, so that button closes without the save prompt.
        /// </summary>
        private bool m_UserCancel;


        /// <summary>
        /// True while the check-box handler itself rewrites the matching text box, so
        /// TextBox_TextChanged does not uncheck the box again; the two flags below work the same
        /// way for their fields.
        /// </summary>
        private bool m_InCheckStandardLieferzeit;

        private bool m_InCheckStandardLieferbedingungen;

        private bool m_InCheckStandardZahlungsbedingungen;

        #endregion Member-Variablen

        #region Konstruktoren

        public frmProjektDaten()
            : this(new ProjektDaten(), null, null, null, null)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Dialog zum anzeigen und bearbeiten der ProjektDaten created a new instance of the <see cref="frmProjektDaten"/> class.
        /// </summary>
        /// <param name="projektDaten">Projektdaten (Details)</param>
        /// <param name="localUnitSystemManager">Einheitensystem</param>
        /// <param name="standardLieferzeit">Standard-Lieferzeit-Text</param>
        public frmProjektDaten(ProjektDaten projektDaten, LocalUnitSystemManager localUnitSystemManager, string standardLieferzeit, string standardLieferbedingungen, string standardZahlungsbedingungen)
        {
            m_ProjektDaten = projektDaten;
            m_LocalUnitSystemManager = localUnitSystemManager;

            m_StandardLieferzeit = standardLieferzeit;
            m_StandardLieferbedingungen = standardLieferbedingungen;
            m_StandardZahlungsbedingungen = standardZahlungsbedingungen;

            InitializeComponent();

            Text = TextService.Get("frmProjektDaten.Text");

            // The other two Standard boxes copy their caption from chkIstStandardLieferzeit;
            // GetExcludedControls lists exactly these two.
            chkIstStandardLieferbedingungen.Text = chkIstStandardLieferzeit.Text;
            chkIstStandardZahlungsbedingungen.Text = chkIstStandardLieferzeit.Text;

            // Each Text assignment here fires TextBox_TextChanged, which unchecks the Standard
            // box, so the Checked assignment must come after it to restore the intended state.
            txtLieferzeit.Text = !m_ProjektDaten.IstLieferzeitIndividuell ? standardLieferzeit : m_ProjektDaten.Lieferzeit;
            chkIstStandardLieferzeit.Checked = !m_ProjektDaten.IstLieferzeitIndividuell;

            txtLieferbedingungen.Text = m_ProjektDaten.Lieferbedingungen;
            // If this turns the box on, its CheckedChanged handler replaces the stored
            // Lieferbedingungen text with m_StandardLieferbedingungen, so a non-individual project
            // always shows the current standard text.
            chkIstStandardLieferbedingungen.Checked = !m_ProjektDaten.IstLieferbedingungenIndividuell;

            txtReferenz.Text = m_ProjektDaten.Referenz;
            // The designer limits this field to 0 to 12 with precision 0; Speichern casts it back
            // to int.
            txtGültigkeitInMonate.Value = m_ProjektDaten.GültigkeitInMonate;

            txtZahlungsbedingungen.Text = m_ProjektDaten.Zahlungsbedingungen;
            chkIstStandardZahlungsbedingungen.Checked = !m_ProjektDaten.IstZahlungsbedingungenIndividuell;

            txtSachbearbeiterEvbeto.Text = m_ProjektDaten.SachbearbeiterEvbeto;
            txtSachbearbeiterKunde.Text = m_ProjektDaten.SachbearbeiterKunde;

            txtHinweise.Text = m_ProjektDaten.Hinweise;
            txtProduktHinweise.Text = m_ProjektDaten.ProduktHinweise;

            // Alternativer Preis anzeigen, wenn einer im ProjektDaten-Objekt hinterlegt ist
            if (m_ProjektDaten.AlternativPreis >= 0)
            {
                txtPreis.Value = m_ProjektDaten.AlternativPreis;
            }
            else
            {
                // A negative stored price means no alternative price; the field stays invalid, and
                // Speichern turns an invalid field into LöscheAlternativPreis, so -1 in gives a
                // cleared price out.
                txtPreis.SetInvalid(); 
            }

            if (m_ProjektDaten.AlternativGewicht >= 0)
            {
                txtGewicht.Value = m_ProjektDaten.AlternativGewicht;
            }
            else
            {
                txtGewicht.SetInvalid();
            }

            txtWährung.Text = m_ProjektDaten.Währung;
            chkAbmessungenDrucken.Checked = !m_ProjektDaten.AbmessungenAusblenden;
            chkPreisDrucken.Checked = !m_ProjektDaten.PreisAusblenden;

            // When IstEvbetoBenutzer() is false, reference, notes, contacts and print options
            // stay editable. Terms, validity, price, weight and currency become read-only, and the
            // standard check boxes are hidden.
            if (!AllgemeineParameter.IstEvbetoBenutzer())
            {
                txtLieferbedingungen.Enabled = false;
                chkIstStandardLieferbedingungen.Visible = false;
                txtLieferzeit.Enabled = false;
                chkIstStandardLieferzeit.Visible = false;
                txtZahlungsbedingungen.Enabled = false;
                chkIstStandardZahlungsbedingungen.Visible = false;
                txtGültigkeitInMonate.Enabled = false;
                txtPreis.Enabled = false;
                txtGewicht.Enabled = false;
                txtWährung.Enabled = false;
            }
        }

        #endregion Konstruktoren

        #region Methoden

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // Posted rather than called directly, so the reset runs after the current message and
            // clears the m_Changed set by the constructor's control loading.
            BeginInvoke(new ThreadStart(ClearChanged));
        }

        #endregion Methoden

        #region IUnitSystemManagerSupport

        public UnitSystemManager UnitSystemManager
        {
            // Null when the form was built with the parameterless constructor.
            get { return m_LocalUnitSystemManager; }
        }
        #endregion

        #region Event-Handler

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // The Übernehmen button has DialogResult.OK, so accepting always saves without asking.
            if (DialogResult == DialogResult.OK)
            {
                Speichern();
                return;
            }

            if (m_UserCancel)
            {
                return;
            }

            // Reached for closes other than the two buttons, for example the window's close box;
            // the prompt appears only if something changed since the load.
            if (m_Changed && DialogResult == DialogResult.Cancel)
            {
                DialogResult result = MessageBox.Show(this, TextService.Get("Allgemein.SpeichernMeldung"),
                    "Winpoly.Net", MessageBoxButtons.YesNoCancel);

                if (result == DialogResult.Cancel)
                {
                    // Cancel in the prompt keeps the dialog open; No falls through and closes
                    // without writing anything back.
                    e.Cancel = true;
                    return;
                }
                else if (result == DialogResult.Yes)
                {
                    Speichern();
                }
            }
        }

        void Speichern()
        {
            // A standard delivery time is stored as null with the individual flag off, so the
            // saved project carries no copy of the standard text.
            m_ProjektDaten.Lieferzeit = chkIstStandardLieferzeit.Checked ? null : txtLieferzeit.Text;
            m_ProjektDaten.IstLieferzeitIndividuell = !chkIstStandardLieferzeit.Checked;

            // Unlike delivery time, these terms keep their text even when marked as standard.
            m_ProjektDaten.Lieferbedingungen = txtLieferbedingungen.Text;
            m_ProjektDaten.IstLieferbedingungenIndividuell = !chkIstStandardLieferbedingungen.Checked;

            m_ProjektDaten.GültigkeitInMonate = (int)txtGültigkeitInMonate.Value;

            m_ProjektDaten.Zahlungsbedingungen = txtZahlungsbedingungen.Text;
            m_ProjektDaten.IstZahlungsbedingungenIndividuell = !chkIstStandardZahlungsbedingungen.Checked;

            m_ProjektDaten.Referenz = txtReferenz.Text;
            m_ProjektDaten.Hinweise = txtHinweise.Text;
            m_ProjektDaten.ProduktHinweise = txtProduktHinweise.Text;
            m_ProjektDaten.SachbearbeiterKunde = txtSachbearbeiterKunde.Text;
            m_ProjektDaten.SachbearbeiterEvbeto = txtSachbearbeiterEvbeto.Text;

            if (txtPreis.IsValid)
            {
                m_ProjektDaten.AlternativPreis = txtPreis.Value;
            }
            else
            {
                m_ProjektDaten.LöscheAlternativPreis();
            }

            if (txtGewicht.IsValid)
            {
                m_ProjektDaten.AlternativGewicht = txtGewicht.Value;
            }
            else
            {
                m_ProjektDaten.LöscheAlternativGewicht();
            }

            m_ProjektDaten.Währung = txtWährung.Text;
            m_ProjektDaten.AbmessungenAusblenden = !chkAbmessungenDrucken.Checked;
            m_ProjektDaten.PreisAusblenden = !chkPreisDrucken.Checked;
        }

        private void ClearChanged()
        {
            m_Changed = false;
        }

        /// <summary>
        /// Returns the names of the two check boxes whose captions the constructor copies from
        /// chkIstStandardLieferzeit.
        /// </summary>
        public override List<string> GetExcludedControls()
        {
            List<string> result = new List<string>();

            //Hier die ControlName der Controls eintragen
            result.Add("chkIstStandardLieferbedingungen");
            result.Add("chkIstStandardZahlungsbedingungen");

            return result;
        }

        #endregion

        #region Control event handlers

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            m_Changed = true;

            // Typing in a terms field makes it individual. Example: checking Standard sets the
            // text to the standard, and this handler then runs with the guard flag true, so the
            // box stays checked.
            if (sender == txtLieferzeit && !m_InCheckStandardLieferzeit)
            {
                chkIstStandardLieferzeit.Checked = false;
            }
            if (sender == txtLieferbedingungen && !m_InCheckStandardLieferbedingungen)
            {
                chkIstStandardLieferbedingungen.Checked = false;
            }
            if (sender == txtZahlungsbedingungen && !m_InCheckStandardZahlungsbedingungen)
            {
                chkIstStandardZahlungsbedingungen.Checked = false;
            }
        }

        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_Changed = true;
        }

        private void buttonAbbrechen_Click(object sender, EventArgs e)
        {
            // Marks the close as deliberate so OnClosing skips the save prompt and leaves the data
            // unchanged.
            m_UserCancel = true;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion Control event handlers

        private void chkIstStandardLieferzeit_CheckedChanged(object sender, EventArgs e)
        {
            m_InCheckStandardLieferzeit = true;

            m_Changed = true;

            // Unchecking leaves the current text in place, so the user edits from the standard
            // wording.
            if (chkIstStandardLieferzeit.Checked)
            {
                txtLieferzeit.Text = m_StandardLieferzeit;
            }

            // Reset right after the assignment; the TextChanged raised by it has already run
            // synchronously inside this block.
            m_InCheckStandardLieferzeit = false;
        }

        private void chkIstStandardLieferbedingungen_CheckedChanged(object sender, EventArgs e)
        {
            m_InCheckStandardLieferbedingungen = true;

            m_Changed = true;

            if (chkIstStandardLieferbedingungen.Checked)
            {
                txtLieferbedingungen.Text = m_StandardLieferbedingungen;
            }

            m_InCheckStandardLieferbedingungen = false;
        }

        private void chkIstStandardZahlungsbedingungen_CheckedChanged(object sender, EventArgs e)
        {
            m_InCheckStandardZahlungsbedingungen = true;

            m_Changed = true;

            if (chkIstStandardZahlungsbedingungen.Checked)
            {
                txtZahlungsbedingungen.Text = m_StandardZahlungsbedingungen;
            }

            m_InCheckStandardZahlungsbedingungen = false;
        }
    }
}
