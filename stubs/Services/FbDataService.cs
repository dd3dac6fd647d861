// Stand-in for the model-data server: the defaults of a model, read from its own data
// (Data/model-defaults.xml), sent as a Base64-encoded DataSet XML holding that model's rows.
using System;
using System.Data;
using System.IO;
using System.ServiceModel;
using SEQ_GUI.HxFbDataService;

namespace HxServices
{
    [StandIn(typeof(IHxFbData), "HxFbDataService.svc")]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class FbDataService : IHxFbData
    {
        private readonly DataTable defaults;

        public FbDataService(string dataFolder)
        {
            DataSet data = new DataSet();
            data.ReadXml(Path.Combine(dataFolder, "model-defaults.xml"), XmlReadMode.ReadSchema);
            defaults = data.Tables[0];
        }

        // An unknown model gives the table with no rows; the schema goes along so the table is there.
        public string GetDefaults(string modelName)
        {
            string key = (modelName ?? string.Empty).Trim();
            DataTable rows = defaults.Clone();
            foreach (DataRow row in defaults.Rows)
                if (string.Equals(Convert.ToString(row["MODEL_NAME"]).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    rows.ImportRow(row);
            DataSet answer = new DataSet(defaults.DataSet.DataSetName);
            answer.Tables.Add(rows);
            using (MemoryStream stream = new MemoryStream())
            {
                answer.WriteXml(stream, XmlWriteMode.WriteSchema);
                return Convert.ToBase64String(stream.ToArray());
            }
        }
    }
}
