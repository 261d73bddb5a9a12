using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace fenvilin.hugins1.gateway
{
    public partial class Form2 : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblInfo;
        private TextBox txtSifre;
        private Button btnTamam;
        private Label lblHata;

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
            this.lblInfo = new Label();
            this.txtSifre = new TextBox();
            this.btnTamam = new Button();
            this.lblHata = new Label();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Font = new Font("Segoe UI", 9F);
            this.lblInfo.ForeColor = Color.FromArgb(80, 80, 80);
            this.lblInfo.Location = new Point(20, 15);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(226, 50);
            this.lblInfo.TabIndex = 3;
            this.lblInfo.Text = "Uygulamayı kapatabilmek için yetkili şifresinin girilmesi gerekmektedir.";
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtSifre
            // 
            this.txtSifre.Font = new Font("Segoe UI", 11F);
            this.txtSifre.Location = new Point(45, 75);
            this.txtSifre.Name = "txtSifre";
            this.txtSifre.PasswordChar = '*';
            this.txtSifre.Size = new Size(175, 27);
            this.txtSifre.TabIndex = 0;
            // 
            // btnTamam
            // 
            this.btnTamam.BackColor = Color.FromArgb(59, 176, 113);
            this.btnTamam.FlatStyle = FlatStyle.Flat;
            this.btnTamam.FlatAppearance.BorderSize = 0;
            this.btnTamam.Font = new Font("Segoe UI", 14F, FontStyle.Bold);
            this.btnTamam.ForeColor = Color.White;
            this.btnTamam.Location = new Point(45, 148);
            this.btnTamam.Name = "btnTamam";
            this.btnTamam.Size = new Size(175, 44);
            this.btnTamam.TabIndex = 1;
            this.btnTamam.Text = "Tamam";
            this.btnTamam.UseVisualStyleBackColor = false;
            this.btnTamam.Click += new EventHandler(this.btnTamam_Click);
            // 
            // lblHata
            // 
            this.lblHata.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.lblHata.ForeColor = Color.Red;
            this.lblHata.Location = new Point(45, 108);
            this.lblHata.Name = "lblHata";
            this.lblHata.Size = new Size(175, 36);
            this.lblHata.TabIndex = 2;
            // 
            // Form2
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(266, 210);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblHata);
            this.Controls.Add(this.btnTamam);
            this.Controls.Add(this.txtSifre);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form2";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Yetkilendirme";
            this.KeyDown += new KeyEventHandler(this.Form2_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
