namespace HxData.Model
{
    [DbTable(Database = "SizingConstant")]
    public class CalcMethod : Code
    {
        /// <summary>
        /// An enum cast does not check range, so a code with no CalcMethods member passes through
        /// unchanged.
        /// </summary>
        public CalcMethods Method { get { return (CalcMethods)code; } }
    }
}
