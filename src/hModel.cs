using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace fenvilin.hugins1.gateway
{
    /// <summary>
    /// Hardware hash that the licence file and the licence server's requests carry.
    /// </summary>
    public static class hModel
    {
        /// <summary>
        /// SHA-256 in hex of the text with this machine's name and the MAC address of its first
        /// network interface that has one; empty when no MAC address can be read.
        /// </summary>
        public static string u(string text)
        {
            try
            {
                string mac = NetworkInterface.GetAllNetworkInterfaces()
                    .Select(n => n.GetPhysicalAddress().ToString())
                    .FirstOrDefault(a => a.Trim('0').Length > 0);
                if (mac == null)
                    return "";

                using (SHA256 sha = SHA256.Create())
                {
                    byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text + ";" + Environment.MachineName + ";" + mac));
                    return BitConverter.ToString(hash).Replace("-", "");
                }
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
