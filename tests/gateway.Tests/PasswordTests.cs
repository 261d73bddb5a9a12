using System.Windows.Forms;
using Xunit;

namespace fenvilin.hugins1.gateway.Tests
{
    public class PasswordTests
    {
        [Fact]
        public void ClosingTheMainWindowNeedsThePasswordUnlessTheProgramExits()
        {
            using (Form1 main = new Form1())
            {
                int asked = 0;
                Ui.OnOpen(f => f is Form2, f => { asked++; Ui.Raise(f, "OnKeyDown", new KeyEventArgs(Keys.Escape)); });
                Assert.True(Closing(main, CloseReason.UserClosing));

                Ui.OnOpen(f => f is Form2, f =>
                {
                    asked++;
                    f.Controls["textBox1"].Text = "0000";
                    Ui.Raise(f, "OnKeyDown", new KeyEventArgs(Keys.Return));
                });
                Assert.False(Closing(main, CloseReason.UserClosing));

                Assert.False(Closing(main, CloseReason.ApplicationExitCall));
                Assert.Equal(2, asked);
            }
        }

        [Fact]
        public void Form2AcceptsOnlyTheAuthorisedPassword()
        {
            using (Form2 form = new Form2())
            {
                form.Show();
                Control box = form.Controls["textBox1"], error = form.Controls["lblHata"];
                Button ok = (Button)form.Controls["button6"];

                foreach (string empty in new[] { "Şifre giriniz", "" })
                {
                    box.Text = empty;
                    error.Text = "";
                    ok.PerformClick();
                    Assert.Equal("Lütfen şifrenizi giriniz.", error.Text);
                    Assert.True(form.Visible);
                }

                box.Text = "1234";
                ok.PerformClick();
                Assert.Equal("Girdiğiniz şifre hatalıdır. Lütfen tekrar deneyiniz.", error.Text);
                Assert.Equal("", box.Text);
                Assert.True(form.Visible);

                box.Text = "0000";
                ok.PerformClick();
                Assert.True(form.isPassword);
                Assert.False(form.Visible);
            }
        }

        private static bool Closing(Form form, CloseReason reason)
        {
            FormClosingEventArgs e = new FormClosingEventArgs(reason, false);
            Ui.Raise(form, "OnFormClosing", e);
            return e.Cancel;
        }
    }
}
