using System;
using System.Threading;
using System.Windows.Forms;

namespace fenvilin.hugins1.gateway
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The licence check runs off the UI thread, so the ping, the web requests and the database
        /// read don't freeze the window; a refusal exits through the form's own thread.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {
            new Thread(() =>
            {
                if (!DefaultProcess.GetAuthorityControl(this))
                    BeginInvoke(new MethodInvoker(Application.Exit));
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Closing by the user needs the authorised password (Form2); an exit the program causes
        /// does not ask.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing)
                return;
            using (Form2 form2 = new Form2())
            {
                form2.ShowDialog(this);
                e.Cancel = !form2.isPassword;
            }
        }

        private void btnAyarlar_Click(object sender, EventArgs e)
        {
            using (FormAyarlar formAyarlar = new FormAyarlar())
            {
                formAyarlar.ShowDialog(this);
            }
        }
    }
}
