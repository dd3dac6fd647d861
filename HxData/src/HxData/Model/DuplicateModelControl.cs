/*
 * Supplies plate, pass and substitute theta limits for a duplicate model, and returns the model
 * passed to its constructor from the Model override.
 */
namespace HxData.Model
{
    public class DuplicateModelControl : ModelControl
    {
        private Model model;
        internal DuplicateModelControl()
            : base()
        {
			productionLocationBitMask = 0;
			allowRemovableCore = 1;
			modelOptionBitMask = 1;
			minNoOfPlates = 0;
        }

        public DuplicateModelControl(Model model, int maxNoOfPlates, int maxPasses, PlateThetaCode substituteThetaCode)
            : this()
        {
            // A non-positive plate limit falls back to 600, so 0 gives 600 and 250 stays 250.
            this.maxNoPlates = maxNoOfPlates > 0 ? maxNoOfPlates : 600;
            this.maxPasses = maxPasses;
            this.model = model;
			// Stores only the code's id, or null when no theta code is given.
			this.substituteThetaCodeId = substituteThetaCode != null ? (int?)substituteThetaCode.codeId : null;         
        }
        public DuplicateModelControl(Model model, int maxNoOfPlates, int maxPasses, int? substituteThetaCodeId)
            : this()
        {
            this.maxNoPlates = maxNoOfPlates > 0 ? maxNoOfPlates : 600;
            this.maxPasses = maxPasses;
            this.model = model;
            this.substituteThetaCodeId = substituteThetaCodeId;
        }
        public override Model Model
        {
            get { return model; }
        }
    }
}
