/*
 * Holds data for the two streams of one bundle in parallel arrays of length two, one slot per
 * stream: mass flows, inlet and outlet temperatures, vapour fractions and up/down directions. The
 * flow direction is derived from the two up/down entries.
 */
using System;
using Common;
using Measurements;

/// <summary>A collection of data about an exchanger bundle that is useful for analyzing the thermal performance</summary>
internal sealed class StreamSet
{
  private MassFlow[] _FluidMassFlows;
  private InOut<Temperature>[] _Temperatures;
  private InOut<VaporFraction>[] _VaporFractions;
  private UpDown[] _UpDown;
  private int _Index;

  internal StreamSet()
  {
    // Every array starts with two entries, and each flow, temperature and vapour fraction is a
    // default-constructed instance, so callers can index 0 and 1 without assigning them first.
    this.MassFlows = new MassFlow[2] { new MassFlow(), new MassFlow() };
    this.Temperatures = new InOut<Temperature>[2] { new InOut<Temperature>(new Temperature(), new Temperature()),
                                            new InOut<Temperature>(new Temperature(), new Temperature())};
    this.VaporFractions = new InOut<VaporFraction>[2] { new InOut<VaporFraction>(new VaporFraction(), new VaporFraction()), 
                                                  new InOut<VaporFraction>(new VaporFraction(), new VaporFraction()) };
    this.UpDowns = new UpDown[2];
  } // StreamSet

  internal MassFlow[] MassFlows { get { return _FluidMassFlows; } set { _FluidMassFlows = value; } }
  internal InOut<Temperature>[] Temperatures { get { return _Temperatures; } set { _Temperatures = value; } }
  internal InOut<VaporFraction>[] VaporFractions { get { return _VaporFractions; } set { _VaporFractions = value; } }
  internal UpDown[] UpDowns { get { return _UpDown; } set { _UpDown = value; } }
  internal FlowDirectionFluid FlowDirection
  {
    get
    {
      // Differing up/down entries mean counter-current and equal ones mean co-current, so a fresh
      // set's two default entries read as co-current.
      if (UpDowns[0] != UpDowns[1])
      {
        return FlowDirectionFluid.CounterCurrent;
      }
      else
      {
        return FlowDirectionFluid.CoCurrent;
      }
    }
  }
  internal int Index
  {
    get { return _Index; }
    set { _Index = value; }
  }

  /// <summary>A copy with its own arrays, so that summing flows into it leaves the source unchanged.</summary>
  internal StreamSet Clone()
  {
    // Array.Clone makes new arrays of the same length holding the same elements, so assigning an
    // element in the clone leaves the source arrays as they were. Index is carried over as well.
    return new StreamSet
    {
      MassFlows = (MassFlow[])MassFlows.Clone(),
      Temperatures = (InOut<Temperature>[])Temperatures.Clone(),
      VaporFractions = (InOut<VaporFraction>[])VaporFractions.Clone(),
      UpDowns = (UpDown[])UpDowns.Clone(),
      Index = Index
    };
  }
} // class StreamSet
