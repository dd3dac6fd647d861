using System.Collections.Generic;
using ZenvoRix.InstallKey.Common;

internal sealed class CompositeIdentifierSource : IdentifierSourceBase
{
    private IList<INamed> _resolvers;
    public CompositeIdentifierSource(IList<INamed> resolvers)
    {
        // Copies the list, so later changes by the caller do not change which resolvers run.
        List<INamed> list = new List<INamed>();
        list.AddRange(resolvers);
        this._resolvers = list;
    }
    public override void PopulateInstallIdentifiers()
    {
        IList<InstallIdentifier> values = null;
        foreach (INamed resolver in this._resolvers)
        {
            IList<InstallIdentifier> ids = resolver.GetIdentifiers();
            values = ids;
            // A resolver returning null adds nothing.
            if (values != null)
            {
                this.InstallIdentifiers.AddRange(values);
            }
        }
    }
}
