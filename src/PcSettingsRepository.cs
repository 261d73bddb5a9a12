using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace fenvilin.hugins1.gateway
{
    public static class PcSettingsRepository
    {
        /// <summary>
        /// The POS database's connection string: this program's "RESPOS" entry, else the first
        /// connection string of RESPOS.exe.config in the program's folder, else empty.
        /// </summary>
        public static string GetConnectionString()
        {
            string cs = ConfigurationManager.ConnectionStrings["RESPOS"]?.ConnectionString;
            if (!string.IsNullOrEmpty(cs))
                return cs;

            string posConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RESPOS.exe.config");
            if (!File.Exists(posConfig))
                return "";
            XElement add = XDocument.Load(posConfig).Descendants("connectionStrings").Elements("add").FirstOrDefault();
            return (string)add?.Attribute("connectionString") ?? "";
        }
    }
}
