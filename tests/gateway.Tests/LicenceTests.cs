/*
 * Runs the licence code end to end. The first test goes through the real window, where a refusal
 * must end the program. The second calls SaveL with a POS config the test writes. Both read only
 * the log lines they produced to see what happened.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace fenvilin.hugins1.gateway.Tests
{
    /// <summary>
    /// The tests' config has no PingHost and no RESPOS connection string, so the licence check
    /// takes its offline branch and the database is found through RESPOS.exe.config.
    /// </summary>
    public class LicenceTests
    {
        [Fact]
        public void OfflineCheckRefusesWithoutActivationAndLeavesNone()
        {
            // Deleting first gives the check no stored activation to find; File.Delete does
            // nothing when the file is absent.
            File.Delete(Application.StartupPath + "\\dmdsti.dmg");
            long start = LogLength();
            Form1 form = null;
            // The form gets its own STA thread, so this thread can wait on it with a timeout. The
            // refused check's BeginInvoke of Application.Exit ends Application.Run and with it the
            // thread.
            Thread program = new Thread(() => { form = new Form1(); Application.Run(form); });
            program.SetApartmentState(ApartmentState.STA);
            program.Start();

            Assert.True(program.Join(TimeSpan.FromSeconds(60)), "a refused licence exits the program");
            Assert.Contains("Lisans: Offline lisans geçersiz! Kalan gün: -1", LogSince(start));
            // The check, run again directly, must still refuse, so the first run left nothing
            // behind that counts as a licence.
            Assert.False(DefaultProcess.GetAuthorityControl(form));
        }

        [Fact]
        public void SaveLSendsTheHeadOfficeFromThePosDatabase()
        {
            // The stand-in in stubs/sqlserver.py listens on 1433; the second entry is never used.
            string posConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RESPOS.exe.config");
            // The test config has no RESPOS entry, so GetConnectionString takes the first add
            // element of this file.
            File.WriteAllText(posConfig, "<configuration><connectionStrings>"
                + "<add name=\"Pos\" connectionString=\"Data Source=127.0.0.1,1433;User ID=pos;Password=pos\" />"
                + "<add name=\"Other\" connectionString=\"Data Source=127.0.0.1,1;User ID=pos;Password=pos\" />"
                + "</connectionStrings></configuration>");
            long start = LogLength();
            try
            {
                Assert.False(DefaultProcess.SaveL());
            }
            finally
            {
                File.Delete(posConfig);
            }

            string log = LogSince(start);
            // Contains matches exact text, so these fields must appear adjacent and in this order
            // in the payload.
            Assert.Contains("SaveL JSON payload = {\"Name\":\"Merkez Gıda Ticaret A.Ş.\",\"SignBoardName\":\"Merkez Market\",", log);
            Assert.Contains("\"CityId\":34,\"TownId\":1421,", log);
            // This matches the two-argument Logger.Log: message, ": ", then the exception's text,
            // which starts with its type name.
            Assert.Contains("SaveL hatası: System.Net.WebException", log);
        }

        private static long LogLength()
        {
            return File.Exists(Logger.LogFilePath) ? new FileInfo(Logger.LogFilePath).Length : 0;
        }

        private static string LogSince(long start)
        {
            using (FileStream log = File.OpenRead(Logger.LogFilePath))
            {
                // Skips what was there before; e.g. a 2048-byte log at the start leaves only text
                // appended from byte 2048 on.
                log.Seek(start, SeekOrigin.Begin);
                return new StreamReader(log).ReadToEnd();
            }
        }
    }
}
