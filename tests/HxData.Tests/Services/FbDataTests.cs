using System;
using System.Data;
using System.IO;
using System.Xml;
using SEQ_GUI.HxFbDataService;
using Xunit;

namespace HxData.Tests.Services
{
    [Collection("services")]
    public class FbDataTests
    {
        // Read as the sequencing windows read it: Base64 DataSet XML, first row of the first table.
        private static DataSet Defaults(string modelName)
        {
            string defaults;
            using (HxFbDataClient client = new HxFbDataClient(WcfBindingFactory.CreateHttpBinding(false), ServersFixture.Address("HxFbDataService.svc")))
                defaults = client.GetDefaults(modelName);
            DataSet set = new DataSet();
            using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(defaults)))
            using (XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                set.ReadXml(reader, XmlReadMode.Auto);
            return set;
        }

        [Fact]
        public void GetDefaultsReturnsTheModelsRow()
        {
            DataSet set = Defaults("FB20-D");
            Assert.Equal(1, set.Tables[0].Rows.Count);
            Assert.Equal(2, Convert.ToInt32(set.Tables[0].Rows[0]["COLD_SIDE_STARTS"]));
        }

        // The callers read Tables[0] unguarded and take no rows as "cold side starts 0".
        [Fact]
        public void GetDefaultsOfAnUnknownModelGivesAnEmptyTable()
        {
            Assert.Equal(0, Defaults("XX99-Q").Tables[0].Rows.Count);
        }
    }
}
