/// <summary>
/// The database context the forms and calculators read the model tables from: every table set of
/// IHxModelSource, read through the provider registered with EntityQueryBase/EntityMapper.
/// </summary>
public class DataContext : ModelContextBase<EntityQueryBase>
{
    public DataContext() : base(EntityQueryBase.GetAll())
    {
    }

    /// <summary>Commands the entities run through their DataQuery.</summary>
    public static class DataManager
    {
        /// <summary>The other output defaults that apply to every model (key: the output default's own id).</summary>
        public const string IsModelDependent = "SELECT * FROM OutputDefault WHERE isDefaultForAllModels = 1 AND outputDefaultId <> ?";
    }
}

/// <summary>The database context under the name the forms create it by.</summary>
public class CurrencyRepository : DataContext
{
}

/// <summary>The database context under the name the forms create it by.</summary>
public class CurrencyCatalog : DataContext
{
}
