#pragma warning disable
namespace CalvoNor.Net
{
    partial class BratalorProjektControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtProject = new System.Windows.Forms.TextBox();
            this.txtAppEngineer = new System.Windows.Forms.TextBox();
            this.lblProject = new System.Windows.Forms.Label();
            this.buttonDetails = new System.Windows.Forms.Button();
            this.lblAppEngineer = new System.Windows.Forms.Label();
            this.lblUnitTag = new System.Windows.Forms.Label();
            this.txtUnitTag = new System.Windows.Forms.TextBox();
            this.lblNumberOfSuperblocks = new System.Windows.Forms.Label();
            this.txtNumberOfSuperblocks = new System.Windows.Forms.TextBox();
            this.lblOurReference = new System.Windows.Forms.Label();
            this.txtOurReference = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtProject
            // 
            this.txtProject.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtProject.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtProject.Location = new System.Drawing.Point(120, 17);
            this.txtProject.Name = "txtProject";
            this.txtProject.Size = new System.Drawing.Size(125, 22);
            this.txtProject.TabIndex = 1;
            this.txtProject.Tag = "Projekt";
            // 
            // txtAppEngineer
            // 
            this.txtAppEngineer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtAppEngineer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtAppEngineer.Location = new System.Drawing.Point(0, 17);
            this.txtAppEngineer.Name = "txtAppEngineer";
            this.txtAppEngineer.Size = new System.Drawing.Size(114, 22);
            this.txtAppEngineer.TabIndex = 0;
            this.txtAppEngineer.Tag = "SachbearbeiterEvbeto";
            // 
            // lblProject
            // 
            this.lblProject.AutoSize = true;
            this.lblProject.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblProject.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProject.Location = new System.Drawing.Point(119, 0);
            this.lblProject.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblProject.Name = "lblProject";
            this.lblProject.Size = new System.Drawing.Size(50, 16);
            this.lblProject.TabIndex = 42;
            this.lblProject.Text = "Project";
            // 
            // buttonDetails
            // 
            this.buttonDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.buttonDetails.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonDetails.Location = new System.Drawing.Point(644, 16);
            this.buttonDetails.Name = "buttonDetails";
            this.buttonDetails.Size = new System.Drawing.Size(84, 25);
            this.buttonDetails.TabIndex = 44;
            this.buttonDetails.Text = "Details...";
            this.buttonDetails.UseVisualStyleBackColor = true;
            this.buttonDetails.Click += new System.EventHandler(buttonDetails_Click);
            // 
            // lblAppEngineer
            // 
            this.lblAppEngineer.AutoSize = true;
            this.lblAppEngineer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblAppEngineer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAppEngineer.Location = new System.Drawing.Point(-3, 0);
            this.lblAppEngineer.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAppEngineer.Name = "lblAppEngineer";
            this.lblAppEngineer.Size = new System.Drawing.Size(93, 16);
            this.lblAppEngineer.TabIndex = 43;
            this.lblAppEngineer.Text = "App. Engineer";
            // 
            // lblUnitTag
            // 
            this.lblUnitTag.AutoSize = true;
            this.lblUnitTag.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblUnitTag.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblUnitTag.Location = new System.Drawing.Point(250, 0);
            this.lblUnitTag.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUnitTag.Name = "lblUnitTag";
            this.lblUnitTag.Size = new System.Drawing.Size(59, 16);
            this.lblUnitTag.TabIndex = 42;
            this.lblUnitTag.Text = "Unit Tag";
            // 
            // txtUnitTag
            // 
            this.txtUnitTag.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtUnitTag.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtUnitTag.Location = new System.Drawing.Point(251, 17);
            this.txtUnitTag.Name = "txtUnitTag";
            this.txtUnitTag.Size = new System.Drawing.Size(125, 22);
            this.txtUnitTag.TabIndex = 2;
            this.txtUnitTag.Tag = "ExtensionFeld1";
            // 
            // lblNumberOfSuperblocks
            // 
            this.lblNumberOfSuperblocks.AutoSize = true;
            this.lblNumberOfSuperblocks.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblNumberOfSuperblocks.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblNumberOfSuperblocks.Location = new System.Drawing.Point(381, 0);
            this.lblNumberOfSuperblocks.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblNumberOfSuperblocks.Name = "lblNumberOfSuperblocks";
            this.lblNumberOfSuperblocks.Size = new System.Drawing.Size(122, 16);
            this.lblNumberOfSuperblocks.TabIndex = 42;
            this.lblNumberOfSuperblocks.Text = "No. of Superblocks";
            // 
            // txtNumberOfSuperblocks
            // 
            this.txtNumberOfSuperblocks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNumberOfSuperblocks.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtNumberOfSuperblocks.Location = new System.Drawing.Point(382, 17);
            this.txtNumberOfSuperblocks.Name = "txtNumberOfSuperblocks";
            this.txtNumberOfSuperblocks.Size = new System.Drawing.Size(125, 22);
            this.txtNumberOfSuperblocks.TabIndex = 3;
            this.txtNumberOfSuperblocks.Tag = "ExtensionFeld2";
            // 
            // lblOurReference
            // 
            this.lblOurReference.AutoSize = true;
            this.lblOurReference.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblOurReference.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblOurReference.Location = new System.Drawing.Point(512, 0);
            this.lblOurReference.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblOurReference.Name = "lblOurReference";
            this.lblOurReference.Size = new System.Drawing.Size(95, 16);
            this.lblOurReference.TabIndex = 42;
            this.lblOurReference.Text = "Our Reference";
            // 
            // txtOurReference
            // 
            this.txtOurReference.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtOurReference.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtOurReference.Location = new System.Drawing.Point(513, 17);
            this.txtOurReference.Name = "txtOurReference";
            this.txtOurReference.Size = new System.Drawing.Size(125, 22);
            this.txtOurReference.TabIndex = 4;
            this.txtOurReference.Tag = "Referenz";
            // 
            // BratalorProjektControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.txtOurReference);
            this.Controls.Add(this.txtNumberOfSuperblocks);
            this.Controls.Add(this.lblOurReference);
            this.Controls.Add(this.txtUnitTag);
            this.Controls.Add(this.lblNumberOfSuperblocks);
            this.Controls.Add(this.txtProject);
            this.Controls.Add(this.lblUnitTag);
            this.Controls.Add(this.txtAppEngineer);
            this.Controls.Add(this.lblProject);
            this.Controls.Add(this.buttonDetails);
            this.Controls.Add(this.lblAppEngineer);
            this.Name = "BratalorProjektControl";
            this.Size = new System.Drawing.Size(731, 47);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtProject;
        private System.Windows.Forms.TextBox txtAppEngineer;
        private System.Windows.Forms.Label lblProject;
        private System.Windows.Forms.Button buttonDetails;
        private System.Windows.Forms.Label lblAppEngineer;
        private System.Windows.Forms.Label lblUnitTag;
        private System.Windows.Forms.TextBox txtUnitTag;
        private System.Windows.Forms.Label lblNumberOfSuperblocks;
        private System.Windows.Forms.TextBox txtNumberOfSuperblocks;
        private System.Windows.Forms.Label lblOurReference;
        private System.Windows.Forms.TextBox txtOurReference;
    }
}
