/*
 * Four category codes numbered 0 to 3; LIQVAP is the type's default value.
 */
namespace Fluids
{
    public enum SeldalixFluidCategory
    {
        LIQVAP = 0,
        VAP = 1,
        LIQ = 2,
        CONC = 3
    }
}
