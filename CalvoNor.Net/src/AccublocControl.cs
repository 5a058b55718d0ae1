/*
 * Windows Forms input panel for the Accubloc exchanger. It edits two Accubloc objects for case 1
 * and case 2, keeps them at the same entered values, runs their calculation and shows dimensions,
 * weight, price and a picture of the result. Input handlers write each change into both objects
 * and call ProdukteigenschaftenGeändert. That queues one merged recalculation through BeginInvoke
 * and raises ProduktEigenschaftenChanged. The recalculation stores per-case error messages and
 * success flags, raises the change events and ErgebnisseChanged, then refreshes the result
 * display. The shared context supplies loading and text-update flags, missing-input messages and
 * the unit system, and ResetControls copies the case 1 object back into the inputs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Threading;
using System.Windows.Forms;

namespace CalvoNor.Net
{
    /// <summary>
    /// Dieses Control implementiert die Eingabe für den Accubloc.
    /// </summary>
    internal class AccublocControl : UserControl, IProduktControl, ILanguageInvariantControlsSupport
    {
        #region Felder.

        /// <summary>
        /// Calculation object for case 1. ResetControls reads from it, and its results are the ones
        /// displayed whenever it is calculated (see HoleTauscherFürErgebnisse). Input handlers copy
        /// each change from it to m_Fall2Tauscher.
        /// </summary>
        private Accubloc m_Fall1Tauscher = null;
        /// <summary>
        /// Calculation object for case 2. It receives the same inputs as case 1 and is displayed
        /// only when case 1 is not calculated but case 2 is.
        /// </summary>
        private Accubloc m_Fall2Tauscher = null;
        private readonly IProduktContext m_Context;
        /// <summary>
        /// Last outcome of BerechneTauscher per case. SetzeIstErfolgreich updates these and raises
        /// the matching change event only when the value actually flips.
        /// </summary>
        private bool m_IstFall1Erfolgreich;
        private bool m_IstFall2Erfolgreich;

        private readonly UnitSystemManager m_UnitSystemManager;

        /// <summary>
        /// Messages stored by BerechneTauscher per case; they are null after a successful
        /// calculation.
        /// </summary>
        private FehlerMeldung m_FehlerMeldungsIdFall1;
        private FehlerMeldung m_FehlerMeldungsIdFall2;
        /// <summary>
        /// Case of the pending recalculation. Fall.undef means both cases, either because both were
        /// requested or because two different cases were requested before the queued run executed.
        /// </summary>
        private Fall m_FallDelayed = Fall.undef;
        /// <summary>
        /// True from the moment a recalculation is queued until WerteBerechnenDelayed finishes.
        /// While it is set, further requests only widen m_FallDelayed instead of queueing another
        /// run.
        /// </summary>
        private bool m_BerechnungAbgelegt;
        #endregion

        /// <summary>
        /// Wird für den Designer benötigt.
        /// </summary>
        private AccublocControl()
        {
            // Creates and lays out all child controls. The public constructor chains here first,
            // so the controls exist before any handler is attached.
            InitializeComponent();
        }

        /// <summary>
        /// Initialisiert ein neues <see cref="AccublocControl"/>-Objekt.
        /// </summary>
        /// <param name="context">Verwaltungsobjekt, das von allen andern Controls gekannt wird.</param>
        public AccublocControl(IProduktContext context, Accubloc fall1Tauscher, Accubloc fall2Tauscher)
            : this()
        {
            // The context is optional here. Without it no context or unit events are wired, the
            // unit label keeps its designer text and m_UnitSystemManager stays null.
            m_Context = context;
            m_Fall1Tauscher = fall1Tauscher;
            m_Fall2Tauscher = fall2Tauscher;

            if (m_Context != null)
            {
                // Device-type refreshes and text changes from the context are forwarded to this
                // control. A unit system change updates the unit label and the weight text.
                m_Context.GerätetypenAktualisiert += new EventHandler(m_Context_GerätetypenAktualisiert);
                m_Context.TexteAngepasst += new EventHandler(m_Context_TexteAngepasst);
                m_UnitSystemManager = m_Context.UnitSystemManager;
                m_UnitSystemManager.PropertyChanged += new PropertyChangedEventHandler(m_LocalUnitSystemManager_PropertyChanged);
                lblAccublocMillimeter.Text = m_UnitSystemManager.GetUnit(PhysicalQuantityType.Length);
            }

            // InitControls binds the storage-length list and attaches the input handlers before
            // the device-type list is filled.
            InitControls();

            AktualisiereGerätetypen();
            // Attached only after the first fill, so the initial selection of the user-defined
            // entry runs neither AktualisiereHöheUndBreite nor a recalculation.
            comboBoxAccuGerätetyp.SelectedIndexChanged += new EventHandler(comboBoxAccuGerätetyp_SelectedIndexChanged);
        }

        protected override void Dispose(bool disposing)
        {
            // Context events are detached only on an explicit dispose, while the unit system
            // handler below is removed on both dispose paths.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (m_Context != null)
                {
                    m_Context.GerätetypenAktualisiert -= new EventHandler(m_Context_GerätetypenAktualisiert);
                    m_Context.TexteAngepasst -= new EventHandler(m_Context_TexteAngepasst);
                }
            }
            if (m_UnitSystemManager != null)
            {
                m_UnitSystemManager.PropertyChanged -= new PropertyChangedEventHandler(m_LocalUnitSystemManager_PropertyChanged);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Ruft das <see cref="UserControl.Load"/>-Event auf.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Radio-button texts come from TextService at load time; later language changes
            // reapply them through TexteAngepasst.
            ApplyTexts();
        }

        private void InitControls()
        {
            // The list starts with all types, matching rbAluminium being checked in the designer.
            // The default entry is selected before the handler is attached, so the selection does
            // not write a type into the exchangers.
            List<AccublocTypEintrag> alleTypen = HoleTypen(AccublocTypen.SpeicherMaterial.Aluminium);
            cbSpeicherlänge.DataSource = alleTypen;
            cbSpeicherlänge.SelectedItem = HoleStandardTyp(alleTypen);

            cbSpeicherlänge.SelectedIndexChanged += new EventHandler(cbSpeicherlänge_SelectedIndexChanged);

            // When a radio choice switches, CheckedChanged fires on both buttons. The arrangement
            // pair therefore has two handlers that compute the same value, while material and fan
            // arrangement use one handler each that reads its own button's Checked state.
            rbNebeneinander.CheckedChanged += new EventHandler(rbNebeneinander_CheckedChanged);
            rbÜbereinander.CheckedChanged += new EventHandler(rbÜbereinander_CheckedChanged);

            txtBreite.ValueChanged += new EventHandler(txtBreite_ValueChanged);
            txtHöhe.ValueChanged += new EventHandler(txtHöhe_ValueChanged);

            txtLängeManuell.ValueChanged += new EventHandler(txtLängeManuell_ValueChanged);

            rbSaugseitigSaugSeitig.CheckedChanged += new EventHandler(rbSaugseitigSaugSeitig_CheckedChanged);

            rbAluminium.CheckedChanged += new EventHandler(rbAluminium_CheckedChanged);

        }

        /// <summary>
        /// Ermittelt die Controls, deren Text nicht übersetzt werden darf.
        /// </summary>
        /// <returns>Liste der Namen der Controls, welche nicht übersetzt werden.</returns>
        public List<string> GetExcludedControls()
        {
            // These two controls show data-driven texts, the storage-length entries and the length
            // unit, so text translation must leave them alone.
            List<string> liste = new List<string>();
            liste.Add(this.cbSpeicherlänge.Name);
            liste.Add(this.lblAccublocMillimeter.Name);
            return liste;
        }

        internal void SetzeTauscher(Accubloc fall1Tauscher, Accubloc fall2Tauscher)
        {
            // Only replaces the references. Neither the inputs nor the result display are
            // refreshed, and no calculation is started.
            m_Fall1Tauscher = fall1Tauscher;
            m_Fall2Tauscher = fall2Tauscher;
        }

        public event EventHandler<ErgebnisseChangedEventArgs> ErgebnisseChanged;

        /// <summary>
        /// Die letzte bzw. aktuelle Fehlermeldung.
        /// Ist kein Fehler aufgetreten, wird <see langword="null"/> zurückgegeben.
        /// </summary>
        public FehlerMeldung HoleAktuelleFehlerMeldung(Fall fall)
        {
            // Fall.undef, or any value other than the two cases, yields null.
            if (fall == Fall.Fall1)
            {
                return m_FehlerMeldungsIdFall1;
            }
            else if (fall == Fall.Fall2)
            {
                return m_FehlerMeldungsIdFall2;
            }
            return null;
        }

        public event EventHandler ProduktEigenschaftenChanged;

        /// <summary>
        /// Ruft ab, ob die Berechnung für Fall 1 erfolgreich war.
        /// </summary>
        public bool IstFall1Erfolgreich
        {
            get { return m_IstFall1Erfolgreich; }
        }

        /// <summary>
        /// Ruft ab, ob die Berechnung für Fall 2 erfolgreich war.
        /// </summary>
        public bool IstFall2Erfolgreich
        {
            get { return m_IstFall2Erfolgreich; }
        }

        /// <summary>
        /// Die aktuellen Meldungen des angegebenen Typs für den angegebenen Fall.
        /// </summary>
        public IEnumerable<Meldung> HoleAktuelleMeldungen(Fall fall, MeldungsTyp typ)
        {
            // Any case other than Fall1, including Fall.undef, reads from the case 2 object. Any
            // message type other than Warnung returns the notes (Hinweise).
            Accubloc tauscher = null;
            if (fall == Fall.Fall1)
            {
                tauscher = m_Fall1Tauscher;
            }
            else
            {
                tauscher = m_Fall2Tauscher;
            }
            if (typ == MeldungsTyp.Warnung)
            {
                return AccublocUtilities.HoleAktuelleWarnungen(m_UnitSystemManager, tauscher);
            }
            else
            {
                return AccublocUtilities.HoleAktuelleHinweise(tauscher);
            }
        }

        public event EventHandler IstFall1ErfolgreichChanged;
        public event EventHandler IstFall2ErfolgreichChanged;

        public void ResetControls()
        {
            // Inputs are restored from the case 1 object only; case 2 values are not read. Setting
            // Checked on these buttons can fire their CheckedChanged handlers, and the arrangement
            // handlers have no loading guard.
            rbÜbereinander.Checked = !m_Fall1Tauscher.AnordnungLiegend;
            rbNebeneinander.Checked = !rbÜbereinander.Checked;

            // The material must be restored before AktualisiereTypenComboBox, which reads
            // rbAluminium.Checked to choose between the full list and the list without 500-length
            // types.
            rbAluminium.Checked = m_Fall1Tauscher.SpeicherMaterial == AccublocTypen.SpeicherMaterial.Aluminium;
            rbAluminiumSorption.Checked = !rbAluminium.Checked;

            AktualisiereTypenComboBox();
            // An unknown type gives -1, which leaves the combo box without a selection. Setting
            // the index runs cbSpeicherlänge_SelectedIndexChanged, because that handler is
            // attached again at this point.
            cbSpeicherlänge.SelectedIndex = HoleAccublocTypIndex(m_Fall1Tauscher.AccublocTyp);
            // Stored values of 0 or less, such as the 0 written for an invalid entry, mark the box
            // invalid instead of showing the number.
            if (m_Fall1Tauscher.Breite <= 0.0)
            {
                txtBreite.SetInvalid();
            }
            else
            {
                txtBreite.Value = m_Fall1Tauscher.Breite;
            }

            if (m_Fall1Tauscher.Höhe <= 0.0)
            {
                txtHöhe.SetInvalid();
            }
            else
            {
                txtHöhe.Value = m_Fall1Tauscher.Höhe;
            }

            rbSaugseitigSaugSeitig.Checked = (m_Fall1Tauscher.VentilatorenAnordnung == AccublocTypen.VentilatorenAnordnung.SaugseitigSaugseitig);

            // Druckseitig=saugseitig frei.
            rbSaugseitigDruckseitig.Enabled = true;

            // The button mirrors the stored arrangement. It is enabled first, so its state is
            // reset each time before the user check below may disable it.
            rbSaugseitigDruckseitig.Checked = !rbSaugseitigSaugSeitig.Checked;

            // The suction/pressure arrangement stays selectable only when IstEvbetoBenutzer
            // returns true. For other users the button is still checked according to the stored
            // value, but it is disabled.
            if (!AllgemeineParameter.IstEvbetoBenutzer())
            {
                rbSaugseitigDruckseitig.Enabled = false;
            }

            // A manual length of -1 (the invalid marker set by txtLängeManuell_ValueChanged) or of
            // 0 leaves the box invalid.
            if (m_Fall1Tauscher.LängeManuell <= 0.0)
            {
                txtLängeManuell.SetInvalid();
            }
            else
            {
                txtLängeManuell.Value = m_Fall1Tauscher.LängeManuell;
            }

            // Runs last, so that a 500 storage length can force aluminium and disable the sorption
            // option.
            AktualisiereSpeicherMaterial();
        }

        /// <summary>
        /// Ermittelt den Index des Accubloc-Typs in der ComboBox der Speicherlängen.
        /// </summary>
        /// <param name="typ">Der gesuchte Accubloc-Typ.</param>
        /// <returns>Der Index des Eintrags oder -1, wenn er nicht gefunden wurde.</returns>
        private int HoleAccublocTypIndex(string typ)
        {
            // Linear search by type string in the bound list. Returns -1 when the data source is
            // not a list of entries or contains no match.
            List<AccublocTypEintrag> typen = this.cbSpeicherlänge.DataSource as List<AccublocTypEintrag>;
            if (typen == null)
            {
                return -1;
            }
            for (int i = 0; i < typen.Count; i++)
            {
                AccublocTypEintrag eintrag = typen[i];
                if (eintrag.Typ == typ)
                {
                    return i;
                }
            }
            return -1;
        }

        public void BerechneWerte(Fall fall, bool synchron)
        {
            // Entry point for callers outside the control. With synchron set, the calculation has
            // finished when the call returns.
            WerteBerechnen(fall, synchron);
        }

        private void WerteBerechnen(Fall fall, bool synchron)
        {
            // BeginInvoke needs a window handle, so an asynchronous request made before the handle
            // exists is dropped. Synchronous requests always run.
            if (synchron || IsHandleCreated)
            {
                // Variable für die Fälle setzen.
                if (!m_BerechnungAbgelegt)
                {
                    // First request since the last run: remember the case and queue one delayed
                    // run. Example: asynchronous requests for Fall1 and then Fall2, made before
                    // the message loop runs, queue one run with m_FallDelayed set to undef, so
                    // both cases are calculated once.
                    m_FallDelayed = fall;
                    m_BerechnungAbgelegt = true;
                    if (!synchron)
                    {
                        // Sie wird danach aufgerufen (s.u.)
                        BeginInvoke(new ThreadStart(WerteBerechnenDelayed));
                    }
                }
                else if (fall != m_FallDelayed)
                {
                    // A request for a different case while a run is pending widens it to both
                    // cases. Repeating the same case changes nothing.
                    m_FallDelayed = Fall.undef;
                }
                if (synchron)
                {
                    // A synchronous call does the pending work immediately. A run already queued
                    // by BeginInvoke then finds m_BerechnungAbgelegt false and returns at once.
                    WerteBerechnenDelayed();
                }
            }
        }

        void WerteBerechnenDelayed()
        {
            // Covers a queued run that finds the work already done by a synchronous call.
            if (!m_BerechnungAbgelegt)
            {
                return;
            }
            try
            {
                Fall fall = m_FallDelayed;
                // Fall.undef calculates both cases, case 1 first.
                if (fall == Fall.undef || fall == Fall.Fall1)
                {
                    this.BerechneTauscher(Fall.Fall1);
                }
                if (fall == Fall.undef || fall == Fall.Fall2)
                {
                    this.BerechneTauscher(Fall.Fall2);
                }
                Accubloc tauscher = AccublocUtilities.HoleTauscherFürPreisUndStdLieferzeit(m_Fall1Tauscher, m_Fall2Tauscher);
                // The display is refreshed once, after the calculations, from whichever object
                // HoleTauscherFürErgebnisse picks.
                AktualisiereAbmessungen();
            }
            catch (System.Exception)
            {
                throw;
            }
            finally
            {
                // Cleared even when a calculation throws, so later requests can queue again.
                m_BerechnungAbgelegt = false;
            }
        }

        private void AktualisiereAbmessungen()
        {
            Accubloc tauscher = HoleTauscherFürErgebnisse();
            // A manual length of -1 marks an invalid entry. The field is hidden in that case
            // unless IstEvbetoBenutzer returns true.
            bool zeigeLängeManuell = AllgemeineParameter.IstEvbetoBenutzer() || m_Fall1Tauscher.LängeManuell >= 0;
            lblAbmessungLängeManuell.Visible = zeigeLängeManuell;
            lblAccublocMillimeter.Visible = zeigeLängeManuell;
            this.txtLängeManuell.Visible = zeigeLängeManuell;
            // Keeps the visible manual-length row above the storage-length row, and moves the
            // storage-length row up into that slot when the manual field is hidden. It does this
            // by swapping the Top values of both label pairs and box pairs. With the designer
            // label positions 98 and 123, hiding swaps them so storage length sits at 98, and
            // showing again swaps them back; the condition lets each change swap only once.
            if ((lblAbmessungLängeManuell.Top > lblAbmessungSpeicherlänge.Top && zeigeLängeManuell) ||
                (lblAbmessungLängeManuell.Top < lblAbmessungSpeicherlänge.Top && !zeigeLängeManuell))
            {
                int ziel = lblAbmessungSpeicherlänge.Top;
                lblAbmessungSpeicherlänge.Top = lblAbmessungLängeManuell.Top;
                lblAbmessungLängeManuell.Top = ziel;

                int zielTxt = txtAbmessungSpeicherlänge.Top;
                txtAbmessungSpeicherlänge.Top = txtLängeManuell.Top;
                txtLängeManuell.Top = zielTxt;
            }
            // Only users for whom IstEvbetoBenutzer returns true may edit the manual length; other
            // users see it read-only when it holds a value.
            this.txtLängeManuell.Enabled = AllgemeineParameter.IstEvbetoBenutzer();

            if (tauscher.Berechnet)
            {
                // The group box title shows the calculated type text. Without a result it falls
                // back to the translated default title.
                groupBoxAbmessungen.Text = AccublocUtilities.HoleAccublocTyp(tauscher);
                txtAbmessungBreite.Value = tauscher.Breite;
                txtAbmessungHöhe.Value = tauscher.Höhe;
                txtAbmessungLänge.Value = tauscher.Baulänge;
                txtAbmessungSpeicherlänge.Value = tauscher.L;

                AktualisiereGewicht();

                // Standard-Preis ermitteln
                string standardPreis = AccublocUtilities.HolePreis(tauscher, false, "---");

                // Benutzer-Preis ermitteln
                string individualPreis = null;
                // The individual price is requested only when prices are selectable. It appears in
                // brackets after the standard price only when it is non-empty and different: for
                // example, standard 1200 and individual 1100 give "1200 (1100)".
                if (AllgemeineParameter.PreiseWählbar)
                {
                    individualPreis = AccublocUtilities.HolePreis(tauscher, true, "---");
                }
                if (individualPreis == standardPreis || string.IsNullOrEmpty(individualPreis))
                {
                    txtPreis.Text = standardPreis;
                }
                else
                {
                    txtPreis.Text = standardPreis + @" (" + individualPreis + @")";
                }
            }
            else
            {
                // Not calculated: all result fields are cleared, while the picture below is still
                // updated for the chosen object.
                groupBoxAbmessungen.Text = TextService.Get("frmMain.groupBoxAbmessungen.Text");
                txtAbmessungBreite.Value = null;
                txtAbmessungHöhe.Value = null;
                txtAbmessungLänge.Value = null;
                txtAbmessungSpeicherlänge.Value = null;
                txtPreis.Text = null;
            }

            // Das Bild aktualisieren.
            tauscherBildControl.AktualisiereBild(AccublocUtilities.HoleTauscherBild(tauscher));
        }

        private void SetzeIstErfolgreich(Fall fall, bool erfolgreich)
        {
            // Change events fire only when the flag flips, so repeated successes or repeated
            // failures raise nothing.
            if (fall == Fall.Fall1)
            {
                if (erfolgreich != m_IstFall1Erfolgreich)
                {
                    m_IstFall1Erfolgreich = erfolgreich;
                    if (this.IstFall1ErfolgreichChanged != null)
                    {
                        this.IstFall1ErfolgreichChanged.Invoke(this, EventArgs.Empty);
                    }
                }
            }
            else
            {
                if (erfolgreich != m_IstFall2Erfolgreich)
                {
                    m_IstFall2Erfolgreich = erfolgreich;
                    if (this.IstFall2ErfolgreichChanged != null)
                    {
                        this.IstFall2ErfolgreichChanged.Invoke(this, EventArgs.Empty);
                    }
                }
            }
        }

        private void BerechneTauscher(Fall fall)
        {
            // Any case other than Fall1 uses the case 2 object.
            Accubloc tauscher = fall == Fall.Fall1 ? m_Fall1Tauscher : m_Fall2Tauscher;
            FehlerMeldung fehlerMeldung = null;
            bool erfolgreich = false;
            // Missing-input checks run only with a context: first the context's check for this
            // case, then this control's own box checks. The first message found prevents the
            // calculation.
            if (m_Context != null)
            {
                fehlerMeldung = m_Context.HoleFehlendeEingabeMeldung(fall);
                if (fehlerMeldung == null)
                {
                    fehlerMeldung = HoleFehlendeEingabeMeldung();
                }
            }
            if (fehlerMeldung == null)
            {
                try
                {
                    // Only WinpolyException is turned into a message. Other exceptions leave this
                    // method and, through WerteBerechnenDelayed, reach the caller.
                    AccublocBerechnungen.Berechnen(tauscher);
                    erfolgreich = true;
                }
                catch (WinpolyException ex)
                {
                    fehlerMeldung = new FehlerMeldung(ex);
                }

                // Makes sure that a failed calculation in this branch always carries a message.
                if (!erfolgreich && fehlerMeldung == null)
                {
                    fehlerMeldung = new FehlerMeldung("Accubloc.Meldungen.BerechnungNichtMöglich");
                }

                if (erfolgreich && m_Context != null)
                {
                    // Eingabe-Felder aktualisieren
                    // bzw. den korrigierten Wert auslesen.
                    m_Context.Produkt.LeseTauscherParameter(fall, fall == Fall.Fall1 ? m_Context.Fall1Tauscher : m_Context.Fall2Tauscher, false);
                }
            }
            // Message and flag are stored even when the calculation was skipped, and
            // ErgebnisseChanged is raised for the case in every outcome.
            this.SetzeFehlerMeldung(fall, fehlerMeldung);
            this.SetzeIstErfolgreich(fall, erfolgreich);
            if (this.ErgebnisseChanged != null)
            {
                this.ErgebnisseChanged.Invoke(this, new ErgebnisseChangedEventArgs(fall));
            }
        }

        private void SetzeFehlerMeldung(Fall fall, FehlerMeldung fehlerMeldung)
        {
            if (fall == Fall.Fall1)
            {
                m_FehlerMeldungsIdFall1 = fehlerMeldung;
            }
            else if (fall == Fall.Fall2)
            {
                m_FehlerMeldungsIdFall2 = fehlerMeldung;
            }
        }
        private FehlerMeldung HoleFehlendeEingabeMeldung()
        {
            // The order decides which message wins: height, then width, then storage length.
            if (!this.txtHöhe.IsValid)
            {
                return new FehlerMeldung("Accubloc.Meldungen.HöheNichtVorhanden");
            }
            if (!this.txtBreite.IsValid)
            {
                return new FehlerMeldung("Accubloc.Meldungen.BreiteNichtVorhanden");
            }
            if (string.IsNullOrEmpty(this.cbSpeicherlänge.Text))
            {
                return new FehlerMeldung("Accubloc.Meldungen.SpeicherlängeNichtVorhanden");
            }
            return null;
        }

        private void ProdukteigenschaftenGeändert()
        {
            // Ignored while the context is loading, so restoring a product starts no calculation
            // and raises no change event.
            if (!m_Context.InLoading)
            {
                // Fall.undef requests both cases; a burst of handler calls collapses into one
                // queued run.
                WerteBerechnen(Fall.undef, false);

                OnProduktEigenschaftenChanged();
            }
        }

        private void OnProduktEigenschaftenChanged()
        {
            if (ProduktEigenschaftenChanged != null)
            {
                ProduktEigenschaftenChanged(this, EventArgs.Empty);
            }
        }

        private void AktualisiereHöheUndBreite()
        {
            // A predefined device type fixes the sizes from its row, minus the deductions. Side by
            // side doubles the width and stacked doubles the height. Example row: BREITE 1000,
            // ABZ_BREITE 100, HOEHE 1200, ABZ_HOEHE 50. Side by side gives height 1150 and width
            // 1900; stacked gives width 900 and height 2350.
            if (IstAccublocGereättypGewählt())
            {
                KundentypEintrag eintrag = (KundentypEintrag) this.comboBoxAccuGerätetyp.SelectedItem;
                if (this.rbNebeneinander.Checked)
                {
                    SetzeWertOderInvalid(this.txtHöhe, eintrag.Row.HOEHE - eintrag.Row.ABZ_HOEHE);
                    SetzeWertOderInvalid(this.txtBreite, 2 * eintrag.Row.BREITE - eintrag.Row.ABZ_BREITE);
                }
                else
                {
                    SetzeWertOderInvalid(this.txtBreite, eintrag.Row.BREITE - eintrag.Row.ABZ_BREITE);
                    SetzeWertOderInvalid(this.txtHöhe, 2 * eintrag.Row.HOEHE - eintrag.Row.ABZ_HOEHE);
                }
                // Sizes cannot be edited while a device type is chosen; choosing the user-defined
                // entry unlocks them.
                this.txtHöhe.Enabled = false;
                this.txtBreite.Enabled = false;
            }
            else
            {
                this.txtHöhe.Enabled = true;
                this.txtBreite.Enabled = true;
            }

            // Unlike the box handlers, an invalid box writes 0 here, and ResetControls later shows
            // that value as invalid.
            if (!m_Context.InLoading)
            {
                if (this.txtHöhe.IsValid)
                {
                    m_Fall1Tauscher.Höhe = this.txtHöhe.Value;
                }
                else
                {
                    m_Fall1Tauscher.Höhe = 0;
                }

                if (this.txtBreite.IsValid)
                {
                    m_Fall1Tauscher.Breite = this.txtBreite.Value;
                }
                else
                {
                    m_Fall1Tauscher.Breite = 0;
                }

                // Case 2 takes the sizes just written for case 1.
                m_Fall2Tauscher.Höhe = m_Fall1Tauscher.Höhe;
                m_Fall2Tauscher.Breite = m_Fall1Tauscher.Breite;
            }
        }

        /// <summary>
        /// Ermittelt, ob ein vordefinierter Accubloc-Gerätetyp ausgewählt worden ist.
        /// </summary>
        /// <returns><see langword="true"/>, wenn ein Gerätetyp ausgewählt worden ist.
        /// <see langword="false"/>, sonst.</returns>
        public bool IstAccublocGereättypGewählt()
        {
            // Index 0 is the user-defined entry that AktualisiereGerätetypen adds first. Only an
            // enabled combo with a later entry whose row is not null counts as a predefined type.
            if(this.comboBoxAccuGerätetyp.Enabled && this.comboBoxAccuGerätetyp.SelectedIndex > 0)
            {
                KundentypEintrag eintrag = (KundentypEintrag)this.comboBoxAccuGerätetyp.SelectedItem;
                if (!eintrag.IstBenutzerDefiniert)
                {
                    return true;
                }
            }
            return false;
        }

        private void SetzeWertOderInvalid(NumberInputTextBox textBox, double wert)
        {
            // Assigns the value and reads it back. If the box does not hold the value as given,
            // the box is set to 0 and marked invalid.
            textBox.Value = wert;
            if (textBox.Value != wert)
            {
                textBox.Value = 0;
                textBox.SetInvalid();
            }
        }

        private void m_Context_TexteAngepasst(object sender, EventArgs e)
        {
            ApplyTexts();
        }

        private void ApplyTexts()
        {
            // Only the radio-button texts are set here, each from a TextService key.
            this.rbSaugseitigSaugSeitig.Text = TextService.Get("Accubloc.VentilatorenAnordnung.SaugseitigSaugseitig");
            this.rbSaugseitigDruckseitig.Text = TextService.Get("Accubloc.VentilatorenAnordnung.SaugseitigDruckseitig");
            this.rbAluminium.Text = TextService.Get("Accubloc.SpeicherMaterial.Aluminium");
            this.rbAluminiumSorption.Text = TextService.Get("Accubloc.SpeicherMaterial.AluminiumSorption");
        }

        private void comboBoxAccuGerätetyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.AktualisiereHöheUndBreite();
            // Sizes are always refreshed, but only a choice other than the user-defined entry
            // starts a recalculation. Returning to index 0 keeps the sizes in the boxes and just
            // unlocks them.
            if (this.comboBoxAccuGerätetyp.SelectedIndex != 0)
            {
                this.ProdukteigenschaftenGeändert();
            }
        }

        private void m_Context_GerätetypenAktualisiert(object sender, EventArgs e)
        {
            AktualisiereGerätetypen();
        }

        private void AktualisiereGerätetypen()
        {
            // With customer types, the list is rebuilt: a user-defined entry with a null row
            // first, then one entry per row with a non-empty type. Without customer types, the
            // label and the combo are hidden.
            if (AllgemeineParameter.KundentypenVorhanden)
            {
                comboBoxAccuGerätetyp.Items.Clear();
                comboBoxAccuGerätetyp.Items.Add(new KundentypEintrag(null));
                foreach (KundentypenRow r in AllgemeineParameter.Kundentypen.Rows)
                {
                    if (!String.IsNullOrEmpty(r.KUNDTYP))
                    {
                        KundentypEintrag eintrag = new KundentypEintrag(r);
                        comboBoxAccuGerätetyp.Items.Add(eintrag);
                    }
                }
                this.comboBoxAccuGerätetyp.Visible = true;
                this.comboBoxAccuGerätetyp.Enabled = true;
                this.lblAccuGerätetyp.Visible = true;
                // Selecting entry 0 drops any previous predefined choice after a refresh.
                this.comboBoxAccuGerätetyp.SelectedItem = this.comboBoxAccuGerätetyp.Items[0];
            }
            else
            {
                this.lblAccuGerätetyp.Visible = false;
                this.comboBoxAccuGerätetyp.Visible = false;
            }
        }

        /// <summary>
        /// Wird aufgerufen, wenn die manuelle Länge geändert wurde.
        /// Ist die Eingabe ungültig, wird die manuelle Länge auf -1 gesetzt.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtLängeManuell_ValueChanged(object sender, EventArgs e)
        {
            // Invalid input stores -1 in both cases; AktualisiereAbmessungen reads a negative
            // value as the signal to hide the field from other users.
            if (!m_Context.InLoading)
            {
                double wert = txtLängeManuell.Value;
                if (!this.txtLängeManuell.IsValid)
                {
                    m_Fall1Tauscher.LängeManuell = -1;
                    m_Fall2Tauscher.LängeManuell = m_Fall1Tauscher.LängeManuell;
                }
                else
                {
                    m_Fall1Tauscher.LängeManuell = wert;
                    m_Fall2Tauscher.LängeManuell = wert;
                }
            }
            // Called outside the loading check too, because ProdukteigenschaftenGeändert checks
            // loading itself.
            this.ProdukteigenschaftenGeändert();
        }

        private void rbAluminium_CheckedChanged(object sender, EventArgs e)
        {
            // Skipped while texts are applied or a product is loading, so those programmatic
            // changes do not overwrite the exchangers.
            if(m_Context.InApplyTexts || m_Context.InLoading)
            {
                return;
            }
            // This handler also fires when rbAluminium becomes unchecked because sorption was
            // chosen, so both choices pass through here.
            AccublocTypen.SpeicherMaterial material = this.rbAluminium.Checked ? AccublocTypen.SpeicherMaterial.Aluminium : AccublocTypen.SpeicherMaterial.AluminiumSorption;
            
            m_Fall1Tauscher.SpeicherMaterial = material;
            m_Fall2Tauscher.SpeicherMaterial = m_Fall1Tauscher.SpeicherMaterial;

            AktualisiereSpeicherMaterial();

            // The storage-length list is rebuilt for the new material, since sorption drops the
            // 500-length types.
            AktualisiereTypenComboBox();
            ProdukteigenschaftenGeändert();
        }

        private void rbSaugseitigSaugSeitig_CheckedChanged(object sender, EventArgs e)
        {
            if (m_Context.InApplyTexts || m_Context.InLoading)
            {
                return;
            }

            AccublocTypen.VentilatorenAnordnung vent = rbSaugseitigSaugSeitig.Checked ? AccublocTypen.VentilatorenAnordnung.SaugseitigSaugseitig : AccublocTypen.VentilatorenAnordnung.SaugseitigDruckseitig;

            m_Fall1Tauscher.VentilatorenAnordnung = vent;
            m_Fall2Tauscher.VentilatorenAnordnung = m_Fall1Tauscher.VentilatorenAnordnung;

            ProdukteigenschaftenGeändert();
        }

        private void txtHöhe_ValueChanged(object sender, EventArgs e)
        {
            // An invalid height leaves the exchangers' previous height unchanged, but a
            // recalculation is still requested, and its missing-input check reports the invalid
            // box.
            if (txtHöhe.IsValid)
            {
                m_Fall1Tauscher.Höhe = txtHöhe.Value;
                m_Fall2Tauscher.Höhe = txtHöhe.Value;
            }

            this.ProdukteigenschaftenGeändert();
        }

        private void txtBreite_ValueChanged(object sender, EventArgs e)
        {
            if (txtBreite.IsValid)
            {
                m_Fall1Tauscher.Breite = txtBreite.Value;
                m_Fall2Tauscher.Breite = m_Fall1Tauscher.Breite;
            }

            this.ProdukteigenschaftenGeändert();
        }

        private void rbÜbereinander_CheckedChanged(object sender, EventArgs e)
        {
            // When the choice switches, this handler and rbNebeneinander_CheckedChanged both run
            // and write the same value; their two requests merge into one pending recalculation.
            m_Fall1Tauscher.AnordnungLiegend = rbNebeneinander.Checked;
            m_Fall2Tauscher.AnordnungLiegend = m_Fall1Tauscher.AnordnungLiegend;

            AktualisiereHöheUndBreite();

            this.ProdukteigenschaftenGeändert();
        }

        private void rbNebeneinander_CheckedChanged(object sender, EventArgs e)
        {
            m_Fall1Tauscher.AnordnungLiegend = rbNebeneinander.Checked;
            m_Fall2Tauscher.AnordnungLiegend = m_Fall1Tauscher.AnordnungLiegend;

            AktualisiereHöheUndBreite();

            this.ProdukteigenschaftenGeändert();
        }

        private void cbSpeicherlänge_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Empty text means no selection. In that case the exchangers keep their type, but the
            // display and the material state are still refreshed.
            if (!string.IsNullOrEmpty(cbSpeicherlänge.Text))
            {
                m_Fall1Tauscher.AccublocTyp = ((AccublocTypEintrag)cbSpeicherlänge.SelectedItem).Typ;
                m_Fall2Tauscher.AccublocTyp = m_Fall1Tauscher.AccublocTyp;

                // Storage length L is derived from the type through Accubloc.HoleSpeicherlänge and
                // stored in both cases.
                m_Fall1Tauscher.L = Accubloc.HoleSpeicherlänge(m_Fall1Tauscher.AccublocTyp);
                m_Fall2Tauscher.L = m_Fall1Tauscher.L;
            }

            AktualisiereAbmessungen();

            AktualisiereSpeicherMaterial();

            this.ProdukteigenschaftenGeändert();
        }

        private void AktualisiereSpeicherMaterial()
        {
            // A 500 storage length allows only aluminium, consistent with HoleTypen. Forcing
            // aluminium is skipped while loading, but the sorption button is disabled either way.
            // Checking rbAluminium here fires its handler if it was unchecked, and that handler
            // rebuilds the list.
            if (!m_Context.InLoading && m_Fall1Tauscher.L == 500)
            {
                this.rbAluminium.Checked = true;
            }
            if (m_Fall1Tauscher.L == 500)
            {
                this.rbAluminiumSorption.Enabled = false;
            }
            else
            {
                this.rbAluminiumSorption.Enabled = true;
            }
        }

        private void AktualisiereTypenComboBox()
        {
            // Detached during rebinding so the new data source and the reselection do not write a
            // type into the exchangers; attached again at the end.
            cbSpeicherlänge.SelectedIndexChanged -= new EventHandler(cbSpeicherlänge_SelectedIndexChanged);
            AccublocTypEintrag eintrag = cbSpeicherlänge.SelectedItem as AccublocTypEintrag;

            AccublocTypen.SpeicherMaterial speichermaterial = this.rbAluminium.Checked ? AccublocTypen.SpeicherMaterial.Aluminium : AccublocTypen.SpeicherMaterial.AluminiumSorption;
            cbSpeicherlänge.DataSource = HoleTypen(speichermaterial);
            // The previous type is reselected by its type string when the new list contains it.
            if (eintrag != null)
            {
                foreach (AccublocTypEintrag typEintrag in (List<AccublocTypEintrag>) cbSpeicherlänge.DataSource)
                {
                    if (typEintrag.Typ == eintrag.Typ)
                    {
                        cbSpeicherlänge.SelectedItem = typEintrag;
                        break;
                    }
                }
            }
                cbSpeicherlänge.SelectedIndexChanged += new EventHandler(cbSpeicherlänge_SelectedIndexChanged);
        }

        private static List<AccublocTypEintrag> HoleTypen(AccublocTypen.SpeicherMaterial speichermaterial)
        {
            List<AccublocTypEintrag> result = new List<AccublocTypEintrag>();
            // The order follows AccublocDatenpunkte.HoleAlleTypen. Aluminium keeps every type;
            // sorption drops those with storage length 500.
            IEnumerable<string> typen  = AccublocDatenpunkte.HoleAlleTypen();
            foreach (string typ in typen)
            {
                AccublocTypEintrag e = new AccublocTypEintrag(typ);
                    if (speichermaterial == AccublocTypen.SpeicherMaterial.Aluminium || (speichermaterial == AccublocTypen.SpeicherMaterial.AluminiumSorption && e.Speicherlänge != 500))
                    {
                        result.Add(e);
                    }
            }
            return result;
        }

        private static AccublocTypEintrag HoleStandardTyp(List<AccublocTypEintrag> typen)
        {
            foreach (AccublocTypEintrag eintrag in typen)
            {
                // Prefers type "5C", otherwise the first entry. An empty list makes typen[0] throw
                // ArgumentOutOfRangeException.
                if (eintrag.Typ == "5C")
                {
                    return eintrag;
                }
            }
            return typen[0];
        }

        private void m_LocalUnitSystemManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A unit change updates the unit label and the weight text only.
            lblAccublocMillimeter.Text = m_UnitSystemManager.GetUnit(PhysicalQuantityType.Length);
            this.AktualisiereGewicht();
        }

        private void AktualisiereGewicht()
        {
            Accubloc tauscher = HoleTauscherFürErgebnisse();
            // Without a result the weight is cleared, and the standard and individual lookups are
            // skipped.
            if (!tauscher.Berechnet)
            {
                txtGewicht.Text = null;
                return;
            }

            // Standard-Gewicht ermitteln
            string standardGewicht = AccublocUtilities.HoleGewicht(m_UnitSystemManager, tauscher, false, "---");

            // Benutzer-Gewicht ermitteln
            string individualGewicht = null;
            if (AllgemeineParameter.PreiseWählbar)
            {
                // Unlike the price, the individual weight falls back to null, so a missing
                // individual value shows only the standard weight.
                individualGewicht = AccublocUtilities.HoleGewicht(m_UnitSystemManager, tauscher, true, null);
            }
            if (individualGewicht == standardGewicht || string.IsNullOrEmpty(individualGewicht))
            {
                txtGewicht.Text = standardGewicht;
            }
            else
            {
                txtGewicht.Text = standardGewicht + @" (" + individualGewicht + @")";
            }
        }

        private Accubloc HoleTauscherFürErgebnisse()
        {
            // Case 1 is shown when it is calculated, and also when neither case is; case 2 is
            // shown only when it alone is calculated.
            if (m_Fall1Tauscher.Berechnet || !m_Fall2Tauscher.Berechnet)
            {
                return m_Fall1Tauscher;
            }
            return m_Fall2Tauscher;
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Container for designer components, disposed in Dispose.
        /// </summary>
        private IContainer components;
        private GroupBox groupBoxAufbau;
        private GroupBox groupBoxAbmessungen;
        private NumberLabel lblHöhe;
        /// <summary>
        /// Height input; the designer sets MinValue 900, MaxValue 8000 and precision 0.
        /// </summary>
        private NumberInputTextBox txtHöhe;
        private NumberLabel lblBreite;
        /// <summary>
        /// Width input; the designer sets MinValue 600, MaxValue 8000 and precision 0.
        /// </summary>
        private NumberInputTextBox txtBreite;
        private Label lblSpeicherlänge;
        private ComboBox cbSpeicherlänge;
        private RadioButton rbÜbereinander;
        private RadioButton rbNebeneinander;
        private Label lblAnordnung;
        private NumberOutputTextBox txtAbmessungLänge;
        private NumberOutputTextBox txtAbmessungHöhe;
        private NumberOutputTextBox txtAbmessungBreite;
        private Label lblAbmessungBreite;
        private Label lblAbmessungHöhe;
        private Label lblAbmessungLänge;
        private Label lblAbmessungLängeManuell;
        private TauscherBildControl tauscherBildControl;
        private Label lblAccuGerätetyp;
        private ComboBox comboBoxAccuGerätetyp;
        private Label lblVentilatoren;
        private TextBox txtPreis;
        private TextBox txtGewicht;
        private Label lblGewicht;
        private Label lblPreis;
        private NumberOutputTextBox txtAbmessungSpeicherlänge;
        private Label lblAbmessungSpeicherlänge;
        /// <summary>
        /// Manual length input, range 0 to 10000000. Invalid input is stored as -1 by its handler.
        /// </summary>
        private NumberInputTextBox txtLängeManuell;
        /// <summary>
        /// Unit label next to the manual length; its text follows the unit system's length unit.
        /// </summary>
        private Label lblAccublocMillimeter;
        private Label lblSpeichermaterial;
        private Panel panel2;
        private RadioButton rbSaugseitigSaugSeitig;
        private RadioButton rbSaugseitigDruckseitig;
        private Panel panel1;
        private Panel panel3;
        private RadioButton rbAluminium;
        private RadioButton rbAluminiumSorption;

        /// <summary>
        /// Builds the input group on top (device type, arrangement, height, width, storage length,
        /// material, fans) and the result group below (dimensions, weight, price, picture).
        /// Aluminium, stacked air streams and suction-suction start checked.
        /// </summary>
        private void InitializeComponent()
        {
            Font standardFont = new Font("Microsoft Sans Serif", 9.75F);
            Font fettFont = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);

            this.groupBoxAufbau = new GroupBox();
            this.comboBoxAccuGerätetyp = new ComboBox();
            this.lblAccuGerätetyp = new Label();
            this.lblAnordnung = new Label();
            this.lblSpeichermaterial = new Label();
            this.lblVentilatoren = new Label();
            this.lblSpeicherlänge = new Label();
            this.cbSpeicherlänge = new ComboBox();
            this.lblHöhe = new NumberLabel();
            this.txtHöhe = new NumberInputTextBox();
            this.lblBreite = new NumberLabel();
            this.txtBreite = new NumberInputTextBox();
            this.panel3 = new Panel();
            this.rbAluminium = new RadioButton();
            this.rbAluminiumSorption = new RadioButton();
            this.panel2 = new Panel();
            this.rbSaugseitigSaugSeitig = new RadioButton();
            this.rbSaugseitigDruckseitig = new RadioButton();
            this.panel1 = new Panel();
            this.rbÜbereinander = new RadioButton();
            this.rbNebeneinander = new RadioButton();
            this.groupBoxAbmessungen = new GroupBox();
            this.txtLängeManuell = new NumberInputTextBox();
            this.lblAccublocMillimeter = new Label();
            this.txtPreis = new TextBox();
            this.txtGewicht = new TextBox();
            this.lblGewicht = new Label();
            this.lblPreis = new Label();
            this.tauscherBildControl = new TauscherBildControl();
            this.txtAbmessungSpeicherlänge = new NumberOutputTextBox();
            this.txtAbmessungLänge = new NumberOutputTextBox();
            this.txtAbmessungHöhe = new NumberOutputTextBox();
            this.txtAbmessungBreite = new NumberOutputTextBox();
            this.lblAbmessungBreite = new Label();
            this.lblAbmessungHöhe = new Label();
            this.lblAbmessungSpeicherlänge = new Label();
            this.lblAbmessungLänge = new Label();
            this.lblAbmessungLängeManuell = new Label();
            this.groupBoxAufbau.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBoxAbmessungen.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxAufbau
            // 
            this.groupBoxAufbau.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxAufbau.Controls.Add(this.comboBoxAccuGerätetyp);
            this.groupBoxAufbau.Controls.Add(this.lblAccuGerätetyp);
            this.groupBoxAufbau.Controls.Add(this.lblAnordnung);
            this.groupBoxAufbau.Controls.Add(this.lblSpeichermaterial);
            this.groupBoxAufbau.Controls.Add(this.lblVentilatoren);
            this.groupBoxAufbau.Controls.Add(this.lblSpeicherlänge);
            this.groupBoxAufbau.Controls.Add(this.cbSpeicherlänge);
            this.groupBoxAufbau.Controls.Add(this.lblHöhe);
            this.groupBoxAufbau.Controls.Add(this.txtHöhe);
            this.groupBoxAufbau.Controls.Add(this.lblBreite);
            this.groupBoxAufbau.Controls.Add(this.txtBreite);
            this.groupBoxAufbau.Controls.Add(this.panel3);
            this.groupBoxAufbau.Controls.Add(this.panel2);
            this.groupBoxAufbau.Controls.Add(this.panel1);
            this.groupBoxAufbau.Font = fettFont;
            this.groupBoxAufbau.Location = new Point(0, 0);
            this.groupBoxAufbau.Name = "groupBoxAufbau";
            this.groupBoxAufbau.Size = new Size(781, 194);
            this.groupBoxAufbau.TabIndex = 0;
            this.groupBoxAufbau.TabStop = false;
            this.groupBoxAufbau.Text = "Aufbau";
            // 
            // comboBoxAccuGerätetyp
            // 
            this.comboBoxAccuGerätetyp.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxAccuGerätetyp.Font = standardFont;
            this.comboBoxAccuGerätetyp.FormattingEnabled = true;
            this.comboBoxAccuGerätetyp.Location = new Point(400, 47);
            this.comboBoxAccuGerätetyp.Margin = new Padding(4);
            this.comboBoxAccuGerätetyp.Name = "comboBoxAccuGerätetyp";
            this.comboBoxAccuGerätetyp.Size = new Size(184, 24);
            this.comboBoxAccuGerätetyp.TabIndex = 9;
            // 
            // lblAccuGerätetyp
            // 
            this.lblAccuGerätetyp.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblAccuGerätetyp.AutoSize = true;
            this.lblAccuGerätetyp.Font = standardFont;
            this.lblAccuGerätetyp.ImeMode = ImeMode.NoControl;
            this.lblAccuGerätetyp.Location = new Point(397, 28);
            this.lblAccuGerätetyp.Name = "lblAccuGerätetyp";
            this.lblAccuGerätetyp.Size = new Size(67, 16);
            this.lblAccuGerätetyp.TabIndex = 5;
            this.lblAccuGerätetyp.Text = "Gerätetyp";
            // 
            // lblAnordnung
            // 
            this.lblAnordnung.AutoSize = true;
            this.lblAnordnung.Font = standardFont;
            this.lblAnordnung.ImeMode = ImeMode.NoControl;
            this.lblAnordnung.Location = new Point(168, 28);
            this.lblAnordnung.Name = "lblAnordnung";
            this.lblAnordnung.Size = new Size(73, 16);
            this.lblAnordnung.TabIndex = 36;
            this.lblAnordnung.Text = "Anordnung";
            // 
            // lblSpeichermaterial
            // 
            this.lblSpeichermaterial.AutoSize = true;
            this.lblSpeichermaterial.Font = standardFont;
            this.lblSpeichermaterial.ImeMode = ImeMode.NoControl;
            this.lblSpeichermaterial.Location = new Point(168, 118);
            this.lblSpeichermaterial.Margin = new Padding(4, 0, 4, 0);
            this.lblSpeichermaterial.Name = "lblSpeichermaterial";
            this.lblSpeichermaterial.Size = new Size(110, 16);
            this.lblSpeichermaterial.TabIndex = 35;
            this.lblSpeichermaterial.Text = "Speichermaterial";
            // 
            // lblVentilatoren
            // 
            this.lblVentilatoren.AutoSize = true;
            this.lblVentilatoren.Font = standardFont;
            this.lblVentilatoren.ImeMode = ImeMode.NoControl;
            this.lblVentilatoren.Location = new Point(399, 118);
            this.lblVentilatoren.Margin = new Padding(4, 0, 4, 0);
            this.lblVentilatoren.Name = "lblVentilatoren";
            this.lblVentilatoren.Size = new Size(79, 16);
            this.lblVentilatoren.TabIndex = 35;
            this.lblVentilatoren.Text = "Ventilatoren";
            // 
            // lblSpeicherlänge
            // 
            this.lblSpeicherlänge.AutoSize = true;
            this.lblSpeicherlänge.Font = standardFont;
            this.lblSpeicherlänge.ImeMode = ImeMode.NoControl;
            this.lblSpeicherlänge.Location = new Point(10, 120);
            this.lblSpeicherlänge.Margin = new Padding(4, 0, 4, 0);
            this.lblSpeicherlänge.Name = "lblSpeicherlänge";
            this.lblSpeicherlänge.Size = new Size(96, 16);
            this.lblSpeicherlänge.TabIndex = 35;
            this.lblSpeicherlänge.Text = "Speicherlänge";
            // 
            // cbSpeicherlänge
            // 
            this.cbSpeicherlänge.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbSpeicherlänge.Font = standardFont;
            this.cbSpeicherlänge.FormattingEnabled = true;
            this.cbSpeicherlänge.Location = new Point(10, 136);
            this.cbSpeicherlänge.Margin = new Padding(4);
            this.cbSpeicherlänge.Name = "cbSpeicherlänge";
            this.cbSpeicherlänge.Size = new Size(111, 24);
            this.cbSpeicherlänge.TabIndex = 6;
            // 
            // lblHöhe
            // 
            this.lblHöhe.AutoEllipsis = true;
            this.lblHöhe.Font = standardFont;
            this.lblHöhe.HideColonSuffix = true;
            this.lblHöhe.ImeMode = ImeMode.NoControl;
            this.lblHöhe.Location = new Point(10, 28);
            this.lblHöhe.Margin = new Padding(4, 0, 4, 0);
            this.lblHöhe.Name = "lblHöhe";
            this.lblHöhe.PhysicalQuantityType = PhysicalQuantityType.Length;
            this.lblHöhe.Size = new Size(111, 16);
            this.lblHöhe.TabIndex = 3;
            this.lblHöhe.Text = "Höhe";
            // 
            // txtHöhe
            // 
            this.txtHöhe.Font = standardFont;
            this.txtHöhe.Location = new Point(10, 47);
            this.txtHöhe.Margin = new Padding(4);
            this.txtHöhe.MaxValue = 8000D;
            this.txtHöhe.MinValue = 900D;
            this.txtHöhe.Name = "txtHöhe";
            this.txtHöhe.PhysicalQuantityType = PhysicalQuantityType.Length;
            this.txtHöhe.Precision = 0;
            this.txtHöhe.Size = new Size(111, 22);
            this.txtHöhe.TabIndex = 4;
            this.txtHöhe.Value = 0D;
            this.txtHöhe.ValueOrNull = 0D;
            // 
            // lblBreite
            // 
            this.lblBreite.AutoEllipsis = true;
            this.lblBreite.Font = standardFont;
            this.lblBreite.HideColonSuffix = true;
            this.lblBreite.ImeMode = ImeMode.NoControl;
            this.lblBreite.Location = new Point(10, 74);
            this.lblBreite.Margin = new Padding(4, 0, 4, 0);
            this.lblBreite.Name = "lblBreite";
            this.lblBreite.PhysicalQuantityType = PhysicalQuantityType.Length;
            this.lblBreite.Size = new Size(111, 16);
            this.lblBreite.TabIndex = 33;
            this.lblBreite.Text = "Breite";
            // 
            // txtBreite
            // 
            this.txtBreite.Font = standardFont;
            this.txtBreite.Location = new Point(10, 93);
            this.txtBreite.Margin = new Padding(4);
            this.txtBreite.MaxValue = 8000D;
            this.txtBreite.MinValue = 600D;
            this.txtBreite.Name = "txtBreite";
            this.txtBreite.PhysicalQuantityType = PhysicalQuantityType.Length;
            this.txtBreite.Precision = 0;
            this.txtBreite.Size = new Size(111, 22);
            this.txtBreite.TabIndex = 5;
            this.txtBreite.Value = 0D;
            this.txtBreite.ValueOrNull = 0D;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rbAluminium);
            this.panel3.Controls.Add(this.rbAluminiumSorption);
            this.panel3.Location = new Point(168, 134);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(224, 54);
            this.panel3.TabIndex = 8;
            // 
            // rbAluminium
            // 
            this.rbAluminium.AutoSize = true;
            this.rbAluminium.Checked = true;
            this.rbAluminium.Font = standardFont;
            this.rbAluminium.ImeMode = ImeMode.NoControl;
            this.rbAluminium.Location = new Point(5, 4);
            this.rbAluminium.Name = "rbAluminium";
            this.rbAluminium.Size = new Size(87, 20);
            this.rbAluminium.TabIndex = 0;
            this.rbAluminium.TabStop = true;
            this.rbAluminium.Text = "Aluminium";
            this.rbAluminium.UseVisualStyleBackColor = true;
            // 
            // rbAluminiumSorption
            // 
            this.rbAluminiumSorption.AutoSize = true;
            this.rbAluminiumSorption.Font = standardFont;
            this.rbAluminiumSorption.ImeMode = ImeMode.NoControl;
            this.rbAluminiumSorption.Location = new Point(5, 30);
            this.rbAluminiumSorption.Name = "rbAluminiumSorption";
            this.rbAluminiumSorption.Size = new Size(140, 20);
            this.rbAluminiumSorption.TabIndex = 1;
            this.rbAluminiumSorption.Text = "Aluminium Sorption";
            this.rbAluminiumSorption.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbSaugseitigSaugSeitig);
            this.panel2.Controls.Add(this.rbSaugseitigDruckseitig);
            this.panel2.Location = new Point(400, 134);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(224, 54);
            this.panel2.TabIndex = 10;
            // 
            // rbSaugseitigSaugSeitig
            // 
            this.rbSaugseitigSaugSeitig.AutoSize = true;
            this.rbSaugseitigSaugSeitig.Checked = true;
            this.rbSaugseitigSaugSeitig.Font = standardFont;
            this.rbSaugseitigSaugSeitig.ImeMode = ImeMode.NoControl;
            this.rbSaugseitigSaugSeitig.Location = new Point(5, 6);
            this.rbSaugseitigSaugSeitig.Name = "rbSaugseitigSaugSeitig";
            this.rbSaugseitigSaugSeitig.Size = new Size(154, 20);
            this.rbSaugseitigSaugSeitig.TabIndex = 0;
            this.rbSaugseitigSaugSeitig.TabStop = true;
            this.rbSaugseitigSaugSeitig.Text = "saugseitig-saugseitig";
            this.rbSaugseitigSaugSeitig.UseVisualStyleBackColor = true;
            // 
            // rbSaugseitigDruckseitig
            // 
            this.rbSaugseitigDruckseitig.AutoSize = true;
            this.rbSaugseitigDruckseitig.Font = standardFont;
            this.rbSaugseitigDruckseitig.ImeMode = ImeMode.NoControl;
            this.rbSaugseitigDruckseitig.Location = new Point(5, 30);
            this.rbSaugseitigDruckseitig.Name = "rbSaugseitigDruckseitig";
            this.rbSaugseitigDruckseitig.Size = new Size(157, 20);
            this.rbSaugseitigDruckseitig.TabIndex = 1;
            this.rbSaugseitigDruckseitig.Text = "saugseitig-druckseitig";
            this.rbSaugseitigDruckseitig.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbÜbereinander);
            this.panel1.Controls.Add(this.rbNebeneinander);
            this.panel1.Location = new Point(168, 48);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(224, 56);
            this.panel1.TabIndex = 7;
            // 
            // rbÜbereinander
            // 
            this.rbÜbereinander.AutoSize = true;
            this.rbÜbereinander.Checked = true;
            this.rbÜbereinander.Font = standardFont;
            this.rbÜbereinander.ImeMode = ImeMode.NoControl;
            this.rbÜbereinander.Location = new Point(5, 5);
            this.rbÜbereinander.Name = "rbÜbereinander";
            this.rbÜbereinander.Size = new Size(170, 20);
            this.rbÜbereinander.TabIndex = 0;
            this.rbÜbereinander.TabStop = true;
            this.rbÜbereinander.Text = "Luftströme übereinander";
            this.rbÜbereinander.UseVisualStyleBackColor = true;
            // 
            // rbNebeneinander
            // 
            this.rbNebeneinander.AutoSize = true;
            this.rbNebeneinander.Font = standardFont;
            this.rbNebeneinander.ImeMode = ImeMode.NoControl;
            this.rbNebeneinander.Location = new Point(5, 31);
            this.rbNebeneinander.Name = "rbNebeneinander";
            this.rbNebeneinander.Size = new Size(181, 20);
            this.rbNebeneinander.TabIndex = 1;
            this.rbNebeneinander.Text = "Luftströme nebeneinander";
            this.rbNebeneinander.UseVisualStyleBackColor = true;
            // 
            // groupBoxAbmessungen
            // 
            this.groupBoxAbmessungen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxAbmessungen.Controls.Add(this.txtLängeManuell);
            this.groupBoxAbmessungen.Controls.Add(this.lblAccublocMillimeter);
            this.groupBoxAbmessungen.Controls.Add(this.txtPreis);
            this.groupBoxAbmessungen.Controls.Add(this.txtGewicht);
            this.groupBoxAbmessungen.Controls.Add(this.lblGewicht);
            this.groupBoxAbmessungen.Controls.Add(this.lblPreis);
            this.groupBoxAbmessungen.Controls.Add(this.tauscherBildControl);
            this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungSpeicherlänge);
            this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungLänge);
            this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungHöhe);
            this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungBreite);
            this.groupBoxAbmessungen.Controls.Add(this.lblAbmessungBreite);
            this.groupBoxAbmessungen.Controls.Add(this.lblAbmessungHöhe);
            this.groupBoxAbmessungen.Controls.Add(this.lblAbmessungSpeicherlänge);
            this.groupBoxAbmessungen.Controls.Add(this.lblAbmessungLänge);
            this.groupBoxAbmessungen.Controls.Add(this.lblAbmessungLängeManuell);
            this.groupBoxAbmessungen.Font = fettFont;
            this.groupBoxAbmessungen.Location = new Point(0, 201);
            this.groupBoxAbmessungen.Name = "groupBoxAbmessungen";
            this.groupBoxAbmessungen.Size = new Size(781, 307);
            this.groupBoxAbmessungen.TabIndex = 0;
            this.groupBoxAbmessungen.TabStop = false;
            this.groupBoxAbmessungen.Text = "Abmessungen";
            // 
            // txtLängeManuell
            // 
            this.txtLängeManuell.Font = standardFont;
            this.txtLängeManuell.Location = new Point(128, 96);
            this.txtLängeManuell.Margin = new Padding(4);
            this.txtLängeManuell.MaxValue = 10000000D;
            this.txtLängeManuell.MinValue = 0D;
            this.txtLängeManuell.Name = "txtLängeManuell";
            this.txtLängeManuell.PhysicalQuantityType = PhysicalQuantityType.Length;
            this.txtLängeManuell.Precision = 0;
            this.txtLängeManuell.Size = new Size(50, 22);
            this.txtLängeManuell.TabIndex = 1000;
            this.txtLängeManuell.Value = 0D;
            this.txtLängeManuell.ValueOrNull = 0D;
            // 
            // lblAccublocMillimeter
            // 
            this.lblAccublocMillimeter.AutoSize = true;
            this.lblAccublocMillimeter.Font = standardFont;
            this.lblAccublocMillimeter.ImeMode = ImeMode.NoControl;
            this.lblAccublocMillimeter.Location = new Point(178, 99);
            this.lblAccublocMillimeter.Name = "lblAccublocMillimeter";
            this.lblAccublocMillimeter.Size = new Size(30, 16);
            this.lblAccublocMillimeter.TabIndex = 41;
            this.lblAccublocMillimeter.Text = "mm";
            // 
            // txtPreis
            // 
            this.txtPreis.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPreis.BackColor = SystemColors.Control;
            this.txtPreis.Font = standardFont;
            this.txtPreis.Location = new Point(602, 23);
            this.txtPreis.Name = "txtPreis";
            this.txtPreis.ReadOnly = true;
            this.txtPreis.Size = new Size(171, 22);
            this.txtPreis.TabIndex = 38;
            this.txtPreis.TabStop = false;
            // 
            // txtGewicht
            // 
            this.txtGewicht.BackColor = SystemColors.Control;
            this.txtGewicht.Font = standardFont;
            this.txtGewicht.Location = new Point(330, 23);
            this.txtGewicht.Name = "txtGewicht";
            this.txtGewicht.ReadOnly = true;
            this.txtGewicht.Size = new Size(170, 22);
            this.txtGewicht.TabIndex = 39;
            this.txtGewicht.TabStop = false;
            // 
            // lblGewicht
            // 
            this.lblGewicht.Font = standardFont;
            this.lblGewicht.ImeMode = ImeMode.NoControl;
            this.lblGewicht.Location = new Point(223, 26);
            this.lblGewicht.Name = "lblGewicht";
            this.lblGewicht.Size = new Size(101, 16);
            this.lblGewicht.TabIndex = 36;
            this.lblGewicht.Text = "Gewicht:";
            this.lblGewicht.TextAlign = ContentAlignment.TopRight;
            // 
            // lblPreis
            // 
            this.lblPreis.Font = standardFont;
            this.lblPreis.ImeMode = ImeMode.NoControl;
            this.lblPreis.Location = new Point(506, 25);
            this.lblPreis.Name = "lblPreis";
            this.lblPreis.Size = new Size(93, 16);
            this.lblPreis.TabIndex = 37;
            this.lblPreis.Text = "Preis:";
            this.lblPreis.TextAlign = ContentAlignment.TopRight;
            // 
            // tauscherBildControl
            // 
            this.tauscherBildControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tauscherBildControl.BackColor = Color.White;
            this.tauscherBildControl.Location = new Point(217, 50);
            this.tauscherBildControl.Margin = new Padding(6, 5, 6, 5);
            this.tauscherBildControl.Name = "tauscherBildControl";
            this.tauscherBildControl.Size = new Size(555, 249);
            this.tauscherBildControl.TabIndex = 35;
            // 
            // txtAbmessungSpeicherlänge
            // 
            this.txtAbmessungSpeicherlänge.BackColor = SystemColors.Control;
            this.txtAbmessungSpeicherlänge.Font = standardFont;
            this.txtAbmessungSpeicherlänge.Location = new Point(128, 120);
            this.txtAbmessungSpeicherlänge.Margin = new Padding(4);
            this.txtAbmessungSpeicherlänge.Name = "txtAbmessungSpeicherlänge";
            this.txtAbmessungSpeicherlänge.PhysicalQuantityType = PhysicalQuantityType.Length;
            this.txtAbmessungSpeicherlänge.ReadOnly = true;
            this.txtAbmessungSpeicherlänge.Size = new Size(79, 22);
            this.txtAbmessungSpeicherlänge.TabIndex = 31;
            this.txtAbmessungSpeicherlänge.TabStop = false;
            this.txtAbmessungSpeicherlänge.TextAlign = HorizontalAlignment.Right;
            // 
            // txtAbmessungLänge
            // 
            this.txtAbmessungLänge.BackColor = SystemColors.Control;
            this.txtAbmessungLänge.Font = standardFont;
            this.txtAbmessungLänge.Location = new Point(128, 71);
            this.txtAbmessungLänge.Margin = new Padding(4);
            this.txtAbmessungLänge.Name = "txtAbmessungLänge";
            this.txtAbmessungLänge.PhysicalQuantityType = PhysicalQuantityType.Length;
            this.txtAbmessungLänge.ReadOnly = true;
            this.txtAbmessungLänge.Size = new Size(81, 22);
            this.txtAbmessungLänge.TabIndex = 32;
            this.txtAbmessungLänge.TabStop = false;
            this.txtAbmessungLänge.TextAlign = HorizontalAlignment.Right;
            // 
            // txtAbmessungHöhe
            // 
            this.txtAbmessungHöhe.BackColor = SystemColors.Control;
            this.txtAbmessungHöhe.Font = standardFont;
            this.txtAbmessungHöhe.Location = new Point(128, 23);
            this.txtAbmessungHöhe.Margin = new Padding(4);
            this.txtAbmessungHöhe.Name = "txtAbmessungHöhe";
            this.txtAbmessungHöhe.PhysicalQuantityType = PhysicalQuantityType.Length;
            this.txtAbmessungHöhe.ReadOnly = true;
            this.txtAbmessungHöhe.Size = new Size(80, 22);
            this.txtAbmessungHöhe.TabIndex = 34;
            this.txtAbmessungHöhe.TabStop = false;
            this.txtAbmessungHöhe.TextAlign = HorizontalAlignment.Right;
            // 
            // txtAbmessungBreite
            // 
            this.txtAbmessungBreite.BackColor = SystemColors.Control;
            this.txtAbmessungBreite.Font = standardFont;
            this.txtAbmessungBreite.Location = new Point(128, 47);
            this.txtAbmessungBreite.Margin = new Padding(4);
            this.txtAbmessungBreite.Name = "txtAbmessungBreite";
            this.txtAbmessungBreite.PhysicalQuantityType = PhysicalQuantityType.Length;
            this.txtAbmessungBreite.ReadOnly = true;
            this.txtAbmessungBreite.Size = new Size(80, 22);
            this.txtAbmessungBreite.TabIndex = 33;
            this.txtAbmessungBreite.TabStop = false;
            this.txtAbmessungBreite.TextAlign = HorizontalAlignment.Right;
            // 
            // lblAbmessungBreite
            // 
            this.lblAbmessungBreite.AutoEllipsis = true;
            this.lblAbmessungBreite.Font = standardFont;
            this.lblAbmessungBreite.ImeMode = ImeMode.NoControl;
            this.lblAbmessungBreite.Location = new Point(8, 50);
            this.lblAbmessungBreite.Name = "lblAbmessungBreite";
            this.lblAbmessungBreite.Size = new Size(114, 16);
            this.lblAbmessungBreite.TabIndex = 27;
            this.lblAbmessungBreite.Text = "Breite (B):";
            // 
            // lblAbmessungHöhe
            // 
            this.lblAbmessungHöhe.AutoEllipsis = true;
            this.lblAbmessungHöhe.Font = standardFont;
            this.lblAbmessungHöhe.ImeMode = ImeMode.NoControl;
            this.lblAbmessungHöhe.Location = new Point(8, 26);
            this.lblAbmessungHöhe.Name = "lblAbmessungHöhe";
            this.lblAbmessungHöhe.Size = new Size(114, 16);
            this.lblAbmessungHöhe.TabIndex = 28;
            this.lblAbmessungHöhe.Text = "Höhe (H):";
            // 
            // lblAbmessungSpeicherlänge
            // 
            this.lblAbmessungSpeicherlänge.AutoEllipsis = true;
            this.lblAbmessungSpeicherlänge.Font = standardFont;
            this.lblAbmessungSpeicherlänge.ImeMode = ImeMode.NoControl;
            this.lblAbmessungSpeicherlänge.Location = new Point(7, 123);
            this.lblAbmessungSpeicherlänge.Name = "lblAbmessungSpeicherlänge";
            this.lblAbmessungSpeicherlänge.Size = new Size(114, 16);
            this.lblAbmessungSpeicherlänge.TabIndex = 30;
            this.lblAbmessungSpeicherlänge.Text = "Speicherlänge:";
            // 
            // lblAbmessungLänge
            // 
            this.lblAbmessungLänge.AutoEllipsis = true;
            this.lblAbmessungLänge.Font = standardFont;
            this.lblAbmessungLänge.ImeMode = ImeMode.NoControl;
            this.lblAbmessungLänge.Location = new Point(8, 74);
            this.lblAbmessungLänge.Name = "lblAbmessungLänge";
            this.lblAbmessungLänge.Size = new Size(114, 16);
            this.lblAbmessungLänge.TabIndex = 29;
            this.lblAbmessungLänge.Text = "Länge (L):";
            // 
            // lblAbmessungLängeManuell
            // 
            this.lblAbmessungLängeManuell.AutoEllipsis = true;
            this.lblAbmessungLängeManuell.Font = standardFont;
            this.lblAbmessungLängeManuell.ImeMode = ImeMode.NoControl;
            this.lblAbmessungLängeManuell.Location = new Point(8, 98);
            this.lblAbmessungLängeManuell.Name = "lblAbmessungLängeManuell";
            this.lblAbmessungLängeManuell.Size = new Size(114, 16);
            this.lblAbmessungLängeManuell.TabIndex = 30;
            this.lblAbmessungLängeManuell.Text = "Länge manuell (L)";
            // 
            // AccublocControl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.groupBoxAbmessungen);
            this.Controls.Add(this.groupBoxAufbau);
            this.Name = "AccublocControl";
            this.Size = new Size(781, 507);
            this.groupBoxAufbau.ResumeLayout(false);
            this.groupBoxAufbau.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBoxAbmessungen.ResumeLayout(false);
            this.groupBoxAbmessungen.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Eintrag der Gerätetyp-ComboBox.
        /// </summary>
        internal sealed class KundentypEintrag
        {
            /// <summary>
            /// Customer type row; null marks the user-defined entry.
            /// </summary>
            public KundentypenRow Row { get; private set; }

            internal KundentypEintrag(KundentypenRow row)
            {
                Row = row;
            }

            /// <summary>
            /// The combo displays this text: the row's type name, or the translated user-defined
            /// text.
            /// </summary>
            public override string ToString()
            {
                if (!IstBenutzerDefiniert)
                {
                    return Row.KUNDTYP;
                }
                return TextService.Get("Accubloc.Benutzerdefiniert");
            }

            public bool IstBenutzerDefiniert
            {
                get { return Row == null; }
            }
        }

        /// <summary>
        /// Eintrag der Speicherlängen-ComboBox.
        /// </summary>
        internal class AccublocTypEintrag
        {
            /// <summary>
            /// Type string as listed by AccublocDatenpunkte; it is compared with
            /// Accubloc.AccublocTyp to find and restore selections.
            /// </summary>
            public string Typ { get; private set; }

            public int Speicherlänge { get; private set; }

            public AccublocTypEintrag(string typ)
            {
                Typ = typ;
                // The first character of the type, times 100, gives the storage length; for
                // example, type "7B" yields 700. A non-digit first character makes the parse
                // throw.
                Speicherlänge = int.Parse(Typ.Substring(0, 1), CultureInfo.InvariantCulture) * 100;
            }

            public override string ToString()
            {
                // The display text is the length, a dash and the second character, e.g. "700-B"; a
                // type shorter than two characters makes Substring throw.
                string kennung = Typ.Substring(1, 1);
                return Speicherlänge.ToString(CultureInfo.InvariantCulture) + "-" + kennung;
            }
        }
    }
}
