/*
 * Decides whether the application may run on this machine, either by asking a remote server or,
 * when there is no network, by reading a local marker file. GetAuthorityControl first stores a
 * hardware-derived string in _BaseString and then chooses a path. On the online path,
 * CheckOnlineLicense calls GetL and, when the server has no record or reports it inactive, calls
 * SaveL to register company data from the database. On success it rewrites the marker file with
 * run flag 1, so that later offline starts pass. The static fields _BaseString, _DefDays and
 * _Runed are shared state: _BaseString must be set before SaveL or the file methods run, and
 * MakeHideFile writes whatever the other two hold at that moment.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace fenvilin.hugins1.gateway
{
    public class DefaultProcess
    {
        /// <summary>
        /// The marker file sits next to the executable and holds four ';'-separated fields: a tick
        /// count, a day count, a run flag and the base string.
        /// </summary>
        private static string _HideFilePath = Application.StartupPath + "\\dmdsti.dmg";
        private static string _BaseString;

        /// <summary>
        /// Returns true only when a network interface is available and a ping to the PingHost app
        /// setting succeeds within 1000 ms. Any exception from the ping gives false, which sends
        /// GetAuthorityControl to the offline branch.
        /// </summary>
        public static bool IsNetwork()
        {
            bool netControl = false;
            try
            {
                Ping pCheckTargetConnection = new Ping();
                PingReply prPingReply = pCheckTargetConnection.Send(ConfigurationManager.AppSettings["PingHost"], 1000);
                if (NetworkInterface.GetIsNetworkAvailable() && prPingReply != null && prPingReply.Status == IPStatus.Success)
                {
                    netControl = true;
                }
                else
                {
                    netControl = false;
                }
            }
            catch (Exception ec)
            {
                netControl = false;
            }
            return netControl;
        }

        /// <summary>
        /// Returns true only if the online check passes or, offline, the marker file reports run
        /// flag 1. The form is passed on so that CheckOnlineLicense can show its dialogs on the
        /// form's thread.
        /// </summary>
        public static bool GetAuthorityControl(Form1 form)
        {
            try
            {
                _BaseString = hModel.u("ab");

                // Without a base string there is nothing to match against the server record or the
                // file's fourth field, so access is denied at once.
                if (string.IsNullOrEmpty(_BaseString))
                {
                    Logger.Log("Lisans: Hardware hash alınamadı!");
                    return false;
                }

                Logger.Log("Lisans kontrolü başlatıldı. Hash: " + _BaseString);

                if (IsNetwork())
                {
                    if (CheckOnlineLicense(form))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    Logger.Log("Lisans: Ağ bağlantısı yok, offline kontrol yapılıyor...");
                    // Setting _DefDays to -1 first means that a missing file is created with day
                    // count -1 and DaysToEnd returns -1, which fails the test below. For example,
                    // with no file and _Runed still 0, the file becomes "ticks;-1;0;hash" and the
                    // result is false.
                    _DefDays = -1;
                    int daysToEnd = DaysToEnd();
                    // 99 is the value CheckHideFile returns when the stored run flag is 1. Any
                    // other value is rejected, including a positive day count: a file holding 30
                    // days that was written 5 days ago yields 25 and fails.
                    if (daysToEnd == 99)
                    {
                        Logger.Log("Lisans: Offline lisans geçerli.");
                        return true;
                    }
                    else
                    {
                        Logger.Log("Lisans: Offline lisans geçersiz! Kalan gün: " + daysToEnd);
                        return false;
                    }
                }
            }
            catch (Exception ec)
            {
                Logger.Log("Lisans kontrolü hatası", ec);
            }
            return false;
        }

        /// <summary>
        /// When rewriteFile is true, the file is rewritten from the current static fields before it
        /// is read back. The nullable argument is compared with true, so null behaves like false.
        /// </summary>
        private static int DaysToEnd(bool? rewriteFile = false)
        {
            FileInfo fileInfo = new FileInfo(_HideFilePath);
            if (!fileInfo.Exists)
            {
                MakeHideFile();
                // A newly created file is not read back; the caller gets the _DefDays value that
                // was just written.
                return _DefDays;
            }

            if (rewriteFile == true)
            {
                MakeHideFile();
            }

            // After a rewrite, this read reflects the fields just written. When CheckOnlineLicense
            // has set _Runed to 1, this yields 99.
            return CheckHideFile();
        }

        /// <summary>
        /// _DefDays and _Runed are written to the file by MakeHideFile and updated as a side effect
        /// of CheckHideFile. _Runed starts at 0 until something sets it.
        /// </summary>
        static int _DefDays;
        static int _Runed = 0;

        private static void MakeHideFile()
        {
            // The field order here must match the indexes CheckHideFile reads: 0 ticks, 1 days, 2
            // run flag, 3 base string.
            string dmpStr = DateTime.Now.Ticks.ToString() + ";";
            dmpStr += _DefDays.ToString() + ";" + _Runed.ToString() + ";" + _BaseString;
            FileReadWrite.WriteFile(_HideFilePath, dmpStr);
        }

        private static int CheckHideFile()
        {
            try
            {
                string fileText = FileReadWrite.ReadFile(_HideFilePath);
                string[] txts = fileText.Split(';');

                // A truncated or malformed file with fewer than four fields counts as invalid.
                if (txts.Length < 4)
                    return -1;

                // If the stored base string differs, nothing is parsed and the current _DefDays is
                // returned unchanged, which is -1 on the offline path.
                if (_BaseString == txts[3])
                {
                    int defDay = Convert.ToInt32(txts[1]);
                    // _Runed is overwritten from the file before any branch is taken, so the
                    // in-memory flag follows the file after this call.
                    _Runed = Convert.ToInt32(txts[2]);

                    if (_Runed == 1)
                    {
                        return 99;
                    }
                    else if (defDay <= 0)
                    {
                        // A zero or negative day count resets both fields to -1.
                        _Runed = -1;
                        _DefDays = -1;
                        return -1;
                    }
                    else
                    {
                        // Remaining days equal the stored days minus the whole-date distance
                        // between the write date and today. For example, 30 days written 3 days
                        // ago gives 27. Because of Math.Abs, a clock moved back 3 days also gives
                        // 27.
                        DateTime now = new DateTime(Convert.ToInt64(txts[0]));
                        long fark = Math.Abs((long)(DateTime.Now.Date - now.Date).TotalDays);
                        _DefDays = defDay - (int)fark;
                    }
                }

                return _DefDays;
            }
            catch (Exception)
            {
                // A non-numeric field or a read failure also yields -1.
                return -1;
            }
        }

        /// <summary>
        /// Sends the code as a query parameter and returns the server's JobModel. If the request
        /// fails, the body is empty or the JSON cannot be parsed, it returns the default object
        /// whose Job is "hh". Callers therefore treat "hh" as "no record" in all of these cases.
        /// Dates in the reply are read as day.month.year.
        /// </summary>
        public static JobModel GetL(string code)
        {
            JobModel job = new JobModel();
            job.Job = "hh";

            try
            {
                string url = "http://connect.zenvofen.com.tr/lsdfd/bbIngenico/?h=" + code;
                string result = "";

                using (WebResponse response = (WebRequest.Create(new Uri(url)) as HttpWebRequest).GetResponse())
                {
                    using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                    {
                        result = sr.ReadToEnd();
                    }
                }

                Logger.Log("Lisans: GetL ham yanıt - " + (result ?? "(null)"));

                if (!string.IsNullOrWhiteSpace(result))
                {
                    try
                    {
                        JobModel parsed = JsonConvert.DeserializeObject<JobModel>(result, new IsoDateTimeConverter
                        {
                            DateTimeFormat = "dd.MM.yyyy"
                        });
                        // A parsed reply replaces the default completely. If the JSON has no Job
                        // field, Job becomes null rather than "hh", and callers do not take their
                        // no-record branch.
                        if (parsed != null) job = parsed;
                    }
                    catch (Exception jex)
                    {
                        Logger.Log("Lisans: GetL JSON parse hatası - " + jex.Message + " | yanıt=" + result);
                    }
                }

                return job;
            }
            catch (Exception ex)
            {
                Logger.Log("Lisans: GetL HTTP hatası - " + ex.Message);
                return job;
            }
        }

        /// <summary>
        /// Reads the first COMPANIE row with a null BranchCode, builds an lcModel and sends it as
        /// JSON in the query string. It returns true whenever the HTTP request completes, whatever
        /// the reply says. It returns false when there is no connection string, when SignBoardName
        /// is empty, or on any exception.
        /// </summary>
        public static bool SaveL()
        {
            try
            {
                string cs = PcSettingsRepository.GetConnectionString();

                if (string.IsNullOrEmpty(cs))
                {
                    Logger.Log("Lisans: SaveL - DB connection string bulunamadı (local config + RESPOS.exe.config).");
                    return false;
                }

                lcModel lic = new lcModel();

                using (SqlConnection conn = new SqlConnection(cs))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand("select * from COMPANIE WHERE BranchCode is NULL", conn))
                    {
                        // A CommandTimeout of 0 makes SqlCommand wait without a time limit.
                        cmd.CommandTimeout = 0;
                        DataTable dataTable = new DataTable();
                        using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                        {
                            adapter.Fill(dataTable);
                        }

                        // With no matching row, the model's strings stay null, so the
                        // SignBoardName check below rejects the call.
                        if (dataTable.Rows.Count > 0)
                        {
                            DataRow row = dataTable.Rows[0];
                            lic.Name = row["Name"] as string ?? "";
                            lic.SignBoardName = row["SignBoardName"] as string ?? "";
                            // Reads a column named "Address " with a trailing space if the table
                            // has one, otherwise "Address".
                            lic.Address = (row.Table.Columns.Contains("Address ") ? row["Address "] : row["Address"]) as string ?? "";
                            lic.Phone = row["Phone"] as string ?? "";
                            lic.TaxOffice = row["TaxOffice"] as string ?? "";
                            // Database nulls in the id columns become 0.
                            lic.CityId = row["CityId"] != DBNull.Value ? Convert.ToInt32(row["CityId"]) : 0;
                            lic.TownId = row["TownId"] != DBNull.Value ? Convert.ToInt32(row["TownId"]) : 0;
                        }
                    }
                }

                if (string.IsNullOrEmpty(lic.SignBoardName))
                {
                    Logger.Log("Lisans: SaveL - COMPANIE tablosunda SignBoardName boş, sunucu kaydı yapılamaz.");
                    return false;
                }

                lic.TaxNo = "1234567890";

                // CreatedOn olarak _BaseString (cihaz identify hash) kullanılıyor.
                lic.CreatedOn = _BaseString;

                // CashDriverType her zaman HUGINS1
                lic.CashDriverType = "HUGINS1";

                // Ignoring nulls leaves unset properties out of the payload entirely.
                JsonSerializerSettings jsonSettings = new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                };

                string table = JsonConvert.SerializeObject(lic, jsonSettings);
                Logger.Log("Lisans: SaveL JSON payload = " + table);

                string url = "http://connect.zenvofen.com.tr/lsdfd/ssIngenico/?h=" + table;
                string result = "";

                using (WebResponse response = (WebRequest.Create(new Uri(url)) as HttpWebRequest).GetResponse())
                {
                    using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                    {
                        result = sr.ReadToEnd();
                    }
                }

                Logger.Log("Lisans: SaveL sunucu yanıtı - '" + (result ?? "(null)") + "' (Şirket=" + lic.SignBoardName + ", TaxNo=" + lic.TaxNo + ")");
                // The reply body is only logged; success means only that the request completed
                // without an exception.
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log("Lisans: SaveL hatası", ex);
                return false;
            }
        }

        /// <summary>
        /// Runs these checks in order: look up the record and register it if missing, reject a
        /// driver type other than the expected one, and re-register and re-query if the record is
        /// inactive. After that re-query it checks the driver type again, then marks the marker
        /// file as run. Every rejection shows a dialog through owner.Invoke, which runs it on the
        /// form's thread, and returns false.
        /// </summary>
        private static bool CheckOnlineLicense(Form1 owner)
        {
            try
            {
                string code = hModel.u("ab");

                JobModel gCode = GetL(code);
                Logger.Log("Lisans: Sunucu yanıtı - Job:" + (gCode.Job ?? "null") + " IsActive:" + gCode.IsActive + " CashDriverType:" + (gCode.CashDriverType ?? "null"));

                // Job="hh" -> bu cihaz için kayıt yok: oluştur ve kullanıcıyı bilgilendir.
                if (gCode.Job == "hh")
                {
                    Logger.Log("Lisans: Sunucuda HUGINS1 kaydı bulunamadı, kayıt oluşturuluyor...");
                    // Registration happens only when the first lookup returned the no-record
                    // value.
                    if (!SaveL())
                    {
                        Logger.Log("Lisans: SaveL başarısız oldu, kayıt oluşturulamadı.");
                        owner.Invoke(new MethodInvoker(() =>
                            MessageBox.Show("Lisans kaydı oluşturulamadı!\nLütfen internet bağlantınızı kontrol edin veya yetkili kişiyle iletişime geçiniz.",
                                "Lisans Kayıt Hatası", MessageBoxButtons.OK, MessageBoxIcon.Error)));
                        return false;
                    }
                    // SaveL başarılıysa yeniden sor; kayıt hâlâ yoksa MessageBox göster.
                    Logger.Log("Lisans: SaveL başarılı, lisans yeniden sorgulanıyor...");
                    // The record is looked up again after registration. If it is still missing,
                    // the method stops and asks the user to contact someone authorised.
                    gCode = GetL(code);
                    Logger.Log("Lisans: Yeniden sorgu yanıtı - Job:" + (gCode.Job ?? "null") + " IsActive:" + gCode.IsActive + " CashDriverType:" + (gCode.CashDriverType ?? "null"));
                    if (gCode.Job == "hh")
                    {
                        Logger.Log("Lisans: Kayıt sonrası hala bulunamadı, yetkili müdahalesi gerekiyor.");
                        owner.Invoke(new MethodInvoker(() =>
                            MessageBox.Show("Bu cihaz için HUGINS1 lisansı oluşturuldu fakat henüz aktif değil.\nLütfen yetkili kişiyle iletişime geçiniz.",
                                "Lisans Aktivasyon Bekliyor", MessageBoxButtons.OK, MessageBoxIcon.Information)));
                        return false;
                    }
                }

                // Cihaz türü HUGINS1 değilse farklı bir driver'a ait kayıt: pasif say.
                if (!string.IsNullOrEmpty(gCode.CashDriverType) && gCode.CashDriverType != "HUGINS1")
                {
                    Logger.Log("Lisans: Cihaz türü uyumsuz! Beklenen: HUGINS1, Gelen: " + gCode.CashDriverType);
                    owner.Invoke(new MethodInvoker(() =>
                        MessageBox.Show("Bu lisans farklı bir cihaz türüne ait!\n\nBeklenen: HUGINS1\nMevcut: " + gCode.CashDriverType,
                            "Lisans Hatası", MessageBoxButtons.OK, MessageBoxIcon.Error)));
                    return false;
                }

                // IsActive=false -> lisans aktif değil.
                if (!gCode.IsActive)
                {
                    Logger.Log("Lisans: Lisans aktif değil, SaveL ile sunucuya güncel kayıt gönderiliyor...");
                    // An inactive record is registered again. If that succeeds and the new lookup
                    // reports active, execution falls through to the final checks instead of
                    // returning.
                    bool saveResult = SaveL();
                    Logger.Log("Lisans: SaveL (inactive branch) sonucu = " + saveResult);

                    // SaveL başarılı olduysa tekrar sorgulamayı dene — yetkilinin aktive edilmiş olma ihtimali var.
                    if (saveResult)
                    {
                        gCode = GetL(code);
                        Logger.Log("Lisans: SaveL sonrası yeniden sorgu - Job:" + (gCode.Job ?? "null") + " IsActive:" + gCode.IsActive + " CashDriverType:" + (gCode.CashDriverType ?? "null"));
                        if (gCode.IsActive)
                        {
                            // Artık aktif — devam et, bu akışı sonlandırma.
                            Logger.Log("Lisans: SaveL sonrası lisans aktive edildi.");
                        }
                        else
                        {
                            owner.Invoke(new MethodInvoker(() =>
                                MessageBox.Show("HUGINS1 lisans kaydı sunucuya gönderildi fakat henüz aktif değil.\nYetkilinin lisansı aktive etmesini bekleyin, sonra uygulamayı yeniden başlatın.",
                                    "Lisans Aktivasyon Bekliyor", MessageBoxButtons.OK, MessageBoxIcon.Information)));
                            return false;
                        }
                    }
                    else
                    {
                        owner.Invoke(new MethodInvoker(() =>
                            MessageBox.Show("HUGINS1 lisansı aktif değil ve sunucuya kayıt gönderilemedi.\nLütfen yetkili kişiyle iletişime geçiniz.",
                                "Lisans Pasif", MessageBoxButtons.OK, MessageBoxIcon.Error)));
                        return false;
                    }
                }

                // Tüm kontroller geçti (veya sonradan aktive edildi)
                // Son bir kez daha CashDriverType kontrolü (SaveL sonrası güncellenmiş olabilir)
                if (!string.IsNullOrEmpty(gCode.CashDriverType) && gCode.CashDriverType != "HUGINS1")
                {
                    // This check is repeated because gCode may have been replaced by the re-query
                    // in the inactive branch.
                    Logger.Log("Lisans: (yeniden kontrol) Cihaz türü uyumsuz! Beklenen: HUGINS1, Gelen: " + gCode.CashDriverType);
                    owner.Invoke(new MethodInvoker(() =>
                        MessageBox.Show("Bu lisans farklı bir cihaz türüne ait!\n\nBeklenen: HUGINS1\nMevcut: " + gCode.CashDriverType,
                            "Lisans Hatası", MessageBoxButtons.OK, MessageBoxIcon.Error)));
                    return false;
                }

                // Setting _Runed to 1 and _DefDays to -1 before DaysToEnd(true) means the
                // rewritten file holds "ticks;-1;1;hash". A later offline start then reads run
                // flag 1 and receives 99.
                _Runed = 1;
                _DefDays = -1;
                DaysToEnd(true);
                Logger.Log("Lisans: HUGINS1 lisansı doğrulandı.");
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log("Lisans doğrulama hatası", ex);
                return false;
            }
        }
    }

    /// <summary>
    /// The shape of the server reply read by GetL. A Job value of "hh" means no record, and
    /// IsActive together with CashDriverType decide whether CheckOnlineLicense accepts the record.
    /// </summary>
    public class JobModel
    {
        public string Job { get; set; }
        public bool IsActive { get; set; }
        public DateTime? EndDate { get; set; }
        public string CashDriverType { get; set; }
    }

    /// <summary>
    /// The payload SaveL serializes. It holds company fields copied from the COMPANIE row plus
    /// values that SaveL sets itself.
    /// </summary>
    public class lcModel
    {
        public string Name { get; set; }
        public string SignBoardName { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string TaxNo { get; set; }
        public string TaxOffice { get; set; }
        public int CityId { get; set; }
        public int TownId { get; set; }
        public string CreatedOn { get; set; }
        public string CashDriverType { get; set; }
    }
}
