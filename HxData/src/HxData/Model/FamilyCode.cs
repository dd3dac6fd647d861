/*
 * Family code record whose Code exposes the stored code as FamilyCodes and converts implicitly to
 * it. Models loads the Model rows whose familyCodeId equals this codeId.
 */
using System.Collections.Generic;
using System.Linq;

namespace HxData.Model
{
    [DbTable(QueryView = "Part")]
    public class FamilyCode : Code
    {
        List<Model> models = null;

        public FamilyCodes Code
        {
            get { return (FamilyCodes)this.code; }
        }

        public static implicit operator FamilyCodes(FamilyCode code)
        {
            return code.Code;
        }

        public ICollection<Model> Models
        {
            get
            {
                // ToList yields a non-null list even when empty, so the query runs only on the
                // first read.
                if (this.models == null)
                    this.models = DataQuery.GetWhereIn<Model>("familyCodeId", this.codeId).ToList();

                return this.models;
            }
        }
    }
}
