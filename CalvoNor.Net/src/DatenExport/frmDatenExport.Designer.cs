namespace CalvoNor.Net.DatenExport
{
    partial class frmDatenExport
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label18 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblAktiveBreite = new System.Windows.Forms.Label();
            this.txtAktiveBreite = new System.Windows.Forms.TextBox();
            this.buttonInZwischenablage = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtXVon = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtXBis = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbTyp = new System.Windows.Forms.ComboBox();
            this.txtXSchrittWeite = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.cbYAchse = new System.Windows.Forms.ComboBox();
            this.cbPVon = new System.Windows.Forms.ComboBox();
            this.cbPBis = new System.Windows.Forms.ComboBox();
            this.cbKLVon = new System.Windows.Forms.ComboBox();
            this.cbKLBis = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtR = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.txtAULTemperatur = new System.Windows.Forms.TextBox();
            this.txtABLTemperatur = new System.Windows.Forms.TextBox();
            this.txtAULRelFeuchte = new System.Windows.Forms.TextBox();
            this.txtABLRelFeuchte = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.buttonAlleTypKombinationen = new System.Windows.Forms.Button();
            this.txtHöheÜberMeer = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cbXAchse = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.optABL = new System.Windows.Forms.RadioButton();
            this.optAUL = new System.Windows.Forms.RadioButton();
            this.txtLuftdruck = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(8, 120);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(104, 16);
            this.label18.TabIndex = 108;
            this.label18.Text = "Kantenlängetyp:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(11, 88);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(130, 16);
            this.label8.TabIndex = 106;
            this.label8.Text = "Plattenabst. (z.B. 20):";
            // 
            // lblAktiveBreite
            // 
            this.lblAktiveBreite.AutoSize = true;
            this.lblAktiveBreite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAktiveBreite.Location = new System.Drawing.Point(11, 41);
            this.lblAktiveBreite.Name = "lblAktiveBreite";
            this.lblAktiveBreite.Size = new System.Drawing.Size(119, 16);
            this.lblAktiveBreite.TabIndex = 107;
            this.lblAktiveBreite.Text = "Aktive Breite [mm]:\r\n";
            // 
            // txtAktiveBreite
            // 
            this.txtAktiveBreite.Location = new System.Drawing.Point(168, 40);
            this.txtAktiveBreite.Name = "txtAktiveBreite";
            this.txtAktiveBreite.Size = new System.Drawing.Size(192, 20);
            this.txtAktiveBreite.TabIndex = 1;
            this.txtAktiveBreite.Text = "500";
            // 
            // buttonInZwischenablage
            // 
            this.buttonInZwischenablage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonInZwischenablage.Location = new System.Drawing.Point(222, 543);
            this.buttonInZwischenablage.Name = "buttonInZwischenablage";
            this.buttonInZwischenablage.Size = new System.Drawing.Size(138, 39);
            this.buttonInZwischenablage.TabIndex = 18;
            this.buttonInZwischenablage.Text = "Datenreihen in Zwischenablage";
            this.buttonInZwischenablage.UseVisualStyleBackColor = true;
            this.buttonInZwischenablage.Click += new System.EventHandler(this.buttonInZwischenablage_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(168, 120);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 16);
            this.label1.TabIndex = 108;
            this.label1.Text = "von";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(264, 120);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 16);
            this.label2.TabIndex = 108;
            this.label2.Text = "bis";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(236, 181);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 16);
            this.label4.TabIndex = 108;
            this.label4.Text = "von";
            // 
            // txtXVon
            // 
            this.txtXVon.Location = new System.Drawing.Point(276, 181);
            this.txtXVon.Name = "txtXVon";
            this.txtXVon.Size = new System.Drawing.Size(56, 20);
            this.txtXVon.TabIndex = 7;
            this.txtXVon.Text = "50";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(240, 206);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(26, 16);
            this.label5.TabIndex = 108;
            this.label5.Text = "bis";
            // 
            // txtXBis
            // 
            this.txtXBis.Location = new System.Drawing.Point(276, 205);
            this.txtXBis.Name = "txtXBis";
            this.txtXBis.Size = new System.Drawing.Size(56, 20);
            this.txtXBis.TabIndex = 8;
            this.txtXBis.Text = "500";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(8, 8);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 16);
            this.label6.TabIndex = 107;
            this.label6.Text = "Typ";
            // 
            // cbTyp
            // 
            this.cbTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTyp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cbTyp.FormattingEnabled = true;
            this.cbTyp.Location = new System.Drawing.Point(168, 8);
            this.cbTyp.Margin = new System.Windows.Forms.Padding(4);
            this.cbTyp.Name = "cbTyp";
            this.cbTyp.Size = new System.Drawing.Size(192, 24);
            this.cbTyp.TabIndex = 0;
            this.cbTyp.SelectedIndexChanged += new System.EventHandler(this.cbTyp_SelectedIndexChanged);
            // 
            // txtXSchrittWeite
            // 
            this.txtXSchrittWeite.Location = new System.Drawing.Point(276, 229);
            this.txtXSchrittWeite.Name = "txtXSchrittWeite";
            this.txtXSchrittWeite.Size = new System.Drawing.Size(56, 20);
            this.txtXSchrittWeite.TabIndex = 9;
            this.txtXSchrittWeite.Text = "50";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(168, 88);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(30, 16);
            this.label10.TabIndex = 108;
            this.label10.Text = "von";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(264, 88);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(26, 16);
            this.label11.TabIndex = 108;
            this.label11.Text = "bis";
            // 
            // cbYAchse
            // 
            this.cbYAchse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbYAchse.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cbYAchse.FormattingEnabled = true;
            this.cbYAchse.Location = new System.Drawing.Point(12, 273);
            this.cbYAchse.Margin = new System.Windows.Forms.Padding(4);
            this.cbYAchse.Name = "cbYAchse";
            this.cbYAchse.Size = new System.Drawing.Size(202, 24);
            this.cbYAchse.TabIndex = 10;
            // 
            // cbPVon
            // 
            this.cbPVon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPVon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbPVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cbPVon.FormattingEnabled = true;
            this.cbPVon.Items.AddRange(new object[] {
            "AN",
            "CA",
            "VB",
            "PP/PVC"});
            this.cbPVon.Location = new System.Drawing.Point(200, 88);
            this.cbPVon.Margin = new System.Windows.Forms.Padding(4);
            this.cbPVon.Name = "cbPVon";
            this.cbPVon.Size = new System.Drawing.Size(56, 24);
            this.cbPVon.TabIndex = 2;
            this.cbPVon.SelectedIndexChanged += new System.EventHandler(this.cbPVon_SelectedIndexChanged);
            // 
            // cbPBis
            // 
            this.cbPBis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPBis.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbPBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cbPBis.FormattingEnabled = true;
            this.cbPBis.Items.AddRange(new object[] {
            "AN",
            "CA",
            "VB",
            "PP/PVC"});
            this.cbPBis.Location = new System.Drawing.Point(304, 88);
            this.cbPBis.Margin = new System.Windows.Forms.Padding(4);
            this.cbPBis.Name = "cbPBis";
            this.cbPBis.Size = new System.Drawing.Size(56, 24);
            this.cbPBis.TabIndex = 3;
            // 
            // cbKLVon
            // 
            this.cbKLVon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKLVon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbKLVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cbKLVon.FormattingEnabled = true;
            this.cbKLVon.Items.AddRange(new object[] {
            "AN",
            "CA",
            "VB",
            "PP/PVC"});
            this.cbKLVon.Location = new System.Drawing.Point(200, 120);
            this.cbKLVon.Margin = new System.Windows.Forms.Padding(4);
            this.cbKLVon.Name = "cbKLVon";
            this.cbKLVon.Size = new System.Drawing.Size(56, 24);
            this.cbKLVon.TabIndex = 4;
            this.cbKLVon.SelectedIndexChanged += new System.EventHandler(this.cbKLVon_SelectedIndexChanged);
            // 
            // cbKLBis
            // 
            this.cbKLBis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKLBis.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbKLBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cbKLBis.FormattingEnabled = true;
            this.cbKLBis.Items.AddRange(new object[] {
            "AN",
            "CA",
            "VB",
            "PP/PVC"});
            this.cbKLBis.Location = new System.Drawing.Point(304, 120);
            this.cbKLBis.Margin = new System.Windows.Forms.Padding(4);
            this.cbKLBis.Name = "cbKLBis";
            this.cbKLBis.Size = new System.Drawing.Size(56, 24);
            this.cbKLBis.TabIndex = 5;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(8, 162);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(63, 16);
            this.label13.TabIndex = 17;
            this.label13.Text = "x-Achse";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(10, 253);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 16);
            this.label3.TabIndex = 108;
            this.label3.Text = "y-Achse";
            // 
            // txtR
            // 
            this.txtR.Location = new System.Drawing.Point(134, 383);
            this.txtR.Name = "txtR";
            this.txtR.Size = new System.Drawing.Size(64, 20);
            this.txtR.TabIndex = 11;
            this.txtR.Text = "1";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(14, 384);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(109, 16);
            this.label12.TabIndex = 107;
            this.label12.Text = "R (mAUL/mABL):";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(10, 368);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(51, 16);
            this.label14.TabIndex = 107;
            this.label14.Text = "Eintritt";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(134, 448);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(69, 16);
            this.label15.TabIndex = 107;
            this.label15.Text = "Aussenluft";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(219, 448);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(41, 16);
            this.label16.TabIndex = 107;
            this.label16.Text = "Abluft";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(14, 472);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(102, 16);
            this.label17.TabIndex = 107;
            this.label17.Text = "Temperatur [°C]";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(14, 496);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(106, 16);
            this.label19.TabIndex = 107;
            this.label19.Text = "Rel. Feuchte [%]";
            // 
            // txtAULTemperatur
            // 
            this.txtAULTemperatur.Location = new System.Drawing.Point(134, 472);
            this.txtAULTemperatur.Name = "txtAULTemperatur";
            this.txtAULTemperatur.Size = new System.Drawing.Size(64, 20);
            this.txtAULTemperatur.TabIndex = 14;
            this.txtAULTemperatur.Text = "-12";
            // 
            // txtABLTemperatur
            // 
            this.txtABLTemperatur.Location = new System.Drawing.Point(211, 472);
            this.txtABLTemperatur.Name = "txtABLTemperatur";
            this.txtABLTemperatur.Size = new System.Drawing.Size(64, 20);
            this.txtABLTemperatur.TabIndex = 16;
            this.txtABLTemperatur.Text = "20";
            // 
            // txtAULRelFeuchte
            // 
            this.txtAULRelFeuchte.Location = new System.Drawing.Point(134, 496);
            this.txtAULRelFeuchte.Name = "txtAULRelFeuchte";
            this.txtAULRelFeuchte.Size = new System.Drawing.Size(64, 20);
            this.txtAULRelFeuchte.TabIndex = 15;
            this.txtAULRelFeuchte.Text = "90";
            // 
            // txtABLRelFeuchte
            // 
            this.txtABLRelFeuchte.Location = new System.Drawing.Point(211, 496);
            this.txtABLRelFeuchte.Name = "txtABLRelFeuchte";
            this.txtABLRelFeuchte.Size = new System.Drawing.Size(64, 20);
            this.txtABLRelFeuchte.TabIndex = 17;
            this.txtABLRelFeuchte.Text = "40";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(11, 59);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(98, 16);
            this.label20.TabIndex = 107;
            this.label20.Text = "z. B. 100-900:50";
            // 
            // buttonAlleTypKombinationen
            // 
            this.buttonAlleTypKombinationen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAlleTypKombinationen.Location = new System.Drawing.Point(12, 543);
            this.buttonAlleTypKombinationen.Name = "buttonAlleTypKombinationen";
            this.buttonAlleTypKombinationen.Size = new System.Drawing.Size(138, 39);
            this.buttonAlleTypKombinationen.TabIndex = 19;
            this.buttonAlleTypKombinationen.Text = "Alle Typ-Kombinationen\r\n in Zwischenablage";
            this.buttonAlleTypKombinationen.UseVisualStyleBackColor = true;
            this.buttonAlleTypKombinationen.Click += new System.EventHandler(this.buttonAlleTypKombinationen_Click);
            // 
            // txtHöheÜberMeer
            // 
            this.txtHöheÜberMeer.Location = new System.Drawing.Point(288, 384);
            this.txtHöheÜberMeer.Name = "txtHöheÜberMeer";
            this.txtHöheÜberMeer.Size = new System.Drawing.Size(64, 20);
            this.txtHöheÜberMeer.TabIndex = 12;
            this.txtHöheÜberMeer.Text = "0";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(216, 383);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(66, 16);
            this.label9.TabIndex = 107;
            this.label9.Text = "Höhe [m]:";
            // 
            // cbXAchse
            // 
            this.cbXAchse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbXAchse.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cbXAchse.FormattingEnabled = true;
            this.cbXAchse.Location = new System.Drawing.Point(12, 182);
            this.cbXAchse.Margin = new System.Windows.Forms.Padding(4);
            this.cbXAchse.Name = "cbXAchse";
            this.cbXAchse.Size = new System.Drawing.Size(202, 24);
            this.cbXAchse.TabIndex = 6;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(191, 229);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(75, 16);
            this.label7.TabIndex = 108;
            this.label7.Text = "Schrittweite";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.Location = new System.Drawing.Point(9, 314);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(70, 16);
            this.label21.TabIndex = 109;
            this.label21.Text = "Luftstrom";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.optABL);
            this.panel2.Controls.Add(this.optAUL);
            this.panel2.Location = new System.Drawing.Point(11, 332);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(276, 29);
            this.panel2.TabIndex = 110;
            // 
            // optABL
            // 
            this.optABL.AutoSize = true;
            this.optABL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.optABL.Location = new System.Drawing.Point(68, 3);
            this.optABL.Name = "optABL";
            this.optABL.Size = new System.Drawing.Size(51, 20);
            this.optABL.TabIndex = 1;
            this.optABL.Text = "ABL";
            this.optABL.UseVisualStyleBackColor = true;
            // 
            // optAUL
            // 
            this.optAUL.AutoSize = true;
            this.optAUL.Checked = true;
            this.optAUL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.optAUL.Location = new System.Drawing.Point(4, 3);
            this.optAUL.Name = "optAUL";
            this.optAUL.Size = new System.Drawing.Size(52, 20);
            this.optAUL.TabIndex = 0;
            this.optAUL.TabStop = true;
            this.optAUL.Text = "AUL";
            this.optAUL.UseVisualStyleBackColor = true;
            // 
            // txtLuftdruck
            // 
            this.txtLuftdruck.Location = new System.Drawing.Point(288, 410);
            this.txtLuftdruck.Name = "txtLuftdruck";
            this.txtLuftdruck.Size = new System.Drawing.Size(64, 20);
            this.txtLuftdruck.TabIndex = 13;
            this.txtLuftdruck.Text = "1013.25";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.Location = new System.Drawing.Point(201, 410);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(81, 16);
            this.label22.TabIndex = 107;
            this.label22.Text = "Druck [hPa]:";
            // 
            // frmDatenExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(371, 594);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.cbXAchse);
            this.Controls.Add(this.cbYAchse);
            this.Controls.Add(this.cbKLBis);
            this.Controls.Add(this.cbKLVon);
            this.Controls.Add(this.cbPBis);
            this.Controls.Add(this.cbPVon);
            this.Controls.Add(this.cbTyp);
            this.Controls.Add(this.buttonAlleTypKombinationen);
            this.Controls.Add(this.buttonInZwischenablage);
            this.Controls.Add(this.txtXSchrittWeite);
            this.Controls.Add(this.txtXBis);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.txtXVon);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.lblAktiveBreite);
            this.Controls.Add(this.txtABLTemperatur);
            this.Controls.Add(this.txtABLRelFeuchte);
            this.Controls.Add(this.txtAULRelFeuchte);
            this.Controls.Add(this.txtLuftdruck);
            this.Controls.Add(this.txtAULTemperatur);
            this.Controls.Add(this.txtHöheÜberMeer);
            this.Controls.Add(this.txtR);
            this.Controls.Add(this.txtAktiveBreite);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDatenExport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Daten-Export";
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lblAktiveBreite;
        private System.Windows.Forms.TextBox txtAktiveBreite;
        private System.Windows.Forms.Button buttonInZwischenablage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtXVon;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtXBis;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbTyp;
        private System.Windows.Forms.TextBox txtXSchrittWeite;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox cbYAchse;
        private System.Windows.Forms.ComboBox cbPVon;
        private System.Windows.Forms.ComboBox cbPBis;
        private System.Windows.Forms.ComboBox cbKLVon;
        private System.Windows.Forms.ComboBox cbKLBis;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtR;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtAULTemperatur;
        private System.Windows.Forms.TextBox txtABLTemperatur;
        private System.Windows.Forms.TextBox txtAULRelFeuchte;
        private System.Windows.Forms.TextBox txtABLRelFeuchte;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Button buttonAlleTypKombinationen;
        private System.Windows.Forms.TextBox txtHöheÜberMeer;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cbXAchse;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton optABL;
        private System.Windows.Forms.RadioButton optAUL;
        private System.Windows.Forms.TextBox txtLuftdruck;
        private System.Windows.Forms.Label label22;
    }
}
