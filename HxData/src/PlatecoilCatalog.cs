/*
 * Serves plate coil reference data and lookups from one static class: hard-coded tables (spec
 * rows, seven-entry factor dictionaries, size lists) are built once by the static constructor on
 * first use, while the lookup methods query data-model collections on every call. A price request
 * filters plate coils and cost types, then takes the newest cost row already in effect for the
 * same production location and divides it by that row's divisor. Dimension requests filter stored
 * lengths or widths by location bit and econocoil flag, sort them, wrap each in a PlateDimension
 * converted from inches with a power-of-two multiplier, and can prepend a placeholder. Callers
 * need no setup call first.
 */
using HxData.Model;
using Measurements;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// Every member is static, so the tables below are shared by all callers in the process. The static
/// constructor fills them once, before the first access to any member, and that includes a call to
/// a lookup method that never reads them.
/// </summary>
public static class PlatecoilCatalog
{
    #region Members

    private static List<PlateDimension> sPlateLengths = new List<PlateDimension>();
    private static List<PlateDimension> sPlateWidths = new List<PlateDimension>();
    /// <summary>
    /// Twelve ascending values, 23 through 143, in steps of 6 and then 12. They equal the first
    /// argument of the PlatecoilSpec rows built below, in the order each run lists them.
    /// </summary>
    private static double[] sBestFitPlateLengths = { 23, 29, 35, 47, 59, 71, 83, 95, 107, 119, 131, 143 };
    /// <summary>
    /// Public and mutable. The static constructor appends seven values, 12 through 43, and each
    /// spec block below uses one of them as its second argument. Because the list object is shared,
    /// an Add or Clear by any caller changes it for everyone.
    /// </summary>
    public static List<double> LengthValues = new List<double>();
    /// <summary>
    /// Has no initializer and is not assigned in the static constructor, so it reads as null until
    /// some code assigns a list; enumerating it before then throws NullReferenceException.
    /// </summary>
    public static List<double> WidthValues;
    /// <summary>
    /// Seven non-decreasing entries (2, 3, 3, 4, 4, 5, 6), the same count as LengthValues and each
    /// factor dictionary. Being internal, only this assembly can see them.
    /// </summary>
    internal static int[] SmallSteps = new int[] { 2, 3, 3, 4, 4, 5, 6 };
    /// <summary>
    /// Seven strictly increasing entries from 6 to 24, the same count as SmallSteps. As arrays,
    /// their elements can be overwritten in place even though the fields themselves are not
    /// reassigned here.
    /// </summary>
    internal static int[] LargeSteps = new int[] { 6, 10, 12, 14, 16, 20, 24 };

    /// <summary>
    /// All four factor dictionaries use the same seven double keys, added in the same order.
    /// Lookups need an exact double match: 1.8974 is found, but 1.9, or a computed value that
    /// differs in the last bit, is not. For such a key the indexer throws KeyNotFoundException,
    /// while TryGetValue returns false.
    /// </summary>
    internal static Dictionary<double, double> ReductionFactors = new Dictionary<double, double>();
    /// <summary>
    /// Shares values with ReductionFactors at keys 2 (0.0787) and 1.5 (0.059). At the other five
    /// keys the two differ, for example 0.1406 here against 0.1345 there at key 3.4163.
    /// </summary>
    internal static Dictionary<double, double> CostFactors = new Dictionary<double, double>();
    /// <summary>
    /// Values run from 5.625 at key 3.4163 down to 2 at key 18. For each key the EconomyFactors
    /// value is larger, for example 5.625 here against 5.906 there.
    /// </summary>
    internal static Dictionary<double, double> WeightFactors = new Dictionary<double, double>();
    /// <summary>
    /// Pairs key for key with WeightFactors. The gap is widest at key 2, with 3.992 here against
    /// 3.292, and narrower at key 3.4163, with 5.906 against 5.625.
    /// </summary>
    internal static Dictionary<double, double> EconomyFactors = new Dictionary<double, double>();

    /// <summary>
    /// Exposes the one shared list instance. Callers receive the list itself, so an Add or Remove
    /// through the getter changes what every later reader sees. Only this class can replace the
    /// list, through the private setter.
    /// </summary>
    public static List<PlatecoilSpec> PlatecoilSpecs
    {
        get
        {
            return sPlatecoilSpecs;
        }
        private set
        {
            sPlatecoilSpecs = value;
        }
    }
    /// <summary>
    /// Backing field for PlatecoilSpecs. It has no initializer and is null until the static
    /// constructor assigns the new list, which happens before any outside access can reach it.
    /// </summary>
    static List<PlatecoilSpec> sPlatecoilSpecs;

    #endregion

