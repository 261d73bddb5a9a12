/*
 * Drives the close-password dialog from code. Each test gets a fresh config with ClosePassword
 * 4321, written before it and deleted after. Timers queued by Ui.OnOpen answer the modal Form2
 * from inside its own message loop.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace fenvilin.hugins1.gateway.Tests
{
    public class PasswordTests : IDisposable
    {
        /// <summary>
        /// This is the running test host's own config file, the one ConfigurationManager reads
        /// appSettings from.
        /// </summary>
        private readonly string config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath;

        public PasswordTests()
        {
            File.WriteAllText(config, "<configuration><appSettings><add key=\"ClosePassword\" value=\"4321\" /></appSettings></configuration>");
        }

        public void Dispose()
        {
            File.Delete(config);
        }

        [Fact]
        public void ClosingTheMainWindowNeedsThePasswordUnlessTheProgramExits()
        {
            using (Form1 main = new Form1())
            {
                int asked = 0;
                // Queued before the close, because ShowDialog blocks. Escape must leave isPassword
                // false, so the close is cancelled.
                Ui.OnOpen(f => f is Form2, f => { asked++; Ui.Raise(f, "OnKeyDown", new KeyEventArgs(Keys.Escape)); });
                Assert.True(Closing(main, CloseReason.UserClosing));

                // Each OnOpen serves one dialog, since its timer is disposed after the first
                // match, so the second close needs its own.
                Ui.OnOpen(f => f is Form2, f =>
                {
                    asked++;
                    f.Controls["txtSifre"].Text = "4321";
                    Ui.Raise(f, "OnKeyDown", new KeyEventArgs(Keys.Return));
                    f.Close(); // a refused password leaves the dialog open
                });
                Assert.False(Closing(main, CloseReason.UserClosing));

                // A close the program causes returns before Form2 is made; asked staying at 2
                // proves it.
                Assert.False(Closing(main, CloseReason.ApplicationExitCall));
                Assert.Equal(2, asked);
            }
        }

        [Fact]
        public void Form2AcceptsOnlyTheConfiguredPassword()
        {
            using (Form2 form = new Form2())
            {
                // Show makes the button selectable, which PerformClick needs, and lets Visible
                // tell whether the dialog closed.
                form.Show();
                Control box = form.Controls["txtSifre"], error = form.Controls["lblHata"];
                Button ok = (Button)form.Controls["btnTamam"];

                // The placeholder text counts as no password, just as a blank box does. Clearing
                // the error first proves each message is set anew.
                foreach (string empty in new[] { "Şifre giriniz", "" })
                {
                    box.Text = empty;
                    error.Text = "";
                    ok.PerformClick();
                    Assert.Equal("Lütfen şifrenizi giriniz.", error.Text);
                    Assert.True(form.Visible);
                }

                box.Text = "0000";
                ok.PerformClick();
                Assert.Equal("Girdiğiniz şifre hatalıdır. Lütfen tekrar deneyiniz.", error.Text);
                Assert.Equal("", box.Text);
                Assert.True(form.Visible);

                box.Text = "4321";
                ok.PerformClick();
                Assert.True(form.isPassword);
                Assert.False(form.Visible);
            }
        }

        private static bool Closing(Form form, CloseReason reason)
        {
            // Cancel starts false, so the returned value is only what the handlers set.
            FormClosingEventArgs e = new FormClosingEventArgs(reason, false);
            Ui.Raise(form, "OnFormClosing", e);
            return e.Cancel;
        }
    }
}
