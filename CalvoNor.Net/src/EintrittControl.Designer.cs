namespace CalvoNor.Net
{
    partial class EintrittControl
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        private void InitializeComponent()
        {
            this.txtEnthalpieAussenluft = new NumberOutputTextBox();
            this.txtEnthalpieAbluft = new NumberOutputTextBox();
            this.txtAbsFeuchteAussenluft = new NumberInputTextBox();
            this.txtAbsFeuchteFortluft = new NumberInputTextBox();
            this.txtRelFeuchteAussenluft = new NumberInputTextBox();
            this.txtRelFeuchteFortluft = new NumberInputTextBox();
            this.txtTemperaturAussenluft = new NumberInputTextBox();
            this.txtTemperaturFortluft = new NumberInputTextBox();
            this.txtMengeAussenluft = new NumberInputTextBox();
            this.txtMengeFortluft = new NumberInputTextBox();
            this.SuspendLayout();
            // 
            // txtEnthalpieAussenluft
            // 
            this.txtEnthalpieAussenluft.BackColor = System.Drawing.SystemColors.Control;
            this.txtEnthalpieAussenluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtEnthalpieAussenluft.Location = new System.Drawing.Point(1, 96);
            this.txtEnthalpieAussenluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtEnthalpieAussenluft.Name = "txtEnthalpieAussenluft";
            this.txtEnthalpieAussenluft.PhysicalQuantityType = PhysicalQuantityType.Enthalpy;
            this.txtEnthalpieAussenluft.ReadOnly = true;
            this.txtEnthalpieAussenluft.Size = new System.Drawing.Size(69, 22);
            this.txtEnthalpieAussenluft.TabIndex = 4;
            this.txtEnthalpieAussenluft.TabStop = false;
            this.txtEnthalpieAussenluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtEnthalpieAbluft
            // 
            this.txtEnthalpieAbluft.BackColor = System.Drawing.SystemColors.Control;
            this.txtEnthalpieAbluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtEnthalpieAbluft.Location = new System.Drawing.Point(80, 96);
            this.txtEnthalpieAbluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtEnthalpieAbluft.Name = "txtEnthalpieAbluft";
            this.txtEnthalpieAbluft.PhysicalQuantityType = PhysicalQuantityType.Enthalpy;
            this.txtEnthalpieAbluft.ReadOnly = true;
            this.txtEnthalpieAbluft.Size = new System.Drawing.Size(69, 22);
            this.txtEnthalpieAbluft.TabIndex = 9;
            this.txtEnthalpieAbluft.TabStop = false;
            this.txtEnthalpieAbluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtAbsFeuchteAussenluft
            // 
            this.txtAbsFeuchteAussenluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtAbsFeuchteAussenluft.Location = new System.Drawing.Point(1, 72);
            this.txtAbsFeuchteAussenluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtAbsFeuchteAussenluft.MaxValue = 0D;
            this.txtAbsFeuchteAussenluft.MinValue = 0D;
            this.txtAbsFeuchteAussenluft.Name = "txtAbsFeuchteAussenluft";
            this.txtAbsFeuchteAussenluft.PhysicalQuantityType = PhysicalQuantityType.AbsoluteHumidity;
            this.txtAbsFeuchteAussenluft.Precision = 1;
            this.txtAbsFeuchteAussenluft.Size = new System.Drawing.Size(69, 22);
            this.txtAbsFeuchteAussenluft.TabIndex = 3;
            this.txtAbsFeuchteAussenluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtAbsFeuchteAussenluft.Value = 0D;
            this.txtAbsFeuchteAussenluft.ValueOrNull = 0D;
            // 
            // txtAbsFeuchteFortluft
            // 
            this.txtAbsFeuchteFortluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtAbsFeuchteFortluft.Location = new System.Drawing.Point(80, 72);
            this.txtAbsFeuchteFortluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtAbsFeuchteFortluft.MaxValue = 0D;
            this.txtAbsFeuchteFortluft.MinValue = 0D;
            this.txtAbsFeuchteFortluft.Name = "txtAbsFeuchteFortluft";
            this.txtAbsFeuchteFortluft.PhysicalQuantityType = PhysicalQuantityType.AbsoluteHumidity;
            this.txtAbsFeuchteFortluft.Precision = 1;
            this.txtAbsFeuchteFortluft.Size = new System.Drawing.Size(69, 22);
            this.txtAbsFeuchteFortluft.TabIndex = 8;
            this.txtAbsFeuchteFortluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtAbsFeuchteFortluft.Value = 0D;
            this.txtAbsFeuchteFortluft.ValueOrNull = 0D;
            // 
            // txtRelFeuchteAussenluft
            // 
            this.txtRelFeuchteAussenluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtRelFeuchteAussenluft.Location = new System.Drawing.Point(0, 48);
            this.txtRelFeuchteAussenluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtRelFeuchteAussenluft.MaxValue = 100D;
            this.txtRelFeuchteAussenluft.MinValue = 0D;
            this.txtRelFeuchteAussenluft.Name = "txtRelFeuchteAussenluft";
            this.txtRelFeuchteAussenluft.Precision = 1;
            this.txtRelFeuchteAussenluft.Size = new System.Drawing.Size(69, 22);
            this.txtRelFeuchteAussenluft.TabIndex = 2;
            this.txtRelFeuchteAussenluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtRelFeuchteAussenluft.Value = 0D;
            this.txtRelFeuchteAussenluft.ValueOrNull = 0D;
            // 
            // txtRelFeuchteFortluft
            // 
            this.txtRelFeuchteFortluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtRelFeuchteFortluft.Location = new System.Drawing.Point(80, 48);
            this.txtRelFeuchteFortluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtRelFeuchteFortluft.MaxValue = 100D;
            this.txtRelFeuchteFortluft.MinValue = 0D;
            this.txtRelFeuchteFortluft.Name = "txtRelFeuchteFortluft";
            this.txtRelFeuchteFortluft.Precision = 1;
            this.txtRelFeuchteFortluft.Size = new System.Drawing.Size(69, 22);
            this.txtRelFeuchteFortluft.TabIndex = 7;
            this.txtRelFeuchteFortluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtRelFeuchteFortluft.Value = 0D;
            this.txtRelFeuchteFortluft.ValueOrNull = 0D;
            // 
            // txtTemperaturAussenluft
            // 
            this.txtTemperaturAussenluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtTemperaturAussenluft.IsToolTipDisabled = true;
            this.txtTemperaturAussenluft.Location = new System.Drawing.Point(1, 24);
            this.txtTemperaturAussenluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtTemperaturAussenluft.MaxValue = 600D;
            this.txtTemperaturAussenluft.MinValue = -26D;
            this.txtTemperaturAussenluft.Name = "txtTemperaturAussenluft";
            this.txtTemperaturAussenluft.PhysicalQuantityType = PhysicalQuantityType.Temperature;
            this.txtTemperaturAussenluft.Precision = 1;
            this.txtTemperaturAussenluft.Size = new System.Drawing.Size(69, 22);
            this.txtTemperaturAussenluft.TabIndex = 1;
            this.txtTemperaturAussenluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTemperaturAussenluft.Value = 0D;
            this.txtTemperaturAussenluft.ValueOrNull = 0D;
            // 
            // txtTemperaturFortluft
            // 
            this.txtTemperaturFortluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtTemperaturFortluft.IsToolTipDisabled = true;
            this.txtTemperaturFortluft.Location = new System.Drawing.Point(80, 24);
            this.txtTemperaturFortluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtTemperaturFortluft.MaxValue = 600D;
            this.txtTemperaturFortluft.MinValue = -26D;
            this.txtTemperaturFortluft.Name = "txtTemperaturFortluft";
            this.txtTemperaturFortluft.PhysicalQuantityType = PhysicalQuantityType.Temperature;
            this.txtTemperaturFortluft.Precision = 1;
            this.txtTemperaturFortluft.Size = new System.Drawing.Size(69, 22);
            this.txtTemperaturFortluft.TabIndex = 6;
            this.txtTemperaturFortluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTemperaturFortluft.Value = 0D;
            this.txtTemperaturFortluft.ValueOrNull = 0D;
            // 
            // txtMengeAussenluft
            // 
            this.txtMengeAussenluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtMengeAussenluft.IsToolTipDisabled = true;
            this.txtMengeAussenluft.Location = new System.Drawing.Point(0, 0);
            this.txtMengeAussenluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtMengeAussenluft.MaxValue = 0D;
            this.txtMengeAussenluft.MinValue = 0D;
            this.txtMengeAussenluft.Name = "txtMengeAussenluft";
            this.txtMengeAussenluft.PhysicalQuantityType = PhysicalQuantityType.AirVolume;
            this.txtMengeAussenluft.Precision = 3;
            this.txtMengeAussenluft.Size = new System.Drawing.Size(69, 22);
            this.txtMengeAussenluft.TabIndex = 0;
            this.txtMengeAussenluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtMengeAussenluft.Value = 0D;
            this.txtMengeAussenluft.ValueOrNull = 0D;
            // 
            // txtMengeFortluft
            // 
            this.txtMengeFortluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtMengeFortluft.IsToolTipDisabled = true;
            this.txtMengeFortluft.Location = new System.Drawing.Point(80, 0);
            this.txtMengeFortluft.Margin = new System.Windows.Forms.Padding(4);
            this.txtMengeFortluft.MaxValue = 0D;
            this.txtMengeFortluft.MinValue = 0D;
            this.txtMengeFortluft.Name = "txtMengeFortluft";
            this.txtMengeFortluft.PhysicalQuantityType = PhysicalQuantityType.AirVolume;
            this.txtMengeFortluft.Precision = 3;
            this.txtMengeFortluft.Size = new System.Drawing.Size(69, 22);
            this.txtMengeFortluft.TabIndex = 5;
            this.txtMengeFortluft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtMengeFortluft.Value = 0D;
            this.txtMengeFortluft.ValueOrNull = 0D;
            // 
            // EintrittControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.txtEnthalpieAussenluft);
            this.Controls.Add(this.txtEnthalpieAbluft);
            this.Controls.Add(this.txtAbsFeuchteAussenluft);
            this.Controls.Add(this.txtAbsFeuchteFortluft);
            this.Controls.Add(this.txtRelFeuchteAussenluft);
            this.Controls.Add(this.txtRelFeuchteFortluft);
            this.Controls.Add(this.txtTemperaturAussenluft);
            this.Controls.Add(this.txtTemperaturFortluft);
            this.Controls.Add(this.txtMengeAussenluft);
            this.Controls.Add(this.txtMengeFortluft);
            this.Name = "EintrittControl";
            this.Size = new System.Drawing.Size(149, 121);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private NumberInputTextBox txtAbsFeuchteAussenluft;
        private NumberInputTextBox txtAbsFeuchteFortluft;
        private NumberInputTextBox txtRelFeuchteAussenluft;
        private NumberInputTextBox txtRelFeuchteFortluft;
        private NumberInputTextBox txtTemperaturAussenluft;
        private NumberInputTextBox txtTemperaturFortluft;
        private NumberInputTextBox txtMengeAussenluft;
        private NumberInputTextBox txtMengeFortluft;
        private NumberOutputTextBox txtEnthalpieAussenluft;
        private NumberOutputTextBox txtEnthalpieAbluft;
    }
}
