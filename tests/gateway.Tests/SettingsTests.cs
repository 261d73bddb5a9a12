/*
 * Opens FormAyarlar through Form1's button and saves a HardwareId. The save must write the value
 * trimmed to the exe config only when that key already exists there. Otherwise it must fail, keep
 * the form open and create no file.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace fenvilin.hugins1.gateway.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void AyarlarSavesHardwareIdOnlyWhereTheKeyExists()
        {
            string path = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath;
            File.WriteAllText(path, "<configuration><appSettings><add key=\"HardwareId\" value=\"\" /></appSettings></configuration>");
            try
            {
                bool saved = false;
                string caption = null;
                Ui.OnOpen(f => f is FormAyarlar, f =>
                {
                    // Queued before the click, because the save shows a modal message box; its
                    // caption tells success from failure.
                    Ui.OnOpen(Ui.IsMessageBox, box => { caption = box.Text; box.Close(); });
                    // The surrounding spaces must be trimmed, so the config ends up holding
                    // AA-BB-CC-DD-EE-FF.
                    f.Controls["txtHardwareId"].Text = "  AA-BB-CC-DD-EE-FF ";
                    ((Button)f.Controls["btnKaydet"]).PerformClick();
                    saved = ((FormAyarlar)f).Saved;
                });
                // The click handler opens FormAyarlar with ShowDialog, so the OnOpen above runs
                // while this call blocks.
                using (Form1 main = new Form1())
                    Ui.Raise(main.Controls["btnAyarlar"], "OnClick", EventArgs.Empty);

                Assert.True(saved);
                Assert.Equal("Ayarlar", caption);
                Assert.Equal("AA-BB-CC-DD-EE-FF", ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)
                    .AppSettings.Settings["HardwareId"].Value);
                using (FormAyarlar reopened = new FormAyarlar())
                    Assert.Equal("AA-BB-CC-DD-EE-FF", reopened.Controls["txtHardwareId"].Text);

                // With the config deleted the key is gone, so the next save must be refused.
                File.Delete(path);
                using (FormAyarlar form = new FormAyarlar())
                {
                    form.Show();
                    form.Controls["txtHardwareId"].Text = "11-22";
                    Ui.OnOpen(Ui.IsMessageBox, box => { caption = box.Text; box.Close(); });
                    ((Button)form.Controls["btnKaydet"]).PerformClick();
                    Assert.False(form.Saved);
                    Assert.True(form.Visible);
                }
                Assert.Equal("Hata", caption);
                Assert.False(File.Exists(path));
            }
            finally
            {
                // Removes the config even if an assert above failed, so other tests start without
                // it.
                File.Delete(path);
            }
        }
    }
}
