/*
 * Edits the entry conditions of two air streams for a TauscherParameter model: the exhaust stream
 * (Fortluft boxes, stored in m_Tauscher.Abluft) and the outdoor stream (Aussenluft). Each stream
 * has an amount, a temperature, an alternative humidity (relative humidity in percent or a
 * temperature-typed humidity, chosen by the unit system manager), an absolute humidity, and a
 * read-only enthalpy box. Initialize must run first, because it stores the model and the manager
 * and subscribes the input handlers; ResetControls then loads the model into the boxes. Each
 * ValueChanged handler writes the edited value into the model, derives the companion humidity
 * through the model's HX formulas, refreshes enthalpy and wet temperature, and raises
 * RequestWerteBerechnen. The flags m_InResetControls and m_AktualisiereFeuchte keep programmatic
 * box writes from feeding back into the handlers, and a value of -1 in the model marks a missing
 * input.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using CalvoNor.Net;
using CalvoNor.Net.Properties;

namespace CalvoNor.Net
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Control das für die Eingabe der Fortluft/Abluft-Parameter und Außenluft-Parameter zuständig ist.
    /// </summary>
    internal partial class EintrittControl : UserControl
    {
        #region Fields

        /// <summary>
        /// The model that every handler reads and writes. The parameterless constructor leaves it
        /// null, so any method that dereferences it needs Initialize or the TauscherParameter
        /// constructor to have run first.
        /// </summary>
        private TauscherParameter m_Tauscher;
        private bool m_AktualisiereFeuchte; // Um die Feuchte-Textboxen zu sperren, wenn sie gerade programmatisch aktualisiert werden.
        /// <summary>
        /// Temperature and absolute humidity limits for the Abluft boxes; the next field holds
        /// those for the Aussenluft boxes. The constructor sets both to DefaultEintrittMinMaxWerte,
        /// and ResetMinMaxWerte replaces them and applies them to the boxes.
        /// </summary>
        private IEintrittMinMaxWerte m_AbluftMinMaxWerte;
        private IEintrittMinMaxWerte m_AussenluftMinMaxWerte;
        /// <summary>
        /// Set while ResetControls loads the boxes, and around the single amount writes in
        /// SetzeVolumenstromTyp. While it is true, every ValueChanged handler returns at once, so
        /// loading neither writes back into m_Tauscher nor raises RequestWerteBerechnen.
        /// </summary>
        private bool m_InResetControls;
        /// <summary>
        /// Supplies AlternativeHumidityInputType, which decides whether the alternative humidity
        /// boxes hold percent or a temperature. Initialize subscribes to its PropertyChanged event.
        /// </summary>
        private LocalUnitSystemManager m_UnitSystemManager;

        #endregion

        #region Typen

        /// <summary>
        /// Tells the shared helpers which stream's boxes and model entry to update. Fortluft
        /// selects the Fortluft boxes and m_Tauscher.Abluft, and Aussenluft selects the Aussenluft
        /// boxes and m_Tauscher.Aussenluft.
        /// </summary>
        public enum LuftTyp
        {
            Fortluft = 0,
            Aussenluft = 1,
        }

        #endregion

        #region Construction

        /// <summary>
        /// Sets default limits before InitializeComponent and wires only the two enthalpy boxes. It
        /// does not call Initialize, so no input handler is attached and m_Tauscher stays null
        /// until Initialize runs.
        /// </summary>
        public EintrittControl()
        {
            m_AbluftMinMaxWerte = new DefaultEintrittMinMaxWerte();
            m_AussenluftMinMaxWerte = new DefaultEintrittMinMaxWerte();
            InitializeComponent();

            // Each enthalpy output box raises this event to get the temperature and absolute
            // humidity of its own stream, and the two handlers below answer from the input boxes
            // of the matching stream.
            txtEnthalpieAbluft.ConverterParameterRequested += TxtEnthalpieAbluft_ConverterParameterRequested;
            txtEnthalpieAussenluft.ConverterParameterRequested += TxtEnthalpieAussenluft_ConverterParameterRequested;
        }

        private void TxtEnthalpieAbluft_ConverterParameterRequested(object sender, ConverterParameterRequestedEventArgs e)
        {
            // The Abluft enthalpy box is paired with the Fortluft temperature and absolute
            // humidity boxes, because both names refer to the same stream, m_Tauscher.Abluft.
            e.ConverterParameter = new EnthalpieConverterParameters(txtTemperaturFortluft.Value, txtAbsFeuchteFortluft.Value);
        }

        private void TxtEnthalpieAussenluft_ConverterParameterRequested(object sender, ConverterParameterRequestedEventArgs e)
        {
            e.ConverterParameter = new EnthalpieConverterParameters(txtTemperaturAussenluft.Value, txtAbsFeuchteAussenluft.Value);
        }

        /// <summary>
        /// Ruft eine neue Instanz von <see cref="EintrittControl"/> auf.
        /// </summary>
        public EintrittControl(TauscherParameter tauscher)
            : this()
		{
            // Chains to the parameterless constructor, then initializes with a new
            // LocalUnitSystemManager created from the global manager's UnitSystem, so later
            // changes to this control's humidity input type go through that local manager.
            Initialize(tauscher, new LocalUnitSystemManager(AllgemeineParameter.GlobalUnitSystemManager.UnitSystem));
        }

        #endregion

        #region Ereignisse

        /// <summary>
        /// Wird aufgerufen, wenn etwas am Control geändert wird, wodurch die Werte neu berechnet werden können.
        /// </summary>
        public event EventHandler RequestWerteBerechnen;

        #endregion

        #region Eigentliche Methoden

        /// <summary>
        /// Rejects null arguments, stores the model and the manager, and subscribes every input
        /// handler. Each call adds another set of subscriptions, so calling it twice makes each
        /// handler run twice per event.
        /// </summary>
        public void Initialize(TauscherParameter tauscher, LocalUnitSystemManager unitSystemManager)
        {
            if (tauscher == null)
            {
                throw new ArgumentNullException("tauscher");
            }
            if (unitSystemManager == null)
            {
                throw new ArgumentNullException("unitSystemManager");
            }

            m_Tauscher = tauscher;
            m_UnitSystemManager = unitSystemManager;
            // Any property change on the manager switches the alternative humidity boxes and
            // recomputes the absolute humidities; see m_UnitSystemManager_PropertyChanged.
            m_UnitSystemManager.PropertyChanged += m_UnitSystemManager_PropertyChanged;

            // Every input box gets a ValueChanged handler that writes the model. The temperature
            // and both humidity boxes also get an ExtendedInputValidation handler that decides
            // whether a typed value is accepted, while the two amount boxes get none.
            txtMengeFortluft.ValueChanged += txtMengeFortluft_ValueChanged;
            txtTemperaturFortluft.ExtendedInputValidation += txtTemperaturFortluft_ExtendedInputValidation;
            txtTemperaturFortluft.ValueChanged += txtTemperaturFortluft_ValueChanged;
            txtRelFeuchteFortluft.ExtendedInputValidation += txtRelFeuchteFortluft_ExtendedInputValidation;
            txtRelFeuchteFortluft.ValueChanged += txtRelFeuchteFortluft_ValueChanged;
            txtAbsFeuchteFortluft.ExtendedInputValidation += txtAbsFeuchteFortluft_ExtendedInputValidation;
            txtAbsFeuchteFortluft.ValueChanged += txtAbsFeuchteFortluft_ValueChanged;
            txtMengeAussenluft.ValueChanged += txtMengeAussenluft_ValueChanged;
            txtTemperaturAussenluft.ExtendedInputValidation += txtTemperaturAussenluft_ExtendedInputValidation;
            txtTemperaturAussenluft.ValueChanged += txtTemperaturAussenluft_ValueChanged;
            txtRelFeuchteAussenluft.ExtendedInputValidation += txtRelFeuchteAussenluft_ExtendedInputValidation;
            txtRelFeuchteAussenluft.ValueChanged += txtRelFeuchteAussenluft_ValueChanged;
            txtAbsFeuchteAussenluft.ExtendedInputValidation += txtAbsFeuchteAussenluft_ExtendedInputValidation;
            txtAbsFeuchteAussenluft.ValueChanged += txtAbsFeuchteAussenluft_ValueChanged;

            // Brings the relative humidity boxes into the current input mode. It must come after
            // m_Tauscher is assigned, because a mode change recomputes the box values from the
            // model's relative humidity.
            AlternativeFeuchteUmschalten();
        }

        /// <summary>
        /// Loads the model into every box while m_InResetControls suppresses the ValueChanged
        /// handlers. Out-of-range humidities are corrected in the model itself, and the absolute
        /// humidity and enthalpy are recomputed in the finally block. When vorbelegen is false,
        /// both amount boxes end up empty.
        /// </summary>
        public void ResetControls(bool vorbelegen, IEintrittMinMaxWerte abluftMinMaxWerte, IEintrittMinMaxWerte aussenluftMinMaxWerte)
        {
            m_InResetControls = true;
            try
            {
                // Applies the new temperature and absolute humidity limits before any value is
                // written to those boxes in this method.
                ResetMinMaxWerte(abluftMinMaxWerte, aussenluftMinMaxWerte);

                // Gives the amount boxes the quantity type that matches m_Tauscher.StromTyp before
                // their values are set.
                AktualisiereEinheiten();

                // Damit die Min- und Max-Werte erhalten bleiben!
                txtMengeAussenluft.MinValue = 0;
                txtMengeFortluft.MinValue = 0;
                // The amount range is fixed here at 0 to 1,000,000 for both streams, independent
                // of the limits objects passed in.
                txtMengeAussenluft.MaxValue = 1000000;
                txtMengeFortluft.MaxValue = 1000000;

                // An amount of zero or less, including the -1 marker, is shown as an empty,
                // invalid box rather than as a number.
                if (m_Tauscher.Aussenluft.Eintritt.Menge <= 0)
                {
                    txtMengeAussenluft.SetInvalid();
                }
                else
                {
                    txtMengeAussenluft.Value = m_Tauscher.Aussenluft.Eintritt.Menge;
                }

                if (m_Tauscher.Abluft.Eintritt.Menge <= 0)
                {
                    txtMengeFortluft.SetInvalid();
                }
                else
                {
                    txtMengeFortluft.Value = m_Tauscher.Abluft.Eintritt.Menge;
                }

                // A temperature of 100 or more zeroes both humidities in the model before the
                // humidity boxes are loaded, so those boxes then show 0.
                txtTemperaturFortluft.Value = m_Tauscher.Abluft.Eintritt.Temperatur;
                if (m_Tauscher.Abluft.Eintritt.Temperatur >= 100.0)
                {
                    m_Tauscher.Abluft.Eintritt.RelativeFeuchte = 0.0;
                    m_Tauscher.Abluft.Eintritt.AbsoluteFeuchte = 0.0;
                }
                txtTemperaturAussenluft.Value = m_Tauscher.Aussenluft.Eintritt.Temperatur;
                if (m_Tauscher.Aussenluft.Eintritt.Temperatur >= 100.0)
                {
                    m_Tauscher.Aussenluft.Eintritt.RelativeFeuchte = 0.0;
                    m_Tauscher.Aussenluft.Eintritt.AbsoluteFeuchte = 0.0;
                }
                // A negative relative humidity leaves the box invalid, and a value above 100 is
                // clamped in the model. For example, 104 becomes 100 and is then loaded through
                // the next branch.
                if (m_Tauscher.Abluft.Eintritt.RelativeFeuchte < 0.0)
                {
                    txtRelFeuchteFortluft.SetInvalid();
                }
                else if (m_Tauscher.Abluft.Eintritt.RelativeFeuchte > 100.0)
                {
                    m_Tauscher.Abluft.Eintritt.RelativeFeuchte = 100.0;
                }
                // The box receives the alternative humidity, not the raw percentage. In
                // wet-temperature mode, 0 percent arrives as NaN and a failed conversion arrives
                // as null.
                if (m_Tauscher.Abluft.Eintritt.RelativeFeuchte >= 0.0)
                {
                    txtRelFeuchteFortluft.ValueOrNull = HoleAlternativeFeuchte(m_Tauscher.Abluft.Eintritt.RelativeFeuchte, m_Tauscher.Abluft.Eintritt.Temperatur);
                }
                if (m_Tauscher.Aussenluft.Eintritt.RelativeFeuchte < 0.0)
                {
                    txtRelFeuchteAussenluft.SetInvalid();
                }
                else if (m_Tauscher.Aussenluft.Eintritt.RelativeFeuchte > 100.0)
                {
                    m_Tauscher.Aussenluft.Eintritt.RelativeFeuchte = 100.0;
                }
                if (m_Tauscher.Aussenluft.Eintritt.RelativeFeuchte >= 0.0)
                {
                    txtRelFeuchteAussenluft.ValueOrNull = HoleAlternativeFeuchte(m_Tauscher.Aussenluft.Eintritt.RelativeFeuchte, m_Tauscher.Aussenluft.Eintritt.Temperatur);
                }

                // The absolute humidity boxes are loaded directly from the model; a negative
                // value, such as -1, leaves them invalid.
                if (m_Tauscher.Abluft.Eintritt.AbsoluteFeuchte < 0.0)
                {
                    txtAbsFeuchteFortluft.SetInvalid();
                }
                else
                {
                    txtAbsFeuchteFortluft.Value = m_Tauscher.Abluft.Eintritt.AbsoluteFeuchte;
                }
                if (m_Tauscher.Aussenluft.Eintritt.AbsoluteFeuchte < 0.0)
                {
                    txtAbsFeuchteAussenluft.SetInvalid();
                }
                else
                {
                    txtAbsFeuchteAussenluft.Value = m_Tauscher.Aussenluft.Eintritt.AbsoluteFeuchte;
                }

                // Humidity entry is blocked for both streams if either temperature is strictly
                // above 100. For example, Abluft at 120 and Aussenluft at 20 disable all four
                // humidity boxes. At exactly 100, the model humidities were zeroed above, but the
                // boxes stay enabled.
                bool value = !((m_Tauscher.Abluft.Eintritt.Temperatur > 100.0) || (m_Tauscher.Aussenluft.Eintritt.Temperatur > 100.0));
                txtRelFeuchteFortluft.Enabled = value;
                txtAbsFeuchteFortluft.Enabled = value;
                txtRelFeuchteAussenluft.Enabled = value;
                txtAbsFeuchteAussenluft.Enabled = value;
                // Without vorbelegen, both amounts are cleared in the UI. Because the handlers are
                // suppressed, the model keeps its amounts until an amount is edited or set again.
                if (!vorbelegen)
                {
                    txtMengeAussenluft.SetInvalid();
                    txtMengeFortluft.SetInvalid();
                }            
            }
            finally
            {
                // This runs in finally, so the recomputation happens even if loading throws. The
                // flag is cleared first, so any ValueChanged raised by these writes reaches the
                // handlers, where m_AktualisiereFeuchte stops the reverse humidity computation.
                m_InResetControls = false;
                // Passes the model's relative humidity, which was possibly clamped or zeroed
                // above. A negative value makes the absolute humidity box invalid.
                AktualisiereAbsoluteFeuchteUndEnthalpie(m_Tauscher, txtTemperaturFortluft, txtAbsFeuchteFortluft, m_Tauscher.Abluft.Eintritt.RelativeFeuchte, LuftTyp.Fortluft, false);
                AktualisiereAbsoluteFeuchteUndEnthalpie(m_Tauscher, txtTemperaturAussenluft, txtAbsFeuchteAussenluft, m_Tauscher.Aussenluft.Eintritt.RelativeFeuchte, LuftTyp.Aussenluft, false);
            }
        }

        /// <summary>
        /// Switches both alternative humidity boxes between percent mode, with a 0 to 100 range and
        /// no quantity type, and temperature mode, with the Temperature quantity type. The
        /// ValueChanged handlers are detached while doing so, so the range changes and new values
        /// do not write into the model.
        /// </summary>
        private void AlternativeFeuchteUmschalten()
        {
            bool needRecalculate = false;
            txtRelFeuchteFortluft.ValueChanged -= txtRelFeuchteFortluft_ValueChanged; // notwendig, da sich sonst der Luftmengen-Typ ändert
            txtRelFeuchteAussenluft.ValueChanged -= txtRelFeuchteAussenluft_ValueChanged; // notwendig, da sich sonst der Luftmengen-Typ ändert
            if (m_UnitSystemManager.AlternativeHumidityInputType == AlternativeHumidityInputType.RelativeHumidity)
            {
                // Only the Aussenluft box is tested, because this method always changes both boxes
                // together. Nothing is rewritten when the boxes already match the mode.
                if (txtRelFeuchteAussenluft.PhysicalQuantityType != null)
                {
                    txtRelFeuchteFortluft.MinValue = 0;
                    txtRelFeuchteFortluft.MaxValue = 100;
                    txtRelFeuchteFortluft.PhysicalQuantityType = null;
                    txtRelFeuchteAussenluft.MinValue = 0;
                    txtRelFeuchteAussenluft.MaxValue = 100;
                    txtRelFeuchteAussenluft.PhysicalQuantityType = null;
                    needRecalculate = true;
                }
            }
            else
            {
                if (txtRelFeuchteAussenluft.PhysicalQuantityType == null)
                {
                    txtRelFeuchteFortluft.MinValue = 0;
                    txtRelFeuchteFortluft.MaxValue = 0;
                    txtRelFeuchteFortluft.PhysicalQuantityType = PhysicalQuantityType.Temperature;
                    txtRelFeuchteAussenluft.MinValue = 0;
                    txtRelFeuchteAussenluft.MaxValue = 0;
                    txtRelFeuchteAussenluft.PhysicalQuantityType = PhysicalQuantityType.Temperature;
                    needRecalculate = true;
                }
            }

            if (needRecalculate)
            {
                // The values are rebuilt from the model's relative humidity, so the physical state
                // survives the switch. For example, 50 percent at 20 degrees shows 50 in percent
                // mode and the HX wet temperature in temperature mode.
                txtRelFeuchteFortluft.ValueOrNull = HoleAlternativeFeuchte(m_Tauscher.Abluft.Eintritt.RelativeFeuchte, m_Tauscher.Abluft.Eintritt.Temperatur);
                txtRelFeuchteAussenluft.ValueOrNull = HoleAlternativeFeuchte(m_Tauscher.Aussenluft.Eintritt.RelativeFeuchte, m_Tauscher.Aussenluft.Eintritt.Temperatur);
            }
            // The handlers are reattached on every path, including when no switch was needed.
            txtRelFeuchteFortluft.ValueChanged += txtRelFeuchteFortluft_ValueChanged;
            txtRelFeuchteAussenluft.ValueChanged += txtRelFeuchteAussenluft_ValueChanged;
        }

        /// <summary>
        /// Reads the boxes, not the model. An invalid box yields null, so the caller can tell a
        /// missing amount from a number.
        /// </summary>
        public void HoleVolumen(out double? aussenluftMenge, out double? abluftMenge)
        {
            aussenluftMenge = null;
            abluftMenge = null;

            if (txtMengeAussenluft.IsValid)
            {
                aussenluftMenge = txtMengeAussenluft.Value;
            }
            if (txtMengeFortluft.IsValid)
            {
                abluftMenge = txtMengeFortluft.Value;
            }
        }

        /// <summary>
        /// A null argument leaves that box untouched. Each given amount is written to its box and
        /// copied into the model, and a single recalculation request is raised at the end, even
        /// when both arguments are null.
        /// </summary>
        public void SetzeVolumen(double? aussenluftMenge, double? abluftMenge)
        {
            if (aussenluftMenge.HasValue)
            {
                txtMengeAussenluft.Value = aussenluftMenge.Value;
                MengeAussenluftAnpassen();
            }
            if (abluftMenge.HasValue)
            {
                txtMengeFortluft.Value = abluftMenge.Value;
                MengeFortluftAnpassen();
            }
            WerteBerechnen();
        }

        /// <summary>
        /// Rebuilds both relative humidities in the model from the alternative humidity boxes, then
        /// derives the absolute humidities from them. An invalid box passes -1, which makes the
        /// helper clear the absolute humidity box.
        /// </summary>
        public void AktualisiereAbsoluteFeuchteUndEnthalpie()
        {
            m_Tauscher.Aussenluft.Eintritt.RelativeFeuchte = HoleRelativeFeuchte(txtRelFeuchteAussenluft.ValueOrNull, txtTemperaturAussenluft.ValueOrNull);
            m_Tauscher.Abluft.Eintritt.RelativeFeuchte = HoleRelativeFeuchte(txtRelFeuchteFortluft.ValueOrNull, txtTemperaturFortluft.ValueOrNull);

            AktualisiereAbsoluteFeuchteUndEnthalpie(m_Tauscher, txtTemperaturFortluft, txtAbsFeuchteFortluft, txtRelFeuchteFortluft.IsValid ? m_Tauscher.Abluft.Eintritt.RelativeFeuchte : -1.0, LuftTyp.Fortluft, false);
            AktualisiereAbsoluteFeuchteUndEnthalpie(m_Tauscher, txtTemperaturAussenluft, txtAbsFeuchteAussenluft, txtRelFeuchteAussenluft.IsValid ? m_Tauscher.Aussenluft.Eintritt.RelativeFeuchte : -1.0, LuftTyp.Aussenluft, false);
        }

        /// <summary>
        /// Expects m_Tauscher.StromTyp to hold the new flow type already and receives the previous
        /// one. Both amounts are converted between the two types, and an unchanged type returns at
        /// once, so MengeUmwandeln is never asked to convert a type into itself.
        /// </summary>
        public void SetzeVolumenstromTyp(AllgemeineTypen.VolumenstromTyp alterStromTyp)
        {
            AllgemeineTypen.VolumenstromTyp neuerStromTyp = m_Tauscher.StromTyp;

            if (alterStromTyp == neuerStromTyp)
            {
                return; // Nichts ist anders!
            }

            // -1 remains the result when the amount, temperature or absolute humidity of a stream
            // is missing, and that stream's amount then becomes invalid below.
            double neueMengeAussen = -1;
            double neueMengeFort = -1;
            if (txtMengeAussenluft.IsValid && txtTemperaturAussenluft.IsValid && txtAbsFeuchteAussenluft.IsValid)
            {
                // Converts the model amount, which is still in the old units, and not the box
                // text. The relative humidity needed for the effective density is rebuilt from the
                // alternative humidity box.
                neueMengeAussen = MengeUmwandeln(alterStromTyp, neuerStromTyp, m_Tauscher.Aussenluft.Eintritt.Menge, txtTemperaturAussenluft.Value, HoleRelativeFeuchte(txtRelFeuchteAussenluft.Value, txtTemperaturAussenluft.Value));
            }
            if (txtMengeFortluft.IsValid && txtTemperaturFortluft.IsValid && txtAbsFeuchteFortluft.IsValid)
            {
                neueMengeFort = MengeUmwandeln(alterStromTyp, neuerStromTyp, m_Tauscher.Abluft.Eintritt.Menge, txtTemperaturFortluft.Value, HoleRelativeFeuchte(txtRelFeuchteFortluft.Value, txtTemperaturFortluft.Value));
            }

            // The quantity type is switched before the converted values are written, so the boxes
            // interpret the new numbers in the new unit.
            txtMengeFortluft.PhysicalQuantityType = UIUtilities.HolePhysicalQuantityType(neuerStromTyp);
            txtMengeAussenluft.PhysicalQuantityType = txtMengeFortluft.PhysicalQuantityType;

            // The model gets the converted value, or -1, directly, because the box write below is
            // suppressed and does not update it.
            m_Tauscher.Abluft.Eintritt.Menge = neueMengeFort;
            if (neueMengeFort < 0)
            {
                txtMengeFortluft.SetInvalid();
            }
            else
            {
                // The flag around this single write keeps the amount handler from copying the
                // value into the other stream's box or raising a recalculation.
                // MengeFortluftAnpassen then syncs the model from the box.
                m_InResetControls = true;
                txtMengeFortluft.Value = neueMengeFort;
                m_InResetControls = false;
            }
            MengeFortluftAnpassen();

            m_Tauscher.Aussenluft.Eintritt.Menge = neueMengeAussen;
            if (neueMengeAussen < 0)
            {
                txtMengeAussenluft.SetInvalid();
            }
            else
            {
                m_InResetControls = true;
                txtMengeAussenluft.Value = neueMengeAussen;
                m_InResetControls = false;
            }
            MengeAussenluftAnpassen();
        }

        /// <summary>
        /// Stores the limits and applies them only to the temperature and absolute humidity boxes;
        /// the amount and relative humidity boxes keep their own ranges. Both arguments are
        /// dereferenced, so neither may be null.
        /// </summary>
        public void ResetMinMaxWerte(IEintrittMinMaxWerte abluftMinMaxWerte, IEintrittMinMaxWerte aussenluftMinMaxWerte)
        {
            m_AbluftMinMaxWerte = abluftMinMaxWerte;
            m_AussenluftMinMaxWerte = aussenluftMinMaxWerte;

            txtTemperaturFortluft.SetMinMaxValue(m_AbluftMinMaxWerte.MinTemperatur, m_AbluftMinMaxWerte.MaxTemperatur);
            txtAbsFeuchteFortluft.SetMinMaxValue(m_AbluftMinMaxWerte.MinAbsoluteFeuchte, m_AbluftMinMaxWerte.MaxAbsoluteFeuchte);
            txtTemperaturAussenluft.SetMinMaxValue(m_AussenluftMinMaxWerte.MinTemperatur, m_AussenluftMinMaxWerte.MaxTemperatur);
            txtAbsFeuchteAussenluft.SetMinMaxValue(m_AussenluftMinMaxWerte.MinAbsoluteFeuchte, m_AussenluftMinMaxWerte.MaxAbsoluteFeuchte);
        }

        /// <summary>
        /// Gibt die Id der Meldung zurück, die angezeigt werden soll, falls nicht alle Bedingungen
        /// für die Fortluft und Außenluft erfüllt sind.
        /// </summary>
        public string HoleFehlendeEingabeMeldungId()
        {
            // The Abluft checks come first, in the order amount, temperature, alternative humidity
            // and absolute humidity, followed by the same checks for Aussenluft; the first invalid
            // box decides the id. For example, a missing Abluft amount and a missing Abluft
            // temperature return only the amount id. The alternative humidity id depends on the
            // input mode, and null means that every box is valid.
            bool relHumidity = (m_UnitSystemManager.AlternativeHumidityInputType == AlternativeHumidityInputType.RelativeHumidity);

            if (!txtMengeFortluft.IsValid)
            {
                return "Allgemein.Eintritt.Meldungen.AbluftMengeNichtVorhanden";
            }
            if (!txtTemperaturFortluft.IsValid)
            {
                return "Allgemein.Eintritt.Meldungen.AbluftTemperaturNichtVorhanden";
            }
            if (!txtRelFeuchteFortluft.IsValid)
            {
                if (relHumidity)
                {
                    return "Allgemein.Eintritt.Meldungen.AbluftRelativeFeuchteNichtVorhanden";
                }
                else
                {
                    return "Allgemein.Eintritt.Meldungen.AbluftFeuchtTemperaturNichtVorhanden";
                }
            }
            if (!txtAbsFeuchteFortluft.IsValid)
            {
                return "Allgemein.Eintritt.Meldungen.AbluftAbsoluteFeuchteNichtVorhanden";
            }

            if (!txtMengeAussenluft.IsValid)
            {
                return "Allgemein.Eintritt.Meldungen.AussenluftMengeNichtVorhanden";
            }
            if (!txtTemperaturAussenluft.IsValid)
            {
                return "Allgemein.Eintritt.Meldungen.AussenluftTemperaturNichtVorhanden";
            }
            if (!txtRelFeuchteAussenluft.IsValid)
            {
                if (relHumidity)
                {
                    return "Allgemein.Eintritt.Meldungen.AussenluftRelativeFeuchteNichtVorhanden";
                }
                else
                {
                    return "Allgemein.Eintritt.Meldungen.AussenluftFeuchtTemperaturNichtVorhanden";
                }
            }
            if (!txtAbsFeuchteAussenluft.IsValid)
            {
                return "Allgemein.Eintritt.Meldungen.AussenluftAbsoluteFeuchteNichtVorhanden";
            }

            return null;
        }

        #endregion

        #region Eingabe-Ereignisse

        private void txtAbsFeuchteFortluft_ExtendedInputValidation(object sender, ExtendedInputValidationEventArgs e)
        {
            try
            {
                // Computes the relative humidity for the proposed value without writing it. A
                // WinpolyException leaves e.IsValid unset and shows the message.
                AktualisiereAlternativeFeuchteUndEnthalpie(m_Tauscher, txtTemperaturFortluft, txtRelFeuchteFortluft, e.NewValue, LuftTyp.Fortluft, true);
                e.IsValid = true;
            }
            catch (WinpolyException ex)
            {
                MessageBox.Show(ex.GetSpecificMessage(m_UnitSystemManager), "Calvonor.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Stores the new absolute humidity and, unless the value came from
        /// AktualisiereAbsoluteFeuchteUndEnthalpie, derives the alternative humidity from it. That
        /// guard prevents a rel-to-abs-to-rel loop, and the recalculation request is raised even
        /// after a conversion error.
        /// </summary>
        private void txtAbsFeuchteFortluft_ValueChanged(object sender, EventArgs e)
        {
            if (m_InResetControls)
            {
                return;
            }

            try
            {
                m_Tauscher.Abluft.Eintritt.AbsoluteFeuchte = txtAbsFeuchteFortluft.Value;

                if (!m_AktualisiereFeuchte)
                {
                    AktualisiereAlternativeFeuchteUndEnthalpie(m_Tauscher, txtTemperaturFortluft, txtRelFeuchteFortluft, txtAbsFeuchteFortluft.ValueOrNull, LuftTyp.Fortluft, false);
                }
            }
            catch (WinpolyException ex)
            {
                MessageBox.Show(ex.GetSpecificMessage(m_UnitSystemManager), "Calvonor.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            finally
            {
                WerteBerechnen();
            }
        }

        /// <summary>
        /// Accepts any value that the box itself lets through; no conversion is tried at this
        /// point.
        /// </summary>
        private void txtRelFeuchteFortluft_ExtendedInputValidation(object sender, ExtendedInputValidationEventArgs e)
        {
            try
            {
                e.IsValid = true;

            }
            catch (WinpolyException ex)
            {
                MessageBox.Show(ex.GetSpecificMessage(m_UnitSystemManager), "Calvonor.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Converts the box content to a relative humidity, which is the same number in percent
        /// mode or a value derived from the wet temperature in temperature mode, and then
        /// recomputes the absolute humidity and enthalpy. A missing value stores -1, which clears
        /// the absolute humidity box.
        /// </summary>
        private void txtRelFeuchteFortluft_ValueChanged(object sender, EventArgs e)
        {
            if (m_InResetControls)
            {
                return;
            }

            try
            {
                m_Tauscher.Abluft.Eintritt.RelativeFeuchte = HoleRelativeFeuchte(txtRelFeuchteFortluft.ValueOrNull, txtTemperaturFortluft.ValueOrNull);

                if (!m_AktualisiereFeuchte)
                {
                    AktualisiereAbsoluteFeuchteUndEnthalpie(m_Tauscher, txtTemperaturFortluft, txtAbsFeuchteFortluft, m_Tauscher.Abluft.Eintritt.RelativeFeuchte, LuftTyp.Fortluft, false);
                }
            }
            catch (WinpolyException ex)
            {
                MessageBox.Show(ex.GetSpecificMessage(m_UnitSystemManager), "Calvonor.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                WerteBerechnen();
            }
        }

        /// <summary>
        /// Temperatures up to 100 are accepted without further work. Above 100 the value is still
        /// accepted unless the abs-to-rel conversion is needed, because only the absolute humidity
        /// is valid, and throws a WinpolyException, which shows a warning and rejects the input.
        /// </summary>
        private void txtTemperaturFortluft_ExtendedInputValidation(object sender, ExtendedInputValidationEventArgs e)
        {
            if (SindFeuchteEingabenErlaubt(e.NewValue))
            {
                e.IsValid = true;
            }
            else
            {
                try
                {
                    // wenn eine Temperatur von über 100°C eingegeben wird ABER vorher gültige Eingaben für AbsFeuchte vorhanden waren,
                    // wird die Eingabe nur geprüft, ohne die alternative Feuchte zu setzen.
                    if (!txtRelFeuchteFortluft.IsValid && txtAbsFeuchteFortluft.IsValid)
                    {
                        AktualisiereAlternativeFeuchteUndEnthalpie(m_Tauscher, txtTemperaturFortluft, txtRelFeuchteFortluft, txtAbsFeuchteFortluft.Value, LuftTyp.Fortluft, true);
                    }

                    e.IsValid = true;
                }
                catch (WinpolyException ex)
                {
                    MessageBox.Show(ex.GetSpecificMessage(m_UnitSystemManager), "Calvonor.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Stores the temperature and recomputes the relative humidity, because in wet-temperature
        /// mode it depends on the dry temperature. Humidity permission is checked for both streams,
        /// since either temperature above 100 blocks both.
        /// </summary>
        private void txtTemperaturFortluft_ValueChanged(object sender, EventArgs e)
        {
            if (m_InResetControls)
            {
                return;
            }

            try
            {
                m_Tauscher.Abluft.Eintritt.Temperatur = txtTemperaturFortluft.Value;
                m_Tauscher.Abluft.Eintritt.RelativeFeuchte = HoleRelativeFeuchte(txtRelFeuchteFortluft.ValueOrNull, txtTemperaturFortluft.ValueOrNull);

                ValidiereFeuchten(LuftTyp.Fortluft);
                ValidiereFeuchten(LuftTyp.Aussenluft);

                // A valid relative humidity drives the update of the absolute humidity. The
                // reverse direction is used only when the relative box is empty and the absolute
                // box is valid. An invalid temperature clears the absolute humidity.
                if (txtTemperaturFortluft.IsValid)
                {
                    if (!txtRelFeuchteFortluft.IsValid && txtAbsFeuchteFortluft.IsValid)
                    {
                        AktualisiereAlternativeFeuchteUndEnthalpie(m_Tauscher, txtTemperaturFortluft, txtRelFeuchteFortluft, txtAbsFeuchteFortluft.ValueOrNull, LuftTyp.Fortluft, false);
                    }
                    else if (txtRelFeuchteFortluft.IsValid)
                    {
                        AktualisiereAbsoluteFeuchteUndEnthalpie(m_Tauscher, txtTemperaturFortluft, txtAbsFeuchteFortluft, m_Tauscher.Abluft.Eintritt.RelativeFeuchte, LuftTyp.Fortluft, false);
                    }
                }
                else
                {
                    txtAbsFeuchteFortluft.SetInvalid();
                }
            }
            catch (WinpolyException ex)
            {
                MessageBox.Show(ex.GetSpecificMessage(m_UnitSystemManager), "Calvonor.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                WerteBerechnen();
            }
        }

        /// <summary>
        /// Syncs the model amount, then fills an empty Aussenluft amount with the same value. For
        /// example, entering 5000 while Aussenluft is empty sets it to 5000. Because only an empty
        /// box is filled, the copy cannot bounce back.
        /// </summary>
        private void txtMengeFortluft_ValueChanged(object sender, EventArgs e)
        {
            if (m_InResetControls)
            {
                return;
            }

            MengeFortluftAnpassen();
            if (txtMengeFortluft.IsValid && !txtMengeAussenluft.IsValid)
            {
                txtMengeAussenluft.Value = txtMengeFortluft.Value;
                MengeAussenluftAnpassen();
            }
            WerteBerechnen();
        }

        /// <summary>
        /// Same check as the Fortluft absolute humidity validation, applied to the Aussenluft
        /// boxes.
        /// </summary>
        private void txtAbsFeuchteAussenluft_ExtendedInputValidation(object sender, ExtendedInputValidationEventArgs e)
        {
            try
            {
                // Computes the relative humidity for the proposed value without writing it. A
                // WinpolyException leaves e.IsValid unset and shows the message.
                AktualisiereAlternativeFeuchteUndEnthalpie(m_Tauscher, txtTemperaturAussenluft, txtRelFeuchteAussenluft, e.NewValue, LuftTyp.Aussenluft, true);
                e.IsValid = true;
            }
            catch (WinpolyException ex)
            {
                MessageBox.Show(ex.GetSpecificMessage(m_UnitSystemManager), "Calvonor.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Same as the Fortluft absolute humidity handler, with the Aussenluft boxes and
        /// m_Tauscher.Aussenluft.
        /// </summary>
        private void txtAbsFeuchteAussenluft_ValueChanged(object sender, EventArgs e)
        {
            if (m_InResetControls)
            {
                return;
            }

            try
            {
                m_Tauscher.Aussenluft.Eintritt.AbsoluteFeuchte = txtAbsFeuchteAussenluft.Value;

                if (!m_AktualisiereFeuchte)
                {
                    AktualisiereAlternativeFeuchteUndEnthalpie(m_Tauscher, txtTemperaturAussenluft, txtRelFeuchteAussenluft, txtAbsFeuchteAussenluft.ValueOrNull, LuftTyp.Aussenluft, false);
                }
            }
            catch (WinpolyException ex)
            {
                MessageBox.Show(ex.GetSpecificMessage(m_UnitSystemManager), "Calvonor.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                WerteBerechnen();
            }
        }

        /// <summary>
        /// Accepts any value that the box allows, as for the Fortluft relative humidity box.
        /// </summary>
        private void txtRelFeuchteAussenluft_ExtendedInputValidation(object sender, ExtendedInputValidationEventArgs e)
        {
            try
            {
                e.IsValid = true;

            }
            catch (WinpolyException ex)
            {
                MessageBox.Show(ex.GetSpecificMessage(m_UnitSystemManager), "Calvonor.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Same as the Fortluft relative humidity handler, with the Aussenluft boxes and
        /// m_Tauscher.Aussenluft.
        /// </summary>
        private void txtRelFeuchteAussenluft_ValueChanged(object sender, EventArgs e)
        {
            if (m_InResetControls)
            {
                return;
            }

            try
            {
                m_Tauscher.Aussenluft.Eintritt.RelativeFeuchte = HoleRelativeFeuchte(txtRelFeuchteAussenluft.ValueOrNull, txtTemperaturAussenluft.ValueOrNull);

                if (!m_AktualisiereFeuchte)
                {
                    AktualisiereAbsoluteFeuchteUndEnthalpie(m_Tauscher, txtTemperaturAussenluft, txtAbsFeuchteAussenluft, m_Tauscher.Aussenluft.Eintritt.RelativeFeuchte, LuftTyp.Aussenluft, false);
                }
            }
            catch (WinpolyException ex)
            {
                MessageBox.Show(ex.GetSpecificMessage(m_UnitSystemManager), "Calvonor.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                WerteBerechnen();
            }
        }

        /// <summary>
        /// Same rule as the Fortluft temperature validation: up to 100 is always accepted, and
        /// above 100 the input is rejected only when the abs-to-rel check throws.
        /// </summary>
        private void txtTemperaturAussenluft_ExtendedInputValidation(object sender, ExtendedInputValidationEventArgs e)
        {
            if (SindFeuchteEingabenErlaubt(e.NewValue))
            {
                e.IsValid = true;
            }
            else
            {
                try
                {
                    // wenn eine Temperatur von über 100°C eingegeben wird ABER vorher gültige Eingaben für AbsFeuchte vorhanden waren,
                    // wird die Eingabe nur geprüft, ohne die alternative Feuchte zu setzen.
                    if (!txtRelFeuchteAussenluft.IsValid && txtAbsFeuchteAussenluft.IsValid)
                    {
                        AktualisiereAlternativeFeuchteUndEnthalpie(m_Tauscher, txtTemperaturAussenluft, txtRelFeuchteAussenluft, txtAbsFeuchteAussenluft.ValueOrNull, LuftTyp.Aussenluft, true);
                    }

                    e.IsValid = true;
                }
                catch (WinpolyException ex)
                {
                    MessageBox.Show(ex.GetSpecificMessage(m_UnitSystemManager), "Calvonor.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Same as the Fortluft temperature handler, but this stream's humidity permission is
        /// checked first. Both streams are still checked, because the permission depends on both
        /// temperatures.
        /// </summary>
        private void txtTemperaturAussenluft_ValueChanged(object sender, EventArgs e)
        {
            if (m_InResetControls)
            {
                return;
            }

            try
            {
                m_Tauscher.Aussenluft.Eintritt.Temperatur = txtTemperaturAussenluft.Value;
                m_Tauscher.Aussenluft.Eintritt.RelativeFeuchte = HoleRelativeFeuchte(txtRelFeuchteAussenluft.ValueOrNull, txtTemperaturAussenluft.ValueOrNull);

                ValidiereFeuchten(LuftTyp.Aussenluft);
                ValidiereFeuchten(LuftTyp.Fortluft);

                if (txtTemperaturAussenluft.IsValid)
                {
                    if (!txtRelFeuchteAussenluft.IsValid && txtAbsFeuchteAussenluft.IsValid)
                    {
                        AktualisiereAlternativeFeuchteUndEnthalpie(m_Tauscher, txtTemperaturAussenluft, txtRelFeuchteAussenluft, txtAbsFeuchteAussenluft.ValueOrNull, LuftTyp.Aussenluft, false);
                    }
                    else if (txtRelFeuchteAussenluft.IsValid)
                    {
                        AktualisiereAbsoluteFeuchteUndEnthalpie(m_Tauscher, txtTemperaturAussenluft, txtAbsFeuchteAussenluft, m_Tauscher.Aussenluft.Eintritt.RelativeFeuchte, LuftTyp.Aussenluft, false);
                    }
                }
                else
                {
                    txtAbsFeuchteAussenluft.SetInvalid();
                }
            }
            catch (WinpolyException ex)
            {
                MessageBox.Show(ex.GetSpecificMessage(m_UnitSystemManager), "Calvonor.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                WerteBerechnen();
            }
        }

        /// <summary>
        /// Same as the Fortluft amount handler in the other direction: a valid Aussenluft amount
        /// fills an empty Fortluft amount.
        /// </summary>
        private void txtMengeAussenluft_ValueChanged(object sender, EventArgs e)
        {
            if (m_InResetControls)
            {
                return;
            }

            MengeAussenluftAnpassen();
            if (txtMengeAussenluft.IsValid && !txtMengeFortluft.IsValid)
            {
                txtMengeFortluft.Value = txtMengeAussenluft.Value;
                MengeFortluftAnpassen();
            }
            WerteBerechnen();
        }

        #endregion

        #region Hilfsmethoden


        // Berechnet die Feuchte bezogenen Eingabefelder neu.
        private void AktualisiereAbsoluteFeuchteUndEnthalpie(TauscherParameter tauscher, NumberInputTextBox txtTemperatur, NumberInputTextBox txtAbsFeuchte, double neueRelFeuchte, LuftTyp luftType, bool prüfen)
        {
            // Derives the absolute humidity from the temperature box and the given relative
            // humidity and writes it to the box, then refreshes enthalpy and wet temperature. When
            // prüfen is true, a successful computation returns before that refresh, and a failure
            // rethrows instead of clearing the box.
            try
            {
                // Keeps the absolute humidity ValueChanged handler from recomputing the relative
                // humidity from the value written here; finally always resets it.
                m_AktualisiereFeuchte = true;
                // A relative humidity below zero, such as the -1 marker, or an invalid temperature
                // makes the absolute humidity box invalid instead of computed.
                if ((txtTemperatur.IsValid) && (neueRelFeuchte >= 0))
                {
                    double neueAbsFeuchte = tauscher.Umgebung.HX.FeuchteBerechnenAusTempUndRLF(txtTemperatur.Value, neueRelFeuchte);

                    txtAbsFeuchte.Value = neueAbsFeuchte;
                    if (prüfen)
                    {
                        return;
                    }
                }
                else
                {
                    txtAbsFeuchte.SetInvalid();
                }
            }
            catch
            {
                // In validation mode the caller must see the exception to reject the input.
                // Otherwise a failed HX computation just leaves the absolute humidity box empty.
                if (prüfen)
                {
                    throw;
                }
                else
                {
                    txtAbsFeuchte.SetInvalid();
                }
            }
            finally
            {
                m_AktualisiereFeuchte = false;
            }

            // This is reached on the normal path and after a swallowed failure, so the enthalpy
            // box always reflects the absolute humidity box's final state.
            AktualisiereEnthalpieUndFeuchtTemperatur(luftType);
        }

        // Berechnet die Feuchte bezogenen Eingabefelder neu.
        private void AktualisiereAlternativeFeuchteUndEnthalpie(TauscherParameter tauscher, NumberInputTextBox txtTemperatur, NumberInputTextBox txtRelFeuchte, double? neueAbsoluteFeuchte, LuftTyp luftType, bool prüfen)
        {
            // The reverse of the method above: it derives the relative humidity from a temperature
            // and an absolute humidity and writes the alternative humidity box. When prüfen is
            // true it only runs the HX conversion, so that validation can catch a
            // WinpolyException, and it writes no box and refreshes nothing.
            try
            {
                m_AktualisiereFeuchte = true;
                // A null absolute humidity or an invalid temperature clears the alternative
                // humidity box, except in validation mode, where nothing is touched.
                if (txtTemperatur.IsValid && neueAbsoluteFeuchte.HasValue)
                {
                    double neueRelFeuchte = tauscher.Umgebung.HX.RLFAusTempUndFeuchte(txtTemperatur.Value, neueAbsoluteFeuchte.Value);

                    if (!prüfen)
                    {
                        // The box gets the value in the current mode; in temperature mode the
                        // relative humidity is converted into a wet temperature first.
                        txtRelFeuchte.ValueOrNull = HoleAlternativeFeuchte(neueRelFeuchte, txtTemperatur.Value);
                    }
                }
                else if (!prüfen)
                {
                    txtRelFeuchte.SetInvalid();
                }
            }
            catch
            {
                // Validation mode rethrows so the input can be rejected; otherwise the failure
                // only empties the alternative humidity box.
                if (prüfen)
                {
                    throw;
                }

                if (!prüfen)
                {
                    txtRelFeuchte.SetInvalid();
                }
            }
            finally
            {
                m_AktualisiereFeuchte = false;
            }

            if (!prüfen)
            {
                AktualisiereEnthalpieUndFeuchtTemperatur(luftType);
            }
        }

        /// <summary>
        /// Recomputes the enthalpy of one stream from its temperature and absolute humidity and
        /// shows it in the output box, which is set to null when either input is invalid. The
        /// model's wet temperature is written only when temperature and both humidities are valid;
        /// otherwise it keeps its previous value.
        /// </summary>
        private void AktualisiereEnthalpieUndFeuchtTemperatur(LuftTyp luftType)
        {
            if (luftType == LuftTyp.Fortluft)
            {
                if (txtAbsFeuchteFortluft.IsValid && txtTemperaturFortluft.IsValid)
                {
                    m_Tauscher.Abluft.Eintritt.Enthalpie =
                        m_Tauscher.Umgebung.HX.EnthalpieAusTempUndFeuchte(txtTemperaturFortluft.Value,
                                                                          txtAbsFeuchteFortluft.Value);
                    txtEnthalpieAbluft.Value = m_Tauscher.Abluft.Eintritt.Enthalpie;
                }
                else
                {
                    txtEnthalpieAbluft.Value = null;
                }

                if (txtRelFeuchteFortluft.IsValid && txtTemperaturFortluft.IsValid && txtAbsFeuchteFortluft.IsValid)
                {
                    // In temperature mode the alternative humidity box already holds the wet
                    // temperature and is copied as is; in percent mode the value is computed from
                    // the temperature and the absolute humidity.
                    if (txtRelFeuchteFortluft.PhysicalQuantityType == PhysicalQuantityType.Temperature)
                    {
                        m_Tauscher.Abluft.Eintritt.FeuchtTemperatur = txtRelFeuchteFortluft.Value;
                    }
                    else
                    {
                        m_Tauscher.Abluft.Eintritt.FeuchtTemperatur = m_Tauscher.Umgebung.HX.FeuchtTemperaturBeiTrockenTemperaturUndAbsoluterFeuchte(txtTemperaturFortluft.Value, txtAbsFeuchteFortluft.Value);
                    }
                }
            }
            else
            {
                if (txtAbsFeuchteAussenluft.IsValid && txtTemperaturAussenluft.IsValid)
                {
                    m_Tauscher.Aussenluft.Eintritt.Enthalpie =
                        m_Tauscher.Umgebung.HX.EnthalpieAusTempUndFeuchte(txtTemperaturAussenluft.Value,
                                                                          txtAbsFeuchteAussenluft.Value);
                    txtEnthalpieAussenluft.Value = m_Tauscher.Aussenluft.Eintritt.Enthalpie;
                }
                else
                {
                    txtEnthalpieAussenluft.Value = null;
                }

                if (txtRelFeuchteAussenluft.IsValid && txtTemperaturAussenluft.IsValid && txtAbsFeuchteAussenluft.IsValid)
                {
                    if (txtRelFeuchteAussenluft.PhysicalQuantityType == PhysicalQuantityType.Temperature)
                    {
                        m_Tauscher.Aussenluft.Eintritt.FeuchtTemperatur = txtRelFeuchteAussenluft.Value;
                    }
                    else
                    {
                        m_Tauscher.Aussenluft.Eintritt.FeuchtTemperatur =
                        m_Tauscher.Umgebung.HX.FeuchtTemperaturBeiTrockenTemperaturUndAbsoluterFeuchte(
                        txtTemperaturAussenluft.Value, txtAbsFeuchteAussenluft.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the box amount into the model, or -1 when the box is invalid. The -1 is what
        /// HoleFehlendeEingabeMeldungId and ResetControls treat as a missing amount.
        /// </summary>
        private void MengeAussenluftAnpassen()
        {
            if (txtMengeAussenluft.IsValid)
            {
                m_Tauscher.Aussenluft.Eintritt.Menge = txtMengeAussenluft.Value;
            }
            else
            {
                m_Tauscher.Aussenluft.Eintritt.Menge = -1;
            }
        }

        /// <summary>
        /// Fortluft counterpart of MengeAussenluftAnpassen, writing to m_Tauscher.Abluft.
        /// </summary>
        private void MengeFortluftAnpassen()
        {
            if (txtMengeFortluft.IsValid)
            {
                m_Tauscher.Abluft.Eintritt.Menge = txtMengeFortluft.Value;
            }
            else
            {
                m_Tauscher.Abluft.Eintritt.Menge = -1;
            }
        }



        /// <summary>
        /// Converts an amount between flow types by first turning the old value into an
        /// intermediate flow using the density of the old type: 1.2 for StandardVolumen, a value
        /// from temperature, Level and relative humidity for EffektivesVolumen, or a value from
        /// Level for NennVolumen. It then divides by the density of the new type. Equal old and new
        /// types throw, so callers must filter them out.
        /// </summary>
        private double MengeUmwandeln(AllgemeineTypen.VolumenstromTyp alterTyp, AllgemeineTypen.VolumenstromTyp neuerTyp, double alteMenge, double temp, double relFeuchte)
        {
            // Immer zuerst alle anderen "Typen" in richtigem Massenstrom umwandeln:
            switch (alterTyp)
            {
                case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
                {
                        // in m³ pro h ==> m³ pro s:
                    const double dichteStd = 1.200;
                    // This holds alteMenge * 1.2 / HourToSeconds. That is the same scale the
                    // Massenstrom branch multiplies back out, and it is returned unchanged when
                    // the target is mass flow.
                    double massenStromKgProS = alteMenge / Constants.HourToSeconds * dichteStd;

                    if (neuerTyp == AllgemeineTypen.VolumenstromTyp.EffektivesVolumen)
                    {
                        double effDichte = HXFormeln.BerechneDichteMitRelativerFeuchte(temp, m_Tauscher.Umgebung.Level, relFeuchte);
                        return massenStromKgProS * Constants.HourToSeconds / effDichte;
                    }
                    else if (neuerTyp == AllgemeineTypen.VolumenstromTyp.NennVolumen)
                    {
                        // Worked example: 1000 StandardVolumen becomes 1000 / HourToSeconds * 1.2,
                        // and the HourToSeconds factors cancel here, giving 1200 / nennDichte.
                        double nennDichte = HXFormeln.BerechneNennvolumenDichte(m_Tauscher.Umgebung.Level);
                        return massenStromKgProS * Constants.HourToSeconds / nennDichte;
                    }
                    else if (neuerTyp == AllgemeineTypen.VolumenstromTyp.Massenstrom)
                    {
                        return massenStromKgProS;
                    }
                    else
                    {
                        throw new NotSupportedException();
                    }
                }
                // A mass flow is divided directly by the target density. For example, 0.5 to
                // StandardVolumen gives 0.5 * HourToSeconds / 1.2, and a Massenstrom target throws
                // ArgumentOutOfRangeException.
                case AllgemeineTypen.VolumenstromTyp.Massenstrom:
                {
                    double dichte;
                        switch (neuerTyp)
                        {
                            case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
                                dichte = 1.200;
                                break;
                            case AllgemeineTypen.VolumenstromTyp.EffektivesVolumen:
                                dichte = HXFormeln.BerechneDichteMitRelativerFeuchte(temp, m_Tauscher.Umgebung.Level, relFeuchte);
                                break;
                            case AllgemeineTypen.VolumenstromTyp.NennVolumen:
                                dichte = HXFormeln.BerechneNennvolumenDichte(m_Tauscher.Umgebung.Level);
                                break;
                            default:
                                throw new ArgumentOutOfRangeException("neuerTyp");
                        }

                        return alteMenge * Constants.HourToSeconds / dichte;

                    }
                case AllgemeineTypen.VolumenstromTyp.EffektivesVolumen:
                {
                        // Only the effective density depends on the stream's temperature and
                        // relative humidity, which is why SetzeVolumenstromTyp converts only when
                        // both are valid.
                        double effDichte = HXFormeln.BerechneDichteMitRelativerFeuchte(temp, m_Tauscher.Umgebung.Level, relFeuchte);
                        // in m³ pro h ==> m³ pro s:
                        double massenStromKgProS = alteMenge / Constants.HourToSeconds * effDichte;

                        if (neuerTyp == AllgemeineTypen.VolumenstromTyp.StandardVolumen)
                        {
                            const double dichteStd = 1.200;
                            return massenStromKgProS * Constants.HourToSeconds / dichteStd;
                        }
                        else if (neuerTyp == AllgemeineTypen.VolumenstromTyp.NennVolumen)
                        {
                            double nennDichte = HXFormeln.BerechneNennvolumenDichte(m_Tauscher.Umgebung.Level);
                            return massenStromKgProS * Constants.HourToSeconds / nennDichte;
                        }
                        else if (neuerTyp == AllgemeineTypen.VolumenstromTyp.Massenstrom)
                        {
                            return massenStromKgProS;
                        }
                        else
                        {
                            throw new NotSupportedException();
                        }
                    }
                case AllgemeineTypen.VolumenstromTyp.NennVolumen:
                {
                        // Same intermediate step as the other volume types, using the nominal
                        // density, which depends only on the site Level.
                        double nennDichte = HXFormeln.BerechneNennvolumenDichte(m_Tauscher.Umgebung.Level);
                        // in m³ pro h ==> m³ pro s:
                        double massenStromKgProS = alteMenge / Constants.HourToSeconds * nennDichte;

                        if (neuerTyp == AllgemeineTypen.VolumenstromTyp.EffektivesVolumen)
                        {
                            double effDichte = HXFormeln.BerechneDichteMitRelativerFeuchte(temp, m_Tauscher.Umgebung.Level, relFeuchte);
                            return massenStromKgProS * Constants.HourToSeconds / effDichte;
                        }
                        else if (neuerTyp == AllgemeineTypen.VolumenstromTyp.StandardVolumen)
                        {
                            const double dichteStd = 1.200;
                            return massenStromKgProS * Constants.HourToSeconds / dichteStd;
                        }
                        else if (neuerTyp == AllgemeineTypen.VolumenstromTyp.Massenstrom)
                        {
                            return massenStromKgProS;
                        }
                        else
                        {
                            throw new NotSupportedException();
                        }
                    }
                default:
                {
                    throw new ArgumentOutOfRangeException("neuerTyp");
                    }
            }

        }

        /// <summary>
        /// Raises RequestWerteBerechnen; without subscribers, nothing happens. Most input handlers
        /// call it last, from a finally block, so a recalculation is requested even after a
        /// conversion error.
        /// </summary>
        private void WerteBerechnen()
        {
            if (RequestWerteBerechnen != null)
            {
                RequestWerteBerechnen.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The boundary is inclusive: 100 allows humidity input, while 100.1 does not.
        /// </summary>
        private bool SindFeuchteEingabenErlaubt(double temperatur)
        {
            return temperatur <= 100.0;
        }

        /// <summary>
        /// Checks both streams: either valid temperature above 100 blocks humidity input
        /// everywhere, while an invalid temperature is ignored. For example, Aussenluft at 150 with
        /// an empty Fortluft temperature returns false.
        /// </summary>
        private bool SindFeuchteEingabenErlaubt()
        {
            if ((txtTemperaturAussenluft.IsValid) && (!SindFeuchteEingabenErlaubt(txtTemperaturAussenluft.Value)))
            {
                return false;
            }

            if ((txtTemperaturFortluft.IsValid) && (!SindFeuchteEingabenErlaubt(txtTemperaturFortluft.Value)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// When either temperature is above 100, the given stream's humidity boxes are set to 0 and
        /// disabled, and otherwise they are enabled again. The model is zeroed after the box
        /// writes, so whatever any ValueChanged handler computed in between, it ends at 0.
        /// </summary>
        private void ValidiereFeuchten(LuftTyp luftTyp)
        {
            if (luftTyp == LuftTyp.Aussenluft)
            {
                if (!SindFeuchteEingabenErlaubt())
                {
                    txtRelFeuchteAussenluft.Value = 0;
                    txtAbsFeuchteAussenluft.Value = 0;

                    m_Tauscher.Aussenluft.Eintritt.RelativeFeuchte = 0;
                    m_Tauscher.Aussenluft.Eintritt.AbsoluteFeuchte = 0;

                    txtRelFeuchteAussenluft.Enabled = false;
                    txtAbsFeuchteAussenluft.Enabled = false;
                    return;
                }

                txtRelFeuchteAussenluft.Enabled = true;
                txtAbsFeuchteAussenluft.Enabled = true;
            }
            else if (luftTyp == LuftTyp.Fortluft)
            {
                if (!SindFeuchteEingabenErlaubt())
                {
                    txtRelFeuchteFortluft.Value = 0;
                    txtAbsFeuchteFortluft.Value = 0;

                    m_Tauscher.Abluft.Eintritt.RelativeFeuchte = 0;
                    m_Tauscher.Abluft.Eintritt.AbsoluteFeuchte = 0;

                    txtRelFeuchteFortluft.Enabled = false;
                    txtAbsFeuchteFortluft.Enabled = false;
                    return;
                }

                txtRelFeuchteFortluft.Enabled = true;
                txtAbsFeuchteFortluft.Enabled = true;
            }
        }

        /// <summary>
        /// Berechnet die relative Feuchte aus der eingegebenen alternativen Feuchte.
        /// </summary>
        private double HoleRelativeFeuchte(double? alternativeFeuchte, double? temperatur)
        {
            // A missing value yields -1, the marker for no relative humidity.
            if (!alternativeFeuchte.HasValue)
            {
                return -1.0;
            }

            // In percent mode the entered number already is the relative humidity.
            if (m_UnitSystemManager.AlternativeHumidityInputType == AlternativeHumidityInputType.RelativeHumidity)
            {
                return alternativeFeuchte.Value;
            }
            else
            {
                if (temperatur.HasValue)
                {
                    // NaN stands for 0 percent, the value that HoleAlternativeFeuchte produces for
                    // 0 percent, so the round trip 0 to NaN to 0 holds.
                    if (Double.IsNaN(alternativeFeuchte.Value))
                    {
                        return 0.0;
                    }
                    else
                    {
                        // Turns the wet temperature into an absolute humidity and then into a
                        // relative humidity. A negative absolute humidity or a missing temperature
                        // falls through to -1.
                        double absoluteFeuchte = m_Tauscher.Umgebung.HX.AbsoluteFeuchteBeiFeuchtTemperaturUndTrockenTemperatur(temperatur.Value, alternativeFeuchte.Value, false);
                        if (absoluteFeuchte >= 0)
                        {
                            return m_Tauscher.Umgebung.HX.RLFAusTempUndFeuchte(temperatur.Value, absoluteFeuchte);
                        }
                    }
                }
                return -1.0;
            }
        }


        /// <summary>
        /// Berechnet die alternative Feuchte, wobei es in diesem Fall nur um die Feuchtetemperatur geht.
        /// </summary>
        private double? HoleAlternativeFeuchte(double relativeFeuchte, double? temperatur)
        {
            // The inverse of HoleRelativeFeuchte: it returns the value that the alternative
            // humidity box should show. Any exception from the HX formulas yields null, which
            // leaves the box empty instead of failing.
            try
            {
                if (m_UnitSystemManager.AlternativeHumidityInputType == AlternativeHumidityInputType.RelativeHumidity)
                {
                    // A negative relative humidity, such as the -1 marker, becomes null so the box
                    // shows as empty.
                    if (relativeFeuchte >= 0)
                    {
                        return relativeFeuchte;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    if (temperatur.HasValue)
                    {
                        // In temperature mode, a positive relative humidity gives its wet
                        // temperature, 0 gives NaN, and a negative value or a missing dry
                        // temperature gives null.
                        if (relativeFeuchte > 0)
                        {
                            return m_Tauscher.Umgebung.HX.FeuchtTemperaturBeiTrockenTemperaturUndRelativerFeuchte(temperatur.Value, relativeFeuchte);
                        }
                        else if (relativeFeuchte == 0)
                        {
                            return Double.NaN;
                        }
                    }
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Both amount boxes always share one quantity type, which is derived from
        /// m_Tauscher.StromTyp.
        /// </summary>
        private void AktualisiereEinheiten()
        {
            txtMengeFortluft.PhysicalQuantityType = UIUtilities.HolePhysicalQuantityType(m_Tauscher.StromTyp);
            txtMengeAussenluft.PhysicalQuantityType = txtMengeFortluft.PhysicalQuantityType;
        }

        /// <summary>
        /// Reacts to any property change of the manager. After the boxes are switched, an empty
        /// alternative humidity box marks the model's relative humidity as -1, so the following
        /// recomputation clears the matching absolute humidity instead of keeping a stale value.
        /// </summary>
        private void m_UnitSystemManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            AlternativeFeuchteUmschalten();
            if (!txtRelFeuchteFortluft.IsValid)
            {
                m_Tauscher.Abluft.Eintritt.RelativeFeuchte = -1;
            }
            if (!txtRelFeuchteAussenluft.IsValid)
            {
                m_Tauscher.Aussenluft.Eintritt.RelativeFeuchte = -1;
            }
            AktualisiereAbsoluteFeuchteUndEnthalpie();
        }

        #endregion
    }
}
