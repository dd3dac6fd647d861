using System;
using System.Diagnostics.CodeAnalysis;

public class PlatePackAnswerAdapter : ConstructionQuote
{
	#region Constructors (2) 

	public PlatePackAnswerAdapter() { }

	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	public PlatePackAnswerAdapter(HxRemoting.Output.v2.SPWAnswer answer) : base(answer)
	{
		this.IsRemoveable = answer.IsRemoveableCore;
		this.IsSpringLoaded = answer.IsSpringLoaded;
		this.Shell = new ShellDimensions(answer.Shell);
		this.LeftCoverPlate = new CoverPlateModel(answer.LeftCoverPlate);
		this.RightCoverPlate = new CoverPlateModel(answer.RightCoverPlate);
		this.ShellPrice = new Pricing2(answer.ShellPrice);
	}

	#endregion Constructors 
	
	#region Properties (6) 

	public bool IsRemoveable { get; set; }
	public bool IsSpringLoaded { get; set; }
	public ShellDimensions Shell { get; set; }
	public CoverPlateModel LeftCoverPlate { get; set; }
	public CoverPlateModel RightCoverPlate { get; set; }
	public Pricing2 ShellPrice { get; set; }

	#endregion Properties 
	
	#region Other methods (2) 

	// Public methods (2) 

	public override HxRemoting.Output.v2.ConstructionAnswer CreateConstructionAnswer()
	{
		// Shell, both cover plates and ShellPrice must be set first: the parameterless constructor
		// leaves them null, and the conversions below would then throw.
		HxRemoting.Output.v2.SPWAnswer answer = new HxRemoting.Output.v2.SPWAnswer
		{
			IsRemoveableCore = IsRemoveable,
			IsSpringLoaded = IsSpringLoaded,
			Shell = Shell.ToShell(),
			LeftCoverPlate = LeftCoverPlate.ToCoverPlate(),
			RightCoverPlate = RightCoverPlate.ToCoverPlate(),
			ShellPrice = ShellPrice.ToComponentPricing()
		};

		FillAnswer(answer);

		return answer;
	}

	public override string GetLongModelName(
		bool isDorrevia,	bool isCybeRa, ModelOutput output, bool isHvacMode, HxData.Model.ProductionLocations userProfileLocation)
	{
		string shape = ModelComb.nominalModel;
		string orientation = string.Empty;
		string leftCap = string.Empty;
		string rightCap = string.Empty;
		string modelName = string.Empty;

		// Thickness is scaled by ten and rounded to the nearest whole number, with halves going to
		// even, so 0.6 gives 6.
		int platethickness = Convert.ToInt32(PlateThickness.thickness * 10);

		orientation = output.Performance.Sides[0].ChannelName[0];

		// When the orientation ends in V, Sides[0] holds the leftmost plates; otherwise Sides[1] does
		// and the two sides swap. Sides needs two entries, each with at least two NoOfPasses values.
		if (orientation.EndsWith("V"))
		{
			//Most left
			var leftPlate = output.Performance.Sides[0].NoOfPasses[0] + output.Performance.Sides[0].NoOfPasses[1];

			//Most right
			var rightPlate = output.Performance.Sides[1].NoOfPasses[0] + output.Performance.Sides[1].NoOfPasses[1];

			leftCap = leftPlate.ToString();
			rightCap = rightPlate.ToString();
		}
		else
		{
			//Most left
			var leftPlate = output.Performance.Sides[1].NoOfPasses[0] + output.Performance.Sides[1].NoOfPasses[1];

			//Most right
			var rightPlate = output.Performance.Sides[0].NoOfPasses[0] + output.Performance.Sides[0].NoOfPasses[1];

			leftCap = leftPlate.ToString();
			rightCap = rightPlate.ToString();
		}

		// The suffix is SRV when IsRemovableCore and IsSpringLoaded are both set, RV when only IsRemovableCore is set, and XV
		// otherwise. orientation[0] needs a non-empty orientation.
		modelName = string.Format(
			"SPW{0}-{1}/{2}-{3}x{4}-{5}{6}",
			shape,
			orientation[0],
			platethickness,
			NoOfPlates,
			leftCap,
			rightCap,
			output.Input.IsRemovableCore ? (output.Input.IsSpringLoaded ? "SRV" : "RV") : "XV");

		if (userProfileLocation.Equals(HxData.Model.ProductionLocations.Vanersborg))
			modelName += "-" + output.Input.SequenceNumber;

		return modelName;
	}

	#endregion Other methods 
}
