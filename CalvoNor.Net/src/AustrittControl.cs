/*
 * Shows the calculated outlet state of the exhaust air (Abluft) and outdoor air (Aussenluft)
 * streams of a TauscherParameter in fourteen read-only number boxes. Initialize must run first: it
 * stores the exchanger and the unit-system manager and subscribes to the manager's
 * PropertyChanged. AktualisiereAnzeige fills the boxes from each stream's Austritt values, or
 * clears them all when no calculation is possible. It also remembers its arguments so that a
 * unit-system change can replay the last call. The two enthalpy boxes ask for converter parameters
 * on demand, and both stream handlers read the same stored exchanger.
 */
using System.Windows.Forms;

namespace CalvoNor.Net
{
    internal class AustrittControl : UserControl
    {
        /// <summary>
        /// Set only by Initialize; every display and converter handler reads both streams' Austritt
        /// values from it.
        /// </summary>
        TauscherParameter m_Tauscher;
        LocalUnitSystemManager m_UnitSystemManager;

        /// <summary>
        /// Last arguments of AktualisiereAnzeige, kept so the unit-change handler can redraw with
        /// the same choice.
        /// </summary>
        private bool m_IstGültig;
        private AllgemeineTypen.VolumenstromTyp m_VolumenstromTyp;

        private System.ComponentModel.IContainer components = null;
        private NumberOutputTextBox txtDichteAussenluft;
        private NumberOutputTextBox txtAbsFeuchteAussenluft;
        private NumberOutputTextBox txtDichteAbluft;
        private NumberOutputTextBox txtAbsFeuchteAbluft;
        private NumberOutputTextBox txtMassenstromAussenluft;
        private NumberOutputTextBox txtRelFeuchteAussenluft;
        private NumberOutputTextBox txtMassenstromAbluft;
        private NumberOutputTextBox txtRelFeuchteAbluft;
        private NumberOutputTextBox txtVolumenstromAussenluft;
        private NumberOutputTextBox txtTemperaturAussenluft;
        private NumberOutputTextBox txtVolumenstromAbluft;
        private NumberOutputTextBox txtTemperaturAbluft;
        private NumberOutputTextBox txtEnthalpieAbluft;
        private NumberOutputTextBox txtEnthalpieAussenluft;

        public AustrittControl()
        {
            InitializeComponent();
            // Keeps the container itself from taking focus; the inner boxes also have TabStop off,
            // so the whole control is skipped when tabbing.
            this.SetStyle(ControlStyles.Selectable, false);

            // Only the enthalpy boxes need extra input, the current temperature and absolute
            // humidity of their stream, so only they subscribe; Initialize must have run before
            // they ask.
            txtEnthalpieAbluft.ConverterParameterRequested += TxtEnthalpieAbluft_ConverterParameterRequested;
            txtEnthalpieAussenluft.ConverterParameterRequested += TxtEnthalpieAussenluft_ConverterParameterRequested;
        }

        private void TxtEnthalpieAussenluft_ConverterParameterRequested(object sender, ConverterParameterRequestedEventArgs e)
        {
            e.ConverterParameter = new EnthalpieConverterParameters(m_Tauscher.Aussenluft.Austritt.Temperatur, m_Tauscher.Aussenluft.Austritt.AbsoluteFeuchte);
        }

        private void TxtEnthalpieAbluft_ConverterParameterRequested(object sender, ConverterParameterRequestedEventArgs e)
        {
            e.ConverterParameter = new EnthalpieConverterParameters(m_Tauscher.Abluft.Austritt.Temperatur, m_Tauscher.Abluft.Austritt.AbsoluteFeuchte);
        }

        /// <summary>
        /// Initialisert die Klasse.
        /// </summary>
        /// <param name="tauscher">Der Wärmetauscher</param>
        /// <param name="unitSystemManager">Der lokale Einheitensystem-Manager</param>
        public void Initialize(TauscherParameter tauscher, LocalUnitSystemManager unitSystemManager)
        {
            m_Tauscher = tauscher;
            m_UnitSystemManager = unitSystemManager;
            // Each call adds one more handler, so calling Initialize twice makes every unit change
            // redraw twice.
            m_UnitSystemManager.PropertyChanged += m_UnitSystemManager_PropertyChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // The null check covers a control that was never initialized; removing the handler
            // lets the manager stop calling into a disposed control.
            if (m_UnitSystemManager != null)
            {
                m_UnitSystemManager.PropertyChanged -= m_UnitSystemManager_PropertyChanged;
            }
        }

