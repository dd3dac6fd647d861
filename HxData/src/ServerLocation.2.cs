/// <summary>
/// Server locations
/// </summary>
internal sealed class ServerLocation
{
    Common.Regions region;
    
    /// <summary>
    /// Constructor
    /// </summary>
    public ServerLocation(Common.Regions value)
    {
        Region = value;
    }
    
    /// <summary>
    /// The ultimate value
    /// </summary>
    public Common.Regions Region
    {
        get { return region; }
        private set { region = value; }
    }
    
    /// <summary>
    /// Convert to Region
    /// </summary>
    public static implicit operator Common.Regions(ServerLocation serverLocation)
    {
        // A null ServerLocation throws here.
        return serverLocation.Region;
    }
    
    /// <summary>
    /// Convert to Server Location
    /// </summary>
    public static implicit operator ServerLocation(Common.Regions region)
    {
        // Each conversion makes a new instance, so compare with Equals; == here compares
        // references.
        return new ServerLocation(region);
    }
    
    /// <summary>
    /// Check for equality
    /// </summary>
    public override bool Equals(object obj)
    {
	// A raw region also matches, though the region's own Equals never matches a ServerLocation.
	if (obj is ServerLocation) return Region == (obj as ServerLocation).Region;
	else if (obj is Common.Regions) return Region == (Common.Regions)obj;
	else return base.Equals(obj);
    }
    
    /// <summary>
    /// Hashcode
    /// </summary>
    public override int GetHashCode()
    {
        // Hashing Region keeps equal wrappers in the same bucket.
        return Region.GetHashCode();
    }
    
    /// <summary>
    /// Textual representation of this value
    /// </summary>
    public override string ToString()
    {
        return CredentialHelpers.RegionName(Region);
    }
}
