using System;
using System.Globalization;
using CalcCoil;

namespace AKompakt.Classes
{
    /// <summary>
    /// Rates a water coil of the database through the coil engine, as HeaterCoolerData does: the coil's
    /// calc string (fields: 0 series; 1 tubes per row; 2 largest water flow dm³/h; 3 finned height; 4 finned
    /// length; 5 tube diameter; 7 rows; 8 fin pitch ×10; 9 circuits; 10 connection DN; 11 inspection
    /// side; 12 header code; 14 fin thickness) with the air and water data. Without an inspection side
    /// the coil's own is taken. When the target cannot be
    /// reached (228, 254) the coil is rated again at its largest water flow.
    /// </summary>
    internal static class WaterCoilRating
    {
        /// <summary>Returns the engine's reply fields, or null when the coil could not be rated.</summary>
        internal static string[] Rate(string calcString, double flow, double tIn, double rhIn, double target, int mode, double waterIn, double waterOut,
            int fluid, double glycol, int? inspSide, out bool atMax)
        {
            atMax = false;
            var s = calcString.Split(';');
            string reply = Calc(s, flow, tIn, rhIn, target, mode, waterIn, waterOut, fluid, glycol, inspSide);
            if (reply.StartsWith("228;") || reply.StartsWith("254;"))
            {
                atMax = true;
                reply = Calc(s, flow, tIn, rhIn, double.Parse(s[2].Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)), 2, waterIn, waterOut,
                    fluid, glycol, inspSide);
            }
            var fields = reply.Split(';');
            if (fields[0] == "0") return fields;
            LibInterface.Log.Error("Coil error " + fields[0]);
            return null;
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        private static string Calc(string[] s, double flow, double tIn, double rhIn, double target, int mode, double waterIn, double waterOut,
            int fluid, double glycol, int? inspSide)
        {
            FormattableString input = $"{s[4]};{s[3]};{0.1 * Int32.Parse(s[8])};{flow};{tIn};{rhIn};{target};{mode};{waterIn};{waterOut};0;{s[7]};{s[2]};{s[14]};{s[1]};{s[9]};{s[10]};150;{s[12]};{s[5]};{s[0]};{fluid};{glycol};0;0;0;0;0;101325;{inspSide?.ToString() ?? s[11]};0;;0;1";
            string text = FormattableString.Invariant(input);
            try
            {
                Calculations.ExtWaterReCalc(ref text);
            }
            catch (Exception e)
            {
                LibInterface.Log.Info("ExtWaterReCalc error: = " + e);
                return e.ToString();
            }
            return text;
        }
    }
}
