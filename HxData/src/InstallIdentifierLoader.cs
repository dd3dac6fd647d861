using System.Collections.Generic;
using ZenvoRix.InstallKey.Common;

internal sealed class InstallIdentifierLoader : IdentifierSourceBase
{
	private string wmiQuery = StringTable.tne(94539);

	public InstallIdentifierLoader()
	{
	}

	public override void PopulateInstallIdentifiers()
	{
		List<string> values = this.ReadWmiValues(this.wmiQuery);
		// Cleared only after the query returns, so each call replaces earlier identifiers, and an
		// empty result leaves none.
		this.InstallIdentifiers.Clear();
		foreach (string current in values)
		{
			InstallIdentifier installIdentifier = new InstallIdentifier(StringTable.tne(94596), current);
			this.InstallIdentifiers.Add(installIdentifier);
		}
	}
}
