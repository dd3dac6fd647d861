/*
 * Tracks a position-based ratio over a grid of rows and streamlets. SetDimensions fixes the
 * counts, Recalculate turns a row and a streamlet into a fraction and raises Completed, and an
 * active segment reports a ratio of 1.
 */
using System;

public class ExchangerSegment
{
  private double _HeatUniformity;
  private int _NumberOfStreamlets;
  private int _NumberOfRows;
  private bool _FoundForAtLeastOneRow;
  public ExchangerSegment()
  {
  }
  public event EventHandler Completed;
  internal void SetDimensions(int value, int numberOfRows)
  {
    _NumberOfRows = numberOfRows;
    _NumberOfStreamlets = value;
  } // SetDimensions
  internal void Recalculate(int row, int streamlet)
  {
    int numerator;
    int totalStreamlets;
    totalStreamlets = _NumberOfStreamlets * _NumberOfRows;
    // With 4 rows, 3 streamlets, row 2 and streamlet 1, the numerator is (1 × 4) + 1 = 5, and 5
    // over 12 gives about 0.4167. Before SetDimensions the divisor is zero, and the double
    // division yields Infinity or NaN.
    numerator = (((row - 1) * _NumberOfRows) + streamlet);
    _HeatUniformity = (numerator / (double)totalStreamlets);
    this.OnCompleted();
  }
  public bool IsActive
  {
    get { return _FoundForAtLeastOneRow; }
    set { _FoundForAtLeastOneRow = value; }
  }
  public double GetEffectiveRatio()
  {
    if (this.IsActive) return 1;
    return _HeatUniformity;
  } // GetEffectiveRatio
  private void OnCompleted()
  {
    EventHandler handler = this.Completed;
    if (handler != null)
    {
      // Handlers run asynchronously through BeginInvoke, and the callback ends the call using the
      // handler passed as state.
      handler.BeginInvoke(this, EventArgs.Empty, result => (result.AsyncState as EventHandler).EndInvoke(result), handler);
    }
  } // OnCompleted

  private string _HeatUniformityString
  {
    get
    {
      double temp;
      string s;
      temp = this.GetEffectiveRatio();
      s = temp.ToString("0.####");
      return s;
    }
  }
  public override string ToString()
  {
    return _HeatUniformityString;
  }
} // ExchangerSegment
