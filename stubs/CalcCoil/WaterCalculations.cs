// Stand-in for the coil library CalcCoil (not to be had): Calculations.ExtWaterReCalc, the string entry
// that rates a water (or glycol) coil for AKompakt. It uses the air side
// physics of AirPhysics.cs.
//
// Input, ';'-separated (decimal ',' or '.'): 0 finned length mm; 1 finned height mm; 2 fin pitch mm;
// 3 air flow m³/h; 4 air in °C; 5 air in %RH; 6 target: air out °C (mode 0), capacity kW (mode 1) or
// water flow dm³/h (mode 2); 7 mode; 8 water in °C; 9 water out °C; 10 unused; 11 rows; 12 largest water
// flow dm³/h; 13 fin thickness mm; 14 tubes per row; 15 circuits; 16 connection DN; 17 unused; 18 header
// code; 19 tube outer diameter mm; 20 series; 21 fluid (0 water, 1-4 glycols); 22 glycol %; 23-27
// unused; 28 pressure Pa; 29 inspection side; 30-33 unused.
//
// Reply (current culture): 0 status ("0"; "228" the coil cannot reach the target within its water flow
// or surface; "254" the target lies beyond the water temperature; other text for bad input), then on
// success 1 L; 2 H; 3 fin pitch; 4 rows; 5 tubes per row; 6 circuits; 7 air flow; 8 face velocity m/s;
// 9 capacity kW; 10 air in °C; 11 air in %; 12 sensible kW; 13 air pressure drop Pa; 14 dry air pressure
// drop Pa; 15 condensate kg/h; 16 water in °C; 17 water out °C; 18 air out °C; 19 air out %; 20 air in
// g/kg; 21 air out g/kg; 22 air kg/s; 23 water kg/s; 24 water dm³/h; 25 finned length; 26 water velocity
// m/s; 27 water pressure drop kPa; 28 inlet DN; 29 outlet DN; 30 fin pitch; 31 finned height;
// 32 nomenclature; 33 fluid; 34 glycol %; 35 connection; 36 water volume dm³; 37 latent kW.
using System;
using System.Globalization;
using System.Linq;

namespace CalcCoil
{
    public static class Calculations
    {
        public static void ExtWaterReCalc(ref string calcString)
        {
            string[] f = calcString.Split(';');
            Func<int, double> n = i => double.Parse(f[i].Replace(',', '.'), CultureInfo.InvariantCulture);
            double length = n(0), height = n(1), finPitch = n(2), flow = n(3), tIn = n(4), rhIn = n(5), target = n(6);
            int mode = (int)n(7), rows = (int)n(11), tubes = (int)n(14), circuits = (int)n(15), dn = (int)n(16), fluid = (int)n(21);
            double twIn = n(8), twOut = n(9), maxWater = n(12), tube = n(19), glycol = fluid == 0 ? 0 : n(22), p = n(28);

            double xIn = AirPhysics.HumidityRatio(tIn, rhIn, p), mAir = AirPhysics.DryAirMassFlow(flow, tIn, xIn, p);
            double cAir = mAir * AirPhysics.SpecificHeat(xIn), v = AirPhysics.FaceVelocity(flow, length, height);
            double ua = AirPhysics.CoilUA(v, rows, length, height, 25, finPitch);
            double cpW = 4186 * (1 - 0.0039 * glycol), rhoW = 1000 + 1.3 * glycol;
            bool heating = twIn > tIn;
            if (mode == 1) target = tIn + (heating ? 1 : -1) * 1000 * target / cAir;

            double tOut, mW;
            if (mode == 2)
            {
                mW = target / 3600 * rhoW / 1000;
                double cW = mW * cpW, cMin = Math.Min(cAir, cW);
                double q = AirPhysics.Effectiveness(ua / cMin, cMin / Math.Max(cAir, cW)) * cMin * (twIn - tIn);
                tOut = tIn + q / cAir;
            }
            else
            {
                tOut = target;
                // A target on the far side of the entering water cannot be reached at all.
                if (heating ? tOut >= twIn : tOut <= twIn)
                {
                    calcString = "254;" + string.Concat(Enumerable.Repeat("0;", 36)) + "0";
                    return;
                }
                mW = cAir * Math.Abs(tOut - tIn) / (cpW * Math.Abs(twIn - twOut));
                double cW = mW * cpW, cMin = Math.Min(cAir, cW);
                double needed = cAir * Math.Abs(tOut - tIn) / (cMin * Math.Abs(twIn - tIn));
                if (needed > AirPhysics.Effectiveness(ua / cMin, cMin / Math.Max(cAir, cW)) || mW / rhoW * 1000 * 3600 > maxWater)
                {
                    calcString = "228;" + string.Concat(Enumerable.Repeat("0;", 36)) + "0";
                    return;
                }
            }

            // A cooling coil whose fin surface lies below the dew point dries the air towards the
            // saturated surface state. The surface lies a quarter of the way from the mean water
            // temperature to the entering air (tube and fin resistance); the share of the air that
            // reaches the surface state follows from the outlet temperature.
            double xOut = xIn;
            bool wet = false;
            if (!heating)
            {
                double tWater = mode == 2 ? twIn : 0.5 * (twIn + twOut), tSurface = tWater + 0.25 * (tIn - tWater);
                double xSurface = AirPhysics.SaturationHumidityRatio(tSurface, p);
                if (xSurface < xIn && tSurface < tIn)
                {
                    wet = true;
                    xOut = xIn - Math.Min(1, (tIn - tOut) / (tIn - tSurface)) * (xIn - xSurface);
                }
            }
            double total = mAir * Math.Abs(AirPhysics.Enthalpy(tOut, xOut) - AirPhysics.Enthalpy(tIn, xIn));
            double sensible = cAir * Math.Abs(tOut - tIn) / 1000;
            if (mode != 2) mW = 1000 * total / (cpW * Math.Abs(twIn - twOut));
            double waterOut = twIn - (heating ? 1 : -1) * 1000 * total / (mW * cpW);

            // Water side: turbulent (Blasius) or laminar friction along one circuit, bends included by 30 %.
            double di = (tube - 0.8) / 1000, path = (double)rows * tubes / circuits * length / 1000;
            double vw = mW / rhoW / circuits / (Math.PI * di * di / 4), re = rhoW * vw * di / (0.001 * (1 + 0.05 * glycol));
            double friction = re < 2300 ? 64 / Math.Max(re, 1) : 0.316 * Math.Pow(re, -0.25);
            double dpWater = 1.3 * friction * path / di * rhoW * vw * vw / 2 / 1000;
            double volume = Math.PI * di * di / 4 * path * circuits * 1000;

            string code = f[20] + "-" + rows + "R-" + length + "x" + height + "-" + finPitch.ToString(CultureInfo.InvariantCulture) + "-" + circuits + "C-" + f[18];
            object[] reply =
            {
                0, length, height, finPitch, rows, tubes, circuits, flow, v, total, tIn, rhIn, sensible,
                AirPhysics.CoilPressureDrop(v, rows, finPitch, wet), AirPhysics.CoilPressureDrop(v, rows, finPitch, false),
                mAir * (xIn - xOut) * 3600, twIn, waterOut, tOut, AirPhysics.RelativeHumidity(tOut, xOut, p), 1000 * xIn, 1000 * xOut,
                mAir, mW, mW / rhoW * 1000 * 3600, length, vw, dpWater, dn, dn, finPitch, height, code, fluid, glycol, "DN" + dn, volume,
                total - sensible
            };
            calcString = string.Join(";", reply.Select(o => Convert.ToString(o, CultureInfo.CurrentCulture)));
        }
    }
}
