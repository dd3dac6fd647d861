using System;

namespace HxData.Model
{
    #region PlateTheta
    /// <summary>
    /// Values are explicit and not in order of size (Low is 2, Medium is 3), so comparing codes
    /// with &lt; or &gt; does not rank High, Medium and Low.
    /// </summary>
    public enum PlateThetaCodes { High = 1, Low = 2, Medium = 3 };
    #endregion

    #region ProductionLocations
    /// <summary>
    /// Each site is a distinct power of two, so several can share one int as a bit mask, e.g.
    /// WichitaFalls | Pune = 5. Without [Flags], ToString on such a mask prints "5" rather than
    /// names, and 0 has no name.
    /// </summary>
    public enum ProductionLocations
    {
        /// <summary>
        /// A mask holds a site only where its bit is set, tested with (mask &amp; (int)site) != 0;
        /// comparing the whole mask with == fails once two sites are set.
        /// </summary>
        WichitaFalls = 1,
        Vanersborg = 2,
        Pune = 4,
        /// <summary>
        /// A further site needs the next unused bit, 32, to keep masks unambiguous; a value such as
        /// 3 or 12 would read as two sites.
        /// </summary>
        Beijing = 8,
        MSL = 16,
        Southsea = 32
    }
    #endregion

    #region ModelOptionType

    /// <summary>
    /// [Flags] makes ToString list every set bit, e.g. Glued | DoubleWall = 34 prints "Glued,
    /// DoubleWall". Test an option with (value &amp; option) != 0 or HasFlag; equality fails once
    /// two bits are set.
    /// </summary>
    [Flags]
    public enum ModelOptionType
    {
        /// <summary>
        /// NoSet is bit 1, not zero, so it combines with other options and HasFlag(NoSet) is true
        /// only when that bit is present; a mask of 0 has no name and prints "0".
        /// </summary>
        NoSet = 1,
        Glued = 2,
        MechanicallyAffixed = 4,
        WeldedPHE = 8,
        /// <summary>
        /// Bit 16 is skipped between WeldedPHE and DoubleWall. A mask with 16 set, e.g. 18, prints
        /// as the plain number, because not every set bit then has a name.
        /// </summary>
        DoubleWall = 32,
        SemiWelded = 64,
        Spiral = 128,
    }
    #endregion

    #region PressureClassCodes
    /// <summary>
    /// Letter names are not in alphabetical order; the numbers 1–14 follow declaration order.
    /// default(PressureClassCodes) is 0, None.
    /// </summary>
    public enum PressureClassCodes
    {
        None = 0,
        K = 1,
        H = 2,
        U = 3,
        W = 4,
        M = 5,
        F = 6,
        R = 7,
        V = 8,
        G = 9,
        N = 10,
        P = 11,
        S = 12,
        T = 13,
        Z = 14,
        /// <summary>
        /// Custom classes start at 1000, apart from the standard 1–14, so code &gt;= 1000 separates
        /// them and leaves 15–999 free between the two groups.
        /// </summary>
        X = 1000, // Custom Pressure Classes.
        Y = 1001, // Custom Pressure Classes.
    }
    #endregion

    #region Surface Color

    /// <summary>
    /// None is 0, so an unset field reads as None. Values jump from 2 to 34, so iterate with
    /// Enum.GetValues rather than over a numeric range.
    /// </summary>
    public enum SurfaceColorCodes
    {
        None = 0,
        RAL_5012_RoyalBlue = 1,
        GR_2_HazeGray = 2,
        /// <summary>
        /// Casting an arbitrary int gives an unnamed value without error, so use Enum.IsDefined
        /// where the number does not already come from a member.
        /// </summary>
        RAL_7016 = 34,
    }
    #endregion

    #region SupportTypeCodes
    public enum SupportTypeCodes
    {
        I = 1,
        R = 2,
    }
    #endregion