        /// <summary>
        /// Holt den Tauscher und die zu verwendeten Einheiten von aussen
        /// und zeigt etwas an oder löscht die Anzeige, falls keine Berechnung möglich ist.
        /// </summary>
        /// <param name="gültig">true falls Berechnung möglich ist, ansonsten false</param>
        /// <param name="volumenstromTyp">Volumenstrom-Typ (Gesamt oder Effektiv)</param>
        public void AktualisiereAnzeige(bool gültig, AllgemeineTypen.VolumenstromTyp volumenstromTyp)
        {
            m_IstGültig = gültig;
            m_VolumenstromTyp = volumenstromTyp;

            // An invalid state blanks all boxes but still keeps the flag, so a later unit change
            // keeps the display blank.
            if (!gültig)
            {
                LöscheAnzeige();
                return;
            }

            txtVolumenstromAbluft.Value = HoleVolumen(m_Tauscher.Abluft.Austritt.Volumenstrom, m_Tauscher.Abluft.Austritt.Massenstrom);
            // The box's quantity type follows the volume-flow choice, so a computed standard
            // volume is labelled and converted as standard air volume and not as effective volume.
            txtVolumenstromAbluft.PhysicalQuantityType = (m_VolumenstromTyp == AllgemeineTypen.VolumenstromTyp.StandardVolumen ? PhysicalQuantityType.StandardAirVolume : PhysicalQuantityType.AirVolume);
            txtDichteAbluft.Value = m_Tauscher.Abluft.Austritt.Dichte;
            txtMassenstromAbluft.Value = m_Tauscher.Abluft.Austritt.Massenstrom;
            txtTemperaturAbluft.Value = m_Tauscher.Abluft.Austritt.Temperatur;
            // The second humidity box does double duty: with relative humidity it shows
            // RelativeFeuchte with no quantity type and one decimal from the designer, otherwise
            // it shows FeuchtTemperatur converted as a temperature.
            if (m_UnitSystemManager.AlternativeHumidityInputType == AlternativeHumidityInputType.RelativeHumidity)
            {
                txtRelFeuchteAbluft.PhysicalQuantityType = null; // zulässige prozent verwenden
                txtRelFeuchteAbluft.Value = m_Tauscher.Abluft.Austritt.RelativeFeuchte;
            }
            else
            {                
                txtRelFeuchteAbluft.PhysicalQuantityType = PhysicalQuantityType.Temperature; // Temperatur verwenden,
                txtRelFeuchteAbluft.Value = m_Tauscher.Abluft.Austritt.FeuchtTemperatur;
            }
            txtAbsFeuchteAbluft.Value = m_Tauscher.Abluft.Austritt.AbsoluteFeuchte;
            txtEnthalpieAbluft.Value = m_Tauscher.Abluft.Austritt.Enthalpie;

            txtVolumenstromAussenluft.Value = HoleVolumen(m_Tauscher.Aussenluft.Austritt.Volumenstrom, m_Tauscher.Aussenluft.Austritt.Massenstrom);
            txtVolumenstromAussenluft.PhysicalQuantityType = (m_VolumenstromTyp == AllgemeineTypen.VolumenstromTyp.StandardVolumen ? PhysicalQuantityType.StandardAirVolume : PhysicalQuantityType.AirVolume);
            txtDichteAussenluft.Value = m_Tauscher.Aussenluft.Austritt.Dichte;
            txtMassenstromAussenluft.Value = m_Tauscher.Aussenluft.Austritt.Massenstrom;
            txtTemperaturAussenluft.Value = m_Tauscher.Aussenluft.Austritt.Temperatur;
            if (m_UnitSystemManager.AlternativeHumidityInputType == AlternativeHumidityInputType.RelativeHumidity)
            {
                txtRelFeuchteAussenluft.PhysicalQuantityType = null; // zulässige prozent verwenden
                txtRelFeuchteAussenluft.Value = m_Tauscher.Aussenluft.Austritt.RelativeFeuchte;
            }
            else
            {
                txtRelFeuchteAussenluft.PhysicalQuantityType = PhysicalQuantityType.Temperature; // Temperatur verwenden,
                txtRelFeuchteAussenluft.Value = m_Tauscher.Aussenluft.Austritt.FeuchtTemperatur;
            }
            txtAbsFeuchteAussenluft.Value = m_Tauscher.Aussenluft.Austritt.AbsoluteFeuchte;
            txtEnthalpieAussenluft.Value = m_Tauscher.Aussenluft.Austritt.Enthalpie;
        }

