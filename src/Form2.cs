using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace fenvilin.hugins1.gateway
{
    public partial class Form2 : Form
    {
        /// <summary>
        /// Set true only by a matching password. Escape sets it false.
        /// </summary>
        public bool isPassword;
        private const string Placeholder = "Şifre giriniz";

        public Form2()
        {
            InitializeComponent();
            textBox1.Text = Placeholder;
            textBox1.ForeColor = Color.Gray;
            // Shows the placeholder in clear text, overriding the designer's '*'.
            textBox1.PasswordChar = '\0';
            textBox1.Enter += (s, ev) =>
            {
                // Clears only the placeholder, so typed text survives refocus.
                if (textBox1.Text == Placeholder)
                {
                    textBox1.Text = "";
                    textBox1.ForeColor = Color.Black;
                    textBox1.PasswordChar = '*';
                }
            };
            textBox1.Leave += (s, ev) =>
            {
                if (string.IsNullOrEmpty(textBox1.Text))
                {
                    textBox1.PasswordChar = '\0';
                    textBox1.ForeColor = Color.Gray;
                    textBox1.Text = Placeholder;
                }
            };
        }

        private void button6_Click(object sender, EventArgs e)
        {
            SifreKontrol();
        }

        /// <summary>
        /// KeyPreview routes keys here before the text box gets them.
        /// </summary>
        private void Form2_KeyDown(object sender, KeyEventArgs e)
        {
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
            // The placeholder counts as empty, so it is never checked as a password.
            if (string.IsNullOrEmpty(textBox1.Text) || textBox1.Text == Placeholder)
            {
                lblHata.Text = "Lütfen şifrenizi giriniz.";
                textBox1.Focus();
                return;
            }

            // The password is the ClosePassword setting, read from the file so that a change applies at once.
            if (textBox1.Text == ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)
                .AppSettings.Settings["ClosePassword"]?.Value)
            {
                isPassword = true;
                this.Close();
            }
            else
            {
                lblHata.Text = "Girdiğiniz şifre hatalıdır. Lütfen tekrar deneyiniz.";
                textBox1.Clear();
                textBox1.Focus();
            }
        }
    }
}
