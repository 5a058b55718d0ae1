namespace CalvoNor.Net
{
    partial class frmProjektDaten
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtLieferzeit = new System.Windows.Forms.TextBox();
            this.lblLieferzeit = new System.Windows.Forms.Label();
            this.lblLieferbedingungen = new System.Windows.Forms.Label();
            this.txtLieferbedingungen = new System.Windows.Forms.TextBox();
            this.lblZahlungsbedingungen = new System.Windows.Forms.Label();
            this.txtZahlungsbedingungen = new System.Windows.Forms.TextBox();
            this.lblGültigkeit = new System.Windows.Forms.Label();
            this.buttonAbbrechen = new System.Windows.Forms.Button();
            this.buttonÜbernehmen = new System.Windows.Forms.Button();
            this.lblSachbearbeiterKunde = new System.Windows.Forms.Label();
            this.txtSachbearbeiterKunde = new System.Windows.Forms.TextBox();
            this.chkAbmessungenDrucken = new System.Windows.Forms.CheckBox();
            this.lblAlternativPreis = new System.Windows.Forms.Label();
            this.txtWährung = new System.Windows.Forms.TextBox();
            this.txtPreis = new CalvoNor.Net.NumberInputTextBox();
            this.lblWährung = new System.Windows.Forms.Label();
            this.lblHinweise = new System.Windows.Forms.Label();
            this.txtHinweise = new System.Windows.Forms.TextBox();
            this.lblSachbearbeiterEvbeto = new System.Windows.Forms.Label();
            this.txtSachbearbeiterEvbeto = new System.Windows.Forms.TextBox();
            this.lblReferenz = new System.Windows.Forms.Label();
            this.txtReferenz = new System.Windows.Forms.TextBox();
            this.chkPreisDrucken = new System.Windows.Forms.CheckBox();
            this.txtGültigkeitInMonate = new CalvoNor.Net.NumberInputTextBox();
            this.txtGewicht = new CalvoNor.Net.NumberInputTextBox();
            this.lblAlternativGewicht = new CalvoNor.Net.NumberLabel();
            this.lblProduktHinweise = new System.Windows.Forms.Label();
            this.txtProduktHinweise = new System.Windows.Forms.TextBox();
            this.chkIstStandardLieferzeit = new System.Windows.Forms.CheckBox();
            this.chkIstStandardLieferbedingungen = new System.Windows.Forms.CheckBox();
            this.chkIstStandardZahlungsbedingungen = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // txtLieferzeit
            // 
            this.txtLieferzeit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtLieferzeit.Location = new System.Drawing.Point(13, 82);
            this.txtLieferzeit.Name = "txtLieferzeit";
            this.txtLieferzeit.Size = new System.Drawing.Size(295, 22);
            this.txtLieferzeit.TabIndex = 2;
            this.txtLieferzeit.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // lblLieferzeit
            // 
            this.lblLieferzeit.AutoSize = true;
            this.lblLieferzeit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblLieferzeit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLieferzeit.Location = new System.Drawing.Point(10, 65);
            this.lblLieferzeit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLieferzeit.Name = "lblLieferzeit";
            this.lblLieferzeit.Size = new System.Drawing.Size(61, 16);
            this.lblLieferzeit.TabIndex = 38;
            this.lblLieferzeit.Text = "Lieferzeit";
            // 
            // lblLieferbedingungen
            // 
            this.lblLieferbedingungen.AutoSize = true;
            this.lblLieferbedingungen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblLieferbedingungen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLieferbedingungen.Location = new System.Drawing.Point(10, 112);
            this.lblLieferbedingungen.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLieferbedingungen.Name = "lblLieferbedingungen";
            this.lblLieferbedingungen.Size = new System.Drawing.Size(120, 16);
            this.lblLieferbedingungen.TabIndex = 38;
            this.lblLieferbedingungen.Text = "Lieferbedingungen";
            // 
            // txtLieferbedingungen
            // 
            this.txtLieferbedingungen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtLieferbedingungen.Location = new System.Drawing.Point(13, 129);
            this.txtLieferbedingungen.Name = "txtLieferbedingungen";
            this.txtLieferbedingungen.Size = new System.Drawing.Size(295, 22);
            this.txtLieferbedingungen.TabIndex = 3;
            this.txtLieferbedingungen.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // lblZahlungsbedingungen
            // 
            this.lblZahlungsbedingungen.AutoSize = true;
            this.lblZahlungsbedingungen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblZahlungsbedingungen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblZahlungsbedingungen.Location = new System.Drawing.Point(10, 164);
            this.lblZahlungsbedingungen.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblZahlungsbedingungen.Name = "lblZahlungsbedingungen";
            this.lblZahlungsbedingungen.Size = new System.Drawing.Size(142, 16);
            this.lblZahlungsbedingungen.TabIndex = 38;
            this.lblZahlungsbedingungen.Text = "Zahlungsbedingungen";
            // 
            // txtZahlungsbedingungen
            // 
            this.txtZahlungsbedingungen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtZahlungsbedingungen.Location = new System.Drawing.Point(13, 181);
            this.txtZahlungsbedingungen.Name = "txtZahlungsbedingungen";
            this.txtZahlungsbedingungen.Size = new System.Drawing.Size(295, 22);
            this.txtZahlungsbedingungen.TabIndex = 4;
            this.txtZahlungsbedingungen.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // lblGültigkeit
            // 
            this.lblGültigkeit.AutoSize = true;
            this.lblGültigkeit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblGültigkeit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGültigkeit.Location = new System.Drawing.Point(10, 213);
            this.lblGültigkeit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblGültigkeit.Name = "lblGültigkeit";
            this.lblGültigkeit.Size = new System.Drawing.Size(63, 16);
            this.lblGültigkeit.TabIndex = 38;
            this.lblGültigkeit.Text = "Gültigkeit";
            // 
            // buttonAbbrechen
            // 
            this.buttonAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAbbrechen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.buttonAbbrechen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonAbbrechen.Location = new System.Drawing.Point(424, 368);
            this.buttonAbbrechen.Name = "buttonAbbrechen";
            this.buttonAbbrechen.Size = new System.Drawing.Size(98, 25);
            this.buttonAbbrechen.TabIndex = 16;
            this.buttonAbbrechen.Text = "Abbrechen";
            this.buttonAbbrechen.UseVisualStyleBackColor = true;
            this.buttonAbbrechen.Click += new System.EventHandler(this.buttonAbbrechen_Click);
            // 
            // buttonÜbernehmen
            // 
            this.buttonÜbernehmen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonÜbernehmen.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonÜbernehmen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.buttonÜbernehmen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonÜbernehmen.Location = new System.Drawing.Point(528, 368);
            this.buttonÜbernehmen.Name = "buttonÜbernehmen";
            this.buttonÜbernehmen.Size = new System.Drawing.Size(98, 25);
            this.buttonÜbernehmen.TabIndex = 15;
            this.buttonÜbernehmen.Text = "Übernehmen";
            this.buttonÜbernehmen.UseVisualStyleBackColor = true;
            // 
            // lblSachbearbeiterKunde
            // 
            this.lblSachbearbeiterKunde.AutoSize = true;
            this.lblSachbearbeiterKunde.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblSachbearbeiterKunde.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSachbearbeiterKunde.Location = new System.Drawing.Point(329, 261);
            this.lblSachbearbeiterKunde.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSachbearbeiterKunde.Name = "lblSachbearbeiterKunde";
            this.lblSachbearbeiterKunde.Size = new System.Drawing.Size(150, 16);
            this.lblSachbearbeiterKunde.TabIndex = 38;
            this.lblSachbearbeiterKunde.Text = "Sachbearbeiter (Kunde)";
            // 
            // txtSachbearbeiterKunde
            // 
            this.txtSachbearbeiterKunde.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtSachbearbeiterKunde.Location = new System.Drawing.Point(332, 278);
            this.txtSachbearbeiterKunde.Name = "txtSachbearbeiterKunde";
            this.txtSachbearbeiterKunde.Size = new System.Drawing.Size(294, 22);
            this.txtSachbearbeiterKunde.TabIndex = 11;
            this.txtSachbearbeiterKunde.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // chkAbmessungenDrucken
            // 
            this.chkAbmessungenDrucken.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkAbmessungenDrucken.AutoSize = true;
            this.chkAbmessungenDrucken.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.chkAbmessungenDrucken.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkAbmessungenDrucken.Location = new System.Drawing.Point(13, 368);
            this.chkAbmessungenDrucken.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.chkAbmessungenDrucken.Name = "chkAbmessungenDrucken";
            this.chkAbmessungenDrucken.Size = new System.Drawing.Size(165, 20);
            this.chkAbmessungenDrucken.TabIndex = 13;
            this.chkAbmessungenDrucken.Text = "Abmessungen drucken";
            this.chkAbmessungenDrucken.UseVisualStyleBackColor = true;
            this.chkAbmessungenDrucken.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // lblAlternativPreis
            // 
            this.lblAlternativPreis.AutoSize = true;
            this.lblAlternativPreis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblAlternativPreis.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAlternativPreis.Location = new System.Drawing.Point(9, 264);
            this.lblAlternativPreis.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAlternativPreis.Name = "lblAlternativPreis";
            this.lblAlternativPreis.Size = new System.Drawing.Size(98, 16);
            this.lblAlternativPreis.TabIndex = 38;
            this.lblAlternativPreis.Text = "Alternativ-Preis";
            // 
            // txtWährung
            // 
            this.txtWährung.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtWährung.Location = new System.Drawing.Point(241, 281);
            this.txtWährung.Name = "txtWährung";
            this.txtWährung.Size = new System.Drawing.Size(66, 22);
            this.txtWährung.TabIndex = 7;
            this.txtWährung.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // txtPreis
            // 
            this.txtPreis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtPreis.Location = new System.Drawing.Point(12, 281);
            this.txtPreis.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtPreis.MaxValue = 2E+14D;
            this.txtPreis.MinValue = 0D;
            this.txtPreis.Name = "txtPreis";
            this.txtPreis.Precision = 2;
            this.txtPreis.Size = new System.Drawing.Size(222, 22);
            this.txtPreis.TabIndex = 6;
            this.txtPreis.Value = 0D;
            this.txtPreis.ValueOrNull = ((double?)(0D));
            this.txtPreis.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // lblWährung
            // 
            this.lblWährung.AutoSize = true;
            this.lblWährung.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblWährung.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblWährung.Location = new System.Drawing.Point(238, 264);
            this.lblWährung.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblWährung.Name = "lblWährung";
            this.lblWährung.Size = new System.Drawing.Size(62, 16);
            this.lblWährung.TabIndex = 38;
            this.lblWährung.Text = "Währung";
            // 
            // lblHinweise
            // 
            this.lblHinweise.AutoSize = true;
            this.lblHinweise.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblHinweise.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblHinweise.Location = new System.Drawing.Point(329, 16);
            this.lblHinweise.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblHinweise.Name = "lblHinweise";
            this.lblHinweise.Size = new System.Drawing.Size(159, 16);
            this.lblHinweise.TabIndex = 38;
            this.lblHinweise.Text = "Allgemeine Informationen";
            // 
            // txtHinweise
            // 
            this.txtHinweise.AcceptsReturn = true;
            this.txtHinweise.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtHinweise.Location = new System.Drawing.Point(332, 33);
            this.txtHinweise.Multiline = true;
            this.txtHinweise.Name = "txtHinweise";
            this.txtHinweise.Size = new System.Drawing.Size(294, 71);
            this.txtHinweise.TabIndex = 9;
            this.txtHinweise.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // lblSachbearbeiterEvbeto
            // 
            this.lblSachbearbeiterEvbeto.AutoSize = true;
            this.lblSachbearbeiterEvbeto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblSachbearbeiterEvbeto.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSachbearbeiterEvbeto.Location = new System.Drawing.Point(329, 312);
            this.lblSachbearbeiterEvbeto.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSachbearbeiterEvbeto.Name = "lblSachbearbeiterEvbeto";
            this.lblSachbearbeiterEvbeto.Size = new System.Drawing.Size(165, 16);
            this.lblSachbearbeiterEvbeto.TabIndex = 38;
            this.lblSachbearbeiterEvbeto.Text = "Sachbearbeiter (Evbeto)";
            // 
            // txtSachbearbeiterEvbeto
            // 
            this.txtSachbearbeiterEvbeto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtSachbearbeiterEvbeto.Location = new System.Drawing.Point(332, 329);
            this.txtSachbearbeiterEvbeto.Name = "txtSachbearbeiterEvbeto";
            this.txtSachbearbeiterEvbeto.Size = new System.Drawing.Size(294, 22);
            this.txtSachbearbeiterEvbeto.TabIndex = 12;
            this.txtSachbearbeiterEvbeto.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // lblReferenz
            // 
            this.lblReferenz.AutoSize = true;
            this.lblReferenz.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblReferenz.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblReferenz.Location = new System.Drawing.Point(10, 16);
            this.lblReferenz.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblReferenz.Name = "lblReferenz";
            this.lblReferenz.Size = new System.Drawing.Size(62, 16);
            this.lblReferenz.TabIndex = 38;
            this.lblReferenz.Text = "Referenz";
            // 
            // txtReferenz
            // 
            this.txtReferenz.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtReferenz.Location = new System.Drawing.Point(13, 33);
            this.txtReferenz.Name = "txtReferenz";
            this.txtReferenz.Size = new System.Drawing.Size(295, 22);
            this.txtReferenz.TabIndex = 0;
            this.txtReferenz.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // chkPreisDrucken
            // 
            this.chkPreisDrucken.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkPreisDrucken.AutoSize = true;
            this.chkPreisDrucken.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.chkPreisDrucken.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkPreisDrucken.Location = new System.Drawing.Point(204, 368);
            this.chkPreisDrucken.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.chkPreisDrucken.Name = "chkPreisDrucken";
            this.chkPreisDrucken.Size = new System.Drawing.Size(109, 20);
            this.chkPreisDrucken.TabIndex = 14;
            this.chkPreisDrucken.Text = "Preis drucken";
            this.chkPreisDrucken.UseVisualStyleBackColor = true;
            this.chkPreisDrucken.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // txtGültigkeitInMonate
            // 
            this.txtGültigkeitInMonate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtGültigkeitInMonate.Location = new System.Drawing.Point(13, 230);
            this.txtGültigkeitInMonate.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtGültigkeitInMonate.MaxValue = 12D;
            this.txtGültigkeitInMonate.MinValue = 0D;
            this.txtGültigkeitInMonate.Name = "txtGültigkeitInMonate";
            this.txtGültigkeitInMonate.Precision = 0;
            this.txtGültigkeitInMonate.Size = new System.Drawing.Size(295, 22);
            this.txtGültigkeitInMonate.TabIndex = 5;
            this.txtGültigkeitInMonate.Value = 0D;
            this.txtGültigkeitInMonate.ValueOrNull = ((double?)(0D));
            this.txtGültigkeitInMonate.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // txtGewicht
            // 
            this.txtGewicht.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtGewicht.Location = new System.Drawing.Point(12, 329);
            this.txtGewicht.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtGewicht.MaxValue = 10000D;
            this.txtGewicht.MinValue = 0D;
            this.txtGewicht.Name = "txtGewicht";
            this.txtGewicht.PhysicalQuantityType = CalvoNor.Net.PhysicalQuantityType.Weight;
            this.txtGewicht.Precision = 0;
            this.txtGewicht.Size = new System.Drawing.Size(295, 22);
            this.txtGewicht.TabIndex = 8;
            this.txtGewicht.Value = 0D;
            this.txtGewicht.ValueOrNull = ((double?)(0D));
            this.txtGewicht.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // lblAlternativGewicht
            // 
            this.lblAlternativGewicht.AutoEllipsis = true;
            this.lblAlternativGewicht.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblAlternativGewicht.HideColonSuffix = true;
            this.lblAlternativGewicht.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAlternativGewicht.Location = new System.Drawing.Point(9, 312);
            this.lblAlternativGewicht.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAlternativGewicht.Name = "lblAlternativGewicht";
            this.lblAlternativGewicht.PhysicalQuantityType = CalvoNor.Net.PhysicalQuantityType.Weight;
            this.lblAlternativGewicht.Size = new System.Drawing.Size(298, 16);
            this.lblAlternativGewicht.TabIndex = 40;
            this.lblAlternativGewicht.Text = "Gewicht [kg]";
            // 
            // lblProduktHinweise
            // 
            this.lblProduktHinweise.AutoSize = true;
            this.lblProduktHinweise.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblProduktHinweise.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProduktHinweise.Location = new System.Drawing.Point(329, 112);
            this.lblProduktHinweise.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblProduktHinweise.Name = "lblProduktHinweise";
            this.lblProduktHinweise.Size = new System.Drawing.Size(169, 16);
            this.lblProduktHinweise.TabIndex = 38;
            this.lblProduktHinweise.Text = "Produktspez. Informationen";
            // 
            // txtProduktHinweise
            // 
            this.txtProduktHinweise.AcceptsReturn = true;
            this.txtProduktHinweise.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtProduktHinweise.Location = new System.Drawing.Point(332, 129);
            this.txtProduktHinweise.Multiline = true;
            this.txtProduktHinweise.Name = "txtProduktHinweise";
            this.txtProduktHinweise.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtProduktHinweise.Size = new System.Drawing.Size(294, 123);
            this.txtProduktHinweise.TabIndex = 10;
            this.txtProduktHinweise.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // chkIstStandardLieferzeit
            // 
            this.chkIstStandardLieferzeit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkIstStandardLieferzeit.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkIstStandardLieferzeit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.chkIstStandardLieferzeit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkIstStandardLieferzeit.Location = new System.Drawing.Point(168, 64);
            this.chkIstStandardLieferzeit.Margin = new System.Windows.Forms.Padding(4);
            this.chkIstStandardLieferzeit.Name = "chkIstStandardLieferzeit";
            this.chkIstStandardLieferzeit.Size = new System.Drawing.Size(141, 20);
            this.chkIstStandardLieferzeit.TabIndex = 1;
            this.chkIstStandardLieferzeit.Text = "Standard";
            this.chkIstStandardLieferzeit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkIstStandardLieferzeit.UseVisualStyleBackColor = true;
            this.chkIstStandardLieferzeit.CheckedChanged += new System.EventHandler(this.chkIstStandardLieferzeit_CheckedChanged);
            // 
            // chkIstStandardLieferbedingungen
            // 
            this.chkIstStandardLieferbedingungen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkIstStandardLieferbedingungen.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkIstStandardLieferbedingungen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.chkIstStandardLieferbedingungen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkIstStandardLieferbedingungen.Location = new System.Drawing.Point(167, 111);
            this.chkIstStandardLieferbedingungen.Margin = new System.Windows.Forms.Padding(4);
            this.chkIstStandardLieferbedingungen.Name = "chkIstStandardLieferbedingungen";
            this.chkIstStandardLieferbedingungen.Size = new System.Drawing.Size(141, 20);
            this.chkIstStandardLieferbedingungen.TabIndex = 1;
            this.chkIstStandardLieferbedingungen.Text = "Standard";
            this.chkIstStandardLieferbedingungen.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkIstStandardLieferbedingungen.UseVisualStyleBackColor = true;
            this.chkIstStandardLieferbedingungen.CheckedChanged += new System.EventHandler(this.chkIstStandardLieferbedingungen_CheckedChanged);
            // 
            // chkIstStandardZahlungsbedingungen
            // 
            this.chkIstStandardZahlungsbedingungen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkIstStandardZahlungsbedingungen.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkIstStandardZahlungsbedingungen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.chkIstStandardZahlungsbedingungen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkIstStandardZahlungsbedingungen.Location = new System.Drawing.Point(168, 163);
            this.chkIstStandardZahlungsbedingungen.Margin = new System.Windows.Forms.Padding(4);
            this.chkIstStandardZahlungsbedingungen.Name = "chkIstStandardZahlungsbedingungen";
            this.chkIstStandardZahlungsbedingungen.Size = new System.Drawing.Size(141, 20);
            this.chkIstStandardZahlungsbedingungen.TabIndex = 1;
            this.chkIstStandardZahlungsbedingungen.Text = "Standard";
            this.chkIstStandardZahlungsbedingungen.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkIstStandardZahlungsbedingungen.UseVisualStyleBackColor = true;
            this.chkIstStandardZahlungsbedingungen.CheckedChanged += new System.EventHandler(this.chkIstStandardZahlungsbedingungen_CheckedChanged);
            // 
            // frmProjektDaten
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(638, 405);
            this.Controls.Add(this.txtGewicht);
            this.Controls.Add(this.lblAlternativGewicht);
            this.Controls.Add(this.txtGültigkeitInMonate);
            this.Controls.Add(this.txtPreis);
            this.Controls.Add(this.chkPreisDrucken);
            this.Controls.Add(this.chkAbmessungenDrucken);
            this.Controls.Add(this.buttonAbbrechen);
            this.Controls.Add(this.buttonÜbernehmen);
            this.Controls.Add(this.txtWährung);
            this.Controls.Add(this.lblWährung);
            this.Controls.Add(this.lblAlternativPreis);
            this.Controls.Add(this.txtSachbearbeiterEvbeto);
            this.Controls.Add(this.lblSachbearbeiterEvbeto);
            this.Controls.Add(this.txtSachbearbeiterKunde);
            this.Controls.Add(this.lblSachbearbeiterKunde);
            this.Controls.Add(this.lblGültigkeit);
            this.Controls.Add(this.txtZahlungsbedingungen);
            this.Controls.Add(this.lblZahlungsbedingungen);
            this.Controls.Add(this.txtLieferbedingungen);
            this.Controls.Add(this.lblLieferbedingungen);
            this.Controls.Add(this.txtProduktHinweise);
            this.Controls.Add(this.txtHinweise);
            this.Controls.Add(this.txtReferenz);
            this.Controls.Add(this.txtLieferzeit);
            this.Controls.Add(this.lblReferenz);
            this.Controls.Add(this.lblProduktHinweise);
            this.Controls.Add(this.lblHinweise);
            this.Controls.Add(this.lblLieferzeit);
            this.Controls.Add(this.chkIstStandardLieferzeit);
            this.Controls.Add(this.chkIstStandardLieferbedingungen);
            this.Controls.Add(this.chkIstStandardZahlungsbedingungen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProjektDaten";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Projektdetails";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtLieferzeit;
        private System.Windows.Forms.Label lblLieferzeit;
        private System.Windows.Forms.Label lblLieferbedingungen;
        private System.Windows.Forms.TextBox txtLieferbedingungen;
        private System.Windows.Forms.Label lblZahlungsbedingungen;
        private System.Windows.Forms.TextBox txtZahlungsbedingungen;
        private System.Windows.Forms.Label lblGültigkeit;
        private System.Windows.Forms.Button buttonAbbrechen;
        private System.Windows.Forms.Button buttonÜbernehmen;
        private System.Windows.Forms.Label lblSachbearbeiterKunde;
        private System.Windows.Forms.TextBox txtSachbearbeiterKunde;
        private System.Windows.Forms.CheckBox chkAbmessungenDrucken;
        private System.Windows.Forms.Label lblAlternativPreis;
        private System.Windows.Forms.TextBox txtWährung;
        private NumberInputTextBox txtPreis;
        private System.Windows.Forms.Label lblWährung;
        private System.Windows.Forms.Label lblHinweise;
        private System.Windows.Forms.TextBox txtHinweise;
        private System.Windows.Forms.Label lblSachbearbeiterEvbeto;
        private System.Windows.Forms.TextBox txtSachbearbeiterEvbeto;
        private System.Windows.Forms.Label lblReferenz;
        private System.Windows.Forms.TextBox txtReferenz;
        private System.Windows.Forms.CheckBox chkPreisDrucken;
        private NumberInputTextBox txtGültigkeitInMonate;
        private NumberInputTextBox txtGewicht;
        private NumberLabel lblAlternativGewicht;
        private System.Windows.Forms.Label lblProduktHinweise;
        private System.Windows.Forms.TextBox txtProduktHinweise;
        private System.Windows.Forms.CheckBox chkIstStandardLieferzeit;
        private System.Windows.Forms.CheckBox chkIstStandardLieferbedingungen;
        private System.Windows.Forms.CheckBox chkIstStandardZahlungsbedingungen;
    }
}
