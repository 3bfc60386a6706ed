namespace PluginInstaller.Forms
{
    partial class FormWelcome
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWelcome));
            this.btnClose = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlWelcome = new System.Windows.Forms.Panel();
            this.lblWelcomeText3 = new System.Windows.Forms.Label();
            this.lblWelcomeText1 = new System.Windows.Forms.Label();
            this.lblWelcomeText2 = new System.Windows.Forms.Label();
            this.btnWelcomeCancel = new System.Windows.Forms.Button();
            this.btnWelcomeNext = new System.Windows.Forms.Button();
            this.lblWelcomeText = new System.Windows.Forms.Label();
            this.pnlSelectCadSoftware = new System.Windows.Forms.Panel();
            this.lblSelectMsg2 = new System.Windows.Forms.Label();
            this.lblNoCadMessage = new System.Windows.Forms.Label();
            this.lblSelectMessage = new System.Windows.Forms.Label();
            this.btnSelectCadSoftwareCancel = new System.Windows.Forms.Button();
            this.btnSelectCadSoftwareInstall = new System.Windows.Forms.Button();
            this.cadCheckListBox = new System.Windows.Forms.CheckedListBox();
            this.backgroundWorkerInstaller = new System.ComponentModel.BackgroundWorker();
            this.pnlFinal = new System.Windows.Forms.Panel();
            this.lblThankYou = new System.Windows.Forms.Label();
            this.btnFinalExit = new System.Windows.Forms.Button();
            this.lblInstallSuccess = new System.Windows.Forms.Label();
            this.lblInstallTitle = new System.Windows.Forms.Label();
            this.lblInstallCadSoftware = new System.Windows.Forms.Label();
            this.progressBarInstall = new System.Windows.Forms.ProgressBar();
            this.btnInstallCancel = new System.Windows.Forms.Button();
            this.pnlInstall = new System.Windows.Forms.Panel();
            this.pnlWelcome.SuspendLayout();
            this.pnlSelectCadSoftware.SuspendLayout();
            this.pnlFinal.SuspendLayout();
            this.pnlInstall.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.AutoSize = true;
            this.btnClose.BackColor = System.Drawing.Color.LightCoral;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.btnClose.Location = new System.Drawing.Point(491, 9);
            this.btnClose.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(35, 31);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "X";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Arial Narrow", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(13, 9);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(337, 40);
            this.lblTitle.TabIndex = 3;
            this.lblTitle.Text = "ZalteLin Plugin Installer";
            // 
            // pnlWelcome
            // 
            this.pnlWelcome.Controls.Add(this.lblWelcomeText3);
            this.pnlWelcome.Controls.Add(this.lblWelcomeText1);
            this.pnlWelcome.Controls.Add(this.lblWelcomeText2);
            this.pnlWelcome.Controls.Add(this.btnWelcomeCancel);
            this.pnlWelcome.Controls.Add(this.btnWelcomeNext);
            this.pnlWelcome.Controls.Add(this.lblWelcomeText);
            this.pnlWelcome.Location = new System.Drawing.Point(30, 63);
            this.pnlWelcome.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pnlWelcome.Name = "pnlWelcome";
            this.pnlWelcome.Size = new System.Drawing.Size(493, 304);
            this.pnlWelcome.TabIndex = 4;
            // 
            // lblWelcomeText3
            // 
            this.lblWelcomeText3.AutoSize = true;
            this.lblWelcomeText3.Font = new System.Drawing.Font("Arial Narrow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWelcomeText3.Location = new System.Drawing.Point(20, 91);
            this.lblWelcomeText3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblWelcomeText3.Name = "lblWelcomeText3";
            this.lblWelcomeText3.Size = new System.Drawing.Size(321, 23);
            this.lblWelcomeText3.TabIndex = 6;
            this.lblWelcomeText3.Text = "server and can upload after working with files.";
            // 
            // lblWelcomeText1
            // 
            this.lblWelcomeText1.AutoSize = true;
            this.lblWelcomeText1.Font = new System.Drawing.Font("Arial Narrow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWelcomeText1.Location = new System.Drawing.Point(20, 69);
            this.lblWelcomeText1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblWelcomeText1.Name = "lblWelcomeText1";
            this.lblWelcomeText1.Size = new System.Drawing.Size(386, 23);
            this.lblWelcomeText1.TabIndex = 5;
            this.lblWelcomeText1.Text = "Autodesk products. You can import files from ZalteLin";
            // 
            // lblWelcomeText2
            // 
            this.lblWelcomeText2.AutoSize = true;
            this.lblWelcomeText2.Font = new System.Drawing.Font("Arial Narrow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWelcomeText2.Location = new System.Drawing.Point(20, 47);
            this.lblWelcomeText2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblWelcomeText2.Name = "lblWelcomeText2";
            this.lblWelcomeText2.Size = new System.Drawing.Size(370, 23);
            this.lblWelcomeText2.TabIndex = 4;
            this.lblWelcomeText2.Text = "This plugin will create bridge between ZalteLin and";
            // 
            // btnWelcomeCancel
            // 
            this.btnWelcomeCancel.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.btnWelcomeCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWelcomeCancel.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.btnWelcomeCancel.Location = new System.Drawing.Point(372, 262);
            this.btnWelcomeCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnWelcomeCancel.Name = "btnWelcomeCancel";
            this.btnWelcomeCancel.Size = new System.Drawing.Size(100, 28);
            this.btnWelcomeCancel.TabIndex = 3;
            this.btnWelcomeCancel.Text = "Cancel";
            this.btnWelcomeCancel.UseVisualStyleBackColor = false;
            this.btnWelcomeCancel.Click += new System.EventHandler(this.btnWelcomeCancel_Click);
            // 
            // btnWelcomeNext
            // 
            this.btnWelcomeNext.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.btnWelcomeNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWelcomeNext.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.btnWelcomeNext.Location = new System.Drawing.Point(264, 262);
            this.btnWelcomeNext.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnWelcomeNext.Name = "btnWelcomeNext";
            this.btnWelcomeNext.Size = new System.Drawing.Size(100, 28);
            this.btnWelcomeNext.TabIndex = 2;
            this.btnWelcomeNext.Text = "Next";
            this.btnWelcomeNext.UseVisualStyleBackColor = false;
            this.btnWelcomeNext.Click += new System.EventHandler(this.btnWelcomeNext_Click);
            // 
            // lblWelcomeText
            // 
            this.lblWelcomeText.AutoSize = true;
            this.lblWelcomeText.Font = new System.Drawing.Font("Arial Narrow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWelcomeText.Location = new System.Drawing.Point(20, 25);
            this.lblWelcomeText.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblWelcomeText.Name = "lblWelcomeText";
            this.lblWelcomeText.Size = new System.Drawing.Size(271, 23);
            this.lblWelcomeText.TabIndex = 1;
            this.lblWelcomeText.Text = "Welcome to ZalteLin Plugin Installer";
            // 
            // pnlSelectCadSoftware
            // 
            this.pnlSelectCadSoftware.Controls.Add(this.cadCheckListBox);
            this.pnlSelectCadSoftware.Controls.Add(this.lblSelectMessage);
            this.pnlSelectCadSoftware.Controls.Add(this.lblSelectMsg2);
            this.pnlSelectCadSoftware.Controls.Add(this.lblNoCadMessage);
            this.pnlSelectCadSoftware.Controls.Add(this.btnSelectCadSoftwareCancel);
            this.pnlSelectCadSoftware.Controls.Add(this.btnSelectCadSoftwareInstall);
            this.pnlSelectCadSoftware.Location = new System.Drawing.Point(29, 64);
            this.pnlSelectCadSoftware.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pnlSelectCadSoftware.Name = "pnlSelectCadSoftware";
            this.pnlSelectCadSoftware.Size = new System.Drawing.Size(493, 304);
            this.pnlSelectCadSoftware.TabIndex = 4;
            // 
            // lblSelectMsg2
            // 
            this.lblSelectMsg2.AutoSize = true;
            this.lblSelectMsg2.Font = new System.Drawing.Font("Arial Narrow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectMsg2.Location = new System.Drawing.Point(24, 44);
            this.lblSelectMsg2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSelectMsg2.Name = "lblSelectMsg2";
            this.lblSelectMsg2.Size = new System.Drawing.Size(88, 23);
            this.lblSelectMsg2.TabIndex = 10;
            this.lblSelectMsg2.Text = "be installed";
            // 
            // lblNoCadMessage
            // 
            this.lblNoCadMessage.AutoSize = true;
            this.lblNoCadMessage.Font = new System.Drawing.Font("Arial Narrow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoCadMessage.ForeColor = System.Drawing.Color.Red;
            this.lblNoCadMessage.Location = new System.Drawing.Point(24, 66);
            this.lblNoCadMessage.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblNoCadMessage.Name = "lblNoCadMessage";
            this.lblNoCadMessage.Size = new System.Drawing.Size(418, 23);
            this.lblNoCadMessage.TabIndex = 9;
            this.lblNoCadMessage.Text = "There are no Autodesk products which supports this plugin.";
            this.lblNoCadMessage.Visible = false;
            // 
            // lblSelectMessage
            // 
            this.lblSelectMessage.AutoSize = true;
            this.lblSelectMessage.Font = new System.Drawing.Font("Arial Narrow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectMessage.Location = new System.Drawing.Point(25, 21);
            this.lblSelectMessage.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSelectMessage.Name = "lblSelectMessage";
            this.lblSelectMessage.Size = new System.Drawing.Size(422, 23);
            this.lblSelectMessage.TabIndex = 5;
            this.lblSelectMessage.Text = "Please select the Autodesk products for which plugin should";
            // 
            // btnSelectCadSoftwareCancel
            // 
            this.btnSelectCadSoftwareCancel.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.btnSelectCadSoftwareCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectCadSoftwareCancel.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.btnSelectCadSoftwareCancel.Location = new System.Drawing.Point(372, 262);
            this.btnSelectCadSoftwareCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnSelectCadSoftwareCancel.Name = "btnSelectCadSoftwareCancel";
            this.btnSelectCadSoftwareCancel.Size = new System.Drawing.Size(100, 28);
            this.btnSelectCadSoftwareCancel.TabIndex = 4;
            this.btnSelectCadSoftwareCancel.Text = "Cancel";
            this.btnSelectCadSoftwareCancel.UseVisualStyleBackColor = false;
            this.btnSelectCadSoftwareCancel.Click += new System.EventHandler(this.btnSelectCadSoftwareCancel_Click);
            // 
            // btnSelectCadSoftwareInstall
            // 
            this.btnSelectCadSoftwareInstall.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.btnSelectCadSoftwareInstall.Enabled = false;
            this.btnSelectCadSoftwareInstall.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectCadSoftwareInstall.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.btnSelectCadSoftwareInstall.Location = new System.Drawing.Point(264, 262);
            this.btnSelectCadSoftwareInstall.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnSelectCadSoftwareInstall.Name = "btnSelectCadSoftwareInstall";
            this.btnSelectCadSoftwareInstall.Size = new System.Drawing.Size(100, 28);
            this.btnSelectCadSoftwareInstall.TabIndex = 3;
            this.btnSelectCadSoftwareInstall.Text = "Install";
            this.btnSelectCadSoftwareInstall.UseVisualStyleBackColor = false;
            this.btnSelectCadSoftwareInstall.Click += new System.EventHandler(this.btnSelectCadSoftwareInstall_Click);
            // 
            // cadCheckListBox
            // 
            this.cadCheckListBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cadCheckListBox.BackColor = System.Drawing.Color.White;
            this.cadCheckListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.cadCheckListBox.CheckOnClick = true;
            this.cadCheckListBox.Font = new System.Drawing.Font("Berlin Sans FB", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cadCheckListBox.FormattingEnabled = true;
            this.cadCheckListBox.Items.AddRange(new object[] {
            "AutoCAD 2020",
            "AutoCAD 2019"});
            this.cadCheckListBox.Location = new System.Drawing.Point(28, 69);
            this.cadCheckListBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cadCheckListBox.Name = "cadCheckListBox";
            this.cadCheckListBox.Size = new System.Drawing.Size(440, 180);
            this.cadCheckListBox.TabIndex = 8;
            this.cadCheckListBox.SelectedIndexChanged += new System.EventHandler(this.cadCheckListBox_SelectedIndexChanged);
            this.cadCheckListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.cadCheckListBox_ItemCheck);
            // 
            // backgroundWorkerInstaller
            // 
            this.backgroundWorkerInstaller.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerInstaller_DoWork);
            this.backgroundWorkerInstaller.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerInstaller_ProgressChanged);
            // 
            // pnlFinal
            // 
            this.pnlFinal.Controls.Add(this.lblThankYou);
            this.pnlFinal.Controls.Add(this.btnFinalExit);
            this.pnlFinal.Controls.Add(this.lblInstallSuccess);
            this.pnlFinal.Location = new System.Drawing.Point(33, 63);
            this.pnlFinal.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pnlFinal.Name = "pnlFinal";
            this.pnlFinal.Size = new System.Drawing.Size(493, 304);
            this.pnlFinal.TabIndex = 11;
            this.pnlFinal.Visible = false;
            // 
            // lblThankYou
            // 
            this.lblThankYou.AutoSize = true;
            this.lblThankYou.Font = new System.Drawing.Font("Arial Narrow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblThankYou.Location = new System.Drawing.Point(24, 63);
            this.lblThankYou.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblThankYou.Name = "lblThankYou";
            this.lblThankYou.Size = new System.Drawing.Size(289, 23);
            this.lblThankYou.TabIndex = 4;
            this.lblThankYou.Text = "Thank you for Installing ZalteLin plugin.";
            // 
            // btnFinalExit
            // 
            this.btnFinalExit.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.btnFinalExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFinalExit.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.btnFinalExit.Location = new System.Drawing.Point(372, 262);
            this.btnFinalExit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnFinalExit.Name = "btnFinalExit";
            this.btnFinalExit.Size = new System.Drawing.Size(100, 28);
            this.btnFinalExit.TabIndex = 3;
            this.btnFinalExit.Text = "Exit";
            this.btnFinalExit.UseVisualStyleBackColor = false;
            this.btnFinalExit.Click += new System.EventHandler(this.btnFinalExit_Click);
            // 
            // lblInstallSuccess
            // 
            this.lblInstallSuccess.AutoSize = true;
            this.lblInstallSuccess.Font = new System.Drawing.Font("Arial Narrow", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstallSuccess.Location = new System.Drawing.Point(23, 26);
            this.lblInstallSuccess.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInstallSuccess.Name = "lblInstallSuccess";
            this.lblInstallSuccess.Size = new System.Drawing.Size(230, 31);
            this.lblInstallSuccess.TabIndex = 0;
            this.lblInstallSuccess.Text = "Installation Successful";
            // 
            // lblInstallTitle
            // 
            this.lblInstallTitle.AutoSize = true;
            this.lblInstallTitle.Font = new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstallTitle.Location = new System.Drawing.Point(24, 26);
            this.lblInstallTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInstallTitle.Name = "lblInstallTitle";
            this.lblInstallTitle.Size = new System.Drawing.Size(92, 22);
            this.lblInstallTitle.TabIndex = 0;
            this.lblInstallTitle.Text = "Installing for :";
            // 
            // lblInstallCadSoftware
            // 
            this.lblInstallCadSoftware.AutoSize = true;
            this.lblInstallCadSoftware.Font = new System.Drawing.Font("Berlin Sans FB", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstallCadSoftware.Location = new System.Drawing.Point(132, 26);
            this.lblInstallCadSoftware.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInstallCadSoftware.Name = "lblInstallCadSoftware";
            this.lblInstallCadSoftware.Size = new System.Drawing.Size(117, 19);
            this.lblInstallCadSoftware.TabIndex = 1;
            this.lblInstallCadSoftware.Text = "AutoCAD 2020";
            // 
            // progressBarInstall
            // 
            this.progressBarInstall.Location = new System.Drawing.Point(28, 49);
            this.progressBarInstall.Margin = new System.Windows.Forms.Padding(4);
            this.progressBarInstall.Name = "progressBarInstall";
            this.progressBarInstall.Size = new System.Drawing.Size(444, 16);
            this.progressBarInstall.TabIndex = 2;
            // 
            // btnInstallCancel
            // 
            this.btnInstallCancel.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.btnInstallCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInstallCancel.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.btnInstallCancel.Location = new System.Drawing.Point(372, 262);
            this.btnInstallCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnInstallCancel.Name = "btnInstallCancel";
            this.btnInstallCancel.Size = new System.Drawing.Size(100, 28);
            this.btnInstallCancel.TabIndex = 3;
            this.btnInstallCancel.Text = "Cancel";
            this.btnInstallCancel.UseVisualStyleBackColor = false;
            this.btnInstallCancel.Click += new System.EventHandler(this.btnInstallCancel_Click);
            // 
            // pnlInstall
            // 
            this.pnlInstall.Controls.Add(this.btnInstallCancel);
            this.pnlInstall.Controls.Add(this.progressBarInstall);
            this.pnlInstall.Controls.Add(this.lblInstallCadSoftware);
            this.pnlInstall.Controls.Add(this.lblInstallTitle);
            this.pnlInstall.Location = new System.Drawing.Point(28, 63);
            this.pnlInstall.Margin = new System.Windows.Forms.Padding(4);
            this.pnlInstall.Name = "pnlInstall";
            this.pnlInstall.Size = new System.Drawing.Size(493, 304);
            this.pnlInstall.TabIndex = 10;
            this.pnlInstall.VisibleChanged += new System.EventHandler(this.pnlInstall_VisibleChanged);
            // 
            // FormWelcome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(547, 383);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.pnlWelcome);
            this.Controls.Add(this.pnlSelectCadSoftware);
            this.Controls.Add(this.pnlInstall);
            this.Controls.Add(this.pnlFinal);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormWelcome";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormWelcome";
            this.Load += new System.EventHandler(this.formWelcome_Load);
            this.pnlWelcome.ResumeLayout(false);
            this.pnlWelcome.PerformLayout();
            this.pnlSelectCadSoftware.ResumeLayout(false);
            this.pnlSelectCadSoftware.PerformLayout();
            this.pnlFinal.ResumeLayout(false);
            this.pnlFinal.PerformLayout();
            this.pnlInstall.ResumeLayout(false);
            this.pnlInstall.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel pnlWelcome;
        private System.Windows.Forms.Label lblWelcomeText;
        private System.Windows.Forms.Button btnWelcomeCancel;
        private System.Windows.Forms.Button btnWelcomeNext;
        private System.Windows.Forms.Panel pnlSelectCadSoftware;
        private System.Windows.Forms.Button btnSelectCadSoftwareCancel;
        private System.Windows.Forms.Button btnSelectCadSoftwareInstall;
        private System.Windows.Forms.Label lblSelectMessage;
        private System.Windows.Forms.CheckedListBox cadCheckListBox;
        private System.Windows.Forms.Label lblNoCadMessage;
        private System.ComponentModel.BackgroundWorker backgroundWorkerInstaller;
        private System.Windows.Forms.Panel pnlFinal;
        private System.Windows.Forms.Button btnFinalExit;
        private System.Windows.Forms.Label lblInstallSuccess;
        private System.Windows.Forms.Label lblSelectMsg2;
        private System.Windows.Forms.Label lblWelcomeText1;
        private System.Windows.Forms.Label lblWelcomeText2;
        private System.Windows.Forms.Label lblWelcomeText3;
        private System.Windows.Forms.Label lblThankYou;
        private System.Windows.Forms.Label lblInstallTitle;
        private System.Windows.Forms.Label lblInstallCadSoftware;
        private System.Windows.Forms.ProgressBar progressBarInstall;
        private System.Windows.Forms.Button btnInstallCancel;
        private System.Windows.Forms.Panel pnlInstall;
    }
}
