namespace CalvoNor.Net
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;
    using static CalvoNor.Net.GDTypen;

    partial class GDControl
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GD m_Fall1Tauscher;
        private GD m_Fall2Tauscher;
        private readonly IProduktContext m_Context;
        private bool m_IstFall1Erfolgreich;
        private bool m_IstFall2Erfolgreich;
        private readonly UnitSystemManager m_UnitSystemManager;
        private FehlerMeldung m_FehlerMeldungsIdFall1;
        private FehlerMeldung m_FehlerMeldungsIdFall2;
        private Fall m_FallDelayed;
        private bool m_BerechnungAbgelegt;

        internal sealed class PlattenanordnungEintrag : TypedComboBoxEintrag<Plattenanordnung>
        {
            public PlattenanordnungEintrag(string textId, Plattenanordnung anordnung)
                : base(textId, anordnung, false)
            {
            }
        }

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_Context.EinstellungenGeändert -= new EventHandler(m_Context_EinstellungenGeändert);
                if (this.components != null)
                    components.Dispose();
            }
            if (m_UnitSystemManager != null)
            {
                m_UnitSystemManager.PropertyChanged -= new PropertyChangedEventHandler(m_LocalUnitSystemManager_PropertyChanged);
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxAbmessungen = new System.Windows.Forms.GroupBox();
            this.txtPreis = new System.Windows.Forms.TextBox();
            this.txtGewicht = new System.Windows.Forms.TextBox();
            this.lblGewicht = new System.Windows.Forms.Label();
            this.lblPreis = new System.Windows.Forms.Label();
            this.txtLänge = new CalvoNor.Net.NumberOutputTextBox();
            this.txtHöhe = new CalvoNor.Net.NumberOutputTextBox();
            this.txtLagenanzahl = new CalvoNor.Net.NumberOutputTextBox();
            this.txtFlansch = new CalvoNor.Net.NumberInputTextBox();
            this.lblGDAnzahlLagen = new System.Windows.Forms.Label();
            this.txtPlattenabstand2 = new CalvoNor.Net.NumberOutputTextBox();
            this.lblGDPlattenabstand2 = new System.Windows.Forms.Label();
            this.txtPlattenabstand1 = new CalvoNor.Net.NumberOutputTextBox();
            this.lblGDPlattenabstand1 = new System.Windows.Forms.Label();
            this.lblGDMillimeter = new System.Windows.Forms.Label();
            this.lblGDFlansch = new System.Windows.Forms.Label();
            this.txtPlattenquadrat = new CalvoNor.Net.NumberOutputTextBox();
            this.lblGDLänge = new System.Windows.Forms.Label();
            this.lblGDPlattenquadrat = new System.Windows.Forms.Label();
            this.lblGDHöhe = new System.Windows.Forms.Label();
            this.tauscherBildControl = new CalvoNor.Net.TauscherBildControl();
            this.groupBoxTypenSchlüssel = new System.Windows.Forms.GroupBox();
            this.cbPlattenanordnung = new System.Windows.Forms.ComboBox();
            this.lblKoppelung = new System.Windows.Forms.Label();
            this.chkTragRahmen = new System.Windows.Forms.CheckBox();
            this.chkGegensinn = new System.Windows.Forms.CheckBox();
            this.lblGDBreite = new CalvoNor.Net.NumberLabel();
            this.lblKantenlänge = new System.Windows.Forms.Label();
            this.cbKantenlänge = new System.Windows.Forms.ComboBox();
            this.lblAbstandZuluft = new System.Windows.Forms.Label();
            this.cbZuluftAbstand = new System.Windows.Forms.ComboBox();
            this.lblAbstandAbluft = new System.Windows.Forms.Label();
            this.cbAbluftAbstand = new System.Windows.Forms.ComboBox();
            this.txtAktiveBreite = new CalvoNor.Net.NumberInputTextBox();
            this.groupBoxAufbau = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtWelllagen = new CalvoNor.Net.NumberInputTextBox();
            this.lblGDTrennlagen = new CalvoNor.Net.NumberLabel();
            this.txtTrennlagen = new CalvoNor.Net.NumberInputTextBox();
            this.lblGDBlechdicke = new System.Windows.Forms.Label();
            this.lblGDWelllagen = new CalvoNor.Net.NumberLabel();
            this.txtBezeichnung = new System.Windows.Forms.TextBox();
            this.txtLeitfähigkeit = new CalvoNor.Net.NumberInputTextBox();
            this.rbGDMaterialIndividuell = new System.Windows.Forms.RadioButton();
            this.rbGDMaterialStandard = new System.Windows.Forms.RadioButton();
            this.lblGDMaterialBezeichnung = new System.Windows.Forms.Label();
            this.lblGDLeitfähigkeit = new CalvoNor.Net.NumberLabel();
            this.lblGDMaterial = new System.Windows.Forms.Label();
            this.cbGDMaterial = new System.Windows.Forms.ComboBox();
            this.groupBoxAbmessungen.SuspendLayout();
            this.groupBoxTypenSchlüssel.SuspendLayout();
            this.groupBoxAufbau.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxAbmessungen
            // 
            this.groupBoxAbmessungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxAbmessungen.Controls.Add(this.txtPreis);
            this.groupBoxAbmessungen.Controls.Add(this.txtGewicht);
            this.groupBoxAbmessungen.Controls.Add(this.lblGewicht);
            this.groupBoxAbmessungen.Controls.Add(this.lblPreis);
            this.groupBoxAbmessungen.Controls.Add(this.txtLänge);
            this.groupBoxAbmessungen.Controls.Add(this.txtHöhe);
            this.groupBoxAbmessungen.Controls.Add(this.txtLagenanzahl);
            this.groupBoxAbmessungen.Controls.Add(this.txtFlansch);
            this.groupBoxAbmessungen.Controls.Add(this.lblGDAnzahlLagen);
            this.groupBoxAbmessungen.Controls.Add(this.txtPlattenabstand2);
            this.groupBoxAbmessungen.Controls.Add(this.lblGDPlattenabstand2);
            this.groupBoxAbmessungen.Controls.Add(this.txtPlattenabstand1);
            this.groupBoxAbmessungen.Controls.Add(this.lblGDPlattenabstand1);
            this.groupBoxAbmessungen.Controls.Add(this.lblGDMillimeter);
            this.groupBoxAbmessungen.Controls.Add(this.lblGDFlansch);
            this.groupBoxAbmessungen.Controls.Add(this.txtPlattenquadrat);
            this.groupBoxAbmessungen.Controls.Add(this.lblGDLänge);
            this.groupBoxAbmessungen.Controls.Add(this.lblGDPlattenquadrat);
            this.groupBoxAbmessungen.Controls.Add(this.lblGDHöhe);
            this.groupBoxAbmessungen.Controls.Add(this.tauscherBildControl);
            this.groupBoxAbmessungen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.groupBoxAbmessungen.Location = new System.Drawing.Point(0, 200);
            this.groupBoxAbmessungen.Name = "groupBoxAbmessungen";
            this.groupBoxAbmessungen.Size = new System.Drawing.Size(781, 307);
            this.groupBoxAbmessungen.TabIndex = 103;
            this.groupBoxAbmessungen.TabStop = false;
            this.groupBoxAbmessungen.Text = "Abmessungen";
            // 
            // txtPreis
            // 
            this.txtPreis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPreis.BackColor = System.Drawing.SystemColors.Control;
            this.txtPreis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtPreis.Location = new System.Drawing.Point(601, 21);
            this.txtPreis.Name = "txtPreis";
            this.txtPreis.ReadOnly = true;
            this.txtPreis.Size = new System.Drawing.Size(171, 22);
            this.txtPreis.TabIndex = 41;
            this.txtPreis.TabStop = false;
            // 
            // txtGewicht
            // 
            this.txtGewicht.BackColor = System.Drawing.SystemColors.Control;
            this.txtGewicht.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtGewicht.Location = new System.Drawing.Point(329, 21);
            this.txtGewicht.Name = "txtGewicht";
            this.txtGewicht.ReadOnly = true;
            this.txtGewicht.Size = new System.Drawing.Size(170, 22);
            this.txtGewicht.TabIndex = 42;
            this.txtGewicht.TabStop = false;
            // 
            // lblGewicht
            // 
            this.lblGewicht.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblGewicht.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGewicht.Location = new System.Drawing.Point(222, 24);
            this.lblGewicht.Name = "lblGewicht";
            this.lblGewicht.Size = new System.Drawing.Size(101, 16);
            this.lblGewicht.TabIndex = 39;
            this.lblGewicht.Text = "Gewicht:";
            this.lblGewicht.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblPreis
            // 
            this.lblPreis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblPreis.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPreis.Location = new System.Drawing.Point(505, 23);
            this.lblPreis.Name = "lblPreis";
            this.lblPreis.Size = new System.Drawing.Size(93, 16);
            this.lblPreis.TabIndex = 40;
            this.lblPreis.Text = "Preis:";
            this.lblPreis.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtLänge
            // 
            this.txtLänge.BackColor = System.Drawing.SystemColors.Control;
            this.txtLänge.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtLänge.Location = new System.Drawing.Point(134, 77);
            this.txtLänge.Margin = new System.Windows.Forms.Padding(4);
            this.txtLänge.Name = "txtLänge";
            this.txtLänge.PhysicalQuantityType = new System.Nullable<CalvoNor.Net.PhysicalQuantityType>(PhysicalQuantityType.Length);
            this.txtLänge.ReadOnly = true;
            this.txtLänge.Size = new System.Drawing.Size(69, 22);
            this.txtLänge.TabIndex = 0;
            this.txtLänge.TabStop = false;
            this.txtLänge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtHöhe
            // 
            this.txtHöhe.BackColor = System.Drawing.SystemColors.Control;
            this.txtHöhe.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtHöhe.Location = new System.Drawing.Point(134, 21);
            this.txtHöhe.Margin = new System.Windows.Forms.Padding(4);
            this.txtHöhe.Name = "txtHöhe";
            this.txtHöhe.PhysicalQuantityType = new System.Nullable<CalvoNor.Net.PhysicalQuantityType>(PhysicalQuantityType.Length);
            this.txtHöhe.ReadOnly = true;
            this.txtHöhe.Size = new System.Drawing.Size(69, 22);
            this.txtHöhe.TabIndex = 37;
            this.txtHöhe.TabStop = false;
            this.txtHöhe.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtLagenanzahl
            // 
            this.txtLagenanzahl.BackColor = System.Drawing.SystemColors.Control;
            this.txtLagenanzahl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtLagenanzahl.Location = new System.Drawing.Point(134, 190);
            this.txtLagenanzahl.Margin = new System.Windows.Forms.Padding(4);
            this.txtLagenanzahl.Name = "txtLagenanzahl";
            this.txtLagenanzahl.Precision = new System.Nullable<int>(0);
            this.txtLagenanzahl.ReadOnly = true;
            this.txtLagenanzahl.Size = new System.Drawing.Size(69, 22);
            this.txtLagenanzahl.TabIndex = 38;
            this.txtLagenanzahl.TabStop = false;
            this.txtLagenanzahl.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtFlansch
            // 
            this.txtFlansch.ExtraPrecision = 1;
            this.txtFlansch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtFlansch.Location = new System.Drawing.Point(134, 105);
            this.txtFlansch.Margin = new System.Windows.Forms.Padding(4);
            this.txtFlansch.MaxValue = 35D;
            this.txtFlansch.MinValue = 10D;
            this.txtFlansch.Name = "txtFlansch";
            this.txtFlansch.PhysicalQuantityType = new System.Nullable<CalvoNor.Net.PhysicalQuantityType>(PhysicalQuantityType.Length);
            this.txtFlansch.Precision = 1;
            this.txtFlansch.Size = new System.Drawing.Size(39, 22);
            this.txtFlansch.TabIndex = 3;
            this.txtFlansch.Value = 0D;
            this.txtFlansch.ValueOrNull = new System.Nullable<double>(0D);
            // 
            // lblGDAnzahlLagen
            // 
            this.lblGDAnzahlLagen.AutoEllipsis = true;
            this.lblGDAnzahlLagen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblGDAnzahlLagen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGDAnzahlLagen.Location = new System.Drawing.Point(3, 193);
            this.lblGDAnzahlLagen.Name = "lblGDAnzahlLagen";
            this.lblGDAnzahlLagen.Size = new System.Drawing.Size(129, 16);
            this.lblGDAnzahlLagen.TabIndex = 35;
            this.lblGDAnzahlLagen.Text = "Lagenanzahl:";
            // 
            // txtPlattenabstand2
            // 
            this.txtPlattenabstand2.BackColor = System.Drawing.SystemColors.Control;
            this.txtPlattenabstand2.ExtraPrecision = 1;
            this.txtPlattenabstand2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtPlattenabstand2.Location = new System.Drawing.Point(134, 162);
            this.txtPlattenabstand2.Margin = new System.Windows.Forms.Padding(4);
            this.txtPlattenabstand2.Name = "txtPlattenabstand2";
            this.txtPlattenabstand2.PhysicalQuantityType = new System.Nullable<CalvoNor.Net.PhysicalQuantityType>(PhysicalQuantityType.Length);
            this.txtPlattenabstand2.ReadOnly = true;
            this.txtPlattenabstand2.Size = new System.Drawing.Size(69, 22);
            this.txtPlattenabstand2.TabIndex = 38;
            this.txtPlattenabstand2.TabStop = false;
            this.txtPlattenabstand2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblGDPlattenabstand2
            // 
            this.lblGDPlattenabstand2.AutoEllipsis = true;
            this.lblGDPlattenabstand2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblGDPlattenabstand2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGDPlattenabstand2.Location = new System.Drawing.Point(3, 165);
            this.lblGDPlattenabstand2.Name = "lblGDPlattenabstand2";
            this.lblGDPlattenabstand2.Size = new System.Drawing.Size(129, 16);
            this.lblGDPlattenabstand2.TabIndex = 35;
            this.lblGDPlattenabstand2.Text = "Plattenabstand AUL:";
            // 
            // txtPlattenabstand1
            // 
            this.txtPlattenabstand1.BackColor = System.Drawing.SystemColors.Control;
            this.txtPlattenabstand1.ExtraPrecision = 1;
            this.txtPlattenabstand1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtPlattenabstand1.Location = new System.Drawing.Point(134, 134);
            this.txtPlattenabstand1.Margin = new System.Windows.Forms.Padding(4);
            this.txtPlattenabstand1.Name = "txtPlattenabstand1";
            this.txtPlattenabstand1.PhysicalQuantityType = new System.Nullable<CalvoNor.Net.PhysicalQuantityType>(PhysicalQuantityType.Length);
            this.txtPlattenabstand1.ReadOnly = true;
            this.txtPlattenabstand1.Size = new System.Drawing.Size(69, 22);
            this.txtPlattenabstand1.TabIndex = 38;
            this.txtPlattenabstand1.TabStop = false;
            this.txtPlattenabstand1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblGDPlattenabstand1
            // 
            this.lblGDPlattenabstand1.AutoEllipsis = true;
            this.lblGDPlattenabstand1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblGDPlattenabstand1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGDPlattenabstand1.Location = new System.Drawing.Point(3, 137);
            this.lblGDPlattenabstand1.Name = "lblGDPlattenabstand1";
            this.lblGDPlattenabstand1.Size = new System.Drawing.Size(129, 16);
            this.lblGDPlattenabstand1.TabIndex = 35;
            this.lblGDPlattenabstand1.Text = "Plattenabstand ABL:";
            // 
            // lblGDMillimeter
            // 
            this.lblGDMillimeter.AutoSize = true;
            this.lblGDMillimeter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblGDMillimeter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGDMillimeter.Location = new System.Drawing.Point(173, 108);
            this.lblGDMillimeter.Name = "lblGDMillimeter";
            this.lblGDMillimeter.Size = new System.Drawing.Size(30, 16);
            this.lblGDMillimeter.TabIndex = 35;
            this.lblGDMillimeter.Text = "mm";
            // 
            // lblGDFlansch
            // 
            this.lblGDFlansch.AutoEllipsis = true;
            this.lblGDFlansch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblGDFlansch.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGDFlansch.Location = new System.Drawing.Point(3, 108);
            this.lblGDFlansch.Name = "lblGDFlansch";
            this.lblGDFlansch.Size = new System.Drawing.Size(129, 16);
            this.lblGDFlansch.TabIndex = 35;
            this.lblGDFlansch.Text = "Flansch (E):";
            // 
            // txtPlattenquadrat
            // 
            this.txtPlattenquadrat.BackColor = System.Drawing.SystemColors.Control;
            this.txtPlattenquadrat.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtPlattenquadrat.Location = new System.Drawing.Point(134, 49);
            this.txtPlattenquadrat.Margin = new System.Windows.Forms.Padding(4);
            this.txtPlattenquadrat.Name = "txtPlattenquadrat";
            this.txtPlattenquadrat.PhysicalQuantityType = new System.Nullable<CalvoNor.Net.PhysicalQuantityType>(PhysicalQuantityType.Length);
            this.txtPlattenquadrat.ReadOnly = true;
            this.txtPlattenquadrat.Size = new System.Drawing.Size(69, 22);
            this.txtPlattenquadrat.TabIndex = 38;
            this.txtPlattenquadrat.TabStop = false;
            this.txtPlattenquadrat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblGDLänge
            // 
            this.lblGDLänge.AutoEllipsis = true;
            this.lblGDLänge.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblGDLänge.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGDLänge.Location = new System.Drawing.Point(3, 80);
            this.lblGDLänge.Name = "lblGDLänge";
            this.lblGDLänge.Size = new System.Drawing.Size(129, 16);
            this.lblGDLänge.TabIndex = 36;
            this.lblGDLänge.Text = "Länge (L):";
            // 
            // lblGDPlattenquadrat
            // 
            this.lblGDPlattenquadrat.AutoEllipsis = true;
            this.lblGDPlattenquadrat.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblGDPlattenquadrat.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGDPlattenquadrat.Location = new System.Drawing.Point(3, 52);
            this.lblGDPlattenquadrat.Name = "lblGDPlattenquadrat";
            this.lblGDPlattenquadrat.Size = new System.Drawing.Size(129, 16);
            this.lblGDPlattenquadrat.TabIndex = 35;
            this.lblGDPlattenquadrat.Text = "Plattenquatrat (A):";
            // 
            // lblGDHöhe
            // 
            this.lblGDHöhe.AutoEllipsis = true;
            this.lblGDHöhe.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblGDHöhe.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGDHöhe.Location = new System.Drawing.Point(3, 24);
            this.lblGDHöhe.Name = "lblGDHöhe";
            this.lblGDHöhe.Size = new System.Drawing.Size(129, 16);
            this.lblGDHöhe.TabIndex = 36;
            this.lblGDHöhe.Text = "Höhe (B):";
            // 
            // tauscherBildControl
            // 
            this.tauscherBildControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tauscherBildControl.BackColor = System.Drawing.Color.White;
            this.tauscherBildControl.Location = new System.Drawing.Point(217, 49);
            this.tauscherBildControl.Margin = new System.Windows.Forms.Padding(0);
            this.tauscherBildControl.Name = "tauscherBildControl";
            this.tauscherBildControl.Size = new System.Drawing.Size(555, 247);
            this.tauscherBildControl.TabIndex = 27;
            this.tauscherBildControl.TabStop = false;
            // 
            // groupBoxTypenSchlüssel
            // 
            this.groupBoxTypenSchlüssel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxTypenSchlüssel.Controls.Add(this.cbPlattenanordnung);
            this.groupBoxTypenSchlüssel.Controls.Add(this.lblKoppelung);
            this.groupBoxTypenSchlüssel.Controls.Add(this.chkTragRahmen);
            this.groupBoxTypenSchlüssel.Controls.Add(this.chkGegensinn);
            this.groupBoxTypenSchlüssel.Controls.Add(this.lblGDBreite);
            this.groupBoxTypenSchlüssel.Controls.Add(this.lblKantenlänge);
            this.groupBoxTypenSchlüssel.Controls.Add(this.cbKantenlänge);
            this.groupBoxTypenSchlüssel.Controls.Add(this.lblAbstandZuluft);
            this.groupBoxTypenSchlüssel.Controls.Add(this.cbZuluftAbstand);
            this.groupBoxTypenSchlüssel.Controls.Add(this.lblAbstandAbluft);
            this.groupBoxTypenSchlüssel.Controls.Add(this.cbAbluftAbstand);
            this.groupBoxTypenSchlüssel.Controls.Add(this.txtAktiveBreite);
            this.groupBoxTypenSchlüssel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.groupBoxTypenSchlüssel.Location = new System.Drawing.Point(492, 3);
            this.groupBoxTypenSchlüssel.Name = "groupBoxTypenSchlüssel";
            this.groupBoxTypenSchlüssel.Size = new System.Drawing.Size(289, 191);
            this.groupBoxTypenSchlüssel.TabIndex = 102;
            this.groupBoxTypenSchlüssel.TabStop = false;
            this.groupBoxTypenSchlüssel.Text = "Typ";
            // 
            // cbPlattenanordnung
            // 
            this.cbPlattenanordnung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPlattenanordnung.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cbPlattenanordnung.FormattingEnabled = true;
            this.cbPlattenanordnung.Location = new System.Drawing.Point(7, 143);
            this.cbPlattenanordnung.Margin = new System.Windows.Forms.Padding(4);
            this.cbPlattenanordnung.Name = "cbPlattenanordnung";
            this.cbPlattenanordnung.Size = new System.Drawing.Size(124, 24);
            this.cbPlattenanordnung.TabIndex = 7;
            // 
            // lblKoppelung
            // 
            this.lblKoppelung.AutoSize = true;
            this.lblKoppelung.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblKoppelung.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblKoppelung.Location = new System.Drawing.Point(4, 126);
            this.lblKoppelung.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblKoppelung.Name = "lblKoppelung";
            this.lblKoppelung.Size = new System.Drawing.Size(73, 16);
            this.lblKoppelung.TabIndex = 2;
            this.lblKoppelung.Text = "Anordnung";
            // 
            // chkTragRahmen
            // 
            this.chkTragRahmen.AutoSize = true;
            this.chkTragRahmen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.chkTragRahmen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkTragRahmen.Location = new System.Drawing.Point(142, 143);
            this.chkTragRahmen.Margin = new System.Windows.Forms.Padding(4);
            this.chkTragRahmen.Name = "chkTragRahmen";
            this.chkTragRahmen.Size = new System.Drawing.Size(101, 20);
            this.chkTragRahmen.TabIndex = 8;
            this.chkTragRahmen.Text = "Tragrahmen";
            this.chkTragRahmen.UseVisualStyleBackColor = true;
            // 
            // chkGegensinn
            // 
            this.chkGegensinn.AutoSize = true;
            this.chkGegensinn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.chkGegensinn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkGegensinn.Location = new System.Drawing.Point(142, 166);
            this.chkGegensinn.Margin = new System.Windows.Forms.Padding(4);
            this.chkGegensinn.Name = "chkGegensinn";
            this.chkGegensinn.Size = new System.Drawing.Size(137, 20);
            this.chkGegensinn.TabIndex = 9;
            this.chkGegensinn.Text = "in Serie geschaltet";
            this.chkGegensinn.UseVisualStyleBackColor = true;
            // 
            // lblGDBreite
            // 
            this.lblGDBreite.AutoEllipsis = true;
            this.lblGDBreite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblGDBreite.HideColonSuffix = true;
            this.lblGDBreite.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGDBreite.Location = new System.Drawing.Point(10, 103);
            this.lblGDBreite.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblGDBreite.Name = "lblGDBreite";
            this.lblGDBreite.PhysicalQuantityType = new System.Nullable<CalvoNor.Net.PhysicalQuantityType>(PhysicalQuantityType.Length);
            this.lblGDBreite.Size = new System.Drawing.Size(185, 16);
            this.lblGDBreite.TabIndex = 31;
            this.lblGDBreite.Text = "Aktive Breite";
            this.lblGDBreite.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblKantenlänge
            // 
            this.lblKantenlänge.AutoEllipsis = true;
            this.lblKantenlänge.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblKantenlänge.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblKantenlänge.Location = new System.Drawing.Point(20, 73);
            this.lblKantenlänge.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblKantenlänge.Name = "lblKantenlänge";
            this.lblKantenlänge.Size = new System.Drawing.Size(175, 16);
            this.lblKantenlänge.TabIndex = 31;
            this.lblKantenlänge.Text = "Kantenlänge";
            this.lblKantenlänge.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cbKantenlänge
            // 
            this.cbKantenlänge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKantenlänge.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cbKantenlänge.FormattingEnabled = true;
            this.cbKantenlänge.Location = new System.Drawing.Point(196, 70);
            this.cbKantenlänge.Margin = new System.Windows.Forms.Padding(4);
            this.cbKantenlänge.Name = "cbKantenlänge";
            this.cbKantenlänge.Size = new System.Drawing.Size(83, 24);
            this.cbKantenlänge.TabIndex = 5;
            // 
            // lblAbstandZuluft
            // 
            this.lblAbstandZuluft.AutoEllipsis = true;
            this.lblAbstandZuluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblAbstandZuluft.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAbstandZuluft.Location = new System.Drawing.Point(4, 44);
            this.lblAbstandZuluft.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAbstandZuluft.Name = "lblAbstandZuluft";
            this.lblAbstandZuluft.Size = new System.Drawing.Size(189, 16);
            this.lblAbstandZuluft.TabIndex = 31;
            this.lblAbstandZuluft.Text = "Plattenabstand (Aussenluft)";
            this.lblAbstandZuluft.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cbZuluftAbstand
            // 
            this.cbZuluftAbstand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbZuluftAbstand.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cbZuluftAbstand.FormattingEnabled = true;
            this.cbZuluftAbstand.Location = new System.Drawing.Point(196, 41);
            this.cbZuluftAbstand.Margin = new System.Windows.Forms.Padding(4);
            this.cbZuluftAbstand.Name = "cbZuluftAbstand";
            this.cbZuluftAbstand.Size = new System.Drawing.Size(83, 24);
            this.cbZuluftAbstand.TabIndex = 4;
            // 
            // lblAbstandAbluft
            // 
            this.lblAbstandAbluft.AutoEllipsis = true;
            this.lblAbstandAbluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblAbstandAbluft.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAbstandAbluft.Location = new System.Drawing.Point(4, 15);
            this.lblAbstandAbluft.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAbstandAbluft.Name = "lblAbstandAbluft";
            this.lblAbstandAbluft.Size = new System.Drawing.Size(188, 16);
            this.lblAbstandAbluft.TabIndex = 31;
            this.lblAbstandAbluft.Text = "Plattenabstand (Abluft)";
            this.lblAbstandAbluft.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cbAbluftAbstand
            // 
            this.cbAbluftAbstand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAbluftAbstand.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cbAbluftAbstand.FormattingEnabled = true;
            this.cbAbluftAbstand.Location = new System.Drawing.Point(196, 12);
            this.cbAbluftAbstand.Margin = new System.Windows.Forms.Padding(4);
            this.cbAbluftAbstand.Name = "cbAbluftAbstand";
            this.cbAbluftAbstand.Size = new System.Drawing.Size(83, 24);
            this.cbAbluftAbstand.TabIndex = 3;
            // 
            // txtAktiveBreite
            // 
            this.txtAktiveBreite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtAktiveBreite.Location = new System.Drawing.Point(196, 100);
            this.txtAktiveBreite.Margin = new System.Windows.Forms.Padding(4);
            this.txtAktiveBreite.MaxValue = 8000D;
            this.txtAktiveBreite.MinValue = 150D;
            this.txtAktiveBreite.Name = "txtAktiveBreite";
            this.txtAktiveBreite.PhysicalQuantityType = new System.Nullable<CalvoNor.Net.PhysicalQuantityType>(PhysicalQuantityType.Length);
            this.txtAktiveBreite.Precision = 0;
            this.txtAktiveBreite.Size = new System.Drawing.Size(83, 22);
            this.txtAktiveBreite.TabIndex = 6;
            this.txtAktiveBreite.Value = 0D;
            this.txtAktiveBreite.ValueOrNull = new System.Nullable<double>(0D);
            // 
            // groupBoxAufbau
            // 
            this.groupBoxAufbau.Controls.Add(this.panel1);
            this.groupBoxAufbau.Controls.Add(this.txtBezeichnung);
            this.groupBoxAufbau.Controls.Add(this.txtLeitfähigkeit);
            this.groupBoxAufbau.Controls.Add(this.rbGDMaterialIndividuell);
            this.groupBoxAufbau.Controls.Add(this.rbGDMaterialStandard);
            this.groupBoxAufbau.Controls.Add(this.lblGDMaterialBezeichnung);
            this.groupBoxAufbau.Controls.Add(this.lblGDLeitfähigkeit);
            this.groupBoxAufbau.Controls.Add(this.lblGDMaterial);
            this.groupBoxAufbau.Controls.Add(this.cbGDMaterial);
            this.groupBoxAufbau.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.groupBoxAufbau.Location = new System.Drawing.Point(3, 3);
            this.groupBoxAufbau.Name = "groupBoxAufbau";
            this.groupBoxAufbau.Size = new System.Drawing.Size(483, 191);
            this.groupBoxAufbau.TabIndex = 101;
            this.groupBoxAufbau.TabStop = false;
            this.groupBoxAufbau.Text = "Aufbau";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtWelllagen);
            this.panel1.Controls.Add(this.lblGDTrennlagen);
            this.panel1.Controls.Add(this.txtTrennlagen);
            this.panel1.Controls.Add(this.lblGDBlechdicke);
            this.panel1.Controls.Add(this.lblGDWelllagen);
            this.panel1.Location = new System.Drawing.Point(251, 11);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(226, 177);
            this.panel1.TabIndex = 43;
            // 
            // txtWelllagen
            // 
            this.txtWelllagen.ExtraPrecision = 2;
            this.txtWelllagen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtWelllagen.Location = new System.Drawing.Point(131, 61);
            this.txtWelllagen.Margin = new System.Windows.Forms.Padding(4);
            this.txtWelllagen.MaxValue = 1D;
            this.txtWelllagen.MinValue = 0D;
            this.txtWelllagen.Name = "txtWelllagen";
            this.txtWelllagen.PhysicalQuantityType = new System.Nullable<CalvoNor.Net.PhysicalQuantityType>(PhysicalQuantityType.Length);
            this.txtWelllagen.Precision = 2;
            this.txtWelllagen.Size = new System.Drawing.Size(83, 22);
            this.txtWelllagen.TabIndex = 3;
            this.txtWelllagen.Value = 0D;
            this.txtWelllagen.ValueOrNull = new System.Nullable<double>(0D);
            // 
            // lblGDTrennlagen
            // 
            this.lblGDTrennlagen.AutoEllipsis = true;
            this.lblGDTrennlagen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblGDTrennlagen.HideColonSuffix = true;
            this.lblGDTrennlagen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGDTrennlagen.Location = new System.Drawing.Point(4, 38);
            this.lblGDTrennlagen.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblGDTrennlagen.Name = "lblGDTrennlagen";
            this.lblGDTrennlagen.PhysicalQuantityType = new System.Nullable<CalvoNor.Net.PhysicalQuantityType>(PhysicalQuantityType.Length);
            this.lblGDTrennlagen.Size = new System.Drawing.Size(119, 16);
            this.lblGDTrennlagen.TabIndex = 31;
            this.lblGDTrennlagen.Text = "Trennlagen [mm]";
            // 
            // txtTrennlagen
            // 
            this.txtTrennlagen.ExtraPrecision = 2;
            this.txtTrennlagen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtTrennlagen.Location = new System.Drawing.Point(131, 35);
            this.txtTrennlagen.Margin = new System.Windows.Forms.Padding(4);
            this.txtTrennlagen.MaxValue = 1D;
            this.txtTrennlagen.MinValue = 0.5D;
            this.txtTrennlagen.Name = "txtTrennlagen";
            this.txtTrennlagen.PhysicalQuantityType = new System.Nullable<CalvoNor.Net.PhysicalQuantityType>(PhysicalQuantityType.Length);
            this.txtTrennlagen.Precision = 2;
            this.txtTrennlagen.Size = new System.Drawing.Size(83, 22);
            this.txtTrennlagen.TabIndex = 2;
            this.txtTrennlagen.Value = 0D;
            this.txtTrennlagen.ValueOrNull = new System.Nullable<double>(0D);
            // 
            // lblGDBlechdicke
            // 
            this.lblGDBlechdicke.AutoSize = true;
            this.lblGDBlechdicke.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point);
            this.lblGDBlechdicke.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGDBlechdicke.Location = new System.Drawing.Point(4, 6);
            this.lblGDBlechdicke.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblGDBlechdicke.Name = "lblGDBlechdicke";
            this.lblGDBlechdicke.Size = new System.Drawing.Size(75, 16);
            this.lblGDBlechdicke.TabIndex = 0;
            this.lblGDBlechdicke.Text = "Blechdicke";
            // 
            // lblGDWelllagen
            // 
            this.lblGDWelllagen.AutoEllipsis = true;
            this.lblGDWelllagen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblGDWelllagen.HideColonSuffix = true;
            this.lblGDWelllagen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGDWelllagen.Location = new System.Drawing.Point(4, 61);
            this.lblGDWelllagen.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblGDWelllagen.Name = "lblGDWelllagen";
            this.lblGDWelllagen.PhysicalQuantityType = new System.Nullable<CalvoNor.Net.PhysicalQuantityType>(PhysicalQuantityType.Length);
            this.lblGDWelllagen.Size = new System.Drawing.Size(128, 16);
            this.lblGDWelllagen.TabIndex = 31;
            this.lblGDWelllagen.Text = "Welllagen [mm]";
            // 
            // txtBezeichnung
            // 
            this.txtBezeichnung.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtBezeichnung.Location = new System.Drawing.Point(145, 125);
            this.txtBezeichnung.Name = "txtBezeichnung";
            this.txtBezeichnung.Size = new System.Drawing.Size(101, 22);
            this.txtBezeichnung.TabIndex = 2;
            // 
            // txtLeitfähigkeit
            // 
            this.txtLeitfähigkeit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtLeitfähigkeit.Location = new System.Drawing.Point(145, 149);
            this.txtLeitfähigkeit.Margin = new System.Windows.Forms.Padding(4);
            this.txtLeitfähigkeit.MaxValue = 100D;
            this.txtLeitfähigkeit.MinValue = 0D;
            this.txtLeitfähigkeit.Name = "txtLeitfähigkeit";
            this.txtLeitfähigkeit.PhysicalQuantityType = new System.Nullable<CalvoNor.Net.PhysicalQuantityType>(PhysicalQuantityType.Conductibility);
            this.txtLeitfähigkeit.Precision = 1;
            this.txtLeitfähigkeit.Size = new System.Drawing.Size(101, 22);
            this.txtLeitfähigkeit.TabIndex = 3;
            this.txtLeitfähigkeit.Value = 0D;
            this.txtLeitfähigkeit.ValueOrNull = new System.Nullable<double>(0D);
            // 
            // rbGDMaterialIndividuell
            // 
            this.rbGDMaterialIndividuell.AutoSize = true;
            this.rbGDMaterialIndividuell.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.rbGDMaterialIndividuell.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbGDMaterialIndividuell.Location = new System.Drawing.Point(14, 103);
            this.rbGDMaterialIndividuell.Name = "rbGDMaterialIndividuell";
            this.rbGDMaterialIndividuell.Size = new System.Drawing.Size(86, 20);
            this.rbGDMaterialIndividuell.TabIndex = 5;
            this.rbGDMaterialIndividuell.Text = "Individuell";
            this.rbGDMaterialIndividuell.UseVisualStyleBackColor = true;
            // 
            // rbGDMaterialStandard
            // 
            this.rbGDMaterialStandard.AutoSize = true;
            this.rbGDMaterialStandard.Checked = true;
            this.rbGDMaterialStandard.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.rbGDMaterialStandard.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbGDMaterialStandard.Location = new System.Drawing.Point(14, 42);
            this.rbGDMaterialStandard.Name = "rbGDMaterialStandard";
            this.rbGDMaterialStandard.Size = new System.Drawing.Size(81, 20);
            this.rbGDMaterialStandard.TabIndex = 4;
            this.rbGDMaterialStandard.TabStop = true;
            this.rbGDMaterialStandard.Text = "Standard";
            this.rbGDMaterialStandard.UseVisualStyleBackColor = true;
            // 
            // lblGDMaterialBezeichnung
            // 
            this.lblGDMaterialBezeichnung.AutoEllipsis = true;
            this.lblGDMaterialBezeichnung.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblGDMaterialBezeichnung.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGDMaterialBezeichnung.Location = new System.Drawing.Point(11, 126);
            this.lblGDMaterialBezeichnung.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblGDMaterialBezeichnung.Name = "lblGDMaterialBezeichnung";
            this.lblGDMaterialBezeichnung.Size = new System.Drawing.Size(85, 16);
            this.lblGDMaterialBezeichnung.TabIndex = 31;
            this.lblGDMaterialBezeichnung.Text = "Bezeichnung";
            // 
            // lblGDLeitfähigkeit
            // 
            this.lblGDLeitfähigkeit.AutoEllipsis = true;
            this.lblGDLeitfähigkeit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblGDLeitfähigkeit.HideColonSuffix = true;
            this.lblGDLeitfähigkeit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGDLeitfähigkeit.Location = new System.Drawing.Point(11, 149);
            this.lblGDLeitfähigkeit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblGDLeitfähigkeit.Name = "lblGDLeitfähigkeit";
            this.lblGDLeitfähigkeit.PhysicalQuantityType = new System.Nullable<CalvoNor.Net.PhysicalQuantityType>(PhysicalQuantityType.Conductibility);
            this.lblGDLeitfähigkeit.Size = new System.Drawing.Size(126, 16);
            this.lblGDLeitfähigkeit.TabIndex = 31;
            this.lblGDLeitfähigkeit.Text = "Leitfähigkeit [W/mK]";
            // 
            // lblGDMaterial
            // 
            this.lblGDMaterial.AutoSize = true;
            this.lblGDMaterial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point);
            this.lblGDMaterial.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGDMaterial.Location = new System.Drawing.Point(10, 18);
            this.lblGDMaterial.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblGDMaterial.Name = "lblGDMaterial";
            this.lblGDMaterial.Size = new System.Drawing.Size(56, 16);
            this.lblGDMaterial.TabIndex = 0;
            this.lblGDMaterial.Text = "Material";
            // 
            // cbGDMaterial
            // 
            this.cbGDMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGDMaterial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cbGDMaterial.FormattingEnabled = true;
            this.cbGDMaterial.Location = new System.Drawing.Point(13, 67);
            this.cbGDMaterial.Margin = new System.Windows.Forms.Padding(4);
            this.cbGDMaterial.Name = "cbGDMaterial";
            this.cbGDMaterial.Size = new System.Drawing.Size(232, 24);
            this.cbGDMaterial.TabIndex = 1;
            // 
            // GDControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.groupBoxAbmessungen);
            this.Controls.Add(this.groupBoxAufbau);
            this.Controls.Add(this.groupBoxTypenSchlüssel);
            this.Name = "GDControl";
            this.Size = new System.Drawing.Size(781, 507);
            this.groupBoxAbmessungen.ResumeLayout(false);
            this.groupBoxAbmessungen.PerformLayout();
            this.groupBoxTypenSchlüssel.ResumeLayout(false);
            this.groupBoxTypenSchlüssel.PerformLayout();
            this.groupBoxAufbau.ResumeLayout(false);
            this.groupBoxAufbau.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private GroupBox groupBoxAbmessungen;
        private TauscherBildControl tauscherBildControl;
        private System.Windows.Forms.GroupBox groupBoxTypenSchlüssel;
        private NumberLabel lblGDBreite;
        private System.Windows.Forms.Label lblKantenlänge;
        private System.Windows.Forms.ComboBox cbKantenlänge;
        private System.Windows.Forms.Label lblAbstandZuluft;
        private System.Windows.Forms.ComboBox cbZuluftAbstand;
        private System.Windows.Forms.Label lblAbstandAbluft;
        private System.Windows.Forms.ComboBox cbAbluftAbstand;
        private NumberInputTextBox txtAktiveBreite;
        private GroupBox groupBoxAufbau;
        private System.Windows.Forms.Label lblGDBlechdicke;
        private System.Windows.Forms.Label lblGDMaterial;
        private System.Windows.Forms.ComboBox cbGDMaterial;
        private NumberInputTextBox txtLeitfähigkeit;
        private System.Windows.Forms.RadioButton rbGDMaterialIndividuell;
        private System.Windows.Forms.RadioButton rbGDMaterialStandard;
        private System.Windows.Forms.Label lblGDMaterialBezeichnung;
        private NumberLabel lblGDLeitfähigkeit;
        private TextBox txtBezeichnung;
        private NumberInputTextBox txtWelllagen;
        private NumberInputTextBox txtTrennlagen;
        private NumberLabel lblGDWelllagen;
        private NumberLabel lblGDTrennlagen;
        private Panel panel1;
        private CheckBox chkGegensinn;
        private NumberOutputTextBox txtHöhe;
        private NumberOutputTextBox txtLagenanzahl;
        private Label lblGDAnzahlLagen;
        private NumberOutputTextBox txtPlattenabstand2;
        private Label lblGDPlattenabstand2;
        private NumberOutputTextBox txtPlattenabstand1;
        private Label lblGDPlattenabstand1;
        private NumberOutputTextBox txtPlattenquadrat;
        private Label lblGDPlattenquadrat;
        private Label lblGDHöhe;
        private System.Windows.Forms.ComboBox cbPlattenanordnung;
        private System.Windows.Forms.Label lblKoppelung;
        private CheckBox chkTragRahmen;
        private NumberOutputTextBox txtLänge;
        private NumberInputTextBox txtFlansch;
        private Label lblGDMillimeter;
        private Label lblGDFlansch;
        private System.Windows.Forms.Label lblGDLänge;
        private TextBox txtPreis;
        private TextBox txtGewicht;
        private System.Windows.Forms.Label lblGewicht;
        private System.Windows.Forms.Label lblPreis;
    }
}