    /// <summary>
    /// Runs once per process, after the field initializers, so LengthValues and the four
    /// dictionaries already exist when it adds to them. If it throws, for instance on a duplicate
    /// dictionary key, the type becomes unusable and every later access throws
    /// TypeInitializationException.
    /// </summary>
    static PlatecoilCatalog()
    {
        // Appends rather than assigns, so the list made by the field initializer keeps its
        // identity. The result is 12, 18, 22, 26, 29, 36, 43.
        LengthValues.AddRange(new double[] { 12, 18, 22, 26, 29, 36, 43 });

        // Dictionary.Add throws on a repeated key, so each of the seven keys must stay distinct
        // within a dictionary. Adding a key to one dictionary without the other three would break
        // the key set the four now share.
        WeightFactors.Add(3.4163, 5.625);
        WeightFactors.Add(2.6568, 4.375);
        WeightFactors.Add(2, 3.292);
        WeightFactors.Add(1.8974, 3.125);
        WeightFactors.Add(1.5189, 2.5);
        WeightFactors.Add(1.5, 2.55);
        WeightFactors.Add(18, 2);

        // Same seven keys in the same order as WeightFactors; the values are 0.1 to 0.7 higher
        // (2.1 against 2 at key 18, 3.992 against 3.292 at key 2).
        EconomyFactors.Add(3.4163, 5.906);
        EconomyFactors.Add(2.6568, 4.594);
        EconomyFactors.Add(2, 3.992);
        EconomyFactors.Add(1.8974, 3.281);
        EconomyFactors.Add(1.5189, 2.625);
        EconomyFactors.Add(1.5, 2.7);
        EconomyFactors.Add(18, 2.1);

        // Across the first six keys the values fall with the key, from 0.1345 down to 0.059. Key
        // 18 comes last and carries the smallest value, 0.0478.
        ReductionFactors.Add(3.4163, 0.1345);
        ReductionFactors.Add(2.6568, 0.1046);
        ReductionFactors.Add(2, 0.0787);
        ReductionFactors.Add(1.8974, 0.0747);
        ReductionFactors.Add(1.5189, 0.0598);
        ReductionFactors.Add(1.5, 0.059);
        ReductionFactors.Add(18, 0.0478);

        // Follows the ReductionFactors pattern: values fall from 0.1406 to 0.059 over the first
        // six keys, and key 18 gets 0.05.
        CostFactors.Add(3.4163, 0.1406);
        CostFactors.Add(2.6568, 0.1094);
        CostFactors.Add(2, 0.0787);
        CostFactors.Add(1.8974, 0.0781);
        CostFactors.Add(1.5189, 0.0625);
        CostFactors.Add(1.5, 0.059);
        CostFactors.Add(18, 0.05);

        // Creates the list through the private setter, so every Add below appends to the same
        // instance. Rows keep their insertion order, and nothing here sorts them.
        PlatecoilSpecs = new List<PlatecoilSpec>();
        // This first row passes 10 as the fourth argument and 1 as the weight, unlike the 70 used
        // by the block that follows. It shares its first three values (23, 12, 1.4) with the next
        // row, so a search that matches on those three alone and takes the first hit returns this
        // row.
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 12, 1.4, 10, 1));

        // Rows passing 70 as the fourth argument come in seven blocks, one for each
        // second-argument value 12, 18, 22, 26, 29, 36, 43. Each block lists thickness 1.4, then
        // 1.2, then 1.0, and each thickness runs the twelve first-argument values 23 to 143,
        // giving 36 rows per block.
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 12, 1.4, 70, 326));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 12, 1.4, 70, 370));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 12, 1.4, 70, 402));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 12, 1.4, 70, 432));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 12, 1.4, 70, 470));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 12, 1.4, 70, 536));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 12, 1.4, 70, 589));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 12, 1.4, 70, 628));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 12, 1.4, 70, 691));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 12, 1.4, 70, 732));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 12, 1.4, 70, 825));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 12, 1.4, 70, 855));
        // The same twelve first-argument values at thickness 1.2. Each weight here is higher than
        // its 1.4 counterpart above, for example 367 against 326 for 23.
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 12, 1.2, 70, 367));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 12, 1.2, 70, 402));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 12, 1.2, 70, 443));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 12, 1.2, 70, 485));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 12, 1.2, 70, 559));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 12, 1.2, 70, 616));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 12, 1.2, 70, 683));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 12, 1.2, 70, 737));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 12, 1.2, 70, 814));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 12, 1.2, 70, 869));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 12, 1.2, 70, 981));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 12, 1.2, 70, 1019));
        // Thickness 1.0 rows close the width-12 block, running from 382 at 23 to 1213 at 143.
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 12, 1.0, 70, 382));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 12, 1.0, 70, 431));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 12, 1.0, 70, 438));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 12, 1.0, 70, 549));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 12, 1.0, 70, 616));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 12, 1.0, 70, 712));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 12, 1.0, 70, 795));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 12, 1.0, 70, 866));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 12, 1.0, 70, 959));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 12, 1.0, 70, 1031));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 12, 1.0, 70, 1172));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 12, 1.0, 70, 1213));

        // Block for second argument 18, with the same layout as the width-12 block: twelve rows
        // each at 1.4, 1.2 and 1.0.
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 18, 1.4, 70, 372));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 18, 1.4, 70, 421));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 18, 1.4, 70, 419));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 18, 1.4, 70, 513));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 18, 1.4, 70, 631));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 18, 1.4, 70, 662));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 18, 1.4, 70, 737));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 18, 1.4, 70, 796));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 18, 1.4, 70, 881));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 18, 1.4, 70, 937));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 18, 1.4, 70, 1056));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 18, 1.4, 70, 1092));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 18, 1.2, 70, 424));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 18, 1.2, 70, 471));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 18, 1.2, 70, 516));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 18, 1.2, 70, 594));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 18, 1.2, 70, 734));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 18, 1.2, 70, 785));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 18, 1.2, 70, 881));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 18, 1.2, 70, 963));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 18, 1.2, 70, 1068));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 18, 1.2, 70, 1146));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 18, 1.2, 70, 1296));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 18, 1.2, 70, 1344));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 18, 1.0, 70, 457));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 18, 1.0, 70, 529));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 18, 1.0, 70, 550));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 18, 1.0, 70, 691));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 18, 1.0, 70, 855));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 18, 1.0, 70, 933));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 18, 1.0, 70, 1054));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 18, 1.0, 70, 1158));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 18, 1.0, 70, 1290));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 18, 1.0, 70, 1394));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 18, 1.0, 70, 1586));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 18, 1.0, 70, 1641));

        // Block for 22. Its 1.0 run ends at 1750 for 143, the largest weight in the blocks so far.
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 22, 1.4, 70, 391));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 22, 1.4, 70, 442));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 22, 1.4, 70, 495));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 22, 1.4, 70, 549));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 22, 1.4, 70, 694));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 22, 1.4, 70, 719));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 22, 1.4, 70, 801));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 22, 1.4, 70, 868));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 22, 1.4, 70, 964));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 22, 1.4, 70, 1034));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 22, 1.4, 70, 1165));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 22, 1.4, 70, 1207));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 22, 1.2, 70, 435));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 22, 1.2, 70, 498));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 22, 1.2, 70, 518));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 22, 1.2, 70, 642));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 22, 1.2, 70, 813));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 22, 1.2, 70, 862));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 22, 1.2, 70, 969));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 22, 1.2, 70, 1059));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 22, 1.2, 70, 1180));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 22, 1.2, 70, 1275));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 22, 1.2, 70, 1443));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 22, 1.2, 70, 1498));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 22, 1.0, 70, 473));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 22, 1.0, 70, 548));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 22, 1.0, 70, 578));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 22, 1.0, 70, 723));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 22, 1.0, 70, 914));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 22, 1.0, 70, 986));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 22, 1.0, 70, 1113));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 22, 1.0, 70, 1225));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 22, 1.0, 70, 1366));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 22, 1.0, 70, 1482));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 22, 1.0, 70, 1684));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 22, 1.0, 70, 1750));

        // Block for 26. From here on, the 1.0 runs pass 2000 at the top first-argument values
        // (2110 at 131, 2179 at 143).
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 26, 1.4, 70, 466));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 26, 1.4, 70, 507));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 26, 1.4, 70, 576));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 26, 1.4, 70, 650));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 26, 1.4, 70, 745));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 26, 1.4, 70, 861));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 26, 1.4, 70, 963));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 26, 1.4, 70, 1069));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 26, 1.4, 70, 1145));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 26, 1.4, 70, 1254));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 26, 1.4, 70, 1398));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 26, 1.4, 70, 1443));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 26, 1.2, 70, 528));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 26, 1.2, 70, 590));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 26, 1.2, 70, 656));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 26, 1.2, 70, 759));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 26, 1.2, 70, 882));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 26, 1.2, 70, 1026));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 26, 1.2, 70, 1157));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 26, 1.2, 70, 1291));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 26, 1.2, 70, 1396));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 26, 1.2, 70, 1533));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 26, 1.2, 70, 1722));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 26, 1.2, 70, 1781));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 26, 1.0, 70, 579));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 26, 1.0, 70, 649));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 26, 1.0, 70, 751));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 26, 1.0, 70, 890));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 26, 1.0, 70, 1049));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 26, 1.0, 70, 1229));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 26, 1.0, 70, 1392));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 26, 1.0, 70, 1559));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 26, 1.0, 70, 1697));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 26, 1.0, 70, 1867));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 26, 1.0, 70, 2110));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 26, 1.0, 70, 2179));

        // Block for 29, with the same 36-row layout; for 23 the three thicknesses give 554, 614
        // and 663.
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 29, 1.4, 70, 554));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 29, 1.4, 70, 604));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 29, 1.4, 70, 674));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 29, 1.4, 70, 755));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 29, 1.4, 70, 866));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 29, 1.4, 70, 997));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 29, 1.4, 70, 1112));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 29, 1.4, 70, 1229));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 29, 1.4, 70, 1317));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 29, 1.4, 70, 1433));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 29, 1.4, 70, 1595));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 29, 1.4, 70, 1649));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 29, 1.2, 70, 614));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 29, 1.2, 70, 680));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 29, 1.2, 70, 766));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 29, 1.2, 70, 881));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 29, 1.2, 70, 1026));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 29, 1.2, 70, 1194));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 29, 1.2, 70, 1341));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 29, 1.2, 70, 1492));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 29, 1.2, 70, 1615));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 29, 1.2, 70, 1766));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 29, 1.2, 70, 1978));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 29, 1.2, 70, 2048));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 29, 1.0, 70, 663));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 29, 1.0, 70, 745));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 29, 1.0, 70, 845));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 29, 1.0, 70, 988));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 29, 1.0, 70, 1162));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 29, 1.0, 70, 1355));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 29, 1.0, 70, 1531));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 29, 1.0, 70, 1709));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 29, 1.0, 70, 1859));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 29, 1.0, 70, 2038));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 29, 1.0, 70, 2296));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 29, 1.0, 70, 2379));

        // Block for 36; for 23 the three thicknesses give 593, 677 and 769.
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 36, 1.4, 70, 593));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 36, 1.4, 70, 674));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 36, 1.4, 70, 770));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 36, 1.4, 70, 867));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 36, 1.4, 70, 990));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 36, 1.4, 70, 1141));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 36, 1.4, 70, 1267));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 36, 1.4, 70, 1395));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 36, 1.4, 70, 1498));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 36, 1.4, 70, 1631));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 36, 1.4, 70, 1876));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 36, 1.4, 70, 1939));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 36, 1.2, 70, 677));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 36, 1.2, 70, 781));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 36, 1.2, 70, 1032));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 36, 1.2, 70, 1044));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 36, 1.2, 70, 1213));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 36, 1.2, 70, 1411));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 36, 1.2, 70, 1584));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 36, 1.2, 70, 1759));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 36, 1.2, 70, 1909));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 36, 1.2, 70, 2088));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 36, 1.2, 70, 2405));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 36, 1.2, 70, 2489));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 36, 1.0, 70, 769));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 36, 1.0, 70, 898));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 36, 1.0, 70, 1173));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 36, 1.0, 70, 1234));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 36, 1.0, 70, 1454));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 36, 1.0, 70, 1701));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 36, 1.0, 70, 1923));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 36, 1.0, 70, 2147));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 36, 1.0, 70, 2346));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 36, 1.0, 70, 2573));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 36, 1.0, 70, 2977));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 36, 1.0, 70, 3077));

        // Last block passing 70, for 43. Its final row, 143 at thickness 1.0, carries 3342, the
        // largest weight among the 70 blocks.
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 43, 1.4, 70, 666));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 43, 1.4, 70, 773));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 43, 1.4, 70, 881));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 43, 1.4, 70, 1024));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 43, 1.4, 70, 1174));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 43, 1.4, 70, 1344));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 43, 1.4, 70, 1495));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 43, 1.4, 70, 1645));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 43, 1.4, 70, 1763));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 43, 1.4, 70, 1973));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 43, 1.4, 70, 2197));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 43, 1.4, 70, 2268));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 43, 1.2, 70, 750));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 43, 1.2, 70, 882));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 43, 1.2, 70, 1015));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 43, 1.2, 70, 1207));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 43, 1.2, 70, 1405));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 43, 1.2, 70, 1624));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 43, 1.2, 70, 1823));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 43, 1.2, 70, 2022));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 43, 1.2, 70, 2189));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 43, 1.2, 70, 2448));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 43, 1.2, 70, 2743));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 43, 1.2, 70, 2839));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 43, 1.0, 70, 842));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 43, 1.0, 70, 994));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 43, 1.0, 70, 1132));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 43, 1.0, 70, 1364));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 43, 1.0, 70, 1606));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 43, 1.0, 70, 1865));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 43, 1.0, 70, 2103));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 43, 1.0, 70, 2345));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 43, 1.0, 70, 2548));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 43, 1.0, 70, 2856));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 43, 1.0, 70, 3223));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 43, 1.0, 70, 3342));

        // The remaining rows pass 11 or 21 as the fourth argument and use thickness 1.6 or 1.4.
        // Each second-argument value again gets one block, now of 48 rows: 1.6 with 11, 1.4 with
        // 11, 1.6 with 21, then 1.4 with 21, each over the same twelve first-argument values.
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 12, 1.6, 11, 629));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 12, 1.6, 11, 711));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 12, 1.6, 11, 723));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 12, 1.6, 11, 867));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 12, 1.6, 11, 973));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 12, 1.6, 11, 1105));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 12, 1.6, 11, 1224));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 12, 1.6, 11, 1327));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 12, 1.6, 11, 1463));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 12, 1.6, 11, 1556));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 12, 1.6, 11, 1781));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 12, 1.6, 11, 1826));
        // Together with the earlier rows, these mean that first argument, second argument and
        // thickness alone do not identify a row. For example, 23/12/1.4 appears with 70 (weight
        // 326), with 11 (673) and with 21 (629), and first in the list with 10.
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 12, 1.4, 11, 673));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 12, 1.4, 11, 767));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 12, 1.4, 11, 791));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 12, 1.4, 11, 959));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 12, 1.4, 11, 1084));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 12, 1.4, 11, 1246));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 12, 1.4, 11, 1390));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 12, 1.4, 11, 1518));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 12, 1.4, 11, 1678));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 12, 1.4, 11, 1806));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 12, 1.4, 11, 2060));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 12, 1.4, 11, 2115));
        // Thickness 1.6 with 21 for width 12, with weights running from 684 at 23 to 2157 at 143.
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 12, 1.6, 21, 684));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 12, 1.6, 21, 780));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 12, 1.6, 21, 806));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 12, 1.6, 21, 978));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 12, 1.6, 21, 1110));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 12, 1.6, 21, 1270));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 12, 1.6, 21, 1417));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 12, 1.6, 21, 1547));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 12, 1.6, 21, 1710));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 12, 1.6, 21, 1842));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 12, 1.6, 21, 2111));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 12, 1.6, 21, 2157));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 12, 1.4, 21, 629));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 12, 1.4, 21, 711));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 12, 1.4, 21, 723));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 12, 1.4, 21, 867));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 12, 1.4, 21, 973));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 12, 1.4, 21, 1105));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 12, 1.4, 21, 1224));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 12, 1.4, 21, 1327));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 12, 1.4, 21, 1463));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 12, 1.4, 21, 1556));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 12, 1.4, 21, 1781));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 12, 1.4, 21, 1826));

        // Block for 18, in the same four-run order of thickness and fourth argument.
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 18, 1.6, 11, 759));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 18, 1.6, 11, 862));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 18, 1.6, 11, 896));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 18, 1.6, 11, 1098));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 18, 1.6, 11, 1357));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 18, 1.6, 11, 1498));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 18, 1.6, 11, 1672));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 18, 1.6, 11, 1825));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 18, 1.6, 11, 2009));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 18, 1.6, 11, 2164));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 18, 1.6, 11, 2459));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 18, 1.6, 11, 2516));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 18, 1.4, 11, 826));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 18, 1.4, 11, 946));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 18, 1.4, 11, 1002));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 18, 1.4, 11, 1238));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 18, 1.4, 11, 1534));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 18, 1.4, 11, 1715));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 18, 1.4, 11, 1927));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 18, 1.4, 11, 2118));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 18, 1.4, 11, 2340));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 18, 1.4, 11, 2534));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 18, 1.4, 11, 2886));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 18, 1.4, 11, 2957));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 18, 1.6, 21, 842));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 18, 1.6, 21, 965));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 18, 1.6, 21, 1020));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 18, 1.6, 21, 1263));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 18, 1.6, 21, 1563));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 18, 1.6, 21, 1746));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 18, 1.6, 21, 1961));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 18, 1.6, 21, 2155));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 18, 1.6, 21, 2380));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 18, 1.6, 21, 2577));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 18, 1.6, 21, 2954));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 18, 1.6, 21, 3012));
        // Thickness 1.4 with 21 for 18; here 143 reaches 3680, the highest weight in the block.
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 18, 1.4, 21, 946));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 18, 1.4, 21, 1098));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 18, 1.4, 21, 1181));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 18, 1.4, 21, 1480));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 18, 1.4, 21, 1836));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 18, 1.4, 21, 2077));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 18, 1.4, 21, 2439));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 18, 1.4, 21, 2601));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 18, 1.4, 21, 2883));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 18, 1.4, 21, 3138));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 18, 1.4, 21, 3610));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 18, 1.4, 21, 3680));

        // Block for 22, again 1.6/11, 1.4/11, 1.6/21, 1.4/21.
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 22, 1.6, 11, 790));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 22, 1.6, 11, 899));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 22, 1.6, 11, 944));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 22, 1.6, 11, 1155));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 22, 1.6, 11, 1451));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 22, 1.6, 11, 1593));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 22, 1.6, 11, 1771));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 22, 1.6, 11, 1934));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 22, 1.6, 11, 2142));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 22, 1.6, 11, 2312));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 22, 1.6, 11, 2633));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 22, 1.6, 11, 2699));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 22, 1.4, 11, 881));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 22, 1.4, 11, 1015));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 22, 1.4, 11, 1085));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 22, 1.4, 11, 1346));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 22, 1.4, 11, 1693));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 22, 1.4, 11, 1883));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 22, 1.4, 11, 2110));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 22, 1.4, 11, 2326));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 22, 1.4, 11, 2584));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 22, 1.4, 11, 2806));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 22, 1.4, 11, 3202));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 22, 1.4, 11, 3288));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 22, 1.6, 21, 898));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 22, 1.6, 21, 1034));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 22, 1.6, 21, 1106));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 22, 1.6, 21, 1370));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 22, 1.6, 21, 1720));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 22, 1.6, 21, 1916));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 22, 1.6, 21, 2147));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 22, 1.6, 21, 2365));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 22, 1.6, 21, 2626));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 22, 1.6, 21, 2850));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 22, 1.6, 21, 3278));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 22, 1.6, 21, 3344));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 22, 1.4, 21, 1018));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 22, 1.4, 21, 1187));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 22, 1.4, 21, 1292));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 22, 1.4, 21, 1622));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 22, 1.4, 21, 2037));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 22, 1.4, 21, 2297));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 22, 1.4, 21, 2593));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 22, 1.4, 21, 2877));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 22, 1.4, 21, 3204));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 22, 1.4, 21, 3494));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 22, 1.4, 21, 4029));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 22, 1.4, 21, 4115));

        // Block for 26; its 1.4 run with 21 is the first in the list to pass 4000 (4149 at 119).
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 26, 1.6, 11, 980));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 26, 1.6, 11, 1083));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 26, 1.6, 11, 1227));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 26, 1.6, 11, 1426));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 26, 1.6, 11, 1681));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 26, 1.6, 11, 1935));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 26, 1.6, 11, 2171));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 26, 1.6, 11, 2410));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 26, 1.6, 11, 2538));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 26, 1.6, 11, 2855));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 26, 1.6, 11, 3234));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 26, 1.6, 11, 3308));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 26, 1.4, 11, 1069));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 26, 1.4, 11, 1197));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 26, 1.4, 11, 1366));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 26, 1.4, 11, 1614));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 26, 1.4, 11, 1920));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 26, 1.4, 11, 2225));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 26, 1.4, 11, 2510));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 26, 1.4, 11, 2800));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 26, 1.4, 11, 2978));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 26, 1.4, 11, 3345));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 26, 1.4, 11, 3802));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 26, 1.4, 11, 3899));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 26, 1.6, 21, 1090));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 26, 1.6, 21, 1221));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 26, 1.6, 21, 1393));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 26, 1.6, 21, 1646));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 26, 1.6, 21, 1956));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 26, 1.6, 21, 2266));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 26, 1.6, 21, 2557));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 26, 1.6, 21, 2850));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 26, 1.6, 21, 3033));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 26, 1.6, 21, 3406));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 26, 1.6, 21, 3895));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 26, 1.6, 21, 3969));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 26, 1.4, 21, 1230));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 26, 1.4, 21, 1398));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 26, 1.4, 21, 1607));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 26, 1.4, 21, 1936));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 26, 1.4, 21, 2322));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 26, 1.4, 21, 2707));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 26, 1.4, 21, 3073));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 26, 1.4, 21, 3443));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 26, 1.4, 21, 3701));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 26, 1.4, 21, 4149));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 26, 1.4, 21, 4767));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 26, 1.4, 21, 4864));

        // Block for 29; its 1.4 run with 21 tops out at 5569 for 143.
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 29, 1.6, 11, 1125));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 29, 1.6, 11, 1246));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 29, 1.6, 11, 1393));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 29, 1.6, 11, 1610));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 29, 1.6, 11, 1889));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 29, 1.6, 11, 2170));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 29, 1.6, 11, 2426));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 29, 1.6, 11, 2690));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 29, 1.6, 11, 2911));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 29, 1.6, 11, 3174));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 29, 1.6, 11, 3597));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 29, 1.6, 11, 3689));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 29, 1.4, 11, 1243));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 29, 1.4, 11, 1398));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 29, 1.4, 11, 1578));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 29, 1.4, 11, 1861));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 29, 1.4, 11, 2270));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 29, 1.4, 11, 2554));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 29, 1.4, 11, 2874));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 29, 1.4, 11, 3203));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 29, 1.4, 11, 3487));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 29, 1.4, 11, 3818));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 29, 1.4, 11, 4347));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 29, 1.4, 11, 4466));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 29, 1.6, 21, 1268));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 29, 1.6, 21, 1426));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 29, 1.6, 21, 1608));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 29, 1.6, 21, 1897));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 29, 1.6, 21, 2247));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 29, 1.6, 21, 2600));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 29, 1.6, 21, 2928));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 29, 1.6, 21, 3264));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 29, 1.6, 21, 3556));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 29, 1.6, 21, 3890));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 29, 1.6, 21, 4457));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 29, 1.6, 21, 4550));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 29, 1.4, 21, 1427));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 29, 1.4, 21, 1627));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 29, 1.4, 21, 1854));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 29, 1.4, 21, 2229));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 29, 1.4, 21, 2730));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 29, 1.4, 21, 3106));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 29, 1.4, 21, 3518));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 29, 1.4, 21, 3938));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 29, 1.4, 21, 4314));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 29, 1.4, 21, 4736));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 29, 1.4, 21, 5450));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 29, 1.4, 21, 5569));

        // Block for 36, with 23 starting at 1281 for 1.6/11 and 1652 for 1.4/21.
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 36, 1.6, 11, 1281));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 36, 1.6, 11, 1466));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 36, 1.6, 11, 1652));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 36, 1.6, 11, 1956));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 36, 1.6, 11, 2295));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 36, 1.6, 11, 2654));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 36, 1.6, 11, 2977));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 36, 1.6, 11, 3302));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 36, 1.6, 11, 3590));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 36, 1.6, 11, 3923));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 36, 1.6, 11, 4534));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 36, 1.6, 11, 4644));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 36, 1.4, 11, 1410));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 36, 1.4, 11, 1634));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 36, 1.4, 11, 1856));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 36, 1.4, 11, 2233));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 36, 1.4, 11, 2645));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 36, 1.4, 11, 3076));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 36, 1.4, 11, 3474));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 36, 1.4, 11, 3871));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 36, 1.4, 11, 4234));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 36, 1.4, 11, 4639));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 36, 1.4, 11, 5362));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 36, 1.4, 11, 5503));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 36, 1.6, 21, 1446));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 36, 1.6, 21, 1673));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 36, 1.6, 21, 1900));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 36, 1.6, 21, 2286));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 36, 1.6, 21, 2708));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 36, 1.6, 21, 3149));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 36, 1.6, 21, 3555));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 36, 1.6, 21, 3962));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 36, 1.6, 21, 4334));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 36, 1.6, 21, 4749));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 36, 1.6, 21, 5524));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 36, 1.6, 21, 5635));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 36, 1.4, 21, 1652));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 36, 1.4, 21, 1934));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 36, 1.4, 21, 2218));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 36, 1.4, 21, 2715));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 36, 1.4, 21, 3248));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 36, 1.4, 21, 3799));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 36, 1.4, 21, 4318));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 36, 1.4, 21, 4836));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 36, 1.4, 21, 5318));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 36, 1.4, 21, 5845));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 36, 1.4, 21, 6810));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 36, 1.4, 21, 6950));

        // Final block, for 43. Its last row, 143 at 1.4 with 21, holds 7928, the largest weight in
        // the whole list.
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 43, 1.6, 11, 1414));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 43, 1.6, 11, 1626));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 43, 1.6, 11, 1837));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 43, 1.6, 11, 2182));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 43, 1.6, 11, 2566));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 43, 1.6, 11, 2946));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 43, 1.6, 11, 3303));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 43, 1.6, 11, 3658));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 43, 1.6, 11, 3970));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 43, 1.6, 11, 4410));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 43, 1.6, 11, 4999));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 43, 1.6, 11, 5118));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 43, 1.4, 11, 1572));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 43, 1.4, 11, 1842));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 43, 1.4, 11, 2113));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 43, 1.4, 11, 2555));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 43, 1.4, 11, 3038));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 43, 1.4, 11, 3515));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 43, 1.4, 11, 3962));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 43, 1.4, 11, 4424));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 43, 1.4, 11, 4837));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 43, 1.4, 11, 5373));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 43, 1.4, 11, 6119));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 43, 1.4, 11, 6274));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 43, 1.6, 21, 1629));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 43, 1.6, 21, 1894));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 43, 1.6, 21, 2159));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 43, 1.6, 21, 2612));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 43, 1.6, 21, 3103));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 43, 1.6, 21, 3590));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 43, 1.6, 21, 4056));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 43, 1.6, 21, 4518));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 43, 1.6, 21, 4938));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 43, 1.6, 21, 5485));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 43, 1.6, 21, 6290));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 43, 1.6, 21, 6409));
        PlatecoilSpecs.Add(new PlatecoilSpec(23, 43, 1.4, 21, 1848));
        PlatecoilSpecs.Add(new PlatecoilSpec(29, 43, 1.4, 21, 2187));
        PlatecoilSpecs.Add(new PlatecoilSpec(35, 43, 1.4, 21, 2526));
        PlatecoilSpecs.Add(new PlatecoilSpec(47, 43, 1.4, 21, 3106));
        PlatecoilSpecs.Add(new PlatecoilSpec(59, 43, 1.4, 21, 3726));
        PlatecoilSpecs.Add(new PlatecoilSpec(71, 43, 1.4, 21, 4342));
        PlatecoilSpecs.Add(new PlatecoilSpec(83, 43, 1.4, 21, 4927));
        PlatecoilSpecs.Add(new PlatecoilSpec(95, 43, 1.4, 21, 5526));
        PlatecoilSpecs.Add(new PlatecoilSpec(107, 43, 1.4, 21, 6077));
        PlatecoilSpecs.Add(new PlatecoilSpec(119, 43, 1.4, 21, 6750));
        PlatecoilSpecs.Add(new PlatecoilSpec(131, 43, 1.4, 21, 7773));
        PlatecoilSpecs.Add(new PlatecoilSpec(143, 43, 1.4, 21, 7928));
    }

    #region Plate Coil Configurator

    /// <summary>
    /// Looks up a price for one exact plate coil. Plate coil rows are matched on length, width,
    /// thickness id, material code, econocoil flag and location bit. Cost types are matched on the
    /// StringTable.tne text for 91345 when isImmersion is true, otherwise for 91372. Only the first
    /// id from each match is used. Returns a Money whose Value stays 0 when any step finds nothing,
    /// so a missing price and a stored price of zero look alike by Value alone.
    /// </summary>
    public static Money GetPlatecoilPrice(double length, double width, int thicknessID, int matlCode, ProductionLocation productionLocation, bool isEconocoil, bool isImmersion)
    {
        Money result = new Money();
        // New Platecoil and PlatecoilCost instances are made on each call, and their collections
        // are what this method queries; nothing is cached between calls.
        Platecoil platecoil = new Platecoil();
        PlatecoilCost platecoilCost = new PlatecoilCost();
        // Set up front, so every path that finds no cost returns zero. Currency is left as the new
        // Money instance had it.
        result.Value = 0;

        // The anonymous object only bundles deferred queries; nothing is read until Count runs.
        // Length and width are compared with ==, so a stored 23 matches 23.0 but not 23.0001. The
        // test (mask & bit) == bit passes when every bit of productionLocationBit is set in the
        // row's mask: mask 6 passes bit 2 (6 & 2 = 2) and fails bit 1 (6 & 1 = 0). A null
        // productionLocation throws once the query runs.
        var x = new
        {
            EconocoilBit = isEconocoil ? 1 : 0,
            PlatecoilIDs = platecoil.Platecoils.Where(pl =>
                pl.lengthInch == length &&
                pl.widthInch == width &&
                pl.plateThicknessId == thicknessID &&
                pl.metalMatlCodeId == matlCode &&
                pl.isEconocoil == (isEconocoil ? 1 : 0) &&
                (pl.productionLocationBitMask & productionLocation.productionLocationBit) == productionLocation.productionLocationBit).Select(pl => pl.platecoilId),
            CostTypeIDs = platecoilCost.costType.Where(ct => ct.description.Equals(isImmersion ? StringTable.tne(91345) : StringTable.tne(91372))).Select(ct => ct.costTypeId),
            productionLocation = productionLocation
        };

        //Ensure we were able to detect a platecoil in existence
        if (x.PlatecoilIDs.Count() > 0 && x.CostTypeIDs.Count() > 0)
        {
            //Ensure the cost exists
            var platecoilcosts = platecoilCost.Platecoilcost.Where(Pcost =>
                Pcost.costTypeId.Equals(x.CostTypeIDs.First()) &&
                Pcost.platecoilId.Equals(x.PlatecoilIDs.First()) &&
                Pcost.effectiveDate <= DateTime.Now &&
                (Pcost.productionLocationBitMask & x.productionLocation.productionLocationBit) == x.productionLocation.productionLocationBit).OrderByDescending(Pcost => Pcost.effectiveDate);

            // The Count calls re-run their deferred queries. The First calls inside the cost
            // filter are evaluated again for each cost row examined, but they return the same
            // plate coil id and cost type id each time. Rows whose effective date is later than
            // DateTime.Now, read in local time, are excluded, so a price entered ahead of its date
            // stays hidden until then.
            if (platecoilcosts.Count() > 0)
            {
                // The stored cost is scaled by its own row's divisor. For example, cost 1250 with
                // divisor 10 gives 125. Rows are sorted by effective date, newest first, so among
                // rows already in effect, the most recent one is priced.
                result.Value = platecoilcosts.First().cost / platecoilcosts.First().divisor;
                // Currency comes from the same newest row as the value. Each First call re-runs
                // the sorted query, and with unchanged data all of them return that row.
                result.Currency = platecoilcosts.First().Currency;
            }
        }

        // Reached with Value 0 when no plate coil, cost type or effective cost row matched.
        return result;
    }
    /// <summary>
    /// The location's lengths; with includeBestFit they are preceded by the placeholder entry.
    /// </summary>
    public static List<PlateDimension> GetPlateLengths(ProductionLocation productionLocation, bool isEconocoil, LengthType defaultLengthUnit, bool includeBestFit)
    {
        // Built fresh on each call, so the caller owns the returned list and may change it.
        var result = new List<PlateDimension>();

        // The three-argument overload does the filtering, sorting and multiplier assignment; this
        // overload only adds the placeholder.
        result.AddRange(GetPlateLengths(productionLocation, isEconocoil, defaultLengthUnit));

        //Add the "Not Yet Selected" option
        if (includeBestFit)
        {
            // Inserted at index 0 after the real entries are built, so their multipliers stay 1,
            // 2, 4, and so on, while the placeholder gets length -1 and multiplier -1. Its
            // non-positive Length makes ToString return the StringTable.tne(12361) text instead of
            // a number. With no stored lengths, the result is this single entry.
            result.Insert(0, new PlateDimension(-1, -1, defaultLengthUnit));
        }

        return result;
    }
    /// <summary>
    /// Returns the stored lengths valid for the location and econocoil flag, in ascending order,
    /// each as a PlateDimension converted from inches into defaultLengthUnit. The entry at index n
    /// gets multiplier 2^n, so each entry owns one bit and any set of entries sums to a distinct
    /// integer: picking the first and third gives 1 + 4 = 5.
    /// </summary>
    public static List<PlateDimension> GetPlateLengths(ProductionLocation productionLocation, bool isEconocoil, LengthType defaultLengthUnit)
    {
        // A new PlatecoilLength instance on each call supplies the rows.
        PlatecoilLength plateCoilLengths = new PlatecoilLength();
        // Captures the location and the econocoil flag as 1 or 0, the form in which the rows'
        // isEconocoil field is compared.
        var x = new
        {
            productionLocation = productionLocation,
            EconocoilBit = isEconocoil ? 1 : 0
        };

        List<PlateDimension> result = new List<PlateDimension>();
        // Deferred query. A row passes when its mask holds every bit of the location's
        // productionLocationBit and its isEconocoil equals the flag, then rows are ordered by
        // length. Equal lengths from separate rows are not merged, so they appear as separate
        // entries with different multipliers.
        IEnumerable<double> LengthList = plateCoilLengths.PlatecoilLengths.Where(l =>
                (l.productionLocationBitMask & x.productionLocation.productionLocationBit) == x.productionLocation.productionLocationBit &&
                l.isEconocoil == x.EconocoilBit).OrderBy(l => l.length).Select(l => l.length);

        // Count and ElementAt re-run the deferred query on every pass, so for n lengths the rows
        // are filtered and sorted about 2n times.
        for (int i = 0; i < LengthList.Count(); i++)
        {
            // (int)Math.Pow(2, i) gives 1, 2, 4, 8 and so on. It yields a distinct positive int
            // only for i up to 30 (2^30 = 1073741824), because 2^31 no longer fits in int.
            result.Add(new PlateDimension(LengthList.ElementAt(i), (int)Math.Pow(2, i), defaultLengthUnit));
        }

        return result;
    }
    /// <summary>
    /// Same rules as the length overload: the widths, with includeBestFit preceded by the
    /// placeholder.
    /// </summary>
    public static List<PlateDimension> GetPlateWidths(ProductionLocation productionLocation, bool isEconocoil, LengthType defaultLengthUnit, bool includeBestFit)
    {
        // Mirrors the length overload: a fresh list, the real widths from the three-argument
        // overload, then the optional placeholder at index 0.
        var result = new List<PlateDimension>();

        result.AddRange(GetPlateWidths(productionLocation, isEconocoil, defaultLengthUnit));

        //Add the "Not Yet Selected" option
        if (includeBestFit)
        {
            // Same placeholder as for lengths, with length -1 and multiplier -1, shown through the
            // StringTable.tne(12361) text.
            result.Insert(0, new PlateDimension(-1, -1, defaultLengthUnit));
        }

        return result;
    }
    /// <summary>
    /// Width counterpart of the three-argument GetPlateLengths. Widths come from a new
    /// PlatecoilWidth instance, are filtered by location bit and econocoil flag, sorted ascending,
    /// and converted from inches with multiplier 2^i. The multipliers restart at 1 here, so a
    /// length and a width can share the same multiplier value.
    /// </summary>
    public static List<PlateDimension> GetPlateWidths(ProductionLocation productionLocation, bool isEconocoil, LengthType defaultLengthUnit)
    {
        PlatecoilWidth plateCoilWidths = new PlatecoilWidth();
        var x = new
        {
            productionLocation = productionLocation,
            EconocoilBit = isEconocoil ? 1 : 0
        };

        List<PlateDimension> result = new List<PlateDimension>();
        // Uses the same mask test as the lengths: a row with mask 5 passes location bit 4 (5 & 4 =
        // 4) but not bit 2 (5 & 2 = 0).
        IEnumerable<double> widthList = plateCoilWidths.PlatecoilWidths.Where(w => (w.productionLocationBitMask & x.productionLocation.productionLocationBit) == x.productionLocation.productionLocationBit &&
            w.isEconocoil == x.EconocoilBit).OrderBy(w => w.width).Select(w => w.width);

        // As in the length loop, Count and ElementAt re-evaluate widthList on each iteration.
        for (int i = 0; i < widthList.Count(); i++)
        {
            // Widths are passed in as inches, which is the fixed source unit of PlateDimension's
            // conversion.
            result.Add(new PlateDimension(widthList.ElementAt(i), (int)Math.Pow(2, i), defaultLengthUnit));
        }

        return result;
    }

    /// <summary>
    /// Wraps one plate length or width for display. It stores the value converted from inches into
    /// a chosen unit and rounded to two decimals, along with a selection multiplier, the unit and a
    /// label text for that unit. ToString, also exposed as DisplayText, shows the value rounded to
    /// a whole number followed by the label, or a fixed text for a non-positive value.
    /// </summary>
    public class PlateDimension
    {
        /// <summary>
        /// Private, so code outside this class can only create instances through the three-argument
        /// constructor.
        /// </summary>
        private PlateDimension() { }
        /// <summary>
        /// length is always taken as inches, and unit is only the target. Unit and Multiplier can
        /// only be set here, while Length has a public setter, so a later assignment to Length
        /// skips the conversion and rounding done here.
        /// </summary>
        public PlateDimension(double length, int multiplier, LengthType unit)
        {
            // Rounds after converting, to two decimals, using Math.Round's default to-even rule.
            // With standard factors, 23 inches in millimeters is 584.2, in meters 0.5842 becomes
            // 0.58, and in kilometers 0.0005842 becomes 0, which ToString then treats as having no
            // value.
            Length = Math.Round(Measurement<LengthType, Measurements.Length>.Convert(LengthType.Inch, unit, length), 2);
            Multiplier = multiplier;
            Unit = unit;
            // Picks the label text from StringTable.tne by unit; each case sets UnitLabel once and
            // breaks.
            switch (unit)
            {
                case LengthType.MilliMeter:
                    UnitLabel = StringTable.tne(91400);
                    break;
                case LengthType.Inch:
                    UnitLabel = StringTable.tne(91397);
                    break;
                case LengthType.Foot:
                    UnitLabel = StringTable.tne(91404);
                    break;
                case LengthType.Meter:
                    UnitLabel = StringTable.tne(91408);
                    break;
                case LengthType.Kilometer:
                    UnitLabel = StringTable.tne(91411);
                    break;
                case LengthType.Mile:
                    UnitLabel = StringTable.tne(91415);
                    break;
                // Any other LengthType leaves UnitLabel null. Concatenating null in ToString then
                // prints the number with no label.
                default:
                    break;
            }
        }
        private double _length;
        /// <summary>
        /// The only property with a public setter. A value written here is used as given, in the
        /// instance's Unit, without conversion or rounding.
        /// </summary>
        public double Length { get { return _length; } set { _length = value; } }
        private int _multiplier;
        /// <summary>
        /// The power-of-two value from the list builders, or -1 for the placeholder entry.
        /// </summary>
        public int Multiplier { get { return _multiplier; } private set { _multiplier = value; } }
        private string _unitLabel;
        /// <summary>
        /// Null for units that have no case in the constructor's switch.
        /// </summary>
        public string UnitLabel { get { return _unitLabel; } private set { _unitLabel = value; } }
        private LengthType _unit;
        public LengthType Unit { get { return _unit; } private set { _unit = value; } }
        /// <summary>
        /// Returns ToString's result, so the display follows Length's current value, including
        /// changes made through its setter.
        /// </summary>
        public string DisplayText { get { return ToString(); } }

        /// <summary>
        /// Rounds Length to a whole number with Math.Round's to-even rule and appends UnitLabel;
        /// zero or negative values give the StringTable.tne(12361) text instead.
        /// </summary>
        public override string ToString()
        {
            // Worked values: 18 inches shown in feet is 1.5, which Math.Round turns into 2. 12
            // inches in meters is stored as 0.3, which passes the > 0 test yet rounds to 0, so it
            // prints as 0 with the meter label. The placeholder's -1 prints the fixed text.
            return Length > 0 ? Math.Round(Length) + this.UnitLabel : StringTable.tne(12361);
        }
    }
    /// <summary>
    /// Read-only outside this class: the constructor sets all five values and every setter is
    /// private. The catalog's static constructor is the only code here that creates instances.
    /// </summary>
    public class PlatecoilSpec
    {
        /// <summary>
        /// Arguments map by position. The first goes to Gauge and the second to Length, so the
        /// catalog rows store 23 to 143 in Gauge and 12 to 43 in Length. Thickness is a double, the
        /// fourth argument becomes LocationMask and the fifth becomes Weight.
        /// </summary>
        public PlatecoilSpec(int gauge, int length, double thickness, int locationMask, int weight)
        {
            Gauge = gauge;
            Length = length;
            Thickness = thickness;
            LocationMask = locationMask;
            Weight = weight;
        }
        private int _gauge;
        public int Gauge { get { return _gauge; } private set { _gauge = value; } }
        private int _length;
        public int Length { get { return _length; } private set { _length = value; } }
        private double _thickness;
        public double Thickness { get { return _thickness; } private set { _thickness = value; } }
        private int _locationMask;
        /// <summary>
        /// Stored as given; the catalog rows use 10, 70, 11 and 21.
        /// </summary>
        public int LocationMask { get { return _locationMask; } private set { _locationMask = value; } }
        private int _weight;
        /// <summary>
        /// A whole number; the catalog's values run from 1 in its first row to 7928 in its last.
        /// </summary>
        public int Weight { get { return _weight; } private set { _weight = value; } }
    }
    #endregion
}
