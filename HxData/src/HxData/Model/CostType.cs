/*
 * A PartPricing cost-type row holding an id, a description and integer enumValue and isAdder
 * fields. CostTypeEnum is what the cost code uses to find base costs, and ToString shows the
 * description.
 */
using System;

namespace HxData.Model
{
    [Table(Database = "PartPricing")]
    public class CostType : DbObject
    {
        public CostType() { }

        private Int32 costTypeValue;
        [Column(isPrimaryKey = true)] public Int32 costTypeId
        {
            get { return costTypeValue; }
            set { costTypeValue = value; }
        }

        private String descriptionvalue;
        [Column()]
        public String description
        {
            get { return descriptionvalue; }
            set { descriptionvalue = value; }
        }

        private Int32 enumValueValue;
        [Column()]
        public Int32 enumValue
        {
            get { return enumValueValue; }
            set { enumValueValue = value; }
        }

        private Int32 isAdderValue;
        [Column()]
        public Int32 isAdder
        {
            get { return isAdderValue; }
            set { isAdderValue = value; }
        }

        /// <summary>
        /// The cast is unchecked, so an integer outside CostTypes becomes an unnamed enum value
        /// rather than an error.
        /// </summary>
        public CostTypes CostTypeEnum { get { return (CostTypes)enumValue; } }

        public override string ToString()
        {
            return description;
        }
    }
}
