namespace CalvoNor.Net.TextEditor
{
    internal partial class frmTextEditor : System.Windows.Forms.Form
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

        #region Windows Form Designer generated code
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonSelectCompareFile;
        private System.Windows.Forms.Button buttonCreateEditFile;
        private System.Windows.Forms.Button buttonSelectEditFile;
        private System.Windows.Forms.TextBox txtCompareFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtEditFile;
        private System.Windows.Forms.Button buttonStartCompare;
        private CompareListView listViewCompare;
        private System.Windows.Forms.GroupBox groupBoxCompare;
        private System.Windows.Forms.TextBox txtFilterByCompareText;
        private System.Windows.Forms.TextBox txtFilterByTextId;
        private System.Windows.Forms.Button buttonSaveChanges;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtCultureId;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtDisplayText;
        private System.Windows.Forms.TextBox txtInlineEdit;
        private System.Windows.Forms.TextBox txtFilterByEditText;
        private System.Windows.Forms.ComboBox comboBoxCultures;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button buttonCopyToClipboard;
        private System.Windows.Forms.Button buttonPasteFromClipboard;

        /// <summary>
        /// Hovedmetode til at know designer. InitializeComponent metoden
        /// indhold må ikke ændres i kode editoren.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTextEditor));
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonSelectCompareFile = new System.Windows.Forms.Button();
            this.buttonCreateEditFile = new System.Windows.Forms.Button();
            this.buttonStartCompare = new System.Windows.Forms.Button();
            this.buttonSelectEditFile = new System.Windows.Forms.Button();
            this.txtCompareFile = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtEditFile = new System.Windows.Forms.TextBox();
            this.groupBoxCompare = new System.Windows.Forms.GroupBox();
            this.comboBoxCultures = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtCultureId = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtDisplayText = new System.Windows.Forms.TextBox();
            this.txtInlineEdit = new System.Windows.Forms.TextBox();
            this.txtFilterByEditText = new System.Windows.Forms.TextBox();
            this.txtFilterByCompareText = new System.Windows.Forms.TextBox();
            this.txtFilterByTextId = new System.Windows.Forms.TextBox();
            this.listViewCompare = new CompareListView();
            this.buttonCopyToClipboard = new System.Windows.Forms.Button();
            this.buttonPasteFromClipboard = new System.Windows.Forms.Button();
            this.buttonSaveChanges = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBoxCompare.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select file for editing";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.buttonSelectCompareFile);
            this.groupBox1.Controls.Add(this.buttonCreateEditFile);
            this.groupBox1.Controls.Add(this.buttonStartCompare);
            this.groupBox1.Controls.Add(this.buttonSelectEditFile);
            this.groupBox1.Controls.Add(this.txtCompareFile);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtEditFile);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(4, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(788, 126);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select files";
            // 
            // buttonSelectCompareFile
            // 
            this.buttonSelectCompareFile.Location = new System.Drawing.Point(468, 94);
            this.buttonSelectCompareFile.Name = "buttonSelectCompareFile";
            this.buttonSelectCompareFile.Size = new System.Drawing.Size(75, 23);
            this.buttonSelectCompareFile.TabIndex = 4;
            this.buttonSelectCompareFile.Text = "Select...";
            this.buttonSelectCompareFile.UseVisualStyleBackColor = true;
            this.buttonSelectCompareFile.Click += new System.EventHandler(this.buttonSelectCompareFile_Click);
            // 
            // buttonCreateEditFile
            // 
            this.buttonCreateEditFile.Location = new System.Drawing.Point(549, 42);
            this.buttonCreateEditFile.Name = "buttonCreateEditFile";
            this.buttonCreateEditFile.Size = new System.Drawing.Size(75, 23);
            this.buttonCreateEditFile.TabIndex = 2;
            this.buttonCreateEditFile.Text = "Create...";
            this.buttonCreateEditFile.UseVisualStyleBackColor = true;
            this.buttonCreateEditFile.Click += new System.EventHandler(this.buttonCreateEditFile_Click);
            // 
            // buttonStartCompare
            // 
            this.buttonStartCompare.Location = new System.Drawing.Point(647, 96);
            this.buttonStartCompare.Name = "buttonStartCompare";
            this.buttonStartCompare.Size = new System.Drawing.Size(135, 23);
            this.buttonStartCompare.TabIndex = 5;
            this.buttonStartCompare.Text = "Start";
            this.buttonStartCompare.UseVisualStyleBackColor = true;
            this.buttonStartCompare.Click += new System.EventHandler(this.buttonStartCompare_Click);
            // 
            // buttonSelectEditFile
            // 
            this.buttonSelectEditFile.Location = new System.Drawing.Point(468, 42);
            this.buttonSelectEditFile.Name = "buttonSelectEditFile";
            this.buttonSelectEditFile.Size = new System.Drawing.Size(75, 23);
            this.buttonSelectEditFile.TabIndex = 1;
            this.buttonSelectEditFile.Text = "Select...";
            this.buttonSelectEditFile.UseVisualStyleBackColor = true;
            this.buttonSelectEditFile.Click += new System.EventHandler(this.buttonSelectEditFile_Click);
            // 
            // txtCompareFile
            // 
            this.txtCompareFile.Location = new System.Drawing.Point(11, 96);
            this.txtCompareFile.Name = "txtCompareFile";
            this.txtCompareFile.Size = new System.Drawing.Size(451, 20);
            this.txtCompareFile.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 79);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(143, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Select compare file (optional)";
            // 
            // txtEditFile
            // 
            this.txtEditFile.Location = new System.Drawing.Point(11, 45);
            this.txtEditFile.Name = "txtEditFile";
            this.txtEditFile.Size = new System.Drawing.Size(451, 20);
            this.txtEditFile.TabIndex = 0;
            // 
            // groupBoxCompare
            // 
            this.groupBoxCompare.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxCompare.Controls.Add(this.comboBoxCultures);
            this.groupBoxCompare.Controls.Add(this.label5);
            this.groupBoxCompare.Controls.Add(this.txtCultureId);
            this.groupBoxCompare.Controls.Add(this.label4);
            this.groupBoxCompare.Controls.Add(this.label3);
            this.groupBoxCompare.Controls.Add(this.txtDisplayText);
            this.groupBoxCompare.Controls.Add(this.txtInlineEdit);
            this.groupBoxCompare.Controls.Add(this.txtFilterByEditText);
            this.groupBoxCompare.Controls.Add(this.txtFilterByCompareText);
            this.groupBoxCompare.Controls.Add(this.txtFilterByTextId);
            this.groupBoxCompare.Controls.Add(this.listViewCompare);
            this.groupBoxCompare.Controls.Add(this.buttonCopyToClipboard);
            this.groupBoxCompare.Controls.Add(this.buttonPasteFromClipboard);
            this.groupBoxCompare.Controls.Add(this.buttonSaveChanges);
            this.groupBoxCompare.Location = new System.Drawing.Point(4, 135);
            this.groupBoxCompare.Name = "groupBoxCompare";
            this.groupBoxCompare.Size = new System.Drawing.Size(788, 439);
            this.groupBoxCompare.TabIndex = 2;
            this.groupBoxCompare.TabStop = false;
            this.groupBoxCompare.Text = "Edit language file";
            // 
            // comboBoxCultures
            // 
            this.comboBoxCultures.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxCultures.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCultures.FormattingEnabled = true;
            this.comboBoxCultures.Location = new System.Drawing.Point(8, 409);
            this.comboBoxCultures.Name = "comboBoxCultures";
            this.comboBoxCultures.Size = new System.Drawing.Size(253, 21);
            this.comboBoxCultures.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(474, 410);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(57, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Cultrue ID:";
            // 
            // txtCultureId
            // 
            this.txtCultureId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtCultureId.Location = new System.Drawing.Point(537, 410);
            this.txtCultureId.Name = "txtCultureId";
            this.txtCultureId.Size = new System.Drawing.Size(87, 20);
            this.txtCultureId.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 393);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(137, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Select predefined language";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(284, 410);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Display text:";
            // 
            // txtDisplayText
            // 
            this.txtDisplayText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtDisplayText.Location = new System.Drawing.Point(346, 410);
            this.txtDisplayText.Name = "txtDisplayText";
            this.txtDisplayText.Size = new System.Drawing.Size(122, 20);
            this.txtDisplayText.TabIndex = 4;
            // 
            // txtInlineEdit
            // 
            this.txtInlineEdit.Location = new System.Drawing.Point(229, 129);
            this.txtInlineEdit.Name = "txtInlineEdit";
            this.txtInlineEdit.Size = new System.Drawing.Size(185, 20);
            this.txtInlineEdit.TabIndex = 4;
            this.txtInlineEdit.Visible = false;
            // 
            // txtFilterByEditText
            // 
            this.txtFilterByEditText.Location = new System.Drawing.Point(422, 20);
            this.txtFilterByEditText.Name = "txtFilterByEditText";
            this.txtFilterByEditText.Size = new System.Drawing.Size(185, 20);
            this.txtFilterByEditText.TabIndex = 2;
            // 
            // txtFilterByCompareText
            // 
            this.txtFilterByCompareText.Location = new System.Drawing.Point(212, 20);
            this.txtFilterByCompareText.Name = "txtFilterByCompareText";
            this.txtFilterByCompareText.Size = new System.Drawing.Size(185, 20);
            this.txtFilterByCompareText.TabIndex = 1;
            // 
            // txtFilterByTextId
            // 
            this.txtFilterByTextId.Location = new System.Drawing.Point(11, 20);
            this.txtFilterByTextId.Name = "txtFilterByTextId";
            this.txtFilterByTextId.Size = new System.Drawing.Size(181, 20);
            this.txtFilterByTextId.TabIndex = 0;
            // 
            // listViewCompare
            // 
            this.listViewCompare.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewCompare.FullRowSelect = true;
            this.listViewCompare.GridLines = true;
            this.listViewCompare.HideSelection = false;
            this.listViewCompare.Location = new System.Drawing.Point(8, 46);
            this.listViewCompare.MultiSelect = false;
            this.listViewCompare.Name = "listViewCompare";
            this.listViewCompare.Size = new System.Drawing.Size(774, 298);
            this.listViewCompare.TabIndex = 3;
            this.listViewCompare.UseCompatibleStateImageBehavior = false;
            this.listViewCompare.View = System.Windows.Forms.View.Details;
            // 
            // buttonCopyToClipboard
            // 
            this.buttonCopyToClipboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCopyToClipboard.Location = new System.Drawing.Point(504, 352);
            this.buttonCopyToClipboard.Name = "buttonCopyToClipboard";
            this.buttonCopyToClipboard.Size = new System.Drawing.Size(135, 23);
            this.buttonCopyToClipboard.TabIndex = 6;
            this.buttonCopyToClipboard.Text = "Copy to clipboard";
            this.buttonCopyToClipboard.UseVisualStyleBackColor = true;
            this.buttonCopyToClipboard.Click += new System.EventHandler(this.buttonCopyToClipboard_Click);
            // 
            // buttonPasteFromClipboard
            // 
            this.buttonPasteFromClipboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPasteFromClipboard.Location = new System.Drawing.Point(648, 352);
            this.buttonPasteFromClipboard.Name = "buttonPasteFromClipboard";
            this.buttonPasteFromClipboard.Size = new System.Drawing.Size(135, 23);
            this.buttonPasteFromClipboard.TabIndex = 6;
            this.buttonPasteFromClipboard.Text = "Paste from clipboard";
            this.buttonPasteFromClipboard.UseVisualStyleBackColor = true;
            this.buttonPasteFromClipboard.Click += new System.EventHandler(this.buttonPasteFromClipboard_Click);
            // 
            // buttonSaveChanges
            // 
            this.buttonSaveChanges.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSaveChanges.Location = new System.Drawing.Point(647, 410);
            this.buttonSaveChanges.Name = "buttonSaveChanges";
            this.buttonSaveChanges.Size = new System.Drawing.Size(135, 23);
            this.buttonSaveChanges.TabIndex = 6;
            this.buttonSaveChanges.Text = "Save changes";
            this.buttonSaveChanges.UseVisualStyleBackColor = true;
            this.buttonSaveChanges.Click += new System.EventHandler(this.buttonSaveChanges_Click);
            // 
            // frmTextEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(794, 576);
            this.Controls.Add(this.groupBoxCompare);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmTextEditor";
            this.Text = "Language editor";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxCompare.ResumeLayout(false);
            this.groupBoxCompare.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion Windows Form Designer generated code
    }
}