    #region RatingCodes
    /// <summary>
    /// Rating codes for DB table datavalues (development and master)
    /// No values may be deleted as this will break older dataset retrieval
    /// </summary>
    public enum RatingCodes
    {
        /// <summary>
        /// Not applicable
        /// </summary>
        NA = 0,
        /// <summary>
        /// ANSI_16_5_150 rating code
        /// </summary>
        ANSI_16_5_150 = 10,
        /// <summary>
        /// ANSI_16_5_300 rating code
        /// </summary>
        ANSI_16_5_300 = 11,
        /// <summary>
        /// DIN2501_PN10 rating code
        /// </summary>
        DIN2501_PN10 = 12,
        /// <summary>
        /// DIN2501_PN16 rating code
        /// </summary>
        DIN2501_PN16 = 13,
        /// <summary>
        /// DIN2501_PN25 rating code
        /// </summary>
        DIN2501_PN25 = 14,
        /// <summary>
        /// JIS5K rating code
        /// </summary>
        JIS5K = 15,
        /// <summary>
        /// JIS10K rating code
        /// </summary>
        JIS10K = 16,
        /// <summary>
        /// Tube Connection rating code
        /// </summary>
        Tube_Connection = 17,
        /// <summary>
        /// DIN2501_PN40 rating code
        /// </summary>
        DIN2501_PN40 = 27,
        /// <summary>
        /// ANSI_16_5_600 rating code
        /// </summary>
        ANSI_16_5_600 = 30,
        /// <summary>
        /// ANSI_16_5_900 rating code
        /// </summary>
        ANSI_16_5_900 = 31,
        /// <summary>
        /// DIN2501_PN64 rating code
        /// </summary>
        DIN2501_PN64 = 32,
        /// <summary>
        /// DIN2501_PN100 rating code
        /// </summary>
        DIN2501_PN100 = 33,
        /// <summary>
        /// SquarFlange_133 rating code
        /// </summary>
        SqFlange_133 = 34,
        /// <summary>
        /// ANSI_16_5_1500 rating code
        /// </summary>
        ANSI_16_5_1500 = 35,
        /// <summary>
        /// ANSI_16_5_2500 rating code
        /// </summary>
        ANSI_16_5_2500 = 36,
        /// <summary>
        /// HG20592A_PN6 rating code
        /// </summary>
        HG20592A_PN6 = 41,
        /// <summary>
        /// HG20592A_PN10 rating code
        /// </summary>
        HG20592A_PN10 = 42,
        /// <summary>
        /// HG20592A_PN16 rating code
        /// </summary>
        HG20592A_PN16 = 43,
        /// <summary>
        /// HG20592A_PN25 rating code
        /// </summary>
        HG20592A_PN25 = 44,
        /// <summary>
        /// HG20592A_PN40 rating code
        /// </summary>
        HG20592A_PN40 = 45,
        /// <summary>
        /// HG20592A_PN63 rating code
        /// </summary>
        HG20592A_PN63 = 46,
        /// <summary>
        /// HG20592A_PN100 rating code
        /// </summary>
        HG20592A_PN100 = 47,
        /// <summary>
        /// HG20592A_PN160 rating code
        /// </summary>
        HG20592A_PN160 = 48,
        /// <summary>
        /// HG20592B_PN6 rating code
        /// </summary>
        HG20592B_PN6 = 49,
        /// <summary>
        /// HG20592B_PN10 rating code
        /// </summary>
        HG20592B_PN10 = 50,
        /// <summary>
        /// HG20592B_PN16 rating code
        /// </summary>
        HG20592B_PN16 = 51,
        /// <summary>
        /// HG20592B_PN25 rating code
        /// </summary>
        HG20592B_PN25 = 52,
        /// <summary>
        /// HG20592B_PN40 rating code
        /// </summary>
        HG20592B_PN40 = 53,
        /// <summary>
        /// HG20592B_PN63 rating code
        /// </summary>
        HG20592B_PN63 = 54,
        /// <summary>
        /// HG20592B_PN100 rating code
        /// </summary>
        HG20592B_PN100 = 55,
        /// <summary>
        /// HG20592B_PN160 rating code
        /// </summary>
        HG20592B_PN160 = 56,
        /// <summary>
        /// HG20615_Class_150 rating code
        /// </summary>
        HG20615_Class_150 = 57,
        /// <summary>
        /// HG20615_Class_300 rating code
        /// </summary>
        HG20615_Class_300 = 58,
        /// <summary>
        /// HG20615_Class_600 rating code
        /// </summary>
        HG20615_Class_600 = 59,
        /// <summary>
        /// HG20615_Class_900 rating code
        /// </summary>
        HG20615_Class_900 = 60,
        /// <summary>
        /// HG20615_Class_1500 rating code
        /// </summary>
        HG20615_Class_1500 = 61,
        /// <summary>
        /// HG20615_Class_2500 rating code
        /// </summary>
        HG20615_Class_2500 = 62,
        /// <summary>
        /// Flange for one size rating code (DIN 25 rating connection with one size flange) 
        /// </summary>
        EllipticalFlangeDN25India = 63,
        /// <summary>
        /// SquareFlange rating code
        /// </summary>
        SqFlangeIndia = 64,
        /// <summary>
        /// EN 1092-1 PN16 E_–_–_e, plane-face rating code
        /// </summary>
        ENFlangePN16 = 92,
        /// <summary>
        /// EN 1092-1 PN25 E_–_–_e, plane-face rating code
        /// </summary>
        ENFlangePN25 = 93,
        /// <summary>
        /// EN 1092-1 PN40 E_–_–_e, plane-face rating code
        /// </summary>
        ENFlangePN40 = 94,
        /// <summary>
        /// EN 1092-1 PN63 E_–_–_e, plane-face rating code
        /// </summary>
        ENFlangePN63 = 95
    }
    #endregion

