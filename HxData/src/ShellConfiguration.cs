/*
 * Holds the shell-specific part of a calculated configuration: the removable-core and
 * spring-loaded flags, the shell dimensions, both cover plates and the shell price. One
 * constructor copies these out of an SPWAnswer, and CreateConstructionAnswer writes them back into
 * a new one; the base constructor and ToAnswer handle the shared base fields. GetLongModelName
 * builds a model designation string from the base model, the plate data and the pass counts in a
 * calculation output.
 */
using System;

public class ShellConfiguration : CalcState
{
    private bool isRemoveableCore;

    private bool isSpringLoaded;

    private ShellDimensions shell;

    private CoverPlateModel leftCoverPlate;

    private CoverPlateModel rightCoverPlate;

    private Pricing shellPrice;

    public ShellConfiguration()
	    {
        }

	/// <summary>
	/// base(answer) runs first, so base state is filled before the shell fields, and each nested
	/// part is wrapped in a new model object.
	/// </summary>
	public ShellConfiguration(HxRemoting.Output.v2.SPWAnswer answer) : base(answer)
	{
		IsRemoveable = answer.IsRemoveableCore;
		IsSpringLoaded = answer.IsSpringLoaded;
		LeftCoverPlate = new CoverPlateModel(answer.LeftCoverPlate);
		RightCoverPlate = new CoverPlateModel(answer.RightCoverPlate);
		Shell = new ShellDimensions(answer.Shell);
		ShellPrice = new Pricing(answer.ShellPrice);
	}

	public bool IsRemoveable
	{
		get
		{
			return isRemoveableCore;
		}
		set
		{
			isRemoveableCore = value;
		}
	}

	public bool IsSpringLoaded
	{
		get
		{
			return isSpringLoaded;
		}
		set
		{
			isSpringLoaded = value;
		}
	}

	public ShellDimensions Shell
	{
		get
		{
			return shell;
		}
		set
		{
			shell = value;
		}
	}

	public CoverPlateModel LeftCoverPlate
	{
		get
		{
			return leftCoverPlate;
		}
		set
		{
			leftCoverPlate = value;
		}
	}

	public CoverPlateModel RightCoverPlate
	{
		get
		{
			return rightCoverPlate;
		}
		set
		{
			rightCoverPlate = value;
		}
	}

	public Pricing ShellPrice
	{
		get
		{
			return shellPrice;
		}
		set
		{
			shellPrice = value;
		}
	}

	/// <summary>
	/// Every reference field is dereferenced here, so after the parameterless constructor all four
	/// objects must be assigned first or this throws. ToAnswer runs last and adds the base fields
	/// to the same answer.
	/// </summary>
	public override HxRemoting.Output.v2.ConstructionAnswer CreateConstructionAnswer()
	{
		HxRemoting.Output.v2.SPWAnswer answer = null;
		answer = new HxRemoting.Output.v2.SPWAnswer();
		answer.IsRemoveableCore = isRemoveableCore;
		answer.IsSpringLoaded = isSpringLoaded;
		answer.LeftCoverPlate = leftCoverPlate.ToCoverPlate();
		answer.RightCoverPlate = rightCoverPlate.ToCoverPlate();
		answer.Shell = shell.ToShell();
		answer.ShellPrice = shellPrice.ToComponentPricing();
		ToAnswer(answer);
		return answer;
	}

	public override string GetLongModelName(bool isDorrevia, bool isCybeRa, ModelOutput output, bool isHvacMode, HxData.Model.ProductionLocations userProfileLocation)
	{
		string longModelName = ModelComb.nominalModel;
        string text = string.Empty;
        string fittingConn = string.Empty;
		string num = string.Empty;
		string text2 = string.Empty;
		// The thickness times ten, converted to an int; for example, 0.5 becomes 5.
		int num2 = System.Convert.ToInt32(PlateThickness.thickness * 10.0);
		fittingConn = output.Performance.Sides[0].ChannelName[0];
        int num3;
        int num4;
        // The side whose first channel name ends in "F" puts its pass total first. For example,
        // side 0 passes 1 and 2 with side 1 passes 2 and 0 give "3-2" here, and "2-3" otherwise.
        if (fittingConn.EndsWith("F"))
        {
            num3 = output.Performance.Sides[0].NoOfPasses[0] + output.Performance.Sides[0].NoOfPasses[1];
            num4 = output.Performance.Sides[1].NoOfPasses[0] + output.Performance.Sides[1].NoOfPasses[1];
            text = num3.ToString();
            text2 = num4.ToString();
        }
        else
        {
            num3 = output.Performance.Sides[1].NoOfPasses[0] + output.Performance.Sides[1].NoOfPasses[1];
            num4 = output.Performance.Sides[0].NoOfPasses[0] + output.Performance.Sides[0].NoOfPasses[1];
            text = num3.ToString();
            text2 = num4.ToString();
        }
        // The fitting code must not be empty, because its first character is used. The suffix is
        // "-3U" for a removable spring-loaded core, "-D" for any other removable core, and none
        // otherwise.
        num = $"{longModelName}-{fittingConn[0]}{num2}-{NoOfPlates}-{text}-{text2}{((output.Input.IsRemovableCore && output.Input.IsSpringLoaded) ? "-3U" : ((!output.Input.IsRemovableCore) ? string.Empty : "-D"))}";
        // Only for this production location is the input sequence number added as a final "-"
        // segment.
        num += ((userProfileLocation.Equals(HxData.Model.ProductionLocations.Vanersborg)) ? $"-{output.Input.SequenceNumber}" : string.Empty);
        return num;
    }
}
