using System.Collections.Generic;
using System.Linq;
using HxData;
using HxData.Model;

namespace IxdeTecWpf.TempPressLimit
{
    /// <summary>
    /// The pressure-limits window's data from the database, built apart from the window (WPF), so
    /// that it loads without WPF.
    /// </summary>
    internal static class PressureLimitModels
    {
        /// <summary>
        /// Returns the ModelOptions already cached for this modelId, or creates one and caches it.
        /// Plate ratings and frame ratings for the same model therefore share one instance.
        /// </summary>
        private static ModelOptions GetModel(Dictionary<int, ModelOptions> models,
                                                      HxData.Model.Model dbModel)
        {
            ModelOptions model = null;
            if (models.ContainsKey(dbModel.modelId))
            {
                model = models[dbModel.modelId];
            }
            else
            {
                model = new ModelOptions(dbModel);
                models.Add(dbModel.modelId, model);
            }

            return model;
        }

        /// <summary>
        /// Fills baseRatings, which the window's Filter and FrameFilter later query, and returns the
        /// models the window lists.
        /// </summary>
        internal static Dictionary<int, ModelOptions> GetModels(CurrencyCatalog HxSizing, List<RatingItemBase> baseRatings)
        {
            Dictionary<int, ModelOptions> models = new Dictionary<int, ModelOptions>();

            // Ordering by family code and then model fixes the order in which ModelOptions entries
            // are first created and rating items are appended.
            foreach (PlateAssemblyRating pr in HxSizing.PlateAssemblyRatings.OrderBy(r => r.Model.FamilyCode.code).ThenBy(r => r.Model.model))
            {
                ModelOptions model = GetModel(models, pr.Model);

                if (!model.PlateMaterials.Contains(pr.PlateMatlCode))
                {
                    model.PlateMaterials.Add(pr.PlateMatlCode);
                }

                if (!model.GasketMaterials.Contains(pr.GasketMatlCode))
                {
                    model.GasketMaterials.Add(pr.GasketMatlCode);
                }

                if (!model.PlateThicknesses.Contains(pr.PlateThickness))
                {
                    model.PlateThicknesses.Add(pr.PlateThickness);
                }

                // Each rating adds one item per engineering standard it maps to. A rating with no
                // standards adds no item, and a rating with three standards adds three.
                foreach (HxData.Model.EngineeringStandard es in EngineeringStandardExt.GetEngineeringStandards(pr, HxSizing.EngineeringStandards))
                {
                    if (!model.EngineeringStandards.Contains(es))
                    {
                        model.EngineeringStandards.Add(es);
                    }

                    PlateAssemblyItem g = new PlateAssemblyItem(pr, es);
                    baseRatings.Add(g);
                }
            }

            // Frame links go through the same dictionary, so a model that has both plate and frame
            // ratings stays a single entry.
            foreach (ModelFrameLink mfl in HxSizing.ModelFrameLinks.OrderBy(l => l.Model.FamilyCode.code).ThenBy(l => l.Model.model))
            {
                ModelOptions model = GetModel(models, mfl.Model);

                foreach (FrameRating fr in mfl.Frame.FrameRatings)
                {
                    foreach (HxData.Model.EngineeringStandard es in EngineeringStandardExt.GetEngineeringStandards(fr, HxSizing.EngineeringStandards))
                    {
                        if (!model.EngineeringStandards.Contains(es))
                        {
                            model.EngineeringStandards.Add(es);
                        }

                        FrameRatingItem g = new FrameRatingItem(fr, model, es);
                        baseRatings.Add(g);
                    }
                }
            }

            return models;
        }
    }
}
