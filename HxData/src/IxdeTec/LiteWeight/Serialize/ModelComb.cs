/*
 * Converts model combinations between the HxData.Model objects and a flat, serializable form, and
 * back again. The constructor copies the family, model number, limits, plate constant and channel
 * constants from a loaded model comb and its model control. GetDuplicateModelComb goes the other
 * way: it turns the stored integer codes back into code objects from an IHxModelSource and builds
 * a DuplicateModelComb from them. Every stored code must exist in the source's matching
 * collection, because the LINQ First call throws when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HxData.Model;

namespace IxdeTec.LiteWeight.Serialize
{
    [Serializable]
    public class ModelComb
    {
        public int ModelCombId;
        public string NominalModel;
        public int FamilyCode;
        public int ModelNo;
        public int ModelOptionBit;
        public int ModelOptionBitMask;
        public string ModelOption;
        public bool IsDefaultModel;
        public int ModelSort;
        public PlateConstant PlateConstant;
        /// <summary>
        /// Neither constructor fills ChannelCombs or NominalSizes, so both stay null unless a
        /// caller or the deserializer sets them.
        /// </summary>
        public List<ChannelComb> ChannelCombs;
        public List<ChannelConstant> ChannelConstants;
        public List<ScheduleNominalSize> NominalSizes;
        public int MaxPasses;
        public int FlowTypeCode;
        public int SubstituteThetaCode;
        public int MaxNoOfPlates;

        public ModelComb() { }

        /// <summary>
        /// Only the fields set here are copied. ModelOption, ModelOptionBit, ModelOptionBitMask,
        /// ModelSort and FlowTypeCode keep their default values.
        /// </summary>
        public ModelComb(HxData.Model.ModelComb modelComb, ModelControl modelControl)
        {
            FamilyCode = modelComb.Model.FamilyCode.code;
            IsDefaultModel = true; //This is always true on model load
            MaxPasses = modelControl.maxPasses;
            ModelCombId = modelComb.modelCombId;
            ModelNo = modelComb.Model.model;
            NominalModel = modelComb.nominalModel;
            MaxNoOfPlates = modelControl.maxNoPlates;
            // A value of -1 means there is no substitute theta code. GetModel turns -1 back into
            // null instead of searching for it.
            SubstituteThetaCode = (modelControl.SubstituteThetaCode == null) ? -1 : modelControl.SubstituteThetaCode.code; 
            var plateConstant = modelComb.GetPlateConstant();
            // Several names cross over here: Area receives AllowablePressure, HydraulicDiameter
            // receives DepthHeight and AlphaCorrection receives AreaCoefficient.
            // PlateConstant.GetPlateConstant reverses exactly this mapping, so change both places
            // together. A null alternate port pressure constant is stored as -1.
            PlateConstant = new PlateConstant { AlphaCorrection = plateConstant.AreaCoefficient, Area = plateConstant.AllowablePressure, Depth1 = plateConstant.depth1, Depth2 = plateConstant.depth2, Enlargement = plateConstant.EnlargedLength, HydraulicDiameter = plateConstant.DepthHeight, Length = plateConstant.Length, PortPressureConstant = plateConstant.portPressureConstant, PortPressureConstantAlt = plateConstant.portPressureConstantAlt ?? -1, PortPressureId = plateConstant.portPressure, Split1 = plateConstant.split1, Split2 = plateConstant.split2, Width = plateConstant.Width};
            ChannelConstants = new List<ChannelConstant>();
            var channelConstants = modelComb.GetChnlConstants();
            foreach (var channelConstant in channelConstants)
            {
                ChannelConstants.Add(new ChannelConstant(channelConstant));
            }
        }

        /// <summary>
        /// Any MaxNoOfPlates of zero or less becomes 600. For example, 0 gives 600 and 250 stays
        /// 250.
        /// </summary>
        internal static DuplicateModel GetModel(IHxModelSource context, ModelComb serializedModelComb)
        {
            var modelCombMaxNoPlates = serializedModelComb.MaxNoOfPlates;
            var modelCombMaxPlates = (modelCombMaxNoPlates > 0) ? serializedModelComb.MaxNoOfPlates : 600;
            var maxPasses = serializedModelComb.MaxPasses;
            var theta = (serializedModelComb.SubstituteThetaCode == -1) ? null: context.PlateThetaCodes.First(t => t.code == serializedModelComb.SubstituteThetaCode);
            return new DuplicateModel(context.FamilyCodes.First(f => f.code == serializedModelComb.FamilyCode), serializedModelComb.ModelNo, modelCombMaxPlates, maxPasses, theta);
        }

        /// <summary>
        /// Builds a one-element plate constant list and converts each channel constant through the
        /// source. It then passes both lists, the rebuilt model and the gasket flow code that
        /// matches FlowTypeCode to the constructor.
        /// </summary>
        public static HxData.Model.DuplicateModelComb GetDuplicateModelComb(IHxModelSource context, ModelComb serializedModelComb)
        {
            var tempChannelConstants = new List<ChnlConstant>();
            var tempPlateConstants = new List<HxData.Model.PlateConstant>();
            tempPlateConstants.Add(IxdeTec.LiteWeight.Serialize.PlateConstant.GetPlateConstant(serializedModelComb.PlateConstant));
            foreach (var channelConst in serializedModelComb.ChannelConstants)
            {
                tempChannelConstants.Add(ChannelConstant.GetChannelConst(context, channelConst));
            }
            var duplicateModelComb = new HxData.Model.DuplicateModelComb(GetModel(context, serializedModelComb), serializedModelComb.NominalModel, context.GasketFlowCodes.First(f => f.code == serializedModelComb.FlowTypeCode), tempChannelConstants, tempPlateConstants);
            // The id is set after construction, so the rebuilt object keeps the serialized
            // identity.
            duplicateModelComb.modelCombId = serializedModelComb.ModelCombId;
            return duplicateModelComb;
        }
    }
}
