using System.Linq;
using HxData.Model;

/// <summary>
/// The cage (the shell's plate-pack holder) of a model for a shell material, a plate material and
/// thickness at a production site, read from the model's cages; null when none is made there.
/// </summary>
internal static class CageLookup
{
    internal static Cage GetCage(Model model, ProductionLocation productionLocation, MetalMatlCode shellMatlCode, MetalMatlCode plateMatlCode, PlateThickness plateThickness)
    {
        return model.Cages.FirstOrDefault(c => c.shellMatlCodeId == shellMatlCode.codeId
            && c.plateMatlCodeId == plateMatlCode.codeId
            && c.plateThicknessId == plateThickness.plateThicknessId
            && c.HasProductionLocation(productionLocation));
    }
}
