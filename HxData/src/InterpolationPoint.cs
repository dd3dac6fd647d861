/*
 * Loads a set of two-dimensional lookup grids from an embedded text resource the first time the
 * class is used, then answers interpolated lookups in them for a pair of inlet/outlet temperature
 * streams. ComputeDerivedValues reduces the four temperatures to unit-free ratios. Lookup finds
 * the grid whose index pair matches in either order, brackets the ratios on its sorted axes and
 * interpolates between the four corner points. InterpolateRange stands in indices 3, 4 and 6 for
 * index 5 and interpolates across them. Lookup failures come back as -2 rather than as exceptions,
 * and the remaining classes are MeasurementException subclasses that fix a default message and
 * severity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common;
using Measurements;
using Microsoft;
using System.Globalization;

internal sealed class InterpolationPoint
{
   /// <summary>
   /// Shared by every lookup and filled only by the static constructor; Lookup scans it in order
   /// and uses the first grid whose index pair matches.
   /// </summary>
   private static List<GridTable> tables = new List<GridTable>();
   private double firstAxis;
   private double secondAxis;
   private double output;

   /// <summary>
   /// Each chunk that starts with "-" opens a new grid. The chunk after it is a header such as
   /// "3X4,0.1,0.2", giving RowIndex 3, ColumnIndex 4 and second-axis values [0.1, 0.2]. Every
   /// following chunk is a data row: its first value is the first-axis value and the rest pair with
   /// the header values by position. For example, "0.5,0.9,-" adds one point (0.5, 0.1, 0.9) and
   /// then stops at the "-".
   /// </summary>
   static InterpolationPoint()
   {
      // Fixed culture so that decimal points in the resource parse the same on every machine
      // locale.
      CultureInfo culture = new CultureInfo("en-US");
      // Splitting on "Table" cuts the resource into header and row chunks, and RemoveEmptyEntries
      // drops empty pieces between them.
      string[] asString = HxPerf.Properties.Resources.LocalizedText.Split(new string[] { "Table" }, StringSplitOptions.RemoveEmptyEntries);

      GridTable asChart = null;
      double[] temp = null;
      for (int j = 0; j < asString.Length; j++)
      {
         string str = asString[j];
         if (str.StartsWith("-"))
         {
            j++;
            str = asString[j];
            string[] parts = str.Split(',');
            // A grid is stored only when the next header arrives, so the last grid needs the add
            // after the loop.
            if (asChart != null)
            {
               tables.Add(asChart);
            }
            asChart = new GridTable();
            asChart.RowIndex = Convert.ToInt32(parts[0].Split('X')[0], culture);
            asChart.ColumnIndex = Convert.ToInt32(parts[0].Split('X')[1], culture);
            // The header's axis values are kept here and reused for every data row until the next
            // header.
            temp = new double[parts.Length - 1];
            int i = 1;
            for (; i < parts.Length; i++)
            {
               temp[i - 1] = Convert.ToDouble(parts[i], culture);
            }
            // Steps past the header so that the same iteration parses the grid's first data row
            // below.
            j++;
            str = asString[j];
         }
         String[] dataParts = str.Split(',');

         double cr = Convert.ToDouble(dataParts[0], culture);

         for (int i = 1; i < dataParts.Length; i++)
         {
            // "-" ends a row early, so rows may hold fewer values than the header.
            if (dataParts[i] == "-")
               break;

            asChart.Points.Add(new InterpolationPoint() { FirstAxis = cr, SecondAxis = temp[i - 1], Output = Convert.ToDouble(dataParts[i], culture) });
         }
      }
      // Stores the final grid, because no later header triggers its add.
      tables.Add(asChart);
   }

   /// <summary>
   /// One grid of points, identified by an unordered pair of indices.
   /// </summary>
   internal sealed class GridTable
   {
      public GridTable(){ Points = new List<InterpolationPoint>();}

      private double[] firstAxisCache;
      private double[] secondAxisCache;
      private Int32 rowIndex;
      private Int32 columnIndex;
      private List<InterpolationPoint> points;

      public Int32 RowIndex
      {
         get { return rowIndex; }
         set { rowIndex = value; }
      }
      public Int32 ColumnIndex
      {
         get { return columnIndex; }
         set { columnIndex = value; }
      }
      public List<InterpolationPoint> Points
      {
         get { return points; }
         set { points = value; }
      }

      /// <summary>
      /// XOR gives the same hash for (3,4) and (4,3), which matches the either-order match in
      /// Lookup.
      /// </summary>
      public override int GetHashCode()
      {
         int row = RowIndex;
         return row.GetHashCode() ^ ColumnIndex.GetHashCode();
      }

      /// <summary>
      /// Returns the distinct first-axis and second-axis values, sorted ascending. They are built
      /// on the first call and returned unchanged afterwards, so Points must be complete before the
      /// first call.
      /// </summary>
      public void GetAxes(out double[] coolingGasDifference, out double[] hotGasDifference)
      {
         if (firstAxisCache != null && secondAxisCache != null)
            { coolingGasDifference = firstAxisCache; hotGasDifference = secondAxisCache; return; }

         System.Collections.Generic.List<double> coolingGasList = new System.Collections.Generic.List<double>();
         System.Collections.Generic.List<double> hotGasList = new System.Collections.Generic.List<double>();
         for (int j = 0; j < Points.Count; j++)
         {
            InterpolationPoint list = Points[j];

            // Duplicates are detected by exact double equality, so only identical values collapse
            // into one axis entry.
            if (!coolingGasList.Contains(list.FirstAxis))
               coolingGasList.Add(list.FirstAxis);

            if (!hotGasList.Contains(list.SecondAxis))
               hotGasList.Add(list.SecondAxis);
         }

         // Ascending order is what the bracket scans in Lookup rely on.
         coolingGasList.Sort();
         firstAxisCache = coolingGasList.ToArray();

         hotGasList.Sort();
         secondAxisCache = hotGasList.ToArray();

         coolingGasDifference = firstAxisCache;
         hotGasDifference = secondAxisCache;
      }
   }

   public double FirstAxis
   {
      get { return firstAxis; }
      set { firstAxis = value; }
   }
   public double SecondAxis
   {
      get { return secondAxis; }
      set { secondAxis = value; }
   }
   public double Output
   {
      get { return output; }
      set { output = value; }
   }

   /// <summary>
   /// If either index is 5, it looks up 3, 4 and 6 in that place and interpolates to 5. For
   /// example, (5,2) looks up (3,2), (4,2) and (6,2). When both are 5, only the matching pairs
   /// (3,3), (4,4) and (6,6) are used. With useAllPoints false, only the results at 4 and 6 are
   /// passed on.
   /// </summary>
   internal static double InterpolateRange(int firstIndex, int secondIndex, Common.InOut<Measurements.Temperature> firstStream, Common.InOut<Measurements.Temperature> secondStream, bool useAllPoints = true)
   {
      double secondShare, rangeRatio, firstShare, inverseRatio;
      ComputeDerivedValues(firstStream, secondStream, out secondShare, out rangeRatio, out firstShare, out inverseRatio);

      if (firstIndex == 5 || secondIndex == 5)
      {
         int[] firstIndices = firstIndex == 5 ? new[] { 3, 4, 6 } : new[] { firstIndex };
         int[] secondIndices = secondIndex == 5 ? new[] { 3, 4, 6 } : new[] { secondIndex };

         List<double> results = new List<double>();
         // Equal indices inside this block can only mean both are 5, which yields three results in
         // the order 3, 4, 6, as the Interpolate calls expect.
         if (firstIndex == secondIndex)
            for (int k = 0; k < firstIndices.Length; k++) results.Add(Lookup(firstIndices[k], firstIndices[k], secondShare, rangeRatio, firstShare, inverseRatio));
         else for (int k = 0; k < firstIndices.Length; k++) for (int m = 0; m < secondIndices.Length; m++) results.Add(Lookup(firstIndices[k], secondIndices[m], secondShare, rangeRatio, firstShare, inverseRatio));

         // One failed lookup fails the whole range, so an interpolation never mixes in a -2.
         if (results.Any(IsFailure))
            // Failure
            return -2;

         if (useAllPoints)
            return Interpolator.Interpolate(results[0], results[1], results[2], 3.0, 4.0, 6.0, 5.0);
         else
            return Interpolator.Interpolate(results[1], results[2], 4.0, 6.0, 5.0);
      }

      return Lookup(firstIndex, secondIndex, secondShare, rangeRatio, firstShare, inverseRatio);
   }

   /// <summary>
   /// Worked example: the first stream goes from 100 to 60 and the second from 20 to 50. The span
   /// is 100 - 20 = 80, the first difference is 40 and the second is 30. That gives secondShare
   /// 0.375, rangeRatio 1.333, firstShare 0.5 (the same as 40/80) and inverseRatio 0.75. A zero
   /// span or a zero second difference does not throw; the double divisions give infinity or NaN
   /// instead.
   /// </summary>
   internal static void ComputeDerivedValues(InOut<Measurements.Temperature> first, InOut<Measurements.Temperature> second, out double secondShare, out double rangeRatio, out double firstShare, out double inverseRatio)
   {
      Measurements.Temperature[] minValues = new Measurements.Temperature[4];
      minValues[0] = first.Inlet;
      minValues[1] = first.Outlet;
      minValues[2] = second.Inlet;
      minValues[3] = second.Outlet;
      Measurements.Temperature[] maxValues = new Measurements.Temperature[4];
      maxValues[0] = first.Inlet;
      maxValues[1] = first.Outlet;
      maxValues[2] = second.Inlet;
      maxValues[3] = second.Outlet;

      Measurements.Temperature highest = maxValues.Max();
      Measurements.Temperature lowest = minValues.Min();

      // Differences are taken as Celsius intervals, but the ratios built from them do not depend
      // on the unit.
      double span = ((highest - lowest)).Convert(Measurements.TemperatureIntervalType.Celsius);
      double firstDifference = Math.Abs(((first.Inlet - first.Outlet)).Convert(Measurements.TemperatureIntervalType.Celsius));
      double secondDifference = Math.Abs(((second.Inlet - second.Outlet)).Convert(Measurements.TemperatureIntervalType.Celsius));
      secondShare = secondDifference / span;
      rangeRatio = firstDifference / secondDifference;
      firstShare = secondShare * rangeRatio;
      inverseRatio = 1.0 / rangeRatio;
   }

   /// <summary>
   /// The grid's first axis is read as secondShare and its second axis as rangeRatio, or as
   /// firstShare and inverseRatio when firstIndex &gt; secondIndex. Every exception, whether from a
   /// missing grid or from a corner with no point (which stays null), is caught and becomes -2.
   /// </summary>
   private static double Lookup(int firstIndex, int secondIndex, double secondShare, double rangeRatio, double firstShare, double inverseRatio)
   {
      try
      {
         GridTable table = null;
         for (int t = 0; t < tables.Count; t++)
         {
            table = tables[t];

            // The pair matches in either order, so (3,4) and (4,3) find the same grid.
            if ((table.RowIndex == firstIndex && table.ColumnIndex == secondIndex) || (table.ColumnIndex == firstIndex && table.RowIndex == secondIndex))
               break;

            table = null;
         }

         // Caught by the catch below, which turns it into -2.
         if (table == null)
            throw new Exception("Temperature cross is outside of correction chart");

         double[] firstAxes;
         double[] secondAxes;
         table.GetAxes(out firstAxes, out secondAxes);

         double[] firstBracket = new double[2];
         double[] secondBracket = new double[2];
         double firstValue = secondShare;
         double secondValue = rangeRatio;

         if (firstIndex > secondIndex)
         {
            firstValue = firstShare;
            secondValue = inverseRatio;
         }

         // With axes [0.2, 0.4, 0.6], the value 0.5 gives the bracket [0.4, 0.6], 0.4 gives [0.4,
         // 0.4] and 0.1 is clamped to [0.2, 0.2]. A value above 0.6 never breaks out of the loop,
         // so the bracket stays at its default [0, 0].
         for (int j = 0; j < firstAxes.Length; j++)
         {
            if (firstAxes[j] == firstValue)
            {
               firstBracket[0] = firstAxes[j];
               firstBracket[1] = firstAxes[j];
               break;
            }
            else if (firstValue < firstAxes[j])
            {
               if (j == 0)
               {
                  firstBracket[0] = firstAxes[0];
                  firstBracket[1] = firstAxes[0];
                  break;
               }
               else
               {
                  firstBracket[0] = firstAxes[j - 1];
                  firstBracket[1] = firstAxes[j];
                  break;
               }
            }
         }
         // The same bracketing as above, applied to the second axis.
         for (int j = 0; j < secondAxes.Length; j++)
         {
            if (secondAxes[j] == secondValue)
            {
               secondBracket[0] = secondAxes[j];
               secondBracket[1] = secondAxes[j];
               break;
            }
            else if (secondValue < secondAxes[j])
            {
               if (j == 0)
               {
                  secondBracket[0] = secondAxes[0];
                  secondBracket[1] = secondAxes[0];
                  break;
               }
               else
               {
                  secondBracket[0] = secondAxes[j - 1];
                  secondBracket[1] = secondAxes[j];
                  break;
               }
            }
         }

         InterpolationPoint bottomLeft = null;
         InterpolationPoint bottomRight = null;
         InterpolationPoint topLeft = null;
         InterpolationPoint topRight = null;

         // Corners are found by exact equality. This is consistent because the bracket values are
         // copied from axes built from these same points. If two points share coordinates, the
         // later one wins.
         for (int j = 0; j < table.Points.Count; j++)
         {
            InterpolationPoint point = table.Points[j];
            if (point.SecondAxis == secondBracket[0] && point.FirstAxis == firstBracket[0])
               bottomLeft = point;
            if (point.SecondAxis == secondBracket[0] && point.FirstAxis == firstBracket[1])
               bottomRight = point;
            if (point.SecondAxis == secondBracket[1] && point.FirstAxis == firstBracket[0])
               topLeft = point;
            if (point.SecondAxis == secondBracket[1] && point.FirstAxis == firstBracket[1])
               topRight = point;
         }

         // Equation for temperature correction factor at given point
         double factor = Interpolator.Interpolate(firstBracket[0], firstBracket[1], firstValue, secondBracket[0], secondBracket[1], secondValue, bottomLeft.Output,
             bottomRight.Output, topLeft.Output, topRight.Output);

         return factor;
      }
      catch
      {
         // Shares the -2 sentinel that IsFailure tests for.
         return -2.0;
      }
   }

   private static bool IsFailure(double r)
   {
      return r == -2.0;
   }
}

/// <summary>
/// Both constructors fix the severity to serious.
/// </summary>
internal sealed class ConfigurationException : MeasurementException
{
   public ConfigurationException() : base("Physics non conservation error", ErrorCode.serious)
   {
   }

   public ConfigurationException(string strMessage)
       : base(strMessage, ErrorCode.serious)
   {
   }

}

/// <summary>
/// Left unsealed so that ChainedValidationException can derive from it; every constructor uses
/// serious severity.
/// </summary>
internal class WrappedException : MeasurementException
{
   public WrappedException() : base("Out of temperature cross bands", ErrorCode.serious)
   {
   }

   public WrappedException(string strMessage)
       : base(strMessage, ErrorCode.serious)
   {
   }

   public WrappedException(string strMessage, System.Exception inner)
      : base(strMessage, inner, ErrorCode.serious)
   {
   }
}

/// <summary>
/// Defaults to warning severity, and two constructors let the caller choose another severity.
/// </summary>
public class SeverityException : MeasurementException
{
   public SeverityException() : base("Temperature Warning", ErrorCode.warning)
   {
   }

   public SeverityException(string strMessage)
       : base(strMessage, ErrorCode.warning)
   {
   }

   public SeverityException(string strMessage, ErrorCode severity)
       : base(strMessage, severity)
   { }

   public SeverityException(string strMessage, System.Exception inner)
      : base(strMessage, inner, ErrorCode.warning)
   {
   }

   public SeverityException(string strMessage, System.Exception inner, ErrorCode severity)
     : base(strMessage, inner, severity)
   {
   }
}

/// <summary>
/// The message is built from the label, the words greater or less, and either the coolant inlet
/// temperature or Steam/Liquid; the parameterless constructor passes only the severity.
/// </summary>
internal sealed class TemperatureRangeException : MeasurementException
{
   public TemperatureRangeException() : base(ErrorCode.serious)
   { }

   public TemperatureRangeException(string LabelName, bool isGreater, Measurements.Temperature coolantInlet) : base(
      String.Format("The recorder is not sending data to the XFA app. Main temperature input {0} of {1}. Coolant INLET {2}.", LabelName, (isGreater ? "greater" : "less"), coolantInlet), ErrorCode.serious)
   { }

   public TemperatureRangeException(string LabelName, bool isGreater, bool isSteam) : base(
      String.Format("The recorder is not sending data to the XFA app. Main temperature input {0} of {1}. Coolant is {2}.", LabelName, (isGreater ? "greater" : "less"), (isSteam ? "Steam" : "Liquid")), ErrorCode.serious)
   { }
}

/// <summary>
/// Follows the same pattern as SeverityException: warning by default, with the severity
/// overridable.
/// </summary>
internal sealed class CriticalException : MeasurementException
{
   public CriticalException() : base("Tag negative calculation Warning", ErrorCode.warning)
   {
   }

   public CriticalException(string strMessage)
       : base(strMessage, ErrorCode.warning)
   {
   }

   public CriticalException(string strMessage, ErrorCode severity)
       : base(strMessage, severity)
   { }

   public CriticalException(string strMessage, System.Exception inner)
      : base(strMessage, inner, ErrorCode.warning)
   {
   }

   public CriticalException(string strMessage, System.Exception inner, ErrorCode severity)
     : base(strMessage, inner, severity)
   {
   }
}

/// <summary>
/// Both constructors use serious severity.
/// </summary>
internal sealed class ValidationException : MeasurementException
{
   public ValidationException() : base("Missing reflux number", ErrorCode.serious)
   {
   }

   public ValidationException(string strMessage)
       : base(strMessage, ErrorCode.serious)
   {
   }
}

/// <summary>
/// Fixed message only, and it inherits serious severity through WrappedException(string).
/// </summary>
internal sealed class ChainedValidationException : WrappedException
{
   public ChainedValidationException() : base("Temperature cross not found")
   { }

}

/// <summary>
/// Both constructors use serious severity.
/// </summary>
public class ProcessingException : MeasurementException
{
   public ProcessingException() : base("CFR XFA", ErrorCode.serious)
   {
   }

   public ProcessingException(string strMessage)
       : base(strMessage, ErrorCode.serious)
   {
   }
}

public class ParsingException : MeasurementException
{
   public ParsingException() : base("CA Email", ErrorCode.serious)
   {
   }

   public ParsingException(string strMessage)
       : base(strMessage, ErrorCode.serious)
   {
   }

}

/// <summary>
/// Warning by default, with a constructor that lets the caller choose the severity.
/// </summary>
public class FatalException : MeasurementException
{
   public FatalException() : base("Temperature Warning", ErrorCode.warning)
   {
   }

   public FatalException(string strMessage)
       : base(strMessage, ErrorCode.warning)
   {
   }

   public FatalException(string strMessage, ErrorCode severity)
       : base(strMessage, severity)
   { }
}

/// <summary>
/// There is no message-only constructor, so a custom message must come with an explicit severity.
/// </summary>
internal sealed class NotificationException : MeasurementException
{
   public NotificationException() : base("LTM Marked As Bad", ErrorCode.serious)
   {
   }

   public NotificationException(string strMessage, ErrorCode severity)
       : base(strMessage, severity)
   {
   }

}

/// <summary>
/// The string constructor passes no severity, so the severity comes from MeasurementException's
/// one-argument constructor rather than being serious as in the parameterless one.
/// </summary>
public class ResourceException : MeasurementException
{
   public ResourceException() : base("Recorder wrong app Check both.cfg FileName. Should be wlf_files", ErrorCode.serious)
   {
   }

   public ResourceException(string strMessage)
       : base(strMessage)
   {
   }

}

/// <summary>
/// Same default message as ResourceException, but both constructors set serious.
/// </summary>
public class AccessException : MeasurementException
{
   public AccessException() : base("Recorder wrong app Check both.cfg FileName. Should be wlf_files", ErrorCode.serious)
   {
   }

   public AccessException(string strMessage)
       : base(strMessage, ErrorCode.serious)
   {
   }

}

/// <summary>
/// Both constructors use info severity.
/// </summary>
public class IrrecoverableException : MeasurementException
{
   public IrrecoverableException() : base("Recorder powered up with files in file system", ErrorCode.info)
   {
   }

   public IrrecoverableException(string strMessage)
       : base(strMessage, ErrorCode.info)
   {
   }
}

/// <summary>
/// The string constructor leaves the severity to the base constructor, as in ResourceException.
/// </summary>
public class ConnectionException : MeasurementException
{
   public ConnectionException() : base("Recorder Check both.cfg duplicate filename", ErrorCode.serious)
   {
   }

   public ConnectionException(string strMessage)
       : base(strMessage)
   {
   }

}

/// <summary>
/// The string constructor leaves the severity to the base constructor, while the parameterless one
/// sets serious.
/// </summary>
public class ExportException : MeasurementException
{
   public ExportException() : base("Interrupt", ErrorCode.serious)
   {
   }

   public ExportException(string strMessage)
       : base(strMessage)
   {
   }
}
