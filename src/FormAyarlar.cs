/*
 * Runs a settings dialog that edits only the HardwareId app setting. On construction it reads that
 * value from the executable's config file into the textbox. It then hides the IP, Port, SoftwareId
 * and SerialNo rows and moves the HardwareId row and the buttons up. Kaydet writes the trimmed
 * value back, saves the file, refreshes the appSettings section, sets Saved and closes; if any
 * step throws, it shows the error and the form stays open. Iptal closes without writing anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Configuration;

namespace fenvilin.hugins1.gateway
{
    public class FormAyarlar : Form
    {
        private System.ComponentModel.IContainer components;
        private Label lblTitle;
        private Label lblIP;
        private TextBox txtIP;
        private Label lblPort;
        private TextBox txtPort;
        private Label lblSoftwareId;
        private TextBox txtSoftwareId;
        private Label lblHardwareId;
        private TextBox txtHardwareId;
        private Label lblSerialNo;
        private TextBox txtSerialNo;
        private Button btnKaydet;
        private Button btnIptal;

        /// <summary>
        /// Set true only after a successful save, so a cancelled or closed dialog reports false.
        /// </summary>
        public bool Saved { get; private set; }

        public FormAyarlar()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because LoadSettings and HideUnusedFields use the
            // controls created there.
            LoadSettings();
        }

        private void LoadSettings()
        {
            // Sadece X-HardwareId (MAC adresi) gosterilir; diger alanlar gizlenir
            // Read from the file that Kaydet writes: under Mono, RefreshSection leaves AppSettings cached.
            txtHardwareId.Text = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)
                .AppSettings.Settings["HardwareId"]?.Value ?? "";
            HideUnusedFields();
        }

        private void HideUnusedFields()
        {
            try
            {
                if (lblIP != null) lblIP.Visible = false;
                if (txtIP != null) txtIP.Visible = false;
                if (lblPort != null) lblPort.Visible = false;
                if (txtPort != null) txtPort.Visible = false;
                if (lblSerialNo != null) lblSerialNo.Visible = false;
                if (txtSerialNo != null) txtSerialNo.Visible = false;
                if (lblSoftwareId != null) lblSoftwareId.Visible = false;
                if (txtSoftwareId != null) txtSoftwareId.Visible = false;

                // HardwareId etiketi ve metin kutusunu yukarı al
                int y = 48;
                // The layout uses worked numbers: the label goes to 48 and the box to 45, matching
                // the designer's 3 px label/box offset. The buttons then go to 48 + 32 + 8 = 88,
                // and the client height becomes 138.
                int aralik = 32;
                if (lblHardwareId != null) { lblHardwareId.Top = y; lblHardwareId.Visible = true; }
                if (txtHardwareId != null) { txtHardwareId.Top = y - 3; txtHardwareId.Visible = true; }

                y += aralik + 8;
                if (btnKaydet != null) btnKaydet.Top = y;
                if (btnIptal != null) btnIptal.Top = y;
                ClientSize = new Size(ClientSize.Width, y + 50);
            }
            catch { /* sessiz */ }
        }

        /// <summary>
        /// If the config file has no HardwareId key, the indexer yields null and the assignment
        /// throws. The catch below then reports it, and no key is created.
        /// </summary>
        private void btnKaydet_Click(object sender, EventArgs e)
        {
            try
            {
                var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // Sadece X-HardwareId (MAC) kaydedilir; IP/Port/SerialNo/SoftwareId artik kullanilmiyor
                config.AppSettings.Settings["HardwareId"].Value = txtHardwareId.Text.Trim();
                // ConfigurationSaveMode.Modified writes only the changed settings into the
                // executable's .config file.
                config.Save(ConfigurationSaveMode.Modified);
                // Refreshing the section lets later ConfigurationManager.AppSettings reads in this
                // process pick up the new value where the runtime honours it.
                ConfigurationManager.RefreshSection("appSettings");
                Saved = true;
                MessageBox.Show(
                    "Ayarlar kaydedildi.\nDeğişikliklerin uygulanması için gateway'i yeniden başlatın.",
                    "Ayarlar", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Kaydetme hatası: " + ex.Message, "Hata",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Closes without touching the config file, so Saved stays false.
        /// </summary>
        private void btnIptal_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out all five field rows 32 px apart starting at y 48. HideUnusedFields later
        /// overrides these positions for the visible row and the buttons.
        /// </summary>
        private void InitializeComponent()
        {
            lblTitle = new Label();
            lblIP = new Label();
            txtIP = new TextBox();
            lblPort = new Label();
            txtPort = new TextBox();
            lblSoftwareId = new Label();
            txtSoftwareId = new TextBox();
            lblHardwareId = new Label();
            txtHardwareId = new TextBox();
            lblSerialNo = new Label();
            txtSerialNo = new TextBox();
            btnKaydet = new Button();
            btnIptal = new Button();
            this.SuspendLayout();

            // Title
            lblTitle.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            lblTitle.ForeColor = Color.FromArgb(30, 41, 59);
            lblTitle.Location = new Point(16, 12);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new Size(350, 24);
            lblTitle.TabIndex = 100;
            lblTitle.Text = "Gateway Ayarları";

            // IP
            lblIP.Font = new Font("Segoe UI", 9F);
            lblIP.ForeColor = Color.FromArgb(80, 80, 80);
            lblIP.Location = new Point(16, 48);
            lblIP.Name = "lblIP";
            lblIP.Size = new Size(130, 20);
            lblIP.Text = "Hugin Cihaz IP:";
            txtIP.Font = new Font("Segoe UI", 10F);
            txtIP.Location = new Point(150, 45);
            txtIP.Name = "txtIP";
            txtIP.Size = new Size(220, 25);
            txtIP.TabIndex = 0;

            // Port
            lblPort.Font = new Font("Segoe UI", 9F);
            lblPort.ForeColor = Color.FromArgb(80, 80, 80);
            lblPort.Location = new Point(16, 80);
            lblPort.Name = "lblPort";
            lblPort.Size = new Size(130, 20);
            lblPort.Text = "Hugin Port:";
            txtPort.Font = new Font("Segoe UI", 10F);
            txtPort.Location = new Point(150, 77);
            txtPort.Name = "txtPort";
            txtPort.Size = new Size(100, 25);
            txtPort.TabIndex = 1;

            // SoftwareId
            lblSoftwareId.Font = new Font("Segoe UI", 9F);
            lblSoftwareId.ForeColor = Color.FromArgb(80, 80, 80);
            lblSoftwareId.Location = new Point(16, 112);
            lblSoftwareId.Name = "lblSoftwareId";
            lblSoftwareId.Size = new Size(130, 20);
            lblSoftwareId.Text = "Vergi Numarası:";
            txtSoftwareId.Font = new Font("Segoe UI", 10F);
            txtSoftwareId.Location = new Point(150, 109);
            txtSoftwareId.Name = "txtSoftwareId";
            txtSoftwareId.Size = new Size(220, 25);
            txtSoftwareId.TabIndex = 2;

            // HardwareId (X-HardwareId MAC)
            lblHardwareId.Font = new Font("Segoe UI", 9F);
            lblHardwareId.ForeColor = Color.FromArgb(80, 80, 80);
            lblHardwareId.Location = new Point(16, 144);
            lblHardwareId.Name = "lblHardwareId";
            lblHardwareId.Size = new Size(130, 20);
            lblHardwareId.Text = "X-HardwareId (MAC):";
            txtHardwareId.Font = new Font("Segoe UI", 10F);
            txtHardwareId.Location = new Point(150, 141);
            txtHardwareId.Name = "txtHardwareId";
            txtHardwareId.Size = new Size(220, 25);
            txtHardwareId.TabIndex = 3;

            // SerialNo
            lblSerialNo.Font = new Font("Segoe UI", 9F);
            lblSerialNo.ForeColor = Color.FromArgb(80, 80, 80);
            lblSerialNo.Location = new Point(16, 176);
            lblSerialNo.Name = "lblSerialNo";
            lblSerialNo.Size = new Size(130, 20);
            lblSerialNo.Text = "X-SerialNo:";
            txtSerialNo.Font = new Font("Segoe UI", 10F);
            txtSerialNo.Location = new Point(150, 173);
            txtSerialNo.Name = "txtSerialNo";
            txtSerialNo.Size = new Size(220, 25);
            txtSerialNo.TabIndex = 4;

            // Buttons
            btnKaydet.BackColor = Color.FromArgb(16, 185, 129);
            btnKaydet.FlatAppearance.BorderSize = 0;
            btnKaydet.FlatStyle = FlatStyle.Flat;
            btnKaydet.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            btnKaydet.ForeColor = Color.White;
            btnKaydet.Location = new Point(150, 214);
            btnKaydet.Name = "btnKaydet";
            btnKaydet.Size = new Size(105, 38);
            btnKaydet.TabIndex = 6;
            btnKaydet.Text = "Kaydet";
            btnKaydet.UseVisualStyleBackColor = false;
            btnKaydet.Click += btnKaydet_Click;

            btnIptal.BackColor = Color.FromArgb(148, 163, 184);
            btnIptal.FlatAppearance.BorderSize = 0;
            btnIptal.FlatStyle = FlatStyle.Flat;
            btnIptal.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            btnIptal.ForeColor = Color.White;
            btnIptal.Location = new Point(265, 214);
            btnIptal.Name = "btnIptal";
            btnIptal.Size = new Size(105, 38);
            btnIptal.TabIndex = 7;
            btnIptal.Text = "İptal";
            btnIptal.UseVisualStyleBackColor = false;
            btnIptal.Click += btnIptal_Click;

            // Form
            this.AutoScaleDimensions = new SizeF(6, 13);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(245, 245, 245);
            this.ClientSize = new Size(390, 268);
            this.Controls.Add(lblTitle);
            this.Controls.Add(lblIP);
            this.Controls.Add(txtIP);
            this.Controls.Add(lblPort);
            this.Controls.Add(txtPort);
            this.Controls.Add(lblSoftwareId);
            this.Controls.Add(txtSoftwareId);
            this.Controls.Add(lblHardwareId);
            this.Controls.Add(txtHardwareId);
            this.Controls.Add(lblSerialNo);
            this.Controls.Add(txtSerialNo);
            this.Controls.Add(btnKaydet);
            this.Controls.Add(btnIptal);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAyarlar";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Ayarlar";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
