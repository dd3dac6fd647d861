/*
 * Sorts connection codes into flange families and decides which families need a stagger check.
 * GetFlangeType maps each ConnectionCodes value to a FlangeTypes value. The RequiresStaggerCheck
 * overloads for codes first go through a GetFlangeType call and then defer to the FlangeTypes
 * overload, which answers true only for RFWN, RFSO and LJSE. A code with no case of its own maps
 * to None and so never needs a stagger check.
 */
using System;
using HxData;

namespace HxData.Model
{
    public static class ConnectionCodeExt
    {
        public static FlangeTypes GetFlangeType(this ConnectionCodes code)
        {
            // Any code without its own case, including one added to the enum later, reaches
            // default and maps to None.
            switch (code)
            {
                case ConnectionCodes.StuddedPort_welded:
                case ConnectionCodes.StuddedPort_NoLiner:
                case ConnectionCodes.StuddedPort_SplitLiner:
                case ConnectionCodes.StuddedPort_FormedLiner:
                case ConnectionCodes.StuddedPort_RubberLiner:
                    return FlangeTypes.STUDDED;
                case ConnectionCodes.ThreadedPipe:
                case ConnectionCodes.ThreadedPipeExtended:
                case ConnectionCodes.ThreadedPipeElbow:
                case ConnectionCodes.Threaded7_1R:
                case ConnectionCodes.ThreadedISOG:
                    return FlangeTypes.THREADED;
                // VictualicConnection shares the PEP family with the three PEP codes.
                case ConnectionCodes.VictualicConnection:
                case ConnectionCodes.PEP:
                case ConnectionCodes.PEPExtended:
                case ConnectionCodes.PEPElbow:
                    return FlangeTypes.PEP;
                case ConnectionCodes.LJSE_Flange:
                case ConnectionCodes.LJSE_ExtendedFlange:
                case ConnectionCodes.LJSE_ElbowFlange:
                    return FlangeTypes.LJSE;
                case ConnectionCodes.RFSO:
                    return FlangeTypes.RFSO;
                case ConnectionCodes.RFWN:
                    return FlangeTypes.RFWN;
                case ConnectionCodes.spoolPiece:
                    return FlangeTypes.SPOOL_PIECE;
                    
                // These three codes are named only for clarity; they land on None exactly as
                // default does.
                case ConnectionCodes.WeldConnection:
                case ConnectionCodes.DrainVentOther:
                case ConnectionCodes.DrainVentCS:
                default:
                    return FlangeTypes.None;
            }
        }

        /// <summary>
        /// Defers to the GetFlangeType result of the ConnectionCode value, so its answer follows
        /// the same FlangeTypes rule.
        /// </summary>
        public static Boolean RequiresStaggerCheck(this ConnectionCode connectionCode) { return RequiresStaggerCheck(connectionCode.GetFlangeType()); }
        public static Boolean RequiresStaggerCheck(this ConnectionCodes connectionCode) { return RequiresStaggerCheck(connectionCode.GetFlangeType()); }

        /// <summary>
        /// For example, RFSO gives true, while STUDDED, THREADED, PEP, SPOOL_PIECE and None all
        /// give false.
        /// </summary>
        public static Boolean RequiresStaggerCheck(this FlangeTypes flangeType)
        {
            switch (flangeType)
            {
                case FlangeTypes.RFWN:
                case FlangeTypes.RFSO:
                case FlangeTypes.LJSE:
                    return true;
                default:
                    return false;
            }
        }
    }
}
