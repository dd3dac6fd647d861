using System.Linq;
using HxData.Model;

/// <summary>
/// The L-frame a superchanger construction takes: the model's L-frame made at the production
/// location in the plate material, or null when the model has none.
/// </summary>
internal static class LFrameFactory
{
    internal static ModelLFrame GetLFrame(ProductionLocation productionLocation, Model model, MetalMatlCode plateMatlCode)
    {
        return model.ModelLFrames.FirstOrDefault(f => f.HasProductionLocation(productionLocation) && f.matlCodeId == plateMatlCode.codeId);
    }
}
