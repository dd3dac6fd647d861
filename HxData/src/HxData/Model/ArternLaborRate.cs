namespace HxData.Model
{
    /// <summary>The labour rates under their other name: the same columns as MapicsLaborRate.</summary>
    [DbTable(Database = "PartPricing")]
    public class ArternLaborRate : MapicsLaborRate
    {
    }
}
