namespace HxData.Model
{
    /// <summary>The outside-processing costs under their other name: the same columns as MapicsOSPCost.</summary>
    [DbTable(Database = "PartPricing")]
    public class ArternOSPCost : MapicsOSPCost
    {
    }
}
