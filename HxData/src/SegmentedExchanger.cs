/*
 * A calculation holding per-segment results. With more than one segment it is feasible only if the
 * base check passes and no segment's margin is negative; a single segment relies on the base check
 * alone.
 */
using System.Collections.Generic;

public class SegmentedExchanger : Calculation
{
  private List<ExchangerResult> _Segments;

  public SegmentedExchanger()
  {
    this.Segments = new List<ExchangerResult>();
  }

  public List<ExchangerResult> Segments
  {
    get { return _Segments; }
    set { _Segments = value; }
  }

  internal override bool IsFeasible(double deltaPercent)
  {
    var hxResult = base.IsFeasible(deltaPercent);
    if (hxResult && this.Segments.Count > 1)
    {
      int I;
      for (I = 0; I < this.Segments.Count; I++)
      {
        if (this.Segments[I].Margin < 0d)
          return false;
      } // for
    } // if
    return base.IsFeasible(deltaPercent);
  } // IsFeasible
} // class SegmentedExchanger
