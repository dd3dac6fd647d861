using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using HxData.Model;
using Xunit;
using SerializedModelComb = IxdeTec.LiteWeight.Serialize.ModelComb;

namespace HxData.Tests.Data
{
    public class ModelDataTests
    {
        /// <summary>A model of family GX with one combination, its control, plate and channel constants.</summary>
        internal static void AddModel(TestDatabase db)
        {
            // Family code 0 is GX and code 9 is UX. The model points at id 3, so it belongs to GX.
            db.Execute("INSERT INTO FamilyCode (codeId, code, label) VALUES (3, 0, 'GX'), (4, 9, 'UX')");
            db.Execute("INSERT INTO GasketFlowCode (codeId, code, label) VALUES (5, 1, 'Diagonal')");
            db.Execute("INSERT INTO FlowDiverter (flowDiverterId, flowDiverter) VALUES (6, 'Standard')");
            // Key chain: model 10 owns control 11 and combination 20. Combination 20 owns plate
            // constant 30 and channel 40, and channel 40 uses diverter 6.
            db.Execute("INSERT INTO Model (modelId, model, familyCodeId) VALUES (10, 42, 3)");
            db.Execute("INSERT INTO ModelControl (modelControlId, modelId, maxNoPlates, maxPasses, productionLocationBitMask) VALUES (11, 10, 300, 4, 1)");
            db.Execute("INSERT INTO ModelComb (modelCombId, modelId, nominalModel, gasketFlowCodeId) VALUES (20, 10, 'GX-42', 5)");
            db.Execute("INSERT INTO PlateConstant (plateConstantId, modelCombId, effectiveDate, Length, Width, AllowablePressure, DepthHeight, AreaCoefficient) VALUES (30, 20, '2001-01-01 00:00:00', 1.2, 0.4, 16, 3.5, 1.15)");
            db.Execute("INSERT INTO ChnlConstant (chnlConstantId, modelCombId, flowDiverterId, chnlName, effectiveDate, portDiameter, noNu, cNu, crNu1, xNu0, noFp, cFp) VALUES (40, 20, 6, 'H', '2001-01-01 00:00:00', 0.1, 1, 0.3, 500, 0.7, 1, 2.5)");
            // Cost type 1 and a 1200 cost for model 10 at location bit 1.
            db.Execute("INSERT INTO CostType (costTypeId, enumValue) VALUES (1, 1)");
            db.Execute("INSERT INTO ModelCost (modelCostId, modelId, costTypeId, cost, divisor, effectiveDate, productionLocationBitMask) VALUES (50, 10, 1, 1200, 1, '2001-01-01 00:00:00', 1)");
        }

        [Fact]
        public void TheDatabaseContextFillsTheListsAndTheModelLoadsItsRows()
        {
            using (var db = new TestDatabase())
            {
                AddModel(db);

                var context = new CurrencyRepository();
                Assert.Equal(new[] { "GX", "UX" }, context.FamilyCodes.Select(f => f.label));
                var model = context.Models.Single();

                Assert.Equal(FamilyCodes.GX, model.FamilyCode.Code);
                var comb = model.ModelCombs.Single();
                Assert.Equal("GX-42", comb.nominalModel);
                Assert.Equal(1.2, comb.GetPlateConstant().Length);
                var channel = comb.GetChnlConstants().Single();
                Assert.Equal("Standard", channel.FlowDiverter.flowDiverter);
                // crNu has four slots. Only crNu1 is stored; the other three read back as -1.
                Assert.Equal(new[] { 500d, -1, -1, -1 }, channel.crNu);
                Assert.Equal(300, model.ModelControls.Single().maxNoPlates);
                // Cost rows are found by the model's own key column.
                Assert.Equal(1200, model.CostDetails.Single().cost);
            }
        }

        [Fact]
        public void ADesignSetFileLoadsAsADuplicateModel()
        {
            using (var db = new TestDatabase())
            {
                AddModel(db);
                var context = new CurrencyCatalog();
                var comb = context.ModelCombs.Single();
                // The temp file is deleted in the finally block, even when an assertion fails.
                string file = Path.GetTempFileName();
                try
                {
                    // A Design-Set file as the design tool writes it, flow type included.
                    var written = new SerializedModelComb(comb, comb.Model.ModelControls.Single()) { FlowTypeCode = 1 };
                    // The same serializer type writes and reads, so the file round-trips the list
                    // as written.
                    var serializer = new XmlSerializer(typeof(List<SerializedModelComb>));
                    using (var writer = new StreamWriter(file))
                        serializer.Serialize(writer, new List<SerializedModelComb> { written });

                    List<SerializedModelComb> loaded;
                    using (var reader = new StreamReader(file))
                        loaded = (List<SerializedModelComb>)serializer.Deserialize(reader);

                    var duplicate = SerializedModelComb.GetDuplicateModelComb(context, loaded.Single());
                    Assert.Equal("GX-42", duplicate.nominalModel);
                    // The duplicate keeps the source combination's keys, 20 and 5, rather than new
                    // ones.
                    Assert.Equal(20, duplicate.modelCombId);
                    Assert.Equal(5, duplicate.gasketFlowCodeId);
                    Assert.Equal(42, duplicate.Model.model);
                    Assert.Equal(FamilyCodes.GX, duplicate.Model.FamilyCode.Code);
                    Assert.Equal(16, duplicate.GetPlateConstant().AllowablePressure);
                    var channel = duplicate.ChnlConstants.Single();
                    Assert.Equal("H", channel.chnlName);
                    Assert.Equal(6, channel.flowDiverterId);
                    Assert.Equal(500, channel.crNu1);
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }
    }
}