        /// <summary>
        /// Löscht alle Anzeigen
        /// </summary>
        private void LöscheAnzeige()
        {
            // Walks only direct children; that works because InitializeComponent adds all fourteen
            // boxes straight to Controls.
            foreach (Control control in this.Controls)
            {
                NumberOutputTextBox tb = control as NumberOutputTextBox;
                if (tb != null)
                    tb.Value = null;
            }
        }

        void m_UnitSystemManager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any manager property change redraws with the stored arguments, so the values are
            // converted again into the new units.
            AktualisiereAnzeige(m_IstGültig, m_VolumenstromTyp);
        }

        /// <summary>
        /// Holt entweder den effektiven Volumenstrom oder berechnet den Standard-Volumenstrom
        /// aus dem Massenstrom
        /// </summary>
        /// <param name="effektivesVolumen">Effektiver Volumenstrom</param>
        /// <param name="masse">Massenstrom</param>
        /// <returns>Volumen</returns>
        private double HoleVolumen(double effektivesVolumen, double masse)
        {
            // For standard volume the effective volume is ignored and the value is derived from
            // mass flow times Constants.HourToSeconds divided by the fixed 1.2; for example, a
            // product of 3600 gives 3000. Any other type returns the effective volume unchanged.
            if (m_VolumenstromTyp == AllgemeineTypen.VolumenstromTyp.StandardVolumen)
                return masse * Constants.HourToSeconds / 1.2;
            else
                return effektivesVolumen;
        }

