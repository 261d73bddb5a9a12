/*
 * Deserialises sample JSON into the response models and serialises enums with Newtonsoft.Json.
 * This pins how the models map nested data, missing data and raw values.
 */
using fenvilin.hugins1.gateway.Model;
using Newtonsoft.Json;
using Xunit;

namespace fenvilin.hugins1.gateway.Tests
{
    public class ModelTests
    {
        [Fact]
        public void SettingsResponseReadsThroughItsConvenienceProperties()
        {
            // The values sit under data, and SerialNo, Merchant and Departments reach into it, so
            // they are read without going through Data.
            var response = JsonConvert.DeserializeObject<SettingsResponse>(
                "{\"data\":{\"serialNo\":\"HG0001\",\"merchant\":{\"header\":[\"MERKEZ MARKET\",\"KADIKOY\"]},\"departments\":[{},{},{}]}}");

            Assert.Equal("HG0001", response.SerialNo);
            Assert.Equal(new[] { "MERKEZ MARKET", "KADIKOY" }, response.Merchant.Header);
            Assert.Null(response.Merchant.EInvoiceUser);
            Assert.Equal(3, response.Departments.Count);

            // With no data object at all, the same properties give null rather than throwing.
            var empty = JsonConvert.DeserializeObject<SettingsResponse>("{}");
            Assert.Null(empty.SerialNo);
            Assert.Null(empty.Merchant);
            Assert.Null(empty.Departments);
        }

        [Fact]
        public void XReportKeepsVoidAndTopSatAsSent()
        {
            var report = JsonConvert.DeserializeObject<XReportResponse>("{\"data\":{\"void\":{},\"topSat\":\"1234.50\"}}");

            Assert.NotNull(report.Data.Void);
            // topSat stays the exact text, trailing zero included, so it is not parsed as a
            // number.
            Assert.Equal("1234.50", report.Data.TopSat);
        }

        [Fact]
        public void EnumsSerializeAsTheirNumbers()
        {
            // Without a string converter, Newtonsoft writes enums as their numbers: MOBILE is 11
            // and CHARGE_ACCOUNT is 3.
            Assert.Equal("[11,3]", JsonConvert.SerializeObject(new object[] { PaymentType.MOBILE, DocCategory.CHARGE_ACCOUNT }));
        }
    }
}
