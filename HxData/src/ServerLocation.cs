/*
 * Wraps a Common.Regions value in an object whose region is set only by the constructor. It
 * converts implicitly to and from the enum, counts as equal to either form holding the same
 * region, and prints the region's name through CredentialHelpers.
 */
using System;

#pragma warning disable 169
internal sealed class ServerLocation
{
    #region Constructor

    public ServerLocation(Common.Regions region)
    {
        this.Region = region;
    }
    #endregion

    #region Properties
    public Common.Regions Region { get; private set; }

    #endregion

    #region Conversion
    public static implicit operator Common.Regions(ServerLocation serverLocation)
    {
        return serverLocation.Region;
    }

    /// <summary>
    /// Each conversion creates a new instance, so two conversions of one region are equal through
    /// Equals but are not the same reference.
    /// </summary>
    public static implicit operator ServerLocation(Common.Regions region)
    {
        return new ServerLocation(region);
    }

    public override bool Equals(object obj)
    {
        if (obj as ServerLocation != null)
            return Region == (obj as ServerLocation).Region;
        else if (obj is Common.Regions)
            return Region == (Common.Regions)obj;
        else
            return base.Equals(obj);
    }

    /// <summary>
    /// Hashes the region alone, which matches Equals, so equal instances share a hash.
    /// </summary>
    public override int GetHashCode()
    {
        return Region.GetHashCode();
    }

    public override string ToString()
    {
        return CredentialHelpers.RegionName(Region);
    }
    #endregion
}
