/*
 * Defines the Newtonsoft.Json shapes for reading and updating register settings. SettingsResponse
 * holds the payload under the "data" key as SettingsData. Its get-only pass-through properties
 * expose SerialNo, FiscalizationDate, LicenceExpirationDate, Merchant and Departments.
 * UpdateSettingsRequest reuses the MerchantInfo and DepartmentInfo types, so values read from a
 * response can be sent back unchanged.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace fenvilin.hugins1.gateway.Model
{
    /// <summary>
    /// Merchant (Mükellef) bilgileri
    /// </summary>
    public class MerchantInfo
    {
        [JsonProperty("taxName")]
        public string TaxName { get; set; }

        [JsonProperty("taxId")]
        public string TaxId { get; set; }

        [JsonProperty("taxOffice")]
        public string TaxOffice { get; set; }

        [JsonProperty("header")]
        public List<string> Header { get; set; }

        [JsonProperty("footer")]
        public List<string> Footer { get; set; }

        [JsonProperty("website")]
        public string Website { get; set; }

        [JsonProperty("mersisNo")]
        public string MersisNo { get; set; }

        /// <summary>
        /// Nullable, so a missing "eInvoiceUser" key deserializes to null instead of false, and
        /// callers can tell "not sent" apart from false.
        /// </summary>
        [JsonProperty("eInvoiceUser")]
        public bool? EInvoiceUser { get; set; }
    }

    /// <summary>
    /// Yazar Kasa Ayarları Yanıtı (flat format)
    /// </summary>
    public class SettingsResponse : BaseResponse
    {
        /// <summary>
        /// Only this property is filled by deserialization, since the ones below have no setter.
        /// Each of them reads through Data and yields null while Data is null.
        /// </summary>
        [JsonProperty("data")]
        public SettingsData Data { get; set; }

        /// <summary>Seri numarası (convenience)</summary>
        public string SerialNo => Data?.SerialNo;
        /// <summary>Fiscalization tarihi (convenience)</summary>
        public string FiscalizationDate => Data?.FiscalizationDate;
        /// <summary>Licence expiration (convenience)</summary>
        public string LicenceExpirationDate => Data?.LicenceExpirationDate;
        /// <summary>Merchant bilgileri (convenience)</summary>
        public MerchantInfo Merchant => Data?.Merchant;
        /// <summary>Departman bilgileri (convenience)</summary>
        public List<DepartmentInfo> Departments => Data?.Departments;
    }

    /// <summary>
    /// Settings Response data wrapper
    /// </summary>
    public class SettingsData
    {
        [JsonProperty("serialNo")]
        public string SerialNo { get; set; }

        /// <summary>
        /// Dates stay raw strings; nothing here parses them, so their format is whatever the
        /// payload carries.
        /// </summary>
        [JsonProperty("fiscalizationDate")]
        public string FiscalizationDate { get; set; }

        [JsonProperty("licenceExpirationDate")]
        public string LicenceExpirationDate { get; set; }

        [JsonProperty("merchant")]
        public MerchantInfo Merchant { get; set; }

        [JsonProperty("departments")]
        public List<DepartmentInfo> Departments { get; set; }
    }

    /// <summary>
    /// Settings Güncelleme İsteği
    /// </summary>
    public class UpdateSettingsRequest
    {
        /// <summary>
        /// Uses the same "merchant" and "departments" keys as SettingsData.
        /// </summary>
        [JsonProperty("merchant")]
        public MerchantInfo Merchant { get; set; }

        [JsonProperty("departments")]
        public List<DepartmentInfo> Departments { get; set; }
    }
}
