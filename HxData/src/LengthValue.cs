/*
 * Holds a float length with its unit and converts it among millimeters, plain inches and Pixel
 * units, which the code treats as inches multiplied by one static scale factor. Instance
 * conversions switch on the unit and call the static helpers, so changing UnitScale affects every
 * instance's later conversions. Conversion to and from Length always goes through millimeters.
 */
using Common;
using CustomCommon.Conversion;
using Measurements;
using System;
using System.Text;
using System.Windows.Forms;

public class LengthValue {
   private const float multiplierMMtoInch = 0.03937008f;
   /// <summary>
   /// Shared by all instances; ScaleFromDisplay divides by it, so a value of 0 gives infinity or
   /// NaN.
   /// </summary>
   private static float globalScaleMultiplier = 5;
   private float val;
   private LengthScale unit;

   public LengthValue(float val, LengthScale unit) {
      this.val = val;
      this.unit = unit;
   }

   public float Magnitude {
      get { return val; }
      set { val = value; }
   }

   public LengthScale Unit {
      get { return unit; }
   }



   /// <summary>
   /// Pixel 10 with scale 5 gives 10 / 5 = 2 inches, then 2 / 0.03937008 ≈ 50.8 mm; unknown units
   /// give 0.
   /// </summary>
   public float ToMetricValue() {
      switch (unit) {
         case LengthScale.Pixel:
            return ScaledInchesToMillimeters(val);
         case LengthScale.Inch:
            return InchesToMillimeters(val);
         case LengthScale.MilliMeter:
            return val;

         default:
            return 0;
      }
   }

   /// <summary>
   /// Returns scaled inches: MilliMeter 25.4 gives 25.4 × 0.03937008 ≈ 1 inch, times scale 5 = 5.
   /// </summary>
   public float ToImperialValue() {
      switch (unit) {
         case LengthScale.Pixel:
            return val;
         case LengthScale.Inch:
            return ScaleToDisplay(val);
         case LengthScale.MilliMeter:
            return MillimetersToScaledInches(val);

         default:
            return 0;
      }
   }

   /// <summary>
   /// Returns unscaled inches, undoing the scale for Pixel values.
   /// </summary>
   public float ToDisplayValue() {
      switch (unit) {
         case LengthScale.Pixel:
            return ScaleFromDisplay(val);
         case LengthScale.Inch:
            return val;
         case LengthScale.MilliMeter:
            return MillimetersToInches(val);

         default:
            return 0;
      }
   }

   public static float UnitScale {
      get { return globalScaleMultiplier; }
      set { globalScaleMultiplier = value; }
   }



   public static float ScaleFromDisplay(float a) {
      return a / globalScaleMultiplier;
   }

   /// <summary>
   /// The product is truncated toward zero, so 3 at scale 2.5 gives 7.
   /// </summary>
   public static int ScaleToDisplay(int a) {
      return (int)(a * globalScaleMultiplier);
   }

   public static float ScaleToDisplay(float a) {
      return a * globalScaleMultiplier;
   }

   public static float MillimetersToInches(float a) {
      return a * multiplierMMtoInch;
   }

   public static float InchesToMillimeters(float a) {
      return a / multiplierMMtoInch;
   }

   public static float ScaledInchesToMillimeters(float a) {
      return InchesToMillimeters(ScaleFromDisplay(a));
   }

   public static float MillimetersToScaledInches(float a) {
      return ScaleToDisplay(MillimetersToInches(a));
   }

   public LengthValue Clone() {
      return new LengthValue(this.val, unit);
   }

   public static implicit operator LengthValue(Length length) {
      float val = Convert.ToSingle(length.Convert(LengthType.MilliMeter));
      return new LengthValue(val, LengthScale.MilliMeter);
   }

   public static implicit operator Length(LengthValue length) {
      return new Length(LengthType.MilliMeter, length.ToMetricValue());
   }
}
