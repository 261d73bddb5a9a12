using Newtonsoft.Json;
using System.Collections.Generic;

namespace fenvilin.hugins1.gateway.Model
{
    /// <summary>
    /// X Raporu veri yapısı
    /// </summary>
    public class XReportData
    {
        /// <summary>Rapor başlığı</summary>
        [JsonProperty("reportHeader")]
        public ReportHeader ReportHeader { get; set; }

        /// <summary>Brüt satış özeti</summary>
        [JsonProperty("grossSales")]
        public SalesSummary GrossSales { get; set; }

        /// <summary>İptal özeti</summary>
        [JsonProperty("void")]
        public SalesSummary Void { get; set; }

        /// <summary>İndirim özeti</summary>
        [JsonProperty("discount")]
        public SalesSummary Discount { get; set; }

        /// <summary>
        /// Kept as a string, so the total arrives exactly as sent and any numeric parsing falls to
        /// the caller.
        /// </summary>
        [JsonProperty("topSat")]
        public string TopSat { get; set; }

        [JsonProperty("topKdv")]
        public string TopKdv { get; set; }

        /// <summary>Departman bazlı satışlar</summary>
        [JsonProperty("departmentSales")]
        public List<DepartmentSale> DepartmentSales { get; set; }

        /// <summary>KDV oranlarına göre satışlar</summary>
        [JsonProperty("vatSales")]
        public List<VatSale> VatSales { get; set; }
    }

    /// <summary>
    /// X Raporu API Yanıtı
    /// </summary>
    public class XReportResponse : BaseResponse
    {
        /// <summary>
        /// The X and Z report responses both deserialize their "data" object into the same
        /// XReportData shape.
        /// </summary>
        [JsonProperty("data")]
        public XReportData Data { get; set; }
    }

    /// <summary>
    /// Z Raporu API Yanıtı
    /// </summary>
    public class ZReportResponse : BaseResponse
    {
        /// <summary>
        /// Reuses XReportData, so any field added for X reports also appears on Z report responses.
        /// </summary>
        [JsonProperty("data")]
        public XReportData Data { get; set; }
    }
}
