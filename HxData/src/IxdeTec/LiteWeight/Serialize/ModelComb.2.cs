/*
 * Moves a model combination between the HxData model classes and a flat serializable form. The
 * constructor flattens a HxData.Model.ModelComb and its ModelControl into public fields, using -1
 * where the source holds null. GetDuplicateModelComb goes the other way: it resolves stored codes
 * against a DataContext and builds a DuplicateModelComb through GetModel,
 * PlateConstant.GetPlateConstant and ChannelConstant.GetChannelConst. Every lookup uses First, so
 * a code missing from its table throws InvalidOperationException.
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
		//Properties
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
		public List<ChannelComb> ChannelCombs;
		public List<ChannelConstant> ChannelConstants;
		public List<ScheduleNominalSize> NominalSizes;
		public int MaxPasses;
		public int FlowTypeCode;
		public int SubstituteThetaCode;
		public int MaxNoOfPlates;
		
		//Constructors
		public ModelComb() { }
		
		/// <summary>
		/// Sets IsDefaultModel to true whatever the source is. It leaves the option fields,
		/// ModelSort, ChannelCombs, NominalSizes and FlowTypeCode at their defaults, so
		/// FlowTypeCode reads 0 here.
		/// </summary>
		public ModelComb(HxData.Model.ModelComb modelComb, ModelControl modelControl)
		{
			FamilyCode = modelComb.Model.FamilyCode.code;
			IsDefaultModel = true;
			MaxPasses = modelControl.maxPasses;
			ModelCombId = modelComb.modelCombId;
			ModelNo = modelComb.Model.model;
			NominalModel = modelComb.nominalModel;
			MaxNoOfPlates = modelControl.maxNoPlates;
			// -1 stands for no substitute theta code, and GetModel turns it back into null.
			SubstituteThetaCode = modelControl.SubstituteThetaCode == null ? -1 : modelControl.SubstituteThetaCode.code;

			var plateConstant = modelComb.GetPlateConstant();
			// PortPressureConstantAlt is stored as -1 when the source is null, and
			// GetPlateConstant copies that -1 back unchanged.
			PlateConstant = new PlateConstant 
							{
								AlphaCorrection = plateConstant.ac,
								Area = plateConstant.ap,
								Depth1 = plateConstant.depth1,
								Depth2 = plateConstant.depth2,
								Enlargement = plateConstant.enl,
								HydraulicDiameter = plateConstant.dh,
								Length = plateConstant.l,
								PortPressureConstant = plateConstant.portPressureConstant,
								PortPressureConstantAlt = plateConstant.portPressureConstantAlt ?? -1,
								PortPressureId = plateConstant.portPressure,
								Split1 = plateConstant.split1,
								Split2 = plateConstant.split2,
								Width = plateConstant.w
							};

			var chnlConstant = modelComb.GetChnlConstants();
			ChannelConstants = new List<ChannelConstant>();
			foreach (var t in chnlConstant)
			{
				var newChannelConstant = new ChannelConstant(t);
				ChannelConstants.Add(newChannelConstant);
			}
		}
		
		internal static HxData.Model.DuplicateModel GetModel(DataContext context, ModelComb serializedModelComb)
		{
			// A stored plate limit of zero or less falls back to 600, so 0 gives 600 and 250 stays
			// 250.
			var maxPlates = serializedModelComb.MaxNoOfPlates > 0 ? serializedModelComb.MaxNoOfPlates : 600;
			var maxPasses = serializedModelComb.MaxPasses;
			var substituteThetaCode = serializedModelComb.SubstituteThetaCode == -1 ? null : context.PlateThetaCodes.First(t => t.code == serializedModelComb.SubstituteThetaCode);
			
			var model = new DuplicateModel(context.FamilyCodes.First(f => f.code == serializedModelComb.FamilyCode), serializedModelComb.ModelNo, maxPlates, maxPasses, substituteThetaCode);
			return model;
		}
		
		public static DuplicateModelComb GetDuplicateModelComb(DataContext context, ModelComb serializedModelComb)
		{
			var modelComb = serializedModelComb;
			var channelConstant = new List<ChnlConstant>();
			var plateConstants = new List<HxData.Model.PlateConstant>();
			// The result always gets a list that holds exactly one plate constant, rebuilt from
			// the flat copy.
			plateConstants.Add(PlateConstant.GetPlateConstant(modelComb.PlateConstant));
			foreach (var t in modelComb.ChannelConstants)
			{
				channelConstant.Add(ChannelConstant.GetChannelConst(context, t));
			}
			var dupModelComb = new DuplicateModelComb(
				GetModel(context, modelComb),
				modelComb.NominalModel,
				context.GasketFlowCodes.First(f => f.code == modelComb.FlowTypeCode),
				channelConstant,
				plateConstants
				);
			// The id is not a constructor argument, so it is copied onto the result after
			// construction.
			dupModelComb.modelCombId = modelComb.ModelCombId;
			return dupModelComb;
		}
	}
}
