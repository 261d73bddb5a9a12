using System;
using System.Drawing;
using System.Windows.Forms;

namespace fenvilin.hugins1.gateway
{
    public partial class Form1 : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button btnAyarlar;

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
            this.btnAyarlar = new Button();
            this.SuspendLayout();
            // 
            // btnAyarlar
            // 
            this.btnAyarlar.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.btnAyarlar.Location = new Point(20, 20);
            this.btnAyarlar.Name = "btnAyarlar";
            this.btnAyarlar.Size = new Size(120, 38);
            this.btnAyarlar.TabIndex = 0;
            this.btnAyarlar.Text = "Ayarlar";
            this.btnAyarlar.Click += new EventHandler(this.btnAyarlar_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(300, 120);
            this.Controls.Add(this.btnAyarlar);
            this.Name = "Form1";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Gateway";
            this.Shown += new EventHandler(this.Form1_Shown);
            this.FormClosing += new FormClosingEventHandler(this.Form1_FormClosing);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
