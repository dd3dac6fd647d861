namespace HxData.Model
{
    public partial class Model
    {
        // The child rows of a model, each by its modelId column.
        private const string ModelCombs_Q = "SELECT * FROM ModelComb WHERE modelId = ?";
        /// <summary>
        /// Each query takes one positional ? parameter, the modelId, and returns every column of
        /// every child row of that model. No ORDER BY is given, so row order is whatever the
        /// database returns.
        /// </summary>
        private const string ModelControl_Q = "SELECT * FROM ModelControl WHERE modelId = ?";
        private const string modelGasket_Q = "SELECT * FROM ModelGasket WHERE modelId = ?";
        private const string ModelPlate_Q = "SELECT * FROM ModelPlate WHERE modelId = ?";
        private const string modelFlange_Q = "SELECT * FROM ModelFlange WHERE modelId = ?";
        private const string modelFrameLink_Q = "SELECT * FROM ModelFrameLink WHERE modelId = ?";
        private const string modelLFrame_Q = "SELECT * FROM ModelLFrame WHERE modelId = ?";
        private const string modelShell_Q = "SELECT * FROM ModelShell WHERE modelId = ?";
        private const string modelOutputDefault_Q = "SELECT * FROM ModelOutputDefault WHERE modelId = ?";
        private const string shellCoverPlate_Q = "SELECT * FROM ShellCoverPlate WHERE modelId = ?";
        private const string tighteningDimension_Q = "SELECT * FROM TighteningDimension WHERE modelId = ?";
        private const string plateAssemblyRating_Q = "SELECT * FROM PlateAssemblyRating WHERE modelId = ?";
        private const string pressureClassMapping_Q = "SELECT * FROM PressureClassMapping WHERE modelId = ?";
        private const string cage_Q = "SELECT * FROM Cage WHERE modelId = ?";
    }
}
