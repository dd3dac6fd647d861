/*
 * Attribute allowed only on enums, holding the single integer database code given to its
 * constructor.
 */
using System;

namespace Measurements.Attributes {
    [System.AttributeUsage(System.AttributeTargets.Enum)]
    public class DatabaseUOM : System.Attribute {
        public int DatabaseCode { get; set; }

        public DatabaseUOM(int code) {
            this.DatabaseCode = code;
        }
    }
}
