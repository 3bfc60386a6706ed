namespace PluginInstaller.Forms
{
    partial class FormProcess
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProcess));
            this.Btn_Process_Close = new System.Windows.Forms.Button();
            this.Btn_Process_Ok = new System.Windows.Forms.Button();
            this.lbl_Exit_Message = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Btn_Process_Close
            // 
            this.Btn_Process_Close.AutoSize = true;
            this.Btn_Process_Close.BackColor = System.Drawing.Color.LightCoral;
            this.Btn_Process_Close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Process_Close.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.Btn_Process_Close.Location = new System.Drawing.Point(433, 0);
            this.Btn_Process_Close.Margin = new System.Windows.Forms.Padding(4);
            this.Btn_Process_Close.Name = "Btn_Process_Close";
            this.Btn_Process_Close.Size = new System.Drawing.Size(35, 31);
            this.Btn_Process_Close.TabIndex = 3;
            this.Btn_Process_Close.Text = "X";
            this.Btn_Process_Close.UseVisualStyleBackColor = false;
            this.Btn_Process_Close.Click += new System.EventHandler(this.Btn_Process_Close_Click);
            // 
            // Btn_Process_Ok
            // 
            this.Btn_Process_Ok.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.Btn_Process_Ok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Process_Ok.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.Btn_Process_Ok.Location = new System.Drawing.Point(356, 86);
            this.Btn_Process_Ok.Margin = new System.Windows.Forms.Padding(4);
            this.Btn_Process_Ok.Name = "Btn_Process_Ok";
            this.Btn_Process_Ok.Size = new System.Drawing.Size(100, 28);
            this.Btn_Process_Ok.TabIndex = 5;
            this.Btn_Process_Ok.Text = "OK";
            this.Btn_Process_Ok.UseVisualStyleBackColor = false;
            this.Btn_Process_Ok.Click += new System.EventHandler(this.Btn_Process_Ok_Click);
            // 
            // lbl_Exit_Message
            // 
            this.lbl_Exit_Message.AutoSize = true;
            this.lbl_Exit_Message.Font = new System.Drawing.Font("Berlin Sans FB", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Exit_Message.Location = new System.Drawing.Point(16, 26);
            this.lbl_Exit_Message.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_Exit_Message.Name = "lbl_Exit_Message";
            this.lbl_Exit_Message.Size = new System.Drawing.Size(375, 19);
            this.lbl_Exit_Message.TabIndex = 6;
            this.lbl_Exit_Message.Text = "Please close all Autodesk applications and try again!";
            // 
            // FormProcess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(472, 129);
            this.Controls.Add(this.lbl_Exit_Message);
            this.Controls.Add(this.Btn_Process_Ok);
            this.Controls.Add(this.Btn_Process_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FormProcess";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Frm_Error";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button Btn_Process_Close;
        private System.Windows.Forms.Button Btn_Process_Ok;
        private System.Windows.Forms.Label lbl_Exit_Message;
    }
}
