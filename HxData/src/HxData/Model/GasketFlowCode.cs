
/*
 * Part database code row whose stored code is read as a GasketFlowDirection.
 */
namespace HxData.Model
{
    [DbTable(Database = "Part")] public class GasketFlowCode : Code
    {
        #region Operators

        /// <summary>
        /// Reads code.Code, so converting a null reference throws.
        /// </summary>
        public static implicit operator GasketFlowDirection(GasketFlowCode code) { return code.Code; }

        #endregion

        #region Properties

        /// <summary>
        /// Code
        /// </summary>
        public GasketFlowDirection Code { get { return (GasketFlowDirection)base.code; } }

        #endregion
    }
}
