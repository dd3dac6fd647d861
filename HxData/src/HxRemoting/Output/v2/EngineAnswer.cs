using System.Collections.Generic;
using System.Runtime.Serialization;

namespace HxRemoting.Output.v2
{
    /// <summary>
    /// The thermal answer of one sized exchanger as saved to file and sent to the services
    /// (version 2 of the contract), one member for each value ExchangerCase and HeatExchangerSpec carry.
    /// </summary>
    [DataContract]
    public class EngineAnswer
    {
        /// <summary>
        /// No DataMember gives a Name, so each property's name is its element name in saved files
        /// and service messages. Renaming one, even a change of case, leaves that value unread from
        /// older files and from the services. With no Order set, members are written
        /// alphabetically, not in the order listed, so moving lines here changes nothing on the
        /// wire.
        /// </summary>
        [DataMember] public Measurements.Energy BatchHeatLoad { get; set; }
        [DataMember] public HxData.Model.ChnlCombination ChnlCombination { get; set; }
        /// <summary>
        /// The serializer runs no constructor, so a list or array absent from the input comes back
        /// null rather than empty. Readers of every collection in these classes must allow null.
        /// </summary>
        [DataMember] public List<EngineAnswerDetail> Details { get; set; }
        [DataMember] public Measurements.HxResistance FoulingResistance { get; set; }
        [DataMember] public double Ft { get; set; }
        [DataMember] public Measurements.HeatUnit HeatLoad { get; set; }
        [DataMember] public Measurements.Area HeatTransferArea { get; set; }
        [DataMember] public Measurements.TemperatureInterval LMTD { get; set; }
        [DataMember] public Measurements.Temperature MaxColdTemperature { get; set; }
        [DataMember] public Measurements.Temperature MinHotTemperature { get; set; }
        [DataMember] public int NoOfParallelUnits { get; set; }
        [DataMember] public int NoOfSerialUnits { get; set; }
        [DataMember] public double Oversurface { get; set; }
        [DataMember] public Common.InOut<Common.RightLeft>[] RightLeftDirection { get; set; }
        [DataMember] public EngineAnswerSide[] Side { get; set; }
        [DataMember] public Measurements.HeatCoefficient UClean { get; set; }
        [DataMember] public Measurements.HeatCoefficient URequired { get; set; }
        /// <summary>
        /// These lower-case names are element names as they stand. Giving them the casing of the
        /// rest changes what is read and written.
        /// </summary>
        [DataMember] public Measurements.Length spiralPlateWidth { get; set; }
        [DataMember] public Measurements.Length spiralPlateLength { get; set; }
        [DataMember] public Measurements.Length externalSpiralDiameter { get; set; }
        [DataMember] public Measurements.Length coreDiameter { get; set; }
        [DataMember] public Measurements.Length side1widthStudPitch { get; set; }
        /// <summary>
        /// The spelling of side1lenthStudPitch and side2lenthStudPitch is part of the contract and
        /// must be kept when touching these members.
        /// </summary>
        [DataMember] public Measurements.Length side1lenthStudPitch { get; set; }
        [DataMember] public Measurements.Length side2widthStudPitch { get; set; }
        [DataMember] public Measurements.Length side2lenthStudPitch { get; set; }
        [DataMember] public Measurements.Length channelSpacing1 { get; set; }
        [DataMember] public Measurements.Length channelSpacing2 { get; set; }
    }

    /// <summary>
    /// The answer of one section of an exchanger, with its nested sections.
    /// </summary>
    [DataContract]
    public class EngineAnswerDetail
    {
        [DataMember] public Common.AnswerType AnswerType { get; set; }
        [DataMember] public Common.InOut<Measurements.Temperature>[] Temperatures { get; set; }
        [DataMember] public Common.InOut<Measurements.VaporFraction>[] VaporQualities { get; set; }
        [DataMember] public Measurements.HeatCoefficient UClean { get; set; }
        [DataMember] public Measurements.HeatCoefficient URequired { get; set; }
        [DataMember] public Measurements.Area HeatTransferArea { get; set; }
        [DataMember] public Measurements.HxResistance FoulingResistance { get; set; }
        [DataMember] public double Oversurface { get; set; }
        [DataMember] public Measurements.HeatUnit HeatLoad { get; set; }
        [DataMember] public Measurements.TemperatureInterval MTD { get; set; }
        [DataMember] public Measurements.HeatCoefficient[] FilmCoefficient { get; set; }
        [DataMember] public Measurements.Pressure[] ChannelPressureDrop { get; set; }
        [DataMember] public double[] ReynoldsNumber { get; set; }
        [DataMember] public Common.UpDown[] UpDownFlow { get; set; }
        /// <summary>
        /// A jagged array: each inner array may have its own length, so index each row by that
        /// row's Length.
        /// </summary>
        [DataMember] public int[][] NoOfChannels { get; set; }
        /// <summary>
        /// Each detail can hold its own details, so a section answer is a tree of any depth. Code
        /// walking it must recurse and check for null at each level.
        /// </summary>
        [DataMember] public List<EngineAnswerDetail> Details { get; set; }
    }

    /// <summary>
    /// The answer for one fluid side of an exchanger.
    /// </summary>
    [DataContract]
    public class EngineAnswerSide
    {
        [DataMember] public Measurements.Pressure ChannelPressureDrop { get; set; }
        [DataMember] public Measurements.Velocity ChannelVelocity { get; set; }
        [DataMember] public Measurements.HeatCoefficient FilmCoefficient { get; set; }
        [DataMember] public Measurements.Temperature Inlet { get; set; }
        [DataMember] public Measurements.VaporFraction InletVaporQuality { get; set; }
        [DataMember] public Measurements.MassFlow MassFlowRate { get; set; }
        [DataMember] public Measurements.Pressure NozzlePressureDrop { get; set; }
        [DataMember] public Measurements.Velocity InletNozzleVelocity { get; set; }
        [DataMember] public Measurements.Velocity OutletNozzleVelocity { get; set; }
        [DataMember] public double Ntu { get; set; }
        [DataMember] public Measurements.Temperature Outlet { get; set; }
        [DataMember] public Measurements.VaporFraction OutletVaporQuality { get; set; }
        [DataMember] public Measurements.Length InletPortDiameter { get; set; }
        [DataMember] public Measurements.Length OutletPortDiameter { get; set; }
        [DataMember] public Measurements.Pressure PortPressureDrop { get; set; }
        [DataMember] public Measurements.Velocity InletPortVelocity { get; set; }
        [DataMember] public Measurements.Velocity OutletPortVelocity { get; set; }
        [DataMember] public Measurements.Pressure PressureDrop { get; set; }
        [DataMember] public double ReynoldsNumber { get; set; }
        [DataMember] public Measurements.Pressure ShearStress { get; set; }
        [DataMember] public Measurements.VolumeFlow VolumeFlow { get; set; }
        [DataMember] public Measurements.Viscosity WallViscosity { get; set; }
        [DataMember] public int[] NoOfChannels { get; set; }
        [DataMember] public int[] NoOfPasses { get; set; }
        [DataMember] public string[] ChannelName { get; set; }
        [DataMember] public double[] Phi { get; set; }
        [DataMember] public bool HasDoubleInlet { get; set; }
        [DataMember] public bool HasDoubleOutlet { get; set; }
        [DataMember] public Measurements.Volume Volume { get; set; }
    }
}
