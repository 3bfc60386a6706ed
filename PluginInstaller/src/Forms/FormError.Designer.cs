using System.ComponentModel;

namespace PluginInstaller.Forms
{
    partial class FormError
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormError));
            this.Btn_Exit_Close = new System.Windows.Forms.Button();
            this.Btn_Exit_Cancel = new System.Windows.Forms.Button();
            this.Btn_Exit_Ok = new System.Windows.Forms.Button();
            this.lbl_Exit_Message = new System.Windows.Forms.Label();
            this.lblExitOk = new System.Windows.Forms.Label();
            this.lblExitCancel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Btn_Exit_Close
            // 
            this.Btn_Exit_Close.AutoSize = true;
            this.Btn_Exit_Close.BackColor = System.Drawing.Color.LightCoral;
            this.Btn_Exit_Close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Exit_Close.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.Btn_Exit_Close.Location = new System.Drawing.Point(433, 0);
            this.Btn_Exit_Close.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Btn_Exit_Close.Name = "Btn_Exit_Close";
            this.Btn_Exit_Close.Size = new System.Drawing.Size(35, 31);
            this.Btn_Exit_Close.TabIndex = 3;
            this.Btn_Exit_Close.Text = "X";
            this.Btn_Exit_Close.UseVisualStyleBackColor = false;
            this.Btn_Exit_Close.Click += new System.EventHandler(this.Btn_Exit_Close_Click);
            // 
            // Btn_Exit_Cancel
            // 
            this.Btn_Exit_Cancel.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.Btn_Exit_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Exit_Cancel.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.Btn_Exit_Cancel.Location = new System.Drawing.Point(356, 86);
            this.Btn_Exit_Cancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Btn_Exit_Cancel.Name = "Btn_Exit_Cancel";
            this.Btn_Exit_Cancel.Size = new System.Drawing.Size(100, 28);
            this.Btn_Exit_Cancel.TabIndex = 4;
            this.Btn_Exit_Cancel.Text = "Cancel";
            this.Btn_Exit_Cancel.UseVisualStyleBackColor = false;
            this.Btn_Exit_Cancel.Click += new System.EventHandler(this.Btn_Exit_Cancel_Click);
            // 
            // Btn_Exit_Ok
            // 
            this.Btn_Exit_Ok.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.Btn_Exit_Ok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Exit_Ok.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.Btn_Exit_Ok.Location = new System.Drawing.Point(248, 86);
            this.Btn_Exit_Ok.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Btn_Exit_Ok.Name = "Btn_Exit_Ok";
            this.Btn_Exit_Ok.Size = new System.Drawing.Size(100, 28);
            this.Btn_Exit_Ok.TabIndex = 5;
            this.Btn_Exit_Ok.Text = "OK";
            this.Btn_Exit_Ok.UseVisualStyleBackColor = false;
            this.Btn_Exit_Ok.Click += new System.EventHandler(this.Btn_Exit_Ok_Click);
            // 
            // lbl_Exit_Message
            // 
            this.lbl_Exit_Message.AutoSize = true;
            this.lbl_Exit_Message.Font = new System.Drawing.Font("Berlin Sans FB", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Exit_Message.Location = new System.Drawing.Point(16, 26);
            this.lbl_Exit_Message.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_Exit_Message.Name = "lbl_Exit_Message";
            this.lbl_Exit_Message.Size = new System.Drawing.Size(197, 19);
            this.lbl_Exit_Message.TabIndex = 6;
            this.lbl_Exit_Message.Text = "Do you want to exit setup?";
            // 
            // lblExitOk
            // 
            this.lblExitOk.AutoSize = true;
            this.lblExitOk.Font = new System.Drawing.Font("Berlin Sans FB", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExitOk.Location = new System.Drawing.Point(16, 44);
            this.lblExitOk.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblExitOk.Name = "lblExitOk";
            this.lblExitOk.Size = new System.Drawing.Size(153, 19);
            this.lblExitOk.TabIndex = 7;
            this.lblExitOk.Text = "Click on \"OK\" to exit.";
            // 
            // lblExitCancel
            // 
            this.lblExitCancel.AutoSize = true;
            this.lblExitCancel.Font = new System.Drawing.Font("Berlin Sans FB", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExitCancel.Location = new System.Drawing.Point(16, 63);
            this.lblExitCancel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblExitCancel.Name = "lblExitCancel";
            this.lblExitCancel.Size = new System.Drawing.Size(214, 19);
            this.lblExitCancel.TabIndex = 8;
            this.lblExitCancel.Text = "Click on \"Cancel\" to continue.";
            // 
            // FormError
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(472, 129);
            this.Controls.Add(this.lblExitCancel);
            this.Controls.Add(this.lblExitOk);
            this.Controls.Add(this.lbl_Exit_Message);
            this.Controls.Add(this.Btn_Exit_Ok);
            this.Controls.Add(this.Btn_Exit_Cancel);
            this.Controls.Add(this.Btn_Exit_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "FormError";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Frm_Error";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button Btn_Exit_Close;
        private System.Windows.Forms.Button Btn_Exit_Cancel;
        private System.Windows.Forms.Button Btn_Exit_Ok;
        private System.Windows.Forms.Label lbl_Exit_Message;
        private System.Windows.Forms.Label lblExitOk;
        private System.Windows.Forms.Label lblExitCancel;
    }
}