        /// <summary>
        /// Designer layout: outdoor-air boxes sit at x = 3 and exhaust-air boxes at x = 80, with
        /// rows for volume, mass, density, temperature, humidity, absolute humidity and enthalpy at
        /// y = 4, 27, 50, 73, 96, 119 and 142.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtDichteAussenluft = new NumberOutputTextBox();
            this.txtAbsFeuchteAussenluft = new NumberOutputTextBox();
            this.txtDichteAbluft = new NumberOutputTextBox();
            this.txtAbsFeuchteAbluft = new NumberOutputTextBox();
            this.txtMassenstromAussenluft = new NumberOutputTextBox();
            this.txtRelFeuchteAussenluft = new NumberOutputTextBox();
            this.txtMassenstromAbluft = new NumberOutputTextBox();
            this.txtRelFeuchteAbluft = new NumberOutputTextBox();
            this.txtVolumenstromAussenluft = new NumberOutputTextBox();
            this.txtTemperaturAussenluft = new NumberOutputTextBox();
            this.txtVolumenstromAbluft = new NumberOutputTextBox();
            this.txtTemperaturAbluft = new NumberOutputTextBox();
            this.txtEnthalpieAbluft = new NumberOutputTextBox();
            this.txtEnthalpieAussenluft = new NumberOutputTextBox();
            this.SuspendLayout();
            // 
            // txtDichteAussenluft
            // 
            this.txtDichteAussenluft.BackColor = System.Drawing.SystemColors.Control;
            this.txtDichteAussenluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtDichteAussenluft.Location = new System.Drawing.Point(3, 50);
            this.txtDichteAussenluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtDichteAussenluft.Name = "txtDichteAussenluft";
            this.txtDichteAussenluft.PhysicalQuantityType = PhysicalQuantityType.Density;
            this.txtDichteAussenluft.ReadOnly = true;
            this.txtDichteAussenluft.Size = new System.Drawing.Size(69, 22);
            this.txtDichteAussenluft.TabIndex = 40;
            this.txtDichteAussenluft.TabStop = false;
            this.txtDichteAussenluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtDichteAussenluft.Value = null;
            // 
            // txtAbsFeuchteAussenluft
            // 
            this.txtAbsFeuchteAussenluft.BackColor = System.Drawing.SystemColors.Control;
            this.txtAbsFeuchteAussenluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtAbsFeuchteAussenluft.Location = new System.Drawing.Point(3, 119);
            this.txtAbsFeuchteAussenluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtAbsFeuchteAussenluft.Name = "txtAbsFeuchteAussenluft";
            this.txtAbsFeuchteAussenluft.PhysicalQuantityType = PhysicalQuantityType.AbsoluteHumidity;
            this.txtAbsFeuchteAussenluft.ReadOnly = true;
            this.txtAbsFeuchteAussenluft.Size = new System.Drawing.Size(69, 22);
            this.txtAbsFeuchteAussenluft.TabIndex = 41;
            this.txtAbsFeuchteAussenluft.TabStop = false;
            this.txtAbsFeuchteAussenluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtAbsFeuchteAussenluft.Value = null;
            // 
            // txtDichteAbluft
            // 
            this.txtDichteAbluft.BackColor = System.Drawing.SystemColors.Control;
            this.txtDichteAbluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtDichteAbluft.Location = new System.Drawing.Point(80, 50);
            this.txtDichteAbluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtDichteAbluft.Name = "txtDichteAbluft";
            this.txtDichteAbluft.PhysicalQuantityType = PhysicalQuantityType.Density;
            this.txtDichteAbluft.ReadOnly = true;
            this.txtDichteAbluft.Size = new System.Drawing.Size(69, 22);
            this.txtDichteAbluft.TabIndex = 34;
            this.txtDichteAbluft.TabStop = false;
            this.txtDichteAbluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtDichteAbluft.Value = null;
            // 
            // txtAbsFeuchteAbluft
            // 
            this.txtAbsFeuchteAbluft.BackColor = System.Drawing.SystemColors.Control;
            this.txtAbsFeuchteAbluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtAbsFeuchteAbluft.Location = new System.Drawing.Point(80, 119);
            this.txtAbsFeuchteAbluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtAbsFeuchteAbluft.Name = "txtAbsFeuchteAbluft";
            this.txtAbsFeuchteAbluft.PhysicalQuantityType = PhysicalQuantityType.AbsoluteHumidity;
            this.txtAbsFeuchteAbluft.ReadOnly = true;
            this.txtAbsFeuchteAbluft.Size = new System.Drawing.Size(69, 22);
            this.txtAbsFeuchteAbluft.TabIndex = 35;
            this.txtAbsFeuchteAbluft.TabStop = false;
            this.txtAbsFeuchteAbluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtAbsFeuchteAbluft.Value = null;
            // 
            // txtMassenstromAussenluft
            // 
            this.txtMassenstromAussenluft.BackColor = System.Drawing.SystemColors.Control;
            this.txtMassenstromAussenluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtMassenstromAussenluft.Location = new System.Drawing.Point(3, 27);
            this.txtMassenstromAussenluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtMassenstromAussenluft.Name = "txtMassenstromAussenluft";
            this.txtMassenstromAussenluft.PhysicalQuantityType = PhysicalQuantityType.AirMass;
            this.txtMassenstromAussenluft.ReadOnly = true;
            this.txtMassenstromAussenluft.Size = new System.Drawing.Size(69, 22);
            this.txtMassenstromAussenluft.TabIndex = 38;
            this.txtMassenstromAussenluft.TabStop = false;
            this.txtMassenstromAussenluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtMassenstromAussenluft.Value = null;
            // 
            // txtRelFeuchteAussenluft
            // 
            this.txtRelFeuchteAussenluft.BackColor = System.Drawing.SystemColors.Control;
            this.txtRelFeuchteAussenluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtRelFeuchteAussenluft.Location = new System.Drawing.Point(3, 96);
            this.txtRelFeuchteAussenluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtRelFeuchteAussenluft.Name = "txtRelFeuchteAussenluft";
            this.txtRelFeuchteAussenluft.Precision = 1;
            this.txtRelFeuchteAussenluft.ReadOnly = true;
            this.txtRelFeuchteAussenluft.Size = new System.Drawing.Size(69, 22);
            this.txtRelFeuchteAussenluft.TabIndex = 39;
            this.txtRelFeuchteAussenluft.TabStop = false;
            this.txtRelFeuchteAussenluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtRelFeuchteAussenluft.Value = null;
            // 
            // txtMassenstromAbluft
            // 
            this.txtMassenstromAbluft.BackColor = System.Drawing.SystemColors.Control;
            this.txtMassenstromAbluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtMassenstromAbluft.Location = new System.Drawing.Point(80, 27);
            this.txtMassenstromAbluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtMassenstromAbluft.Name = "txtMassenstromAbluft";
            this.txtMassenstromAbluft.PhysicalQuantityType = PhysicalQuantityType.AirMass;
            this.txtMassenstromAbluft.ReadOnly = true;
            this.txtMassenstromAbluft.Size = new System.Drawing.Size(69, 22);
            this.txtMassenstromAbluft.TabIndex = 32;
            this.txtMassenstromAbluft.TabStop = false;
            this.txtMassenstromAbluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtMassenstromAbluft.Value = null;
            // 
            // txtRelFeuchteAbluft
            // 
            this.txtRelFeuchteAbluft.BackColor = System.Drawing.SystemColors.Control;
            this.txtRelFeuchteAbluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtRelFeuchteAbluft.Location = new System.Drawing.Point(80, 96);
            this.txtRelFeuchteAbluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtRelFeuchteAbluft.Name = "txtRelFeuchteAbluft";
            this.txtRelFeuchteAbluft.Precision = 1;
            this.txtRelFeuchteAbluft.ReadOnly = true;
            this.txtRelFeuchteAbluft.Size = new System.Drawing.Size(69, 22);
            this.txtRelFeuchteAbluft.TabIndex = 33;
            this.txtRelFeuchteAbluft.TabStop = false;
            this.txtRelFeuchteAbluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtRelFeuchteAbluft.Value = null;
            // 
            // txtVolumenstromAussenluft
            // 
            this.txtVolumenstromAussenluft.BackColor = System.Drawing.SystemColors.Control;
            this.txtVolumenstromAussenluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtVolumenstromAussenluft.Location = new System.Drawing.Point(3, 4);
            this.txtVolumenstromAussenluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtVolumenstromAussenluft.Name = "txtVolumenstromAussenluft";
            this.txtVolumenstromAussenluft.PhysicalQuantityType = PhysicalQuantityType.AirVolume;
            this.txtVolumenstromAussenluft.ReadOnly = true;
            this.txtVolumenstromAussenluft.Size = new System.Drawing.Size(69, 22);
            this.txtVolumenstromAussenluft.TabIndex = 37;
            this.txtVolumenstromAussenluft.TabStop = false;
            this.txtVolumenstromAussenluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtVolumenstromAussenluft.Value = null;
            // 
            // txtTemperaturAussenluft
            // 
            this.txtTemperaturAussenluft.BackColor = System.Drawing.SystemColors.Control;
            this.txtTemperaturAussenluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtTemperaturAussenluft.Location = new System.Drawing.Point(3, 73);
            this.txtTemperaturAussenluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtTemperaturAussenluft.Name = "txtTemperaturAussenluft";
            this.txtTemperaturAussenluft.PhysicalQuantityType = PhysicalQuantityType.Temperature;
            this.txtTemperaturAussenluft.ReadOnly = true;
            this.txtTemperaturAussenluft.Size = new System.Drawing.Size(69, 22);
            this.txtTemperaturAussenluft.TabIndex = 36;
            this.txtTemperaturAussenluft.TabStop = false;
            this.txtTemperaturAussenluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTemperaturAussenluft.Value = null;
            // 
            // txtVolumenstromAbluft
            // 
            this.txtVolumenstromAbluft.BackColor = System.Drawing.SystemColors.Control;
            this.txtVolumenstromAbluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtVolumenstromAbluft.Location = new System.Drawing.Point(80, 4);
            this.txtVolumenstromAbluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtVolumenstromAbluft.Name = "txtVolumenstromAbluft";
            this.txtVolumenstromAbluft.PhysicalQuantityType = PhysicalQuantityType.AirVolume;
            this.txtVolumenstromAbluft.ReadOnly = true;
            this.txtVolumenstromAbluft.Size = new System.Drawing.Size(69, 22);
            this.txtVolumenstromAbluft.TabIndex = 30;
            this.txtVolumenstromAbluft.TabStop = false;
            this.txtVolumenstromAbluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtVolumenstromAbluft.Value = null;
            // 
            // txtTemperaturAbluft
            // 
            this.txtTemperaturAbluft.BackColor = System.Drawing.SystemColors.Control;
            this.txtTemperaturAbluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtTemperaturAbluft.Location = new System.Drawing.Point(80, 73);
            this.txtTemperaturAbluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtTemperaturAbluft.Name = "txtTemperaturAbluft";
            this.txtTemperaturAbluft.PhysicalQuantityType = PhysicalQuantityType.Temperature;
            this.txtTemperaturAbluft.ReadOnly = true;
            this.txtTemperaturAbluft.Size = new System.Drawing.Size(69, 22);
            this.txtTemperaturAbluft.TabIndex = 31;
            this.txtTemperaturAbluft.TabStop = false;
            this.txtTemperaturAbluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTemperaturAbluft.Value = null;
            // 
            // txtEnthalpieAbluft
            // 
            this.txtEnthalpieAbluft.BackColor = System.Drawing.SystemColors.Control;
            this.txtEnthalpieAbluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtEnthalpieAbluft.Location = new System.Drawing.Point(80, 142);
            this.txtEnthalpieAbluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtEnthalpieAbluft.Name = "txtEnthalpieAbluft";
            this.txtEnthalpieAbluft.PhysicalQuantityType = PhysicalQuantityType.Enthalpy;
            this.txtEnthalpieAbluft.ReadOnly = true;
            this.txtEnthalpieAbluft.Size = new System.Drawing.Size(69, 22);
            this.txtEnthalpieAbluft.TabIndex = 35;
            this.txtEnthalpieAbluft.TabStop = false;
            this.txtEnthalpieAbluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtEnthalpieAbluft.Value = null;
            // 
            // txtEnthalpieAussenluft
            // 
            this.txtEnthalpieAussenluft.BackColor = System.Drawing.SystemColors.Control;
            this.txtEnthalpieAussenluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtEnthalpieAussenluft.Location = new System.Drawing.Point(3, 142);
            this.txtEnthalpieAussenluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtEnthalpieAussenluft.Name = "txtEnthalpieAussenluft";
            this.txtEnthalpieAussenluft.PhysicalQuantityType = PhysicalQuantityType.Enthalpy;
            this.txtEnthalpieAussenluft.ReadOnly = true;
            this.txtEnthalpieAussenluft.Size = new System.Drawing.Size(69, 22);
            this.txtEnthalpieAussenluft.TabIndex = 35;
            this.txtEnthalpieAussenluft.TabStop = false;
            this.txtEnthalpieAussenluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtEnthalpieAussenluft.Value = null;
            // 
            // AustrittControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.txtDichteAussenluft);
            this.Controls.Add(this.txtAbsFeuchteAussenluft);
            this.Controls.Add(this.txtDichteAbluft);
            this.Controls.Add(this.txtEnthalpieAussenluft);
            this.Controls.Add(this.txtEnthalpieAbluft);
            this.Controls.Add(this.txtAbsFeuchteAbluft);
            this.Controls.Add(this.txtMassenstromAussenluft);
            this.Controls.Add(this.txtRelFeuchteAussenluft);
            this.Controls.Add(this.txtMassenstromAbluft);
            this.Controls.Add(this.txtRelFeuchteAbluft);
            this.Controls.Add(this.txtVolumenstromAussenluft);
            this.Controls.Add(this.txtTemperaturAussenluft);
            this.Controls.Add(this.txtVolumenstromAbluft);
            this.Controls.Add(this.txtTemperaturAbluft);
            this.Name = "AustrittControl";
            this.Size = new System.Drawing.Size(153, 167);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
