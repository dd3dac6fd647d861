/*
 * Copies the sizing arrays of a calculation model together with the exchanger configuration, then
 * turns the calculation into a list of SectionNode zones. The constructor copies model data and
 * builds Sides from the summed counts of the first two Counts rows. It copies geometry lengths
 * only when the model is deferred, and it calls BuildZones last. A segmented calculation yields
 * one zone over its segments, while a channel collection yields one node per channel item, with
 * nested collections becoming children.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Measurements;

/// <summary>
/// Collects the sizing data of a calculation and arranges it into zones.
/// </summary>
public class SectionPlanner
{
    public Calculation Source { get; private set; }
    public InOut<bool>[] BoolInputs { get; private set; }
    public int[][] Layouts { get; private set; }
    public int[][] Sizes { get; private set; }
    public int ItemCount { get; private set; }
    public int Kind { get; private set; }
    public Area TotalArea { get; private set; }
    public HeatExchangerModel Config { get; private set; }
    public InOut<RightLeft>[] Sides { get; private set; }
    public List<SectionNode> Zones { get; private set; }
    public Length FirstLength { get; private set; }
    public Length SecondLength { get; private set; }
    public Length Spacing { get; private set; }
    public Length Clearance { get; private set; }
    public Length LeftEdge { get; private set; }
    public Length LeftOffset { get; private set; }
    public Length RightEdge { get; private set; }
    public Length RightOffset { get; private set; }
    public Length TopLength { get; private set; }
    public Length BottomLength { get; private set; }

    /// <summary>
    /// Unpacks a flash result into its calculation and model and passes them to the main
    /// constructor.
    /// </summary>
    internal SectionPlanner(DataLoader.FlashResult result, HeatExchangerModel config) :
        this(result.Calculation, result.Model, config)
    {

    }
    internal SectionPlanner(Calculation source, HeatExchangerModel3 model, HeatExchangerModel config)
    {
        Source = source;
        BoolInputs = model.StreamStates;
        Layouts = model.Weights;
        ItemCount = model.SectionIndex;
        Kind = model.Scale;
        Sizes = model.Counts;
        TotalArea = model.TotalArea;
        Config = config;
        // Each side's total is the sum of its row in Counts; for example, rows [2, 3] and [4] give
        // totals 5 and 4. Counts must therefore have at least two rows.
        Sides = DeepCopyHelper.CreateSides(config.SideActive, config.FlowDirection, new[] { model.Counts[0x0].Sum(), model.Counts[0x1].Sum() });
        // When the model is not deferred, all ten length properties keep their default Length
        // values.
        if (model.IsDeferred)
        {
            FirstLength = model.Geometry.FirstLength;
            SecondLength = model.Geometry.SecondLength;
            Clearance = model.Thickness;
            Spacing = model.Diameter;
            LeftEdge = model.Lengths[0x0];
            LeftOffset = model.Widths[0x0];
            RightEdge = model.Lengths[0x1];
            RightOffset = model.Widths[0x1];
            TopLength = model.Depths[0x0];
            BottomLength = model.Depths[0x1];
        }
        // BuildZones runs last because it reads Source, Layouts and Config, which are set above.
        BuildZones();
    }

    private void BuildZones()
    {
        Zones = new List<SectionNode>();
        // The segmented check comes first, so a SegmentedCalculation returns with exactly one
        // zone, and a calculation matching neither type leaves Zones empty.
        var segmented = Source as SegmentedCalculation;
        if (segmented != null)
        {
            Zones.Add(new SectionNode(Source, segmented.Segments, Layouts, Config));
            return;
        }
        var channels = Source as ChannelCollection;
        if (channels != null)
        {
            Zones.AddRange(BuildNodes(channels.ChannelItems));
        }
    }

    /// <summary>
    /// Recursive: each state becomes a node, and when that node's calculation is itself a
    /// ChannelCollection, its items are built into the node's Children, so the tree's depth follows
    /// the nesting.
    /// </summary>
    private static List<SectionNode> BuildNodes(IEnumerable<SessionState> states)
    {
        var nodes = new List<SectionNode>();
        foreach (var state in states)
        {
            var node = new SectionNode(state);
            var channels = node.Source as ChannelCollection;
            if (channels != null)
            {
                node.Children.AddRange(BuildNodes(channels.ChannelItems));
            }
            nodes.Add(node);
        }
        return nodes;
    }
}
