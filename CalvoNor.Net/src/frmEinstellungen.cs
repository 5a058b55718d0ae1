/*
 * Edits the general settings held in AllgemeineParameter.Einstellungen in a modal dialog: the
 * constructor copies the stored values into the controls, OnClosing validates them when the dialog
 * closes with OK, and OnClosed writes them back and serializes them. Unit choices go only to the
 * nested SettingsUnitSystemManager, a preview that starts from the global unit system. Every unit
 * radio button calls EinheitenSystemAnpassen, which builds a new unit system;
 * AlternativeFeuchteUmschalten then relabels the four humidity boxes and converts their contents
 * between relative humidity and wet-bulb temperature. Humidity is stored as relative humidity, so
 * HoleAlternativeFeuchte converts on the way into the boxes and HoleRelativeFeuchte on the way
 * out, both using the altitude in txtLevel. Database path and server mode are editable only by
 * administrators, and are written to the global settings only when they differ from the values
 * captured on opening.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CalvoNor.Net.Properties;

namespace CalvoNor.Net
{
    /// <summary>
    /// Formular zur Angabe von allgemeinen Parametern.
    /// </summary>
    internal class frmEinstellungen : WinpolyForm, IUnitSystemMangerSupport
    {
        #region Unterklassen

        /// <summary>
        /// Einheitenverwaltung fürs Settings-Dialog.
        /// </summary>
        internal class SettingsUnitSystemManager : UnitSystemManager
        {
            /// <summary>
            /// Preview unit system for this dialog only; assigning it changes this field and raises
            /// PropertyChanged, and does not assign the global manager's UnitSystem.
            /// </summary>
            private UnitSystem m_UnitSystem;

            /// <summary>
            /// Initialisiert eine Einheitenverwaltung fürs Settings-Dialog.
            /// </summary>
            public SettingsUnitSystemManager()
            {
                // Starts from whatever unit system the global manager holds when the dialog is
                // created, so the radio buttons below can be preset from it.
                m_UnitSystem = AllgemeineParameter.GlobalUnitSystemManager.UnitSystem;
            }

            /// <summary>
            /// Holt oder setzt die Vorschau des anzuwendenden Einheitensystems.
            /// </summary>
            public override UnitSystem UnitSystem
            {
                get
                {
                    return m_UnitSystem;
                }
                set
                {
                    // Notifies only on a real change, so assigning the same instance again raises
                    // no PropertyChanged.
                    if (m_UnitSystem != value)
                    {
                        m_UnitSystem = value;
                        OnPropertyChanged("UnitSystem");
                    }
                }
            }
        }

        #endregion

        #region Felder

        /// <summary>
        /// Database path as shown when the dialog opened; OnClosed compares against it to decide
        /// whether the global settings must be rewritten.
        /// </summary>
        private readonly string m_InitialierDatenbankPfad;
        /// <summary>
        /// Server mode as it was when the dialog opened; a change here, like a path change,
        /// triggers saving the global settings.
        /// </summary>
        private readonly bool m_InitialierServerBetrieb;
        /// <summary>
        /// Preview manager exposed through UnitSystemManager; all unit lookups in this form go
        /// through it rather than the global manager.
        /// </summary>
        private readonly SettingsUnitSystemManager m_UnitSystemManager;

        /// <summary>
        /// Owns the tool tip component, which Dispose releases together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxEintritt;
        private System.Windows.Forms.Button buttonAbbrechen;
        private System.Windows.Forms.Button buttonÜbernehmen;
        private System.Windows.Forms.GroupBox groupBoxProjekt;
        private System.Windows.Forms.GroupBox groupBoxSuchparameter;
        private NumberInputTextBox txtMaxDruckverlust;
        private NumberLabel lblMaxDruckverlust;
        private System.Windows.Forms.Label lblAussenluftRelFeuchte;
        private System.Windows.Forms.Label lblAussenluftTemperatur;
        private NumberInputTextBox txtAbluftRelFeuchteWinter;
        private System.Windows.Forms.Label lblFall2;
        private System.Windows.Forms.Label lblFall1;
        private NumberInputTextBox txtAbluftTemperaturWinter;
        private NumberInputTextBox txtAussenluftRelFeuchteWinter;
        private NumberInputTextBox txtAussenluftTemperaturWinter;
        private NumberInputTextBox txtAbluftRelFeuchteSommer;
        private NumberInputTextBox txtAbluftTemperaturSommer;
        private NumberInputTextBox txtAussenluftRelFeuchteSommer;
        private NumberInputTextBox txtAussenluftTemperaturSommer;
        private System.Windows.Forms.Label lblAbluftRelFeuchte;
        private System.Windows.Forms.Label lblAbluftTemperatur;
        private NumberInputTextBox txtLevel;
        private NumberLabel lblLevel;
        private System.Windows.Forms.Label lblGültigkeit;
        private System.Windows.Forms.TextBox txtSachbearbeiter;
        private System.Windows.Forms.Label lblSachbearbeiter;
        private NumberInputTextBox txtPreisfaktor;
        private System.Windows.Forms.Label lblPreisfaktor;
        private NumberInputTextBox txtGültigkeitInMonate;
        private System.Windows.Forms.GroupBox groupBoxPfade;
        private System.Windows.Forms.Button buttonSpeicherpfad;
        private System.Windows.Forms.TextBox txtSpeicherpfad;
        private System.Windows.Forms.Label lblSpeicherpfad;
        private System.Windows.Forms.Button buttonDatenbankpfad;
        private System.Windows.Forms.TextBox txtDatenbankpfad;
        private System.Windows.Forms.Label lblDatenbankpfad;
        private System.Windows.Forms.GroupBox groupBoxSonstiges;
        private System.Windows.Forms.PictureBox pictureBoxInfoImage;
        /// <summary>
        /// Shared by both info icons; its texts are set at runtime by UpdateServerInfoToolTip and
        /// UpdateDatenbankPfadInfoToolTip.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.PictureBox pictureBoxServerBetrieb;
        private System.Windows.Forms.CheckBox cbServerBetrieb;
        private System.Windows.Forms.GroupBox groupBoxEinheiten;
        private System.Windows.Forms.Label lblTemperatur;
        private System.Windows.Forms.Label lblLuftVolumen;
        private System.Windows.Forms.RadioButton optC;
        private System.Windows.Forms.RadioButton optm3Pros;
        private System.Windows.Forms.RadioButton optF;
        private System.Windows.Forms.RadioButton optm3Proh;
        private System.Windows.Forms.Label lblFeuchte;
        private System.Windows.Forms.RadioButton optFeuchtkugelTemperatur;
        private System.Windows.Forms.RadioButton optRelativeFeuchte;
        private System.Windows.Forms.RadioButton optIP;
        private System.Windows.Forms.RadioButton optSI;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton rbCA;
        private System.Windows.Forms.RadioButton rbAN;
        private System.Windows.Forms.RadioButton rbAlle;
        private System.Windows.Forms.Label lblBaureihe;
        private System.Windows.Forms.Label lblMassenstrom;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton optKgPros;
        private System.Windows.Forms.RadioButton optKgProh;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Konstruktor
        /// </summary>
        public frmEinstellungen()
        {
            // Created before anything else because the option presets and humidity conversion
            // below read its preview unit system.
            this.m_UnitSystemManager = new SettingsUnitSystemManager();

            this.InitializeComponent();

            // Einheiten
            if (this.m_UnitSystemManager.UnitSystem.Id == "IP")
            {
                // These presets run before the CheckedChanged handlers are attached further down,
                // so loading the dialog neither calls EinheitenSystemAnpassen nor sets
                // IstEinheitenSystemGeändert.
                this.optIP.Checked = true;
            }
            else
            {
                this.optSI.Checked = true;
            }
            if (AllgemeineParameter.Einstellungen.SiFeuchtkugelTemperaturAktiv)
            {
                this.optFeuchtkugelTemperatur.Checked = true;
            }
            else
            {
                this.optRelativeFeuchte.Checked = true;
            }
            if (AllgemeineParameter.Einstellungen.SiM3SAktiv)
            {
                this.optm3Pros.Checked = true;
            }
            else
            {
                this.optm3Proh.Checked = true;
            }
            // The flag names the per-hour unit: true checks kg/h, false checks kg/s, and OnClosed
            // writes back optKgProh.Checked.
            if (AllgemeineParameter.Einstellungen.SiKgHAktiv)
            {
                this.optKgProh.Checked = true;
            }
            else
            {
                this.optKgPros.Checked = true;
            }
            if (AllgemeineParameter.Einstellungen.UsCelsiusAktiv)
            {
                this.optC.Checked = true;
            }
            else
            {
                this.optF.Checked = true;
            }

            // alternative Feuchte einstellen
            this.AlternativeFeuchteUmschalten();
            // Stored settings hold relative humidity. With a wet-bulb preview each value is
            // converted together with its own stored dry-bulb temperature, not with the text box
            // content, and with the stored altitude, which is therefore filled first.
            this.txtLevel.Value = AllgemeineParameter.Einstellungen.Level;
            // Evaluated once from the preview; all four humidity boxes are filled in the same
            // mode.
            bool feuchtTemperaturBerechnen = this.m_UnitSystemManager.UnitSystem.AlternativeHumidityInputType == AlternativeHumidityInputType.WetBulbTemperature;
            // Receives null when the stored humidity is missing or the wet-bulb conversion fails,
            // leaving the box empty.
            this.txtAussenluftRelFeuchteWinter.ValueOrNull = this.HoleAlternativeFeuchte(
                AllgemeineParameter.Einstellungen.WinterAussenluftRelativeFeuchte,
                AllgemeineParameter.Einstellungen.WinterAussenluftTemperatur,
                feuchtTemperaturBerechnen);
            this.txtAussenluftTemperaturWinter.Value = AllgemeineParameter.Einstellungen.WinterAussenluftTemperatur;
            this.txtAbluftRelFeuchteWinter.ValueOrNull = this.HoleAlternativeFeuchte(
                AllgemeineParameter.Einstellungen.WinterAbluftRelativeFeuchte,
                AllgemeineParameter.Einstellungen.WinterAbluftTemperatur,
                feuchtTemperaturBerechnen);
            this.txtAbluftTemperaturWinter.Value = AllgemeineParameter.Einstellungen.WinterAbluftTemperatur;
            this.txtAussenluftRelFeuchteSommer.ValueOrNull = this.HoleAlternativeFeuchte(
                AllgemeineParameter.Einstellungen.SommerAussenluftRelativeFeuchte,
                AllgemeineParameter.Einstellungen.SommerAussenluftTemperatur,
                feuchtTemperaturBerechnen);
            this.txtAussenluftTemperaturSommer.Value = AllgemeineParameter.Einstellungen.SommerAussenluftTemperatur;
            this.txtAbluftRelFeuchteSommer.ValueOrNull = this.HoleAlternativeFeuchte(
                AllgemeineParameter.Einstellungen.SommerAbluftRelativeFeuchte,
                AllgemeineParameter.Einstellungen.SommerAbluftTemperatur,
                feuchtTemperaturBerechnen);
            this.txtAbluftTemperaturSommer.Value = AllgemeineParameter.Einstellungen.SommerAbluftTemperatur;

            // Maximum pressure loss, price factor and the series filter are copied unchanged;
            // unlike humidity they need no conversion.
            this.txtMaxDruckverlust.Value = AllgemeineParameter.Einstellungen.MaximalerDruckverlust;
            this.txtPreisfaktor.Value = AllgemeineParameter.Einstellungen.Faktor;

            // A filter value outside these three cases leaves all series buttons unchecked;
            // OnClosed then saves Alle, because it only tests AN and CA.
            switch (AllgemeineParameter.Einstellungen.BaureihenFilter)
            {
                case BaureihenFilter.Alle:
                    this.rbAlle.Checked = true;
                    break;
                case BaureihenFilter.AN:
                    this.rbAN.Checked = true;
                    break;
                case BaureihenFilter.CA:
                    this.rbCA.Checked = true;
                    break;
            }

            this.txtSachbearbeiter.Text = AllgemeineParameter.Einstellungen.EvbetoSachbearbeiter;
            this.txtGültigkeitInMonate.Value = AllgemeineParameter.Einstellungen.GültigkeitInMonate;

            // Setting Checked can raise cbServerBetrieb_CheckedChanged, which refreshes icons and
            // tool tips from fields that may still be empty; the explicit refresh calls further
            // down repeat this with the final values.
            this.cbServerBetrieb.Checked = Utilities.IstServerBetrieb;

            // Only administrators may change the database path and server mode; for everyone else
            // the text box, its browse button and the check box stay disabled.
            this.txtDatenbankpfad.Enabled = Utilities.IsUserAnAdmin;
            this.buttonDatenbankpfad.Enabled = this.txtDatenbankpfad.Enabled;
            this.cbServerBetrieb.Enabled = this.txtDatenbankpfad.Enabled;

            // When IstEvbetoBenutzer is false, the price factor may not go below 1, where the
            // designer minimum is 0.5, and the validity in months cannot be edited.
            if (!AllgemeineParameter.IstEvbetoBenutzer())
            {
                // Raises the designer minimum of 0.5 to 1, so a stored factor below 1 fails
                // validation for such users.
                this.txtPreisfaktor.MinValue = 1;
                this.txtGültigkeitInMonate.Enabled = false;
            }

            // Empty or null means no path was ever chosen.
            string path = AllgemeineParameter.Einstellungen.Speicherpfad;
            if (string.IsNullOrEmpty(path))
            {
                // Leerstring: Pfad zum aktuellen Benutzer
                path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            }
            this.txtSpeicherpfad.Text = path;
            // In server mode the path comes from the global settings, otherwise from the per-user
            // settings, matching where OnClosed writes it.
            this.txtDatenbankpfad.Text = Utilities.IstServerBetrieb ? AllgemeineParameter.GlobalSettings.DatenbankPfad : AllgemeineParameter.Einstellungen.Datenbankpfad;
            // Captured after the text box is filled, so only edits made in the dialog count as
            // changes on close.
            this.m_InitialierDatenbankPfad = this.txtDatenbankpfad.Text;
            this.m_InitialierServerBetrieb = Utilities.IstServerBetrieb;

            // Both icons and tool tips depend on the path text and the server check box, so they
            // are refreshed here once both hold their initial values.
            this.UpdateInfoIconsVisibility();

            this.UpdateServerInfoToolTip();
            this.UpdateDatenbankPfadInfoToolTip();

            // Attached only now so that the presets above do not count as a user change. Clicking
            // one button of a pair raises CheckedChanged on both buttons, so
            // EinheitenSystemAnpassen runs twice; the second run finds the quantity type of the
            // humidity boxes unchanged and does not convert their values again.
            this.optSI.CheckedChanged += (sender, args) =>
                {
                    this.EinheitenSystemAnpassen();
                };
            this.optIP.CheckedChanged += (sender, args) =>
                {
                    this.EinheitenSystemAnpassen();
                };
            this.optRelativeFeuchte.CheckedChanged += (sender, args) =>
                {
                    this.EinheitenSystemAnpassen();
                };
            this.optFeuchtkugelTemperatur.CheckedChanged += (sender, args) =>
                {
                    this.EinheitenSystemAnpassen();
                };
            this.optm3Proh.CheckedChanged += (sender, args) =>
                {
                    this.EinheitenSystemAnpassen();
                };
            this.optm3Pros.CheckedChanged += (sender, args) =>
                {
                    this.EinheitenSystemAnpassen();
                };
            this.optC.CheckedChanged += (sender, args) =>
                {
                    this.EinheitenSystemAnpassen();
                };
            this.optF.CheckedChanged += (sender, args) =>
                {
                    this.EinheitenSystemAnpassen();
                };
            this.optKgPros.CheckedChanged += (sender, args) =>
                {
                    this.EinheitenSystemAnpassen();
                };
            this.optKgProh.CheckedChanged += (sender, args) =>
                {
                    this.EinheitenSystemAnpassen();
                };

            // Replaces the designer title with the text from TextService.
            this.Text = TextService.Get("frmEinstellungen.Text");
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Holt die Liste der Steuerelemente, für die das Winpoly-Weite Ersetzen der
        /// String "Meter" durch "m" unterdrückt wird.
        /// </summary>
        /// <returns></returns>
        public override List<string> GetExcludedControls()
        {
            // Names of the four row labels whose text AlternativeFeuchteUmschalten builds at
            // runtime, plus one further control name.
            List<string> list = new List<string>();
            list.Add(this.lblAussenluftTemperatur.Name);
            list.Add(this.lblAussenluftRelFeuchte.Name);
            list.Add(this.lblAbluftTemperatur.Name);
            list.Add(this.lblAbluftRelFeuchte.Name);
            list.Add("cbEinheiten");
            return list;
        }

        /// <summary>
        /// Schaltet den Text des alternativen Feuchtetextbox um.
        /// </summary>
        private void AlternativeFeuchteUmschalten()
        {
            // Textboxen holen
            NumberInputTextBox[] allgemeineFeuchtTextBoxen = new NumberInputTextBox[] { this.txtAbluftRelFeuchteSommer, this.txtAbluftRelFeuchteWinter, this.txtAussenluftRelFeuchteSommer, this.txtAussenluftRelFeuchteWinter };
            // Paired by index with the humidity array above: Abluft Sommer, Abluft Winter,
            // Aussenluft Sommer, Aussenluft Winter. Reordering one array without the other would
            // pair a humidity with the wrong temperature.
            NumberInputTextBox[] allgemeineTemperaturTextBoxen = new NumberInputTextBox[] { this.txtAbluftTemperaturSommer, this.txtAbluftTemperaturWinter, this.txtAussenluftTemperaturSommer, this.txtAussenluftTemperaturWinter };

            // Null stands for percent; in wet-bulb mode the humidity boxes show a temperature and
            // use the temperature unit.
            PhysicalQuantityType? unit = this.m_UnitSystemManager.UnitSystem.AlternativeHumidityInputType == AlternativeHumidityInputType.WetBulbTemperature ? PhysicalQuantityType.Temperature : (PhysicalQuantityType?)null;

            // Einheit holen
            string einheitText = unit != null ? this.m_UnitSystemManager.GetUnit((PhysicalQuantityType)unit) : "%";

            // Texte neu setzen
            for (int i = 0; i < allgemeineFeuchtTextBoxen.Length; i++)
            {
                // Each humidity box is read with its current interpretation before its quantity
                // type is switched below, because the box content is only meaningful under the old
                // type.
                var alternativeFeuchteTextBox = allgemeineFeuchtTextBoxen[i];
                var temperaturTextBox = allgemeineTemperaturTextBoxen[i];

                // Under the old type this yields relative humidity: a percent box returns its
                // value directly, while a wet-bulb box is converted using its paired dry-bulb
                // temperature and the altitude.
                var relativeFeuchte = this.HoleRelativeFeuchte(alternativeFeuchteTextBox, temperaturTextBox);

                var letztePhysikalischeGröße = alternativeFeuchteTextBox.PhysicalQuantityType;
                if (this.m_UnitSystemManager.UnitSystem.AlternativeHumidityInputType == AlternativeHumidityInputType.WetBulbTemperature)
                {
                    // Same range the designer gives the dry-bulb temperature boxes (-40 to 600).
                    alternativeFeuchteTextBox.MinValue = -40;
                    alternativeFeuchteTextBox.MaxValue = 600;
                    alternativeFeuchteTextBox.PhysicalQuantityType = PhysicalQuantityType.Temperature;
                }
                else
                {
                    // Percent range, as in the designer defaults.
                    alternativeFeuchteTextBox.MinValue = 0;
                    alternativeFeuchteTextBox.MaxValue = 100;
                    alternativeFeuchteTextBox.PhysicalQuantityType = null;
                }
                // Converts only when the mode really changed. Example: switching to wet-bulb with
                // 50 % in a box, HoleRelativeFeuchte returns 50 under the old percent type, and
                // HoleAlternativeFeuchte turns 50 % plus the row temperature into a wet-bulb
                // value. Switching back, the wet-bulb value is converted to relative humidity
                // first and then passed through unchanged.
                if (letztePhysikalischeGröße != alternativeFeuchteTextBox.PhysicalQuantityType)
                {
                    alternativeFeuchteTextBox.ValueOrNull = this.HoleAlternativeFeuchte(
                        relativeFeuchte,
                        temperaturTextBox.Value,
                        alternativeFeuchteTextBox.PhysicalQuantityType != null);
                }
            }

            // Both label texts depend on the humidity mode, so the dry-bulb labels are rebuilt as
            // well.
            string text = UIUtilities.HoleAlternativeFeuchteText(LuftStromSeite.Eintritt, m_UnitSystemManager.UnitSystem.AlternativeHumidityInputType) + " [" + einheitText + "]";

            string temperaturBasisText = UIUtilities.HoleTemperaturBasisText(LuftStromSeite.Eintritt, this.m_UnitSystemManager.UnitSystem.AlternativeHumidityInputType, AustrittsAngabeTyp.Normal) + " [" + this.m_UnitSystemManager.GetUnit(PhysicalQuantityType.Temperature) + "]";

            string abluft = TextService.Get("Allgemein.Ausdruck.Abluft");
            string aussenluft = TextService.Get("Allgemein.Ausdruck.Aussenluft");

            // The four labels are in GetExcludedControls, so these runtime texts keep their unit
            // text unchanged.
            lblAbluftTemperatur.Text = abluft + " " + temperaturBasisText;
            lblAbluftRelFeuchte.Text = abluft + " " + text;
            lblAussenluftTemperatur.Text = aussenluft + " " + temperaturBasisText;
            lblAussenluftRelFeuchte.Text = aussenluft + " " + text;
        }

        /// <summary>
        /// Gibt die alternative Feuchte der angegebenen relativen Feuchte und Temperatur zurück, wenn beides
        /// angegeben wurde. Ist <paramref name="feuchtTemperaturBerechnen"/> true, so wird die Feuchttemperatur zurückgegeben.
        /// Ansonsten wird die relative Feuchte unverändert übergeben. <paramref name="feuchtTemperaturBerechnen"/> ist true, wenn der
        /// Benuter eine alternative Feuchte angegeben hat.
        /// </summary>
        /// <param name="relativeFeuchte"></param>
        /// <param name="temperatur"></param>
        /// <param name="feuchtTemperaturBerechnen"></param>
        /// <returns></returns>
        private double? HoleAlternativeFeuchte(double? relativeFeuchte, double? temperatur, bool feuchtTemperaturBerechnen)
        {
            // Checks run in this order: a missing humidity gives null; in percent mode the
            // humidity is returned as is, and temperature and altitude are not needed.
            if (relativeFeuchte == null)
                return null;
            if (!feuchtTemperaturBerechnen)
                return relativeFeuchte;

            // A wet-bulb value needs both the dry-bulb temperature and a valid altitude; if either
            // is missing the result is null and the box stays empty.
            if (temperatur == null)
                return null;
            if (!txtLevel.IsValid)
                return null;
            try
            {
                // The psychrometric calculator is built for the altitude entered in txtLevel, so
                // changing the altitude changes the conversion.
                var hx = new HX(txtLevel.Value);
                var feuchtTemperatur = hx.FeuchtTemperaturBeiTrockenTemperaturUndRelativerFeuchte((double)temperatur, (double)relativeFeuchte);
                return feuchtTemperatur;
            }
            catch (WinpolyException)
            {
            }
            // Reached only after a WinpolyException from the calculation; other exceptions are not
            // caught here.
            return null;
        }

        /// <summary>
        /// Berechnet die relative Feuchte anhand der angegebenen Temperatur und alternativen Feuchte, wobei der Wert
        /// innerhalb <paramref name="alternativeFeuchteTextBox"/> als relative Feuchte interpretiert wird,
        /// wenn sein <see cref="NumberInputTextBox.PhysicalQuantityType"/> null ist.
        /// </summary>
        /// <param name="alternativeFeuchteTextBox">Die alternative Feuchte.</param>
        /// <param name="temperaturTextBox">Die Temperatur des Textbox.s</param>
        /// <returns>Die relative Feuchte.</returns>
        private double? HoleRelativeFeuchte(NumberInputTextBox alternativeFeuchteTextBox, NumberInputTextBox temperaturTextBox)
        {
            // An invalid box gives null, and a percent box returns its value directly, so only
            // wet-bulb boxes reach the calculation.
            if (!alternativeFeuchteTextBox.IsValid)
                return null;
            if (alternativeFeuchteTextBox.PhysicalQuantityType == null)
                return alternativeFeuchteTextBox.Value;
            // A wet-bulb value cannot be converted without a valid dry-bulb temperature in the
            // same row.
            if (!temperaturTextBox.IsValid)
                return null;
            // A NaN wet-bulb value is reported as 0 % relative humidity instead of being
            // converted.
            if (double.IsNaN(alternativeFeuchteTextBox.Value))
                return 0;
            if (!txtLevel.IsValid)
                return null;
            try
            {
                // Relative Feuchte berechnen
                var hx = new HX(txtLevel.Value);
                // Two steps: absolute humidity from dry-bulb and wet-bulb temperature, then
                // relative humidity from dry-bulb temperature and that absolute humidity.
                var feuchte = hx.AbsoluteFeuchteBeiFeuchtTemperaturUndTrockenTemperatur(temperaturTextBox.Value, alternativeFeuchteTextBox.Value, false);
                // A negative absolute humidity or a negative relative humidity is rejected, and
                // the method falls through to null.
                if (feuchte >= 0)
                {
                    WinpolyExceptionType winpolyExceptionType;
                    var r = hx.RLFAusTempUndFeuchte(temperaturTextBox.Value, feuchte, false, out winpolyExceptionType);
                    if (r >= 0)
                        return r;
                }
            }
            catch (Exception)
            {
            }
            // Null signals that the wet-bulb value cannot be converted for this temperature and
            // altitude; PrüfeEingabeFelder uses it to reject the input. Every exception above is
            // caught, so callers see null rather than an exception.
            return null;
        }

        /// <summary>
        /// Aktualisiert den Info-ToolTip für den Datenbankpfad.
        /// </summary>
        private void UpdateDatenbankPfadInfoToolTip()
        {
            // Hinweis zum Ursprungsordner des Datenbankpfads anzeigen
            var helfTextDatenbankpath = TextService.Get("frmEinstellungen.DatenbankPfadInfoTip") + Environment.NewLine + AllgemeineParameter.HoleStandardPfad(this.cbServerBetrieb.Checked);
            // The standard path shown depends on the server check box, which is why
            // cbServerBetrieb_CheckedChanged refreshes this text.
            this.toolTip.SetToolTip(this.pictureBoxInfoImage, helfTextDatenbankpath);
        }

        /// <summary>
        /// Aktualisiert die Sichtbarkeit der Icons.
        /// </summary>
        /// <remarks>
        /// Sind die Icons mit Einstellungsbedeutung nicht notwendig, so werden
        /// diese ausgeblendet.
        /// </remarks>
        private void UpdateInfoIconsVisibility()
        {
            // Infosymbol zum Datenbankpfad darstellen
            this.pictureBoxInfoImage.Visible = string.IsNullOrEmpty(this.txtDatenbankpfad.Text);

            // Infosymbol zum Server-Betrieb darstellen
            this.pictureBoxServerBetrieb.Visible = this.cbServerBetrieb.Checked;
        }

        /// <summary>
        /// The checks run only for OK; Cancel closes without validation. Setting e.Cancel keeps the
        /// dialog open, so the user can correct the field that received focus.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Runs after the base handlers so that validation happens only if the close is still
            // going ahead for OK.
            if (this.DialogResult == DialogResult.OK)
            {
                // Eingabe prüfen
                var stimmt = this.PrüfeEingabeFelder();

                // PrüfeEingabeFelder has already shown the marker or message and set focus, so no
                // further feedback is given here.
                if (!stimmt)
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// Nothing is saved unless the dialog ended with OK, which OnClosing has allowed only for
        /// valid input.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            if (this.DialogResult == DialogResult.OK)
            {
                // Converts back to relative humidity, since the boxes may hold wet-bulb values.
                // PrüfeEingabeFelder has already ensured that each of these calls returns a value,
                // so the cast to double holds.
                AllgemeineParameter.Einstellungen.WinterAussenluftRelativeFeuchte = (double)this.HoleRelativeFeuchte(this.txtAussenluftRelFeuchteWinter, this.txtAussenluftTemperaturWinter);
                AllgemeineParameter.Einstellungen.WinterAussenluftTemperatur = this.txtAussenluftTemperaturWinter.Value;
                AllgemeineParameter.Einstellungen.WinterAbluftRelativeFeuchte = (double)this.HoleRelativeFeuchte(this.txtAbluftRelFeuchteWinter, this.txtAbluftTemperaturWinter);
                AllgemeineParameter.Einstellungen.WinterAbluftTemperatur = this.txtAbluftTemperaturWinter.Value;

                AllgemeineParameter.Einstellungen.SommerAussenluftRelativeFeuchte = (double)this.HoleRelativeFeuchte(this.txtAussenluftRelFeuchteSommer, this.txtAussenluftTemperaturSommer);
                AllgemeineParameter.Einstellungen.SommerAussenluftTemperatur = this.txtAussenluftTemperaturSommer.Value;
                AllgemeineParameter.Einstellungen.SommerAbluftRelativeFeuchte = (double)this.HoleRelativeFeuchte(this.txtAbluftRelFeuchteSommer, this.txtAbluftTemperaturSommer);
                AllgemeineParameter.Einstellungen.SommerAbluftTemperatur = this.txtAbluftTemperaturSommer.Value;

                AllgemeineParameter.Einstellungen.MaximalerDruckverlust = this.txtMaxDruckverlust.Value;
                AllgemeineParameter.Einstellungen.Level = this.txtLevel.Value;
                AllgemeineParameter.Einstellungen.Faktor = this.txtPreisfaktor.Value;

                // Starts at Alle, so a state where neither AN nor CA is checked is saved as Alle.
                BaureihenFilter baureihenFilter = BaureihenFilter.Alle;
                if (this.rbAN.Checked)
                {
                    baureihenFilter = BaureihenFilter.AN;
                }
                else if (this.rbCA.Checked)
                {
                    baureihenFilter = BaureihenFilter.CA;
                }
                AllgemeineParameter.Einstellungen.BaureihenFilter = baureihenFilter;

                AllgemeineParameter.Einstellungen.EvbetoSachbearbeiter = this.txtSachbearbeiter.Text;
                // The box has precision 0 and a range of 0 to 12, so the cast to int only drops a
                // zero fraction.
                AllgemeineParameter.Einstellungen.GültigkeitInMonate = (int)this.txtGültigkeitInMonate.Value;

                AllgemeineParameter.Einstellungen.Speicherpfad = this.txtSpeicherpfad.Text;

                // Persists the preview chosen in this dialog; the global unit system manager
                // itself is not changed in this method.
                AllgemeineParameter.Einstellungen.UnitSystemId = this.m_UnitSystemManager.UnitSystem.Id;
                AllgemeineParameter.Einstellungen.SiFeuchtkugelTemperaturAktiv = this.optFeuchtkugelTemperatur.Checked;
                AllgemeineParameter.Einstellungen.SiM3SAktiv = this.optm3Pros.Checked;
                AllgemeineParameter.Einstellungen.SiKgHAktiv = this.optKgProh.Checked;
                AllgemeineParameter.Einstellungen.UsCelsiusAktiv = this.optC.Checked;

                // Datenbank- und Servereinstellung nur durch Administrator
                if (Utilities.IsUserAnAdmin)
                {
                    // Writes the global settings only when the path or the server mode really
                    // changed, which avoids rewriting them on every OK.
                    if (this.m_InitialierDatenbankPfad != this.txtDatenbankpfad.Text || this.m_InitialierServerBetrieb != this.cbServerBetrieb.Checked)
                    {
                        AllgemeineParameter.GlobalSettings.DatenbankPfad = this.txtDatenbankpfad.Text;
                        AllgemeineParameter.GlobalSettings.IstServerBetrieb = this.cbServerBetrieb.Checked;
                        AllgemeineParameter.GlobalSettings.Speichern();
                    }
                }
                // Aus Kompatiblitätsgründen auch im Benutzer-Konfig speichern, da diese Einstellung nicht mehr unterstützt wird.
                AllgemeineParameter.Einstellungen.Datenbankpfad = this.txtDatenbankpfad.Text;

                // Änderungen in die Benutzerdatei schreiben
                Preferences.Serialize(AllgemeineParameter.Einstellungen);
            }
        }

        /// <summary>
        /// Opens a folder picker preset to the current save path. The new-folder button is hidden
        /// only when a path is preset, and the text changes only when the picker ends with OK.
        /// </summary>
        private void buttonSpeicherpfad_Click(object sender, EventArgs e)
        {
            var folderBrowserDialog = new FolderBrowserDialog();
            if (!string.IsNullOrEmpty(this.txtSpeicherpfad.Text))
            {
                folderBrowserDialog.SelectedPath = this.txtSpeicherpfad.Text;
                folderBrowserDialog.ShowNewFolderButton = false;
            }
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                this.txtSpeicherpfad.Text = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Same as the save-path picker, except that the new-folder button is always hidden.
        /// Changing the text raises txtDatenbankpfad_TextChanged, which refreshes the icons.
        /// </summary>
        private void buttonDatenbankpfad_Click(object sender, EventArgs e)
        {
            var folderBrowserDialog = new FolderBrowserDialog();
            if (!string.IsNullOrEmpty(this.txtDatenbankpfad.Text))
            {
                folderBrowserDialog.SelectedPath = this.txtDatenbankpfad.Text;
            }
            folderBrowserDialog.ShowNewFolderButton = false;

            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                this.txtDatenbankpfad.Text = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// The info icon visibility and the server tool tip both show the current path, so both
        /// follow every edit. The database tool tip depends only on the check box and is not
        /// refreshed here.
        /// </summary>
        private void txtDatenbankpfad_TextChanged(object sender, EventArgs e)
        {
            this.UpdateInfoIconsVisibility();
            this.UpdateServerInfoToolTip();
        }

        /// <summary>
        /// Aktualisiert den Info-ToolTip für den Server-Betrieb.
        /// </summary>
        private void UpdateServerInfoToolTip()
        {
            // Shows the path that is in effect, using the standard path when the box is empty.
            string helfTextServer = TextService.Get("frmEinstellungen.ServerBetriebInfoTip") + Environment.NewLine + HoleAktuellenDatenbankPfad();
            this.toolTip.SetToolTip(this.pictureBoxServerBetrieb, helfTextServer);
        }

        /// <summary>
        /// Holt den aktuell verwendenten Datenbankpfad.
        /// </summary>
        /// <returns></returns>
        private string HoleAktuellenDatenbankPfad()
        {
            // An empty text box means the default database location is used.
            return string.IsNullOrEmpty(this.txtDatenbankpfad.Text) ? AllgemeineParameter.StandardDatenbankPfad : this.txtDatenbankpfad.Text;
        }

        /// <summary>
        /// The server icon is shown only when the box is checked, and the standard path in the
        /// database tool tip depends on the box, so all three are refreshed.
        /// </summary>
        private void cbServerBetrieb_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateInfoIconsVisibility();
            this.UpdateServerInfoToolTip();
            this.UpdateDatenbankPfadInfoToolTip();
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Holt, ob das Einheitensystem geändert wurde.
        /// </summary>
        public bool IstEinheitenSystemGeändert { get; private set; }

        /// <summary>
        /// Holt die verwendetete <see cref="UnitSystemManager"/>.
        /// </summary>
        public UnitSystemManager UnitSystemManager
        {
            // Returns the preview manager rather than the global one, so a caller sees the units
            // chosen in the dialog.
            get
            {
                return m_UnitSystemManager;
            }
        }

        /// <summary>
        /// Prüft die Eingabefelder auf Gültigkeit.
        /// </summary>
        /// <returns>True, wenn die Eingabe stimmt, ansonsten false.</returns>
        private bool PrüfeEingabeFelder()
        {
            // Textboxen holen
            NumberInputTextBox[] allgemeineFeuchtTextBoxen = new NumberInputTextBox[] { this.txtAbluftRelFeuchteSommer, this.txtAbluftRelFeuchteWinter, this.txtAussenluftRelFeuchteSommer, this.txtAussenluftRelFeuchteWinter };
            // Paired by index with the humidity array, in the same order as in
            // AlternativeFeuchteUmschalten.
            NumberInputTextBox[] allgemeineTemperaturTextBoxen = new NumberInputTextBox[] { this.txtAbluftTemperaturSommer, this.txtAbluftTemperaturWinter, this.txtAussenluftTemperaturSommer, this.txtAussenluftTemperaturWinter };
            var alleTextboxen = new List<NumberInputTextBox>(allgemeineFeuchtTextBoxen);
            alleTextboxen.AddRange(allgemeineTemperaturTextBoxen);

            // Eingabe prüfen
            foreach (NumberInputTextBox textbox in alleTextboxen)
            {
                // Humidity boxes are checked before temperature boxes; only the first invalid box
                // is marked and focused.
                if (!textbox.IsValid)
                {
                    textbox.ShowMissingNumberTextBox();
                    textbox.Focus();
                    return false;
                }
            }
            // Second pass, only for boxes in wet-bulb mode: a value that cannot be converted back
            // to relative humidity is rejected. Percent boxes are already covered by the validity
            // check above.
            for (int i = 0; i < allgemeineFeuchtTextBoxen.Length; i++)
            {
                var alternativeFeuchteTextBox = allgemeineFeuchtTextBoxen[i];
                var temperaturTextBox = allgemeineTemperaturTextBoxen[i];
                if (alternativeFeuchteTextBox.PhysicalQuantityType != null)
                {
                    bool gültig = true;
                    try
                    {
                        if (HoleRelativeFeuchte(alternativeFeuchteTextBox, temperaturTextBox) == null)
                        {
                            gültig = false;
                        }
                    }
                    catch (WinpolyException)
                    {
                        gültig = false;
                    }
                    if (!gültig)
                    {
                        // One general message about invalid temperatures is shown for any row that
                        // fails, and focus goes to that row's humidity box.
                        MessageBox.Show(TextService.Get(WinpolyException.GetDefaultMessageId(WinpolyExceptionType.TemperaturenUngültig)), "Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        alternativeFeuchteTextBox.Focus();
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Wendet das ggf. geänderte Einheitensystem auf die GUI an.
        /// </summary>
        private void EinheitenSystemAnpassen()
        {
            // Set on every unit option change and never reset, so it stays true even if the user
            // switches back to the original units.
            this.IstEinheitenSystemGeändert = true;
            // SI is built from the volume flow, humidity mode and mass flow options; IP only from
            // the Celsius option, so the other options have no effect while IP is selected.
            var newUnitSystem = optSI.Checked ? AllgemeineParameter.GlobalUnitSystemManager.CreateSiUnitSystem(optm3Pros.Checked, optFeuchtkugelTemperatur.Checked, optKgProh.Checked) : AllgemeineParameter.GlobalUnitSystemManager.CreateIpUnitSystem(optC.Checked);
            this.m_UnitSystemManager.UnitSystem = newUnitSystem;

            // Called after the preview is replaced so that the humidity boxes pick up the new
            // humidity mode and temperature unit.
            this.AlternativeFeuchteUmschalten();
        }

        #endregion

        /// <summary>
        /// Releases the component container and with it the tool tip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Humidity boxes start in percent (0 to 100, no quantity type) and
        /// temperature boxes at -40 to 600; altitude allows -400 to 4666, price factor 0.5 to 9.9
        /// and validity 0 to 12 months. The server check box starts disabled and its icon hidden.
        /// Übernehmen and Abbrechen set DialogResult OK and Cancel, which OnClosing and OnClosed
        /// check.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBoxEintritt = new System.Windows.Forms.GroupBox();
            this.txtLevel = new CalvoNor.Net.NumberInputTextBox();
            this.txtAbluftRelFeuchteWinter = new CalvoNor.Net.NumberInputTextBox();
            this.lblFall2 = new System.Windows.Forms.Label();
            this.lblFall1 = new System.Windows.Forms.Label();
            this.txtAbluftTemperaturWinter = new CalvoNor.Net.NumberInputTextBox();
            this.txtAussenluftRelFeuchteWinter = new CalvoNor.Net.NumberInputTextBox();
            this.txtAussenluftTemperaturWinter = new CalvoNor.Net.NumberInputTextBox();
            this.txtAbluftRelFeuchteSommer = new CalvoNor.Net.NumberInputTextBox();
            this.txtAbluftTemperaturSommer = new CalvoNor.Net.NumberInputTextBox();
            this.txtAussenluftRelFeuchteSommer = new CalvoNor.Net.NumberInputTextBox();
            this.txtAussenluftTemperaturSommer = new CalvoNor.Net.NumberInputTextBox();
            this.lblLevel = new CalvoNor.Net.NumberLabel();
            this.lblAbluftRelFeuchte = new System.Windows.Forms.Label();
            this.lblAbluftTemperatur = new System.Windows.Forms.Label();
            this.lblAussenluftRelFeuchte = new System.Windows.Forms.Label();
            this.lblAussenluftTemperatur = new System.Windows.Forms.Label();
            this.buttonAbbrechen = new System.Windows.Forms.Button();
            this.buttonÜbernehmen = new System.Windows.Forms.Button();
            this.groupBoxProjekt = new System.Windows.Forms.GroupBox();
            this.txtGültigkeitInMonate = new CalvoNor.Net.NumberInputTextBox();
            this.lblGültigkeit = new System.Windows.Forms.Label();
            this.txtSachbearbeiter = new System.Windows.Forms.TextBox();
            this.lblSachbearbeiter = new System.Windows.Forms.Label();
            this.txtPreisfaktor = new CalvoNor.Net.NumberInputTextBox();
            this.lblPreisfaktor = new System.Windows.Forms.Label();
            this.groupBoxSuchparameter = new System.Windows.Forms.GroupBox();
            this.rbCA = new System.Windows.Forms.RadioButton();
            this.rbAN = new System.Windows.Forms.RadioButton();
            this.rbAlle = new System.Windows.Forms.RadioButton();
            this.lblBaureihe = new System.Windows.Forms.Label();
            this.txtMaxDruckverlust = new CalvoNor.Net.NumberInputTextBox();
            this.lblMaxDruckverlust = new CalvoNor.Net.NumberLabel();
            this.groupBoxPfade = new System.Windows.Forms.GroupBox();
            this.pictureBoxInfoImage = new System.Windows.Forms.PictureBox();
            this.buttonDatenbankpfad = new System.Windows.Forms.Button();
            this.buttonSpeicherpfad = new System.Windows.Forms.Button();
            this.txtDatenbankpfad = new System.Windows.Forms.TextBox();
            this.txtSpeicherpfad = new System.Windows.Forms.TextBox();
            this.lblDatenbankpfad = new System.Windows.Forms.Label();
            this.lblSpeicherpfad = new System.Windows.Forms.Label();
            this.groupBoxSonstiges = new System.Windows.Forms.GroupBox();
            this.pictureBoxServerBetrieb = new System.Windows.Forms.PictureBox();
            this.cbServerBetrieb = new System.Windows.Forms.CheckBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxEinheiten = new System.Windows.Forms.GroupBox();
            this.lblTemperatur = new System.Windows.Forms.Label();
            this.lblMassenstrom = new System.Windows.Forms.Label();
            this.lblLuftVolumen = new System.Windows.Forms.Label();
            this.lblFeuchte = new System.Windows.Forms.Label();
            this.optIP = new System.Windows.Forms.RadioButton();
            this.optSI = new System.Windows.Forms.RadioButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.optKgPros = new System.Windows.Forms.RadioButton();
            this.optKgProh = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.optRelativeFeuchte = new System.Windows.Forms.RadioButton();
            this.optFeuchtkugelTemperatur = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.optm3Pros = new System.Windows.Forms.RadioButton();
            this.optm3Proh = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.optF = new System.Windows.Forms.RadioButton();
            this.optC = new System.Windows.Forms.RadioButton();
            this.groupBoxEintritt.SuspendLayout();
            this.groupBoxProjekt.SuspendLayout();
            this.groupBoxSuchparameter.SuspendLayout();
            this.groupBoxPfade.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfoImage)).BeginInit();
            this.groupBoxSonstiges.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxServerBetrieb)).BeginInit();
            this.groupBoxEinheiten.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxEintritt
            // 
            this.groupBoxEintritt.Controls.Add(this.txtLevel);
            this.groupBoxEintritt.Controls.Add(this.txtAbluftRelFeuchteWinter);
            this.groupBoxEintritt.Controls.Add(this.lblFall2);
            this.groupBoxEintritt.Controls.Add(this.lblFall1);
            this.groupBoxEintritt.Controls.Add(this.txtAbluftTemperaturWinter);
            this.groupBoxEintritt.Controls.Add(this.txtAussenluftRelFeuchteWinter);
            this.groupBoxEintritt.Controls.Add(this.txtAussenluftTemperaturWinter);
            this.groupBoxEintritt.Controls.Add(this.txtAbluftRelFeuchteSommer);
            this.groupBoxEintritt.Controls.Add(this.txtAbluftTemperaturSommer);
            this.groupBoxEintritt.Controls.Add(this.txtAussenluftRelFeuchteSommer);
            this.groupBoxEintritt.Controls.Add(this.txtAussenluftTemperaturSommer);
            this.groupBoxEintritt.Controls.Add(this.lblLevel);
            this.groupBoxEintritt.Controls.Add(this.lblAbluftRelFeuchte);
            this.groupBoxEintritt.Controls.Add(this.lblAbluftTemperatur);
            this.groupBoxEintritt.Controls.Add(this.lblAussenluftRelFeuchte);
            this.groupBoxEintritt.Controls.Add(this.lblAussenluftTemperatur);
            this.groupBoxEintritt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.groupBoxEintritt.Location = new System.Drawing.Point(2, 3);
            this.groupBoxEintritt.Name = "groupBoxEintritt";
            this.groupBoxEintritt.Size = new System.Drawing.Size(398, 191);
            this.groupBoxEintritt.TabIndex = 7;
            this.groupBoxEintritt.TabStop = false;
            this.groupBoxEintritt.Text = "Eintritt";
            // 
            // txtLevel
            // 
            this.txtLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtLevel.Location = new System.Drawing.Point(224, 162);
            this.txtLevel.Margin = new System.Windows.Forms.Padding(4);
            this.txtLevel.MaxValue = 4666D;
            this.txtLevel.MinValue = -400D;
            this.txtLevel.Name = "txtLevel";
            this.txtLevel.PhysicalQuantityType = CalvoNor.Net.PhysicalQuantityType.HeightAboveSeaLevel;
            this.txtLevel.Precision = 0;
            this.txtLevel.Size = new System.Drawing.Size(145, 22);
            this.txtLevel.TabIndex = 8;
            this.txtLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtLevel.Value = 0D;
            this.txtLevel.ValueOrNull = 0D;
            // 
            // txtAbluftRelFeuchteWinter
            // 
            this.txtAbluftRelFeuchteWinter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtAbluftRelFeuchteWinter.Location = new System.Drawing.Point(224, 132);
            this.txtAbluftRelFeuchteWinter.Margin = new System.Windows.Forms.Padding(4);
            this.txtAbluftRelFeuchteWinter.MaxValue = 100D;
            this.txtAbluftRelFeuchteWinter.MinValue = 0D;
            this.txtAbluftRelFeuchteWinter.Name = "txtAbluftRelFeuchteWinter";
            this.txtAbluftRelFeuchteWinter.Precision = 1;
            this.txtAbluftRelFeuchteWinter.Size = new System.Drawing.Size(69, 22);
            this.txtAbluftRelFeuchteWinter.TabIndex = 3;
            this.txtAbluftRelFeuchteWinter.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtAbluftRelFeuchteWinter.Value = 0D;
            this.txtAbluftRelFeuchteWinter.ValueOrNull = 0D;
            // 
            // lblFall2
            // 
            this.lblFall2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFall2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFall2.Location = new System.Drawing.Point(297, 18);
            this.lblFall2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFall2.Name = "lblFall2";
            this.lblFall2.Size = new System.Drawing.Size(72, 16);
            this.lblFall2.TabIndex = 40;
            this.lblFall2.Text = "Sommer";
            this.lblFall2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblFall1
            // 
            this.lblFall1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFall1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFall1.Location = new System.Drawing.Point(224, 18);
            this.lblFall1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFall1.Name = "lblFall1";
            this.lblFall1.Size = new System.Drawing.Size(69, 16);
            this.lblFall1.TabIndex = 40;
            this.lblFall1.Text = "Winter";
            this.lblFall1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtAbluftTemperaturWinter
            // 
            this.txtAbluftTemperaturWinter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtAbluftTemperaturWinter.Location = new System.Drawing.Point(224, 102);
            this.txtAbluftTemperaturWinter.Margin = new System.Windows.Forms.Padding(4);
            this.txtAbluftTemperaturWinter.MaxValue = 600D;
            this.txtAbluftTemperaturWinter.MinValue = -40D;
            this.txtAbluftTemperaturWinter.Name = "txtAbluftTemperaturWinter";
            this.txtAbluftTemperaturWinter.PhysicalQuantityType = CalvoNor.Net.PhysicalQuantityType.Temperature;
            this.txtAbluftTemperaturWinter.Precision = 1;
            this.txtAbluftTemperaturWinter.Size = new System.Drawing.Size(69, 22);
            this.txtAbluftTemperaturWinter.TabIndex = 2;
            this.txtAbluftTemperaturWinter.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtAbluftTemperaturWinter.Value = 0D;
            this.txtAbluftTemperaturWinter.ValueOrNull = 0D;
            // 
            // txtAussenluftRelFeuchteWinter
            // 
            this.txtAussenluftRelFeuchteWinter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtAussenluftRelFeuchteWinter.Location = new System.Drawing.Point(224, 72);
            this.txtAussenluftRelFeuchteWinter.Margin = new System.Windows.Forms.Padding(4);
            this.txtAussenluftRelFeuchteWinter.MaxValue = 100D;
            this.txtAussenluftRelFeuchteWinter.MinValue = 0D;
            this.txtAussenluftRelFeuchteWinter.Name = "txtAussenluftRelFeuchteWinter";
            this.txtAussenluftRelFeuchteWinter.Precision = 1;
            this.txtAussenluftRelFeuchteWinter.Size = new System.Drawing.Size(69, 22);
            this.txtAussenluftRelFeuchteWinter.TabIndex = 1;
            this.txtAussenluftRelFeuchteWinter.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtAussenluftRelFeuchteWinter.Value = 0D;
            this.txtAussenluftRelFeuchteWinter.ValueOrNull = 0D;
            // 
            // txtAussenluftTemperaturWinter
            // 
            this.txtAussenluftTemperaturWinter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtAussenluftTemperaturWinter.Location = new System.Drawing.Point(224, 42);
            this.txtAussenluftTemperaturWinter.Margin = new System.Windows.Forms.Padding(4);
            this.txtAussenluftTemperaturWinter.MaxValue = 600D;
            this.txtAussenluftTemperaturWinter.MinValue = -40D;
            this.txtAussenluftTemperaturWinter.Name = "txtAussenluftTemperaturWinter";
            this.txtAussenluftTemperaturWinter.PhysicalQuantityType = CalvoNor.Net.PhysicalQuantityType.Temperature;
            this.txtAussenluftTemperaturWinter.Precision = 1;
            this.txtAussenluftTemperaturWinter.Size = new System.Drawing.Size(69, 22);
            this.txtAussenluftTemperaturWinter.TabIndex = 0;
            this.txtAussenluftTemperaturWinter.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtAussenluftTemperaturWinter.Value = 0D;
            this.txtAussenluftTemperaturWinter.ValueOrNull = 0D;
            // 
            // txtAbluftRelFeuchteSommer
            // 
            this.txtAbluftRelFeuchteSommer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtAbluftRelFeuchteSommer.Location = new System.Drawing.Point(300, 132);
            this.txtAbluftRelFeuchteSommer.Margin = new System.Windows.Forms.Padding(4);
            this.txtAbluftRelFeuchteSommer.MaxValue = 100D;
            this.txtAbluftRelFeuchteSommer.MinValue = 0D;
            this.txtAbluftRelFeuchteSommer.Name = "txtAbluftRelFeuchteSommer";
            this.txtAbluftRelFeuchteSommer.Precision = 1;
            this.txtAbluftRelFeuchteSommer.Size = new System.Drawing.Size(69, 22);
            this.txtAbluftRelFeuchteSommer.TabIndex = 7;
            this.txtAbluftRelFeuchteSommer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtAbluftRelFeuchteSommer.Value = 0D;
            this.txtAbluftRelFeuchteSommer.ValueOrNull = 0D;
            // 
            // txtAbluftTemperaturSommer
            // 
            this.txtAbluftTemperaturSommer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtAbluftTemperaturSommer.Location = new System.Drawing.Point(300, 102);
            this.txtAbluftTemperaturSommer.Margin = new System.Windows.Forms.Padding(4);
            this.txtAbluftTemperaturSommer.MaxValue = 600D;
            this.txtAbluftTemperaturSommer.MinValue = -40D;
            this.txtAbluftTemperaturSommer.Name = "txtAbluftTemperaturSommer";
            this.txtAbluftTemperaturSommer.PhysicalQuantityType = CalvoNor.Net.PhysicalQuantityType.Temperature;
            this.txtAbluftTemperaturSommer.Precision = 1;
            this.txtAbluftTemperaturSommer.Size = new System.Drawing.Size(69, 22);
            this.txtAbluftTemperaturSommer.TabIndex = 6;
            this.txtAbluftTemperaturSommer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtAbluftTemperaturSommer.Value = 0D;
            this.txtAbluftTemperaturSommer.ValueOrNull = 0D;
            // 
            // txtAussenluftRelFeuchteSommer
            // 
            this.txtAussenluftRelFeuchteSommer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtAussenluftRelFeuchteSommer.Location = new System.Drawing.Point(300, 72);
            this.txtAussenluftRelFeuchteSommer.Margin = new System.Windows.Forms.Padding(4);
            this.txtAussenluftRelFeuchteSommer.MaxValue = 100D;
            this.txtAussenluftRelFeuchteSommer.MinValue = 0D;
            this.txtAussenluftRelFeuchteSommer.Name = "txtAussenluftRelFeuchteSommer";
            this.txtAussenluftRelFeuchteSommer.Precision = 1;
            this.txtAussenluftRelFeuchteSommer.Size = new System.Drawing.Size(69, 22);
            this.txtAussenluftRelFeuchteSommer.TabIndex = 5;
            this.txtAussenluftRelFeuchteSommer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtAussenluftRelFeuchteSommer.Value = 0D;
            this.txtAussenluftRelFeuchteSommer.ValueOrNull = 0D;
            // 
            // txtAussenluftTemperaturSommer
            // 
            this.txtAussenluftTemperaturSommer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtAussenluftTemperaturSommer.Location = new System.Drawing.Point(300, 42);
            this.txtAussenluftTemperaturSommer.Margin = new System.Windows.Forms.Padding(4);
            this.txtAussenluftTemperaturSommer.MaxValue = 600D;
            this.txtAussenluftTemperaturSommer.MinValue = -40D;
            this.txtAussenluftTemperaturSommer.Name = "txtAussenluftTemperaturSommer";
            this.txtAussenluftTemperaturSommer.PhysicalQuantityType = CalvoNor.Net.PhysicalQuantityType.Temperature;
            this.txtAussenluftTemperaturSommer.Precision = 1;
            this.txtAussenluftTemperaturSommer.Size = new System.Drawing.Size(69, 22);
            this.txtAussenluftTemperaturSommer.TabIndex = 4;
            this.txtAussenluftTemperaturSommer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtAussenluftTemperaturSommer.Value = 0D;
            this.txtAussenluftTemperaturSommer.ValueOrNull = 0D;
            // 
            // lblLevel
            // 
            this.lblLevel.AutoEllipsis = true;
            this.lblLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLevel.HideColonSuffix = true;
            this.lblLevel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLevel.Location = new System.Drawing.Point(7, 165);
            this.lblLevel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLevel.Name = "lblLevel";
            this.lblLevel.PhysicalQuantityType = CalvoNor.Net.PhysicalQuantityType.HeightAboveSeaLevel;
            this.lblLevel.Size = new System.Drawing.Size(214, 16);
            this.lblLevel.TabIndex = 23;
            this.lblLevel.Text = "Höhe über Meer [m]:";
            // 
            // lblAbluftRelFeuchte
            // 
            this.lblAbluftRelFeuchte.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAbluftRelFeuchte.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAbluftRelFeuchte.Location = new System.Drawing.Point(7, 135);
            this.lblAbluftRelFeuchte.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAbluftRelFeuchte.Name = "lblAbluftRelFeuchte";
            this.lblAbluftRelFeuchte.Size = new System.Drawing.Size(214, 16);
            this.lblAbluftRelFeuchte.TabIndex = 23;
            this.lblAbluftRelFeuchte.Text = "Abluft Relative Feuchte [%]:";
            // 
            // lblAbluftTemperatur
            // 
            this.lblAbluftTemperatur.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAbluftTemperatur.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAbluftTemperatur.Location = new System.Drawing.Point(7, 105);
            this.lblAbluftTemperatur.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAbluftTemperatur.Name = "lblAbluftTemperatur";
            this.lblAbluftTemperatur.Size = new System.Drawing.Size(214, 16);
            this.lblAbluftTemperatur.TabIndex = 23;
            this.lblAbluftTemperatur.Text = "Abluft Temperatur [°C]:";
            // 
            // lblAussenluftRelFeuchte
            // 
            this.lblAussenluftRelFeuchte.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAussenluftRelFeuchte.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAussenluftRelFeuchte.Location = new System.Drawing.Point(7, 75);
            this.lblAussenluftRelFeuchte.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAussenluftRelFeuchte.Name = "lblAussenluftRelFeuchte";
            this.lblAussenluftRelFeuchte.Size = new System.Drawing.Size(214, 16);
            this.lblAussenluftRelFeuchte.TabIndex = 23;
            this.lblAussenluftRelFeuchte.Text = "Aussenluft Relative Feuchte [%]:";
            // 
            // lblAussenluftTemperatur
            // 
            this.lblAussenluftTemperatur.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAussenluftTemperatur.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAussenluftTemperatur.Location = new System.Drawing.Point(7, 45);
            this.lblAussenluftTemperatur.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAussenluftTemperatur.Name = "lblAussenluftTemperatur";
            this.lblAussenluftTemperatur.Size = new System.Drawing.Size(214, 16);
            this.lblAussenluftTemperatur.TabIndex = 22;
            this.lblAussenluftTemperatur.Text = "Aussenluft Temperatur [°C]:";
            // 
            // buttonAbbrechen
            // 
            this.buttonAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAbbrechen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.buttonAbbrechen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonAbbrechen.Location = new System.Drawing.Point(586, 530);
            this.buttonAbbrechen.Name = "buttonAbbrechen";
            this.buttonAbbrechen.Size = new System.Drawing.Size(98, 25);
            this.buttonAbbrechen.TabIndex = 1;
            this.buttonAbbrechen.Text = "Abbrechen";
            this.buttonAbbrechen.UseVisualStyleBackColor = true;
            // 
            // buttonÜbernehmen
            // 
            this.buttonÜbernehmen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonÜbernehmen.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonÜbernehmen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.buttonÜbernehmen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonÜbernehmen.Location = new System.Drawing.Point(690, 530);
            this.buttonÜbernehmen.Name = "buttonÜbernehmen";
            this.buttonÜbernehmen.Size = new System.Drawing.Size(98, 25);
            this.buttonÜbernehmen.TabIndex = 0;
            this.buttonÜbernehmen.Text = "Übernehmen";
            this.buttonÜbernehmen.UseVisualStyleBackColor = true;
            // 
            // groupBoxProjekt
            // 
            this.groupBoxProjekt.Controls.Add(this.txtGültigkeitInMonate);
            this.groupBoxProjekt.Controls.Add(this.lblGültigkeit);
            this.groupBoxProjekt.Controls.Add(this.txtSachbearbeiter);
            this.groupBoxProjekt.Controls.Add(this.lblSachbearbeiter);
            this.groupBoxProjekt.Controls.Add(this.txtPreisfaktor);
            this.groupBoxProjekt.Controls.Add(this.lblPreisfaktor);
            this.groupBoxProjekt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.groupBoxProjekt.Location = new System.Drawing.Point(602, 3);
            this.groupBoxProjekt.Name = "groupBoxProjekt";
            this.groupBoxProjekt.Size = new System.Drawing.Size(187, 191);
            this.groupBoxProjekt.TabIndex = 7;
            this.groupBoxProjekt.TabStop = false;
            this.groupBoxProjekt.Text = "Projekt";
            // 
            // txtGültigkeitInMonate
            // 
            this.txtGültigkeitInMonate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtGültigkeitInMonate.Location = new System.Drawing.Point(6, 156);
            this.txtGültigkeitInMonate.Margin = new System.Windows.Forms.Padding(4);
            this.txtGültigkeitInMonate.MaxValue = 12D;
            this.txtGültigkeitInMonate.MinValue = 0D;
            this.txtGültigkeitInMonate.Name = "txtGültigkeitInMonate";
            this.txtGültigkeitInMonate.Precision = 0;
            this.txtGültigkeitInMonate.Size = new System.Drawing.Size(167, 22);
            this.txtGültigkeitInMonate.TabIndex = 43;
            this.txtGültigkeitInMonate.Value = 0D;
            this.txtGültigkeitInMonate.ValueOrNull = 0D;
            // 
            // lblGültigkeit
            // 
            this.lblGültigkeit.AutoSize = true;
            this.lblGültigkeit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGültigkeit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGültigkeit.Location = new System.Drawing.Point(7, 136);
            this.lblGültigkeit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblGültigkeit.Name = "lblGültigkeit";
            this.lblGültigkeit.Size = new System.Drawing.Size(63, 16);
            this.lblGültigkeit.TabIndex = 40;
            this.lblGültigkeit.Text = "Gültigkeit";
            // 
            // txtSachbearbeiter
            // 
            this.txtSachbearbeiter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtSachbearbeiter.Location = new System.Drawing.Point(6, 102);
            this.txtSachbearbeiter.Name = "txtSachbearbeiter";
            this.txtSachbearbeiter.Size = new System.Drawing.Size(167, 22);
            this.txtSachbearbeiter.TabIndex = 1;
            // 
            // lblSachbearbeiter
            // 
            this.lblSachbearbeiter.AutoSize = true;
            this.lblSachbearbeiter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSachbearbeiter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSachbearbeiter.Location = new System.Drawing.Point(3, 83);
            this.lblSachbearbeiter.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSachbearbeiter.Name = "lblSachbearbeiter";
            this.lblSachbearbeiter.Size = new System.Drawing.Size(101, 16);
            this.lblSachbearbeiter.TabIndex = 40;
            this.lblSachbearbeiter.Text = "Sachbearbeiter";
            // 
            // txtPreisfaktor
            // 
            this.txtPreisfaktor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtPreisfaktor.Location = new System.Drawing.Point(6, 49);
            this.txtPreisfaktor.Margin = new System.Windows.Forms.Padding(4);
            this.txtPreisfaktor.MaxValue = 9.9D;
            this.txtPreisfaktor.MinValue = 0.5D;
            this.txtPreisfaktor.Name = "txtPreisfaktor";
            this.txtPreisfaktor.Precision = 1;
            this.txtPreisfaktor.Size = new System.Drawing.Size(167, 22);
            this.txtPreisfaktor.TabIndex = 0;
            this.txtPreisfaktor.Value = 0D;
            this.txtPreisfaktor.ValueOrNull = 0D;
            // 
            // lblPreisfaktor
            // 
            this.lblPreisfaktor.AutoSize = true;
            this.lblPreisfaktor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPreisfaktor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPreisfaktor.Location = new System.Drawing.Point(3, 29);
            this.lblPreisfaktor.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPreisfaktor.Name = "lblPreisfaktor";
            this.lblPreisfaktor.Size = new System.Drawing.Size(72, 16);
            this.lblPreisfaktor.TabIndex = 42;
            this.lblPreisfaktor.Text = "Preisfaktor";
            // 
            // groupBoxSuchparameter
            // 
            this.groupBoxSuchparameter.Controls.Add(this.rbCA);
            this.groupBoxSuchparameter.Controls.Add(this.rbAN);
            this.groupBoxSuchparameter.Controls.Add(this.rbAlle);
            this.groupBoxSuchparameter.Controls.Add(this.lblBaureihe);
            this.groupBoxSuchparameter.Controls.Add(this.txtMaxDruckverlust);
            this.groupBoxSuchparameter.Controls.Add(this.lblMaxDruckverlust);
            this.groupBoxSuchparameter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.groupBoxSuchparameter.Location = new System.Drawing.Point(409, 3);
            this.groupBoxSuchparameter.Name = "groupBoxSuchparameter";
            this.groupBoxSuchparameter.Size = new System.Drawing.Size(187, 191);
            this.groupBoxSuchparameter.TabIndex = 7;
            this.groupBoxSuchparameter.TabStop = false;
            this.groupBoxSuchparameter.Text = "Suchparameter";
            // 
            // rbCA
            // 
            this.rbCA.AutoSize = true;
            this.rbCA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbCA.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbCA.Location = new System.Drawing.Point(11, 153);
            this.rbCA.Name = "rbCA";
            this.rbCA.Size = new System.Drawing.Size(44, 20);
            this.rbCA.TabIndex = 98;
            this.rbCA.Text = "CA";
            this.rbCA.UseVisualStyleBackColor = true;
            // 
            // rbAN
            // 
            this.rbAN.AutoSize = true;
            this.rbAN.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbAN.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbAN.Location = new System.Drawing.Point(11, 127);
            this.rbAN.Name = "rbAN";
            this.rbAN.Size = new System.Drawing.Size(45, 20);
            this.rbAN.TabIndex = 97;
            this.rbAN.Text = "AN";
            this.rbAN.UseVisualStyleBackColor = true;
            // 
            // rbAlle
            // 
            this.rbAlle.AutoSize = true;
            this.rbAlle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbAlle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbAlle.Location = new System.Drawing.Point(11, 101);
            this.rbAlle.Name = "rbAlle";
            this.rbAlle.Size = new System.Drawing.Size(49, 20);
            this.rbAlle.TabIndex = 96;
            this.rbAlle.Text = "Alle";
            this.rbAlle.UseVisualStyleBackColor = true;
            // 
            // lblBaureihe
            // 
            this.lblBaureihe.AutoEllipsis = true;
            this.lblBaureihe.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBaureihe.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBaureihe.Location = new System.Drawing.Point(8, 83);
            this.lblBaureihe.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBaureihe.Name = "lblBaureihe";
            this.lblBaureihe.Size = new System.Drawing.Size(162, 16);
            this.lblBaureihe.TabIndex = 99;
            this.lblBaureihe.Text = "Baureihe";
            // 
            // txtMaxDruckverlust
            // 
            this.txtMaxDruckverlust.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtMaxDruckverlust.Location = new System.Drawing.Point(11, 49);
            this.txtMaxDruckverlust.Margin = new System.Windows.Forms.Padding(4);
            this.txtMaxDruckverlust.MaxValue = 0D;
            this.txtMaxDruckverlust.MinValue = 0D;
            this.txtMaxDruckverlust.Name = "txtMaxDruckverlust";
            this.txtMaxDruckverlust.PhysicalQuantityType = CalvoNor.Net.PhysicalQuantityType.PressureLoss;
            this.txtMaxDruckverlust.Precision = 0;
            this.txtMaxDruckverlust.Size = new System.Drawing.Size(167, 22);
            this.txtMaxDruckverlust.TabIndex = 0;
            this.txtMaxDruckverlust.Value = 0D;
            this.txtMaxDruckverlust.ValueOrNull = 0D;
            // 
            // lblMaxDruckverlust
            // 
            this.lblMaxDruckverlust.AutoEllipsis = true;
            this.lblMaxDruckverlust.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblMaxDruckverlust.HideColonSuffix = true;
            this.lblMaxDruckverlust.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMaxDruckverlust.Location = new System.Drawing.Point(8, 29);
            this.lblMaxDruckverlust.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMaxDruckverlust.Name = "lblMaxDruckverlust";
            this.lblMaxDruckverlust.PhysicalQuantityType = CalvoNor.Net.PhysicalQuantityType.PressureLoss;
            this.lblMaxDruckverlust.Size = new System.Drawing.Size(176, 16);
            this.lblMaxDruckverlust.TabIndex = 40;
            this.lblMaxDruckverlust.Text = "Max. Druckverlust [mm]";
            // 
            // groupBoxPfade
            // 
            this.groupBoxPfade.Controls.Add(this.pictureBoxInfoImage);
            this.groupBoxPfade.Controls.Add(this.buttonDatenbankpfad);
            this.groupBoxPfade.Controls.Add(this.buttonSpeicherpfad);
            this.groupBoxPfade.Controls.Add(this.txtDatenbankpfad);
            this.groupBoxPfade.Controls.Add(this.txtSpeicherpfad);
            this.groupBoxPfade.Controls.Add(this.lblDatenbankpfad);
            this.groupBoxPfade.Controls.Add(this.lblSpeicherpfad);
            this.groupBoxPfade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.groupBoxPfade.Location = new System.Drawing.Point(2, 200);
            this.groupBoxPfade.Name = "groupBoxPfade";
            this.groupBoxPfade.Size = new System.Drawing.Size(398, 116);
            this.groupBoxPfade.TabIndex = 8;
            this.groupBoxPfade.TabStop = false;
            this.groupBoxPfade.Text = "Pfade";
            // 
            // pictureBoxInfoImage
            // 
            this.pictureBoxInfoImage.Image = global::CalvoNor.Net.Properties.Resources.info_sign;
            this.pictureBoxInfoImage.Location = new System.Drawing.Point(373, 90);
            this.pictureBoxInfoImage.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxInfoImage.Name = "pictureBoxInfoImage";
            this.pictureBoxInfoImage.Size = new System.Drawing.Size(20, 20);
            this.pictureBoxInfoImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxInfoImage.TabIndex = 44;
            this.pictureBoxInfoImage.TabStop = false;
            // 
            // buttonDatenbankpfad
            // 
            this.buttonDatenbankpfad.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDatenbankpfad.Location = new System.Drawing.Point(340, 88);
            this.buttonDatenbankpfad.Name = "buttonDatenbankpfad";
            this.buttonDatenbankpfad.Size = new System.Drawing.Size(28, 23);
            this.buttonDatenbankpfad.TabIndex = 43;
            this.buttonDatenbankpfad.Text = "...";
            this.buttonDatenbankpfad.UseVisualStyleBackColor = true;
            this.buttonDatenbankpfad.Click += new System.EventHandler(this.buttonDatenbankpfad_Click);
            // 
            // buttonSpeicherpfad
            // 
            this.buttonSpeicherpfad.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSpeicherpfad.Location = new System.Drawing.Point(340, 41);
            this.buttonSpeicherpfad.Name = "buttonSpeicherpfad";
            this.buttonSpeicherpfad.Size = new System.Drawing.Size(28, 23);
            this.buttonSpeicherpfad.TabIndex = 43;
            this.buttonSpeicherpfad.Text = "...";
            this.buttonSpeicherpfad.UseVisualStyleBackColor = true;
            this.buttonSpeicherpfad.Click += new System.EventHandler(this.buttonSpeicherpfad_Click);
            // 
            // txtDatenbankpfad
            // 
            this.txtDatenbankpfad.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtDatenbankpfad.Location = new System.Drawing.Point(6, 88);
            this.txtDatenbankpfad.Name = "txtDatenbankpfad";
            this.txtDatenbankpfad.Size = new System.Drawing.Size(328, 22);
            this.txtDatenbankpfad.TabIndex = 41;
            this.txtDatenbankpfad.TextChanged += new System.EventHandler(this.txtDatenbankpfad_TextChanged);
            // 
            // txtSpeicherpfad
            // 
            this.txtSpeicherpfad.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtSpeicherpfad.Location = new System.Drawing.Point(6, 41);
            this.txtSpeicherpfad.Name = "txtSpeicherpfad";
            this.txtSpeicherpfad.Size = new System.Drawing.Size(328, 22);
            this.txtSpeicherpfad.TabIndex = 41;
            // 
            // lblDatenbankpfad
            // 
            this.lblDatenbankpfad.AutoSize = true;
            this.lblDatenbankpfad.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDatenbankpfad.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDatenbankpfad.Location = new System.Drawing.Point(7, 69);
            this.lblDatenbankpfad.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDatenbankpfad.Name = "lblDatenbankpfad";
            this.lblDatenbankpfad.Size = new System.Drawing.Size(106, 16);
            this.lblDatenbankpfad.TabIndex = 42;
            this.lblDatenbankpfad.Text = "Datenbank-Pfad";
            // 
            // lblSpeicherpfad
            // 
            this.lblSpeicherpfad.AutoSize = true;
            this.lblSpeicherpfad.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSpeicherpfad.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSpeicherpfad.Location = new System.Drawing.Point(3, 22);
            this.lblSpeicherpfad.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSpeicherpfad.Name = "lblSpeicherpfad";
            this.lblSpeicherpfad.Size = new System.Drawing.Size(89, 16);
            this.lblSpeicherpfad.TabIndex = 42;
            this.lblSpeicherpfad.Text = "Speicherpfad";
            // 
            // groupBoxSonstiges
            // 
            this.groupBoxSonstiges.Controls.Add(this.pictureBoxServerBetrieb);
            this.groupBoxSonstiges.Controls.Add(this.cbServerBetrieb);
            this.groupBoxSonstiges.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.groupBoxSonstiges.Location = new System.Drawing.Point(409, 200);
            this.groupBoxSonstiges.Name = "groupBoxSonstiges";
            this.groupBoxSonstiges.Size = new System.Drawing.Size(380, 116);
            this.groupBoxSonstiges.TabIndex = 41;
            this.groupBoxSonstiges.TabStop = false;
            this.groupBoxSonstiges.Text = "Sonstiges";
            // 
            // pictureBoxServerBetrieb
            // 
            this.pictureBoxServerBetrieb.Image = global::CalvoNor.Net.Properties.Resources.info_sign;
            this.pictureBoxServerBetrieb.Location = new System.Drawing.Point(184, 43);
            this.pictureBoxServerBetrieb.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxServerBetrieb.Name = "pictureBoxServerBetrieb";
            this.pictureBoxServerBetrieb.Size = new System.Drawing.Size(20, 20);
            this.pictureBoxServerBetrieb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxServerBetrieb.TabIndex = 45;
            this.pictureBoxServerBetrieb.TabStop = false;
            this.pictureBoxServerBetrieb.Visible = false;
            // 
            // cbServerBetrieb
            // 
            this.cbServerBetrieb.Enabled = false;
            this.cbServerBetrieb.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbServerBetrieb.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbServerBetrieb.Location = new System.Drawing.Point(8, 43);
            this.cbServerBetrieb.Margin = new System.Windows.Forms.Padding(4);
            this.cbServerBetrieb.Name = "cbServerBetrieb";
            this.cbServerBetrieb.Size = new System.Drawing.Size(176, 20);
            this.cbServerBetrieb.TabIndex = 6;
            this.cbServerBetrieb.Text = "Server-Betrieb";
            this.cbServerBetrieb.UseVisualStyleBackColor = true;
            this.cbServerBetrieb.CheckedChanged += new System.EventHandler(this.cbServerBetrieb_CheckedChanged);
            // 
            // toolTip
            // 
            this.toolTip.AutomaticDelay = 0;
            this.toolTip.AutoPopDelay = 100000;
            this.toolTip.InitialDelay = 0;
            this.toolTip.ReshowDelay = 0;
            this.toolTip.ShowAlways = true;
            // 
            // groupBoxEinheiten
            // 
            this.groupBoxEinheiten.Controls.Add(this.lblTemperatur);
            this.groupBoxEinheiten.Controls.Add(this.lblMassenstrom);
            this.groupBoxEinheiten.Controls.Add(this.lblLuftVolumen);
            this.groupBoxEinheiten.Controls.Add(this.lblFeuchte);
            this.groupBoxEinheiten.Controls.Add(this.optIP);
            this.groupBoxEinheiten.Controls.Add(this.optSI);
            this.groupBoxEinheiten.Controls.Add(this.panel4);
            this.groupBoxEinheiten.Controls.Add(this.panel1);
            this.groupBoxEinheiten.Controls.Add(this.panel2);
            this.groupBoxEinheiten.Controls.Add(this.panel3);
            this.groupBoxEinheiten.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.groupBoxEinheiten.Location = new System.Drawing.Point(2, 323);
            this.groupBoxEinheiten.Name = "groupBoxEinheiten";
            this.groupBoxEinheiten.Size = new System.Drawing.Size(787, 203);
            this.groupBoxEinheiten.TabIndex = 7;
            this.groupBoxEinheiten.TabStop = false;
            this.groupBoxEinheiten.Text = "Einheiten";
            // 
            // lblTemperatur
            // 
            this.lblTemperatur.AutoSize = true;
            this.lblTemperatur.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTemperatur.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTemperatur.Location = new System.Drawing.Point(415, 49);
            this.lblTemperatur.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTemperatur.Name = "lblTemperatur";
            this.lblTemperatur.Size = new System.Drawing.Size(78, 16);
            this.lblTemperatur.TabIndex = 46;
            this.lblTemperatur.Text = "Temperatur";
            // 
            // lblMassenstrom
            // 
            this.lblMassenstrom.AutoSize = true;
            this.lblMassenstrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMassenstrom.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMassenstrom.Location = new System.Drawing.Point(6, 151);
            this.lblMassenstrom.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMassenstrom.Name = "lblMassenstrom";
            this.lblMassenstrom.Size = new System.Drawing.Size(89, 16);
            this.lblMassenstrom.TabIndex = 46;
            this.lblMassenstrom.Text = "Massenstrom";
            // 
            // lblLuftVolumen
            // 
            this.lblLuftVolumen.AutoSize = true;
            this.lblLuftVolumen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLuftVolumen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLuftVolumen.Location = new System.Drawing.Point(7, 100);
            this.lblLuftVolumen.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLuftVolumen.Name = "lblLuftVolumen";
            this.lblLuftVolumen.Size = new System.Drawing.Size(79, 16);
            this.lblLuftVolumen.TabIndex = 46;
            this.lblLuftVolumen.Text = "Luftvolumen";
            // 
            // lblFeuchte
            // 
            this.lblFeuchte.AutoSize = true;
            this.lblFeuchte.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFeuchte.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFeuchte.Location = new System.Drawing.Point(7, 49);
            this.lblFeuchte.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFeuchte.Name = "lblFeuchte";
            this.lblFeuchte.Size = new System.Drawing.Size(56, 16);
            this.lblFeuchte.TabIndex = 43;
            this.lblFeuchte.Text = "Feuchte";
            // 
            // optIP
            // 
            this.optIP.AutoSize = true;
            this.optIP.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optIP.Location = new System.Drawing.Point(418, 26);
            this.optIP.Name = "optIP";
            this.optIP.Size = new System.Drawing.Size(40, 20);
            this.optIP.TabIndex = 1;
            this.optIP.TabStop = true;
            this.optIP.Text = "IP";
            this.optIP.UseVisualStyleBackColor = true;
            // 
            // optSI
            // 
            this.optSI.AutoSize = true;
            this.optSI.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optSI.Location = new System.Drawing.Point(10, 26);
            this.optSI.Name = "optSI";
            this.optSI.Size = new System.Drawing.Size(40, 20);
            this.optSI.TabIndex = 0;
            this.optSI.TabStop = true;
            this.optSI.Text = "SI";
            this.optSI.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.optKgPros);
            this.panel4.Controls.Add(this.optKgProh);
            this.panel4.Location = new System.Drawing.Point(6, 169);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(276, 29);
            this.panel4.TabIndex = 48;
            // 
            // optKgPros
            // 
            this.optKgPros.AutoSize = true;
            this.optKgPros.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optKgPros.Location = new System.Drawing.Point(152, 3);
            this.optKgPros.Name = "optKgPros";
            this.optKgPros.Size = new System.Drawing.Size(52, 20);
            this.optKgPros.TabIndex = 2;
            this.optKgPros.TabStop = true;
            this.optKgPros.Text = "kg/s";
            this.optKgPros.UseVisualStyleBackColor = true;
            // 
            // optKgProh
            // 
            this.optKgProh.AutoSize = true;
            this.optKgProh.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optKgProh.Location = new System.Drawing.Point(4, 3);
            this.optKgProh.Name = "optKgProh";
            this.optKgProh.Size = new System.Drawing.Size(52, 20);
            this.optKgProh.TabIndex = 1;
            this.optKgProh.TabStop = true;
            this.optKgProh.Text = "kg/h";
            this.optKgProh.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.optRelativeFeuchte);
            this.panel1.Controls.Add(this.optFeuchtkugelTemperatur);
            this.panel1.Location = new System.Drawing.Point(6, 66);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(406, 29);
            this.panel1.TabIndex = 47;
            // 
            // optRelativeFeuchte
            // 
            this.optRelativeFeuchte.AutoSize = true;
            this.optRelativeFeuchte.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optRelativeFeuchte.Location = new System.Drawing.Point(4, 2);
            this.optRelativeFeuchte.Name = "optRelativeFeuchte";
            this.optRelativeFeuchte.Size = new System.Drawing.Size(121, 20);
            this.optRelativeFeuchte.TabIndex = 0;
            this.optRelativeFeuchte.TabStop = true;
            this.optRelativeFeuchte.Text = "relative Feuchte";
            this.optRelativeFeuchte.UseVisualStyleBackColor = true;
            // 
            // optFeuchtkugelTemperatur
            // 
            this.optFeuchtkugelTemperatur.AutoSize = true;
            this.optFeuchtkugelTemperatur.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optFeuchtkugelTemperatur.Location = new System.Drawing.Point(152, 2);
            this.optFeuchtkugelTemperatur.Name = "optFeuchtkugelTemperatur";
            this.optFeuchtkugelTemperatur.Size = new System.Drawing.Size(163, 20);
            this.optFeuchtkugelTemperatur.TabIndex = 1;
            this.optFeuchtkugelTemperatur.TabStop = true;
            this.optFeuchtkugelTemperatur.Text = "Feuchtkugeltemperatur";
            this.optFeuchtkugelTemperatur.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.optm3Pros);
            this.panel2.Controls.Add(this.optm3Proh);
            this.panel2.Location = new System.Drawing.Point(6, 117);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(276, 29);
            this.panel2.TabIndex = 48;
            // 
            // optm3Pros
            // 
            this.optm3Pros.AutoSize = true;
            this.optm3Pros.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optm3Pros.Location = new System.Drawing.Point(153, 3);
            this.optm3Pros.Name = "optm3Pros";
            this.optm3Pros.Size = new System.Drawing.Size(55, 20);
            this.optm3Pros.TabIndex = 1;
            this.optm3Pros.TabStop = true;
            this.optm3Pros.Text = "m3/s";
            this.optm3Pros.UseVisualStyleBackColor = true;
            // 
            // optm3Proh
            // 
            this.optm3Proh.AutoSize = true;
            this.optm3Proh.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optm3Proh.Location = new System.Drawing.Point(4, 3);
            this.optm3Proh.Name = "optm3Proh";
            this.optm3Proh.Size = new System.Drawing.Size(55, 20);
            this.optm3Proh.TabIndex = 0;
            this.optm3Proh.TabStop = true;
            this.optm3Proh.Text = "m3/h";
            this.optm3Proh.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.optF);
            this.panel3.Controls.Add(this.optC);
            this.panel3.Location = new System.Drawing.Point(416, 67);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(349, 29);
            this.panel3.TabIndex = 49;
            // 
            // optF
            // 
            this.optF.AutoSize = true;
            this.optF.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optF.Location = new System.Drawing.Point(2, 1);
            this.optF.Name = "optF";
            this.optF.Size = new System.Drawing.Size(38, 20);
            this.optF.TabIndex = 0;
            this.optF.TabStop = true;
            this.optF.Text = "°F";
            this.optF.UseVisualStyleBackColor = true;
            // 
            // optC
            // 
            this.optC.AutoSize = true;
            this.optC.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optC.Location = new System.Drawing.Point(139, 1);
            this.optC.Name = "optC";
            this.optC.Size = new System.Drawing.Size(39, 20);
            this.optC.TabIndex = 1;
            this.optC.TabStop = true;
            this.optC.Text = "°C";
            this.optC.UseVisualStyleBackColor = true;
            // 
            // frmEinstellungen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonAbbrechen;
            this.ClientSize = new System.Drawing.Size(791, 561);
            this.Controls.Add(this.groupBoxSonstiges);
            this.Controls.Add(this.groupBoxPfade);
            this.Controls.Add(this.buttonAbbrechen);
            this.Controls.Add(this.buttonÜbernehmen);
            this.Controls.Add(this.groupBoxProjekt);
            this.Controls.Add(this.groupBoxEinheiten);
            this.Controls.Add(this.groupBoxSuchparameter);
            this.Controls.Add(this.groupBoxEintritt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEinstellungen";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Einstellungen";
            this.groupBoxEintritt.ResumeLayout(false);
            this.groupBoxEintritt.PerformLayout();
            this.groupBoxProjekt.ResumeLayout(false);
            this.groupBoxProjekt.PerformLayout();
            this.groupBoxSuchparameter.ResumeLayout(false);
            this.groupBoxSuchparameter.PerformLayout();
            this.groupBoxPfade.ResumeLayout(false);
            this.groupBoxPfade.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfoImage)).EndInit();
            this.groupBoxSonstiges.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxServerBetrieb)).EndInit();
            this.groupBoxEinheiten.ResumeLayout(false);
            this.groupBoxEinheiten.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