    /// <summary>
    /// Enumeration of codes for every metal material type
    /// No values may be deleted as this will break older dataset retrieval
    /// </summary>
    public enum MetalMatlCodes {

       /// <summary>
       /// Not Applicable, i.e., does not apply to this metal type
       /// </summary>
       NA = 0, 

       /// <summary>
       /// Elastomer Type code (EPDM)
       /// </summary>
       EPDM = -21,
       
       /// <summary>
       /// Elastomer Type code (NBR Standard)
       /// </summary>
       NBR = -11,
       
       /// <summary>
       /// S355J2 (Inert) metal type code
       /// </summary>
       S355J2 = 6,

       /// <summary>
       /// 304 Stainless Steel metal type code
       /// </summary>
       m304_SS = 10,

       /// <summary>
       /// 1.4301 Stainless Steel metal type code
       /// </summary>
       m1_4301 = 10,

       /// <summary>
       /// 304L Stainless Steel metal type code
       /// </summary>
       m304L_SS = 11,

       /// <summary>
       /// 304 Bright Anneal Stainless Steel metal type code
       /// </summary>
       m304_SS_Bright_Anneal = 12,

       /// <summary>
       /// 304L Bright Anneal Stainless Steel metal type code
       /// </summary>
       m304L_SS_Bright_Anneal = 13,

       /// <summary>
       /// 316 Stainless Steel metal type code
       /// </summary>
       m316_SS = 20,

       /// <summary>
       /// 1.4401 Stainless Steel metal type code
       /// </summary>
       m1_4401 = 20,

       /// <summary>
       /// 316L Stainless Steel metal type code
       /// </summary>
       m316L_SS = 21,

       /// <summary>
       /// 1.4404 Stainless Steel metal type code
       /// </summary>
       m1_4404 = 21,

       /// <summary>
       /// 316 Bright Anneal Stainless Steel metal type code
       /// </summary>
       m316_SS_Bright_Anneal = 22,

       /// <summary>
       /// 316L Bright Anneal Stainless Steel metal type code
       /// </summary>
       m316L_SS_Bright_Anneal = 23,

       /// <summary>
       /// 316Ti Stainless Steel metal type code
       /// </summary>
       m316Ti = 24,

       /// <summary>
       /// 416 Stainless Steel metal type code
       /// </summary>
       m416_SS = 25,

       /// <summary>
       /// 410 Stainless Steel metal type code
       /// </summary>
       m410_SS = 26,

       /// <summary>
       /// 317 Stainless Steel metal type code
       /// </summary>
       m317_SS = 30,

       /// <summary>
       /// 317L Stainless Steel metal type code
       /// </summary>
       m317L_SS = 31,

       /// <summary>
       /// 254 SMO Stainless Steel metal type code
       /// </summary>
       m254_SMO = 32,

       /// <summary>
       /// 1.4547 Stainless Steel metal type code
       /// </summary>
       m1_4547 = 32,

       /// <summary>
       /// AL6XN stainless steel metal type code
       /// </summary>
       AL6XN = 33,

       /// <summary>
       /// 904L stainless steel metal type code
       /// </summary>
       m904L = 34,

       /// <summary>
       /// 654 SMO stainless steel metal type code
       /// </summary>
       m654_SMO = 35,

       /// <summary>
       /// Alloy 20 stainless steel metal type code
       /// </summary>
       Alloy_20 = 36,

       /// <summary>
       /// 201 Stainless Steel metal type code
       /// </summary>
       m201_SS = 38,

       /// <summary>
       /// P355GH superalloy metal type code
       /// </summary>
       P355GH = 39,

       /// <summary>
       /// Titanium metal type code
       /// </summary>
       Ti = 40,

       /// <summary>
       /// Plate & Frame Titanium metal type code
       /// </summary>
       PD_Ti = 41,

