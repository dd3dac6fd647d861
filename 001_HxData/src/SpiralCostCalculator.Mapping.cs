/// <summary>
/// The entries of the mapping lists (BuildNozzleEntries, BuildCodeEntries): a choice or code kind
/// and the code it maps to.
/// </summary>
public partial class SpiralCostCalculator
{
    public enum ChoiceKind { SupplierFurniished, SingleMultiPiece }

    public enum CodeKind { Code1, Code2, Code3, Code4, Code5, Code6, Code7, Code8, Code9, Code10, Code11, Code12, Code13, Code14, Code15 }

    public class LookupItem
    {
        public LookupItem(ChoiceKind kind, string code) { Kind = kind; Code = code; }
        public ChoiceKind Kind { get; private set; }
        public string Code { get; private set; }
    }

    public class CodeEntry
    {
        public CodeEntry(CodeKind kind, string code) { Kind = kind; Code = code; }
        public CodeKind Kind { get; private set; }
        public string Code { get; private set; }
    }
}

/// <summary>The inspection codes the mapping lists name.</summary>
internal static partial class Codes
{
    public const string ZZZZZ = "ZZZZZ";
    public const string COVPL = "COVPL";
}

internal static class HxDataHelper
{
    /// <summary>The code as the mapping lists store it.</summary>
    public static string GetCode(string code) { return code; }
}
