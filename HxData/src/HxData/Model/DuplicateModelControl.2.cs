/*
 * A ModelControl for in-memory models. The internal constructor sets fixed defaults: minimum plate
 * count 0, option mask 1, production location mask 0 and removable core allowed. Both public
 * constructors then add the plate and pass limits, the owning model and an optional theta code id.
 */
namespace HxData.Model
{
    public class DuplicateModelControl : ModelControl
    {
        internal DuplicateModelControl() :
            base()
        {
            this.minNoOfPlates = 0;
            this.modelOptionBitMask = 1;
            this.productionLocationBitMask = 0;
            this.allowRemovableCore = 1;
        }

        public DuplicateModelControl(Model model, int maxNoOfPlates, int maxPasses, PlateThetaCode substituteThetaCode)
            : this()
        {
            // A plate limit of zero or less falls back to 600, while maxPasses is taken as given.
            this.maxNoPlates = maxNoOfPlates > 0 ? maxNoOfPlates : 600;
            this.maxPasses = maxPasses;
            this.model = model;
            substituteThetaCodeId = substituteThetaCode == null ? default(int?) : substituteThetaCode.codeId;
        }

        public DuplicateModelControl(Model model, int maxNoOfPlates, int maxPasses, int? substituteThetaCodeId)
            : this()
        {
            this.maxNoPlates = maxNoOfPlates > 0 ? maxNoOfPlates : 600;
            this.maxPasses = maxPasses;
            this.model = model;
            this.substituteThetaCodeId = substituteThetaCodeId;
        }

        private Model model;
        public override Model Model
        {
            get { return this.model; }
        }
    }
}