       /// <summary>
       /// Titanium Grade 17 metal type code
       /// </summary>
       Ti_Grade_17 = 43,

       /// <summary>
       /// Grade 321 Titanium stabilized code
       /// </summary>
       m321Ti = 44,

       /// <summary>
       /// W.Nr. 1.4541 Titanium stabilized code
       /// </summary>
       m1_4541 = 44,

       /// <summary>
       /// Aluminum metal type code
       /// </summary>
       Aluminum = 50,

       /// <summary>
       /// Dezincified Brass metal type code
       /// </summary>
       Dezincified_Brass = 55,

       /// <summary>
       /// Bronze metal type code
       /// </summary>
       Bronze = 56,

       /// <summary>
       /// BCuloy (Copper Base Alloy containing Cu, Zn, Ni, Fe, Mn and Pb) metal type code
       /// </summary>
       Coper_base_alloy = 57,

       /// <summary>
       /// Hastelloy C-276 metal type code
       /// </summary>
       Hast_C_276 = 60,

       /// <summary>
       /// W.Nr. 2.4819 Hastelloy C-276 metal type code
       /// </summary>
       m2_4819 = 60,

       /// <summary>
       /// Hastelloy C-22 metal type code
       /// </summary>
       Hast_C_22 = 61,

       /// <summary>
       /// Hastelloy B-2 metal type code
       /// </summary>
       Hast_B_2 = 62,

       /// <summary>
       /// Hastelloy B-3 metal type code
       /// </summary>
       Hast_B_3 = 63,

       /// <summary>
       /// Hastelloy G-30 metal type code
       /// </summary>
       Hast_G_30 = 64,

       /// <summary>
       /// Hastelloy C-2000 metal type code
       /// </summary>
       Hast_C_2000 = 65,

       /// <summary>
       /// -40˚F Low Temp Carbon Steel
       /// </summary>
       mLow_Temp_Carbon_Steel = 69,

       /// <summary>
       /// Carbon Steel inert metal type code
       /// </summary>
       Carbon_Steel = 70,

       /// <summary>
       /// SA 516 70 inert metal type code
       /// </summary>
       SA_516_70 = 71,

       /// <summary>
       /// SA 516 70 with Charpy V impact test (-40˚F) metal type code
       /// </summary>
       SA_516_70_with_Charpy_V_impact_test = 72,

       /// <summary>
       /// SA 516 70N inert metal type code
       /// </summary>
       SA_516_70N = 73,

       /// <summary>
       /// SA 36 inert metal type code
       /// </summary>
       SA_36 = 74,

       /// <summary>
       /// SA 572 inert metal type code
       /// </summary>
       SA_572 = 75,

       /// <summary>
       /// P265GH superalloy metal type code
       /// </summary>
       P265GH = 76,

       /// <summary>
       /// SA-193-B7 metal type code
       /// </summary>
       SA_193_B7 = 77,

       /// <summary>
       /// Alloy Steel 4140 metal type code
       /// </summary>
       m4140_Carbon_Steel = 78,

       /// <summary>
       /// SA 414 Carbon Steel Grade A metal type code
       /// </summary>
       SA_414_Carbon_Steel_Grade_A = 79,

       /// <summary>
       /// 8-8 Carbon Steel with B7 Threads metal type code
       /// </summary>
       m8_8_B7_Tie_Bolt_material = 80,

       /// <summary>
       /// Grade 2H Carbon Steel with B7 Threads metal type code
       /// </summary>
       m8_2H_Tie_Nuts_material = 81,

       /// <summary>
       /// SA-620 Stainless Steel Nut metal type code
       /// </summary>
       SA_620 = 82,

       /// <summary>
       /// W.Nr 1.4923 Stainless Steel Nut metal type code
       /// </summary>
       m1_4923 = 83,

       /// <summary>
       /// Monel 400 metal type code
       /// </summary>
       Monel = 90,

       /// <summary>
       /// Inconel 625 metal type code
       /// </summary>
       Inconel_625 = 91,

       /// <summary>
       /// Incolloy 825 metal type code
       /// </summary>
       Incolloy_825 = 92,

       /// <summary>
       /// Nickel 200 metal type code
       /// </summary>
       Nickel_200 = 93,

       /// <summary>
       /// Inconel 686 metal type code
       /// </summary>
       Inconel_686 = 94,

       /// <summary>
       /// Alloy 59 metal type code
       /// </summary>
       Alloy_59 = 95,

       /// <summary>
       /// Nickel 201 metal type code
       /// </summary>
       Nickel_201 = 96,

    };
}
