/*
 * Two enums: CeCategory numbers SEP 0 and categories 1 to 5, while Module numbers fourteen names 0
 * to 13.
 */
using System.Windows.Forms;
using System.Collections.Concurrent;

using HxData.Model;

namespace IxdeTec
{
    public enum CeCategory {
        SEP = 0,
        Category1 = 1,
        Category2 = 2,
        Category3 = 3,
        Category4 = 4,
        Category5 = 5,
    }

    public enum Module {
        A = 0,
        A1 = 1,
        E1 = 2,
        D1 = 3,
        G = 4,
        B_F = 5,
        H1 = 6,
        B_D = 7,
        B1_F = 8,
        B_C1 = 9,
        B1_D = 10,
        B_E = 11,
        H = 12,
        /// <summary>
        /// SEP is 13 here but 0 in CeCategory, so casts between the enums do not match.
        /// </summary>
        SEP = 13,

    }
}
