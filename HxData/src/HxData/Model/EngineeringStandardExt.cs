/*
 * Tests and expands the integer bit mask carried by any IEngineeringStandard object. A standard
 * counts as present when all of its bits are set in engineeringStandardBitMask. The
 * EngineeringStandard record overload first reduces the record to its Standard enum value. The two
 * GetEngineeringStandards overloads apply the same test across every enum value or across supplied
 * records, and ToFullString supplies display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HxData.Model
{
    public static class EngineeringStandardExt
    {
        public static Boolean HasEngineeringStandard(this IEngineeringStandard engStandard, EngineeringStandard engineeringStandard)
        {
            return HasEngineeringStandard(engStandard, engineeringStandard.Standard);
        }

        public static Boolean HasEngineeringStandard(this IEngineeringStandard engStandard, EngineeringStandards engineeringStandard)
        {
            // Example: a mask of 5 with a standard of 4 gives 5 & 4 = 4, so true. A standard of 2
            // gives 0, so false.
            return ((engStandard.engineeringStandardBitMask & (Int32)engineeringStandard) == (Int32)engineeringStandard);
        }

        public static EngineeringStandards[] GetEngineeringStandards(this IEngineeringStandard engStandard)
        {
            List<EngineeringStandards> ret = new List<EngineeringStandards>();

            // Enum.GetValues yields every defined member; a member whose value is 0 always passes
            // the test below, because x & 0 == 0.
            EngineeringStandards[] standards = (EngineeringStandards[])Enum.GetValues(typeof(EngineeringStandards));

            Int32 i = 0;
            while (i < standards.Length)
            {
                EngineeringStandards standard = standards[i];
                if ((engStandard.engineeringStandardBitMask & (Int32)standard) == (Int32)standard)
                    ret.Add(standard);
                i += 1;
            }

            return ret.ToArray();
        }

        public static EngineeringStandard[] GetEngineeringStandards(this IEngineeringStandard engStandard, IEnumerable<EngineeringStandard> dbStandards)
        {
            List<EngineeringStandard> ret = new List<EngineeringStandard>();
            foreach (EngineeringStandard dbStandard in dbStandards)
            {
                Int32 enumValue = dbStandard.enumValue;
                // Records with an enumValue of zero or below are skipped, unlike the enum
                // overload, where a zero member is always included.
                if (enumValue > 0)
                {
                    if ((engStandard.engineeringStandardBitMask & dbStandard.enumValue) == dbStandard.enumValue)
                        ret.Add(dbStandard);
                }
            }
            return ret.ToArray();
        }

        public static String ToFullString(this EngineeringStandards engineeringStandard)
        {
            switch(engineeringStandard)
            {
                // NonCode is the only value with custom text; every other value falls back to its
                // enum name.
                case EngineeringStandards.NonCode:
                    return "Non-Code";
                default: return engineeringStandard.ToString();
            }
        }
    }
}
