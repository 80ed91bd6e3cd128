using System;

namespace Talvevex.Communication
{
   public static class DepthConverter
   {
      /// <summary>
      /// The conversion rate from foot to inches -> 12.
      /// </summary>
      private const float footRatio = 12.0f;
      /// <summary>
      /// The conversion rate from inches to meters ->0.0254
      /// </summary>
      private const float meterRatio = 0.0254f;
      /// <summary>
      /// Convert given number of feet to inches.
      /// </summary>
      /// <param name="feet"></param>
      /// <returns>inches</returns>
      public static float FeetToInches(float feet)
      {
         // The result is rounded to whole inches with midpoint away from zero. Example: 2.04 ft
         // gives 24.48 in, which rounds to 24.
         double inch = feet * footRatio;
         double rounded = Math.Round(inch, MidpointRounding.AwayFromZero);
         int inches = (int)rounded;
         return inches;
      }

      /// <summary>
      /// Convert given inches to feet, rounded to 1 decimal point.
      /// </summary>
      /// <param name="inches"></param>
      /// <returns>feet</returns>
      public static float InchesToFeet(float inches)
      {
         double feet = inches / footRatio;
         // Rounded to one decimal. Example: 30 in gives 2.5 ft.
         float rounded_feet = (float)Math.Round(feet, 1, MidpointRounding.AwayFromZero);
         return rounded_feet;
      }

      /// <summary>
      /// Convert given number of meters to inches.
      /// </summary>
      /// <param name="meters"></param>
      /// <returns>inches</returns>
      public static float MetersToInches(float meters)
      {
         // Example: 1 m gives 39.37 in, which rounds to 39.
         double inches = meters / meterRatio;

         double rounded = Math.Round(inches, MidpointRounding.AwayFromZero);
         int inch = (int)rounded;
         return inch;
      }

      /// <summary>
      /// Convert given number of inches to meters.
      /// </summary>
      /// <param name="inches"></param>
      /// <returns>meters</returns>
      public static float InchesToMeters(float inches)
      {
         double meter = inches * meterRatio;

         // Rounded to one decimal of a meter. Example: 39 in gives 0.99 m, which rounds to 1.0.
         float rounded_meters = (float)Math.Round(meter, 1, MidpointRounding.AwayFromZero);
         return rounded_meters;
      }

      /// <summary>
      /// Convert given number of feet to meters.
      /// </summary>
      /// <param name="feet"></param>
      /// <returns>meters</returns>
      public static float FeetToMeters(float feet)
      {
         // Rounding happens twice, once to whole inches and again to 0.1 m. Example: 10 ft gives
         // 120 in, then 3.048 m, which rounds to 3.0.
         float inches = FeetToInches(feet);
         float meters = InchesToMeters(inches);

         return meters;
      }

      /// <summary>
      /// Convert given number of meters to feet.
      /// </summary>
      /// <param name="meters"></param>
      /// <returns>feet</returns>
      public static float MetersToFeet(float meters)
      {
         float inches = MetersToInches(meters);
         float feet = InchesToFeet(inches);

         return feet;
      }
   }
}
