/*
 * Holds a replaceable recall version, shows it by the name GridHelpers.VersionName gives for it,
 * and hashes it as the version itself hashes.
 */
using IxdeTec;
using System;

internal sealed class RecallVersionHolder
{
    private IxdeTec.RecallVersion version;

    public RecallVersionHolder(IxdeTec.RecallVersion version)
    {
        this.Version = version;
    }

    public IxdeTec.RecallVersion Version
    {
        set
        {
            this.version = value;
        }
        get
        {
            return version;
        }
    }

    public override string ToString()
    {
        return GridHelpers.VersionName(Version);
    }

    public override int GetHashCode()
    {
        return this.Version.GetHashCode();
    }
}
