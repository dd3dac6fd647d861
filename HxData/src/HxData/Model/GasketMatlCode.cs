/*
 * Part database code row marked as a data contract, exposing its stored integer code as
 * GasketMatlCodes.
 */
using System.Runtime.Serialization;

namespace HxData.Model
{
    [DataContract]
    [DbTable(Database = "Part")] public class GasketMatlCode : Code
    {
        #region Operators

        /// <summary>
        /// Converting a null reference throws, because code.Code is read.
        /// </summary>
        public static implicit operator GasketMatlCodes(GasketMatlCode code) { return code.Code; }

        #endregion

        #region Properties

        /// <summary>
        /// Code
        /// </summary>
        public GasketMatlCodes Code { get { return (GasketMatlCodes)base.code; } }

        #endregion
    }
}
