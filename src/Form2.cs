/*
 * Runs a modal password prompt whose result is the public isPassword flag. The Return key or the
 * Tamam button runs SifreKontrol, which compares the typed text with the ClosePassword app
 * setting. On a match it sets the flag and closes the form; on a mismatch it shows an error and
 * clears the box. Escape closes the form with the flag false. While the box is empty and
 * unfocused, it shows a grey, unmasked placeholder, and the Enter and Leave handlers swap between
 * that and masked input.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace fenvilin.hugins1.gateway
{
    public partial class Form2 : Form
    {
        /// <summary>
        /// Becomes true only when SifreKontrol finds a match, so closing by Escape or by the title
        /// bar leaves it false.
        /// </summary>
        public bool isPassword;
        private const string Placeholder = "Şifre giriniz";

        public Form2()
        {
            InitializeComponent();
            txtSifre.Text = Placeholder;
            txtSifre.ForeColor = Color.Gray;
            // A PasswordChar of '\0' turns masking off so the placeholder can be read; it
            // overrides the '*' set in InitializeComponent until the box gains focus.
            txtSifre.PasswordChar = '\0';
            txtSifre.Enter += (s, ev) =>
            {
                if (txtSifre.Text == Placeholder)
                {
                    txtSifre.Text = "";
                    txtSifre.ForeColor = Color.Black;
                    txtSifre.PasswordChar = '*';
                }
            };
            txtSifre.Leave += (s, ev) =>
            {
                // The placeholder comes back only when the box is empty, so typed text survives
                // losing focus.
                if (string.IsNullOrEmpty(txtSifre.Text))
                {
                    txtSifre.PasswordChar = '\0';
                    txtSifre.ForeColor = Color.Gray;
                    txtSifre.Text = Placeholder;
                }
            };
        }

        private void btnTamam_Click(object sender, EventArgs e)
        {
            SifreKontrol();
        }

        private void Form2_KeyDown(object sender, KeyEventArgs e)
        {
            // Return reaches this handler even while the textbox has focus because the designer
            // sets KeyPreview on the form.
            if (e.KeyCode == Keys.Return)
            {
                SifreKontrol();
            }
            if (e.KeyCode == Keys.Escape)
            {
                isPassword = false;
                this.Close();
            }
        }

        private void SifreKontrol()
        {
            // The placeholder test stops the grey hint itself from being checked as a password
            // when the button is clicked while the hint is showing.
            if (string.IsNullOrEmpty(txtSifre.Text) || txtSifre.Text == Placeholder)
            {
                lblHata.Text = "Lütfen şifrenizi giriniz.";
                txtSifre.Focus();
                return;
            }

            // The password is the ClosePassword setting, read from the file so that a change applies at once.
            if (txtSifre.Text == ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)
                .AppSettings.Settings["ClosePassword"]?.Value)
            {
                isPassword = true;
                this.Close();
            }
            else
            {
                lblHata.Text = "Girdiğiniz şifre hatalıdır. Lütfen tekrar deneyiniz.";
                txtSifre.Clear();
                txtSifre.Focus();
            }
        }
    }
}
