using System;
using System.Globalization;
using AKompakt.Structures;
using CalcCoil.Coils.Freon;
using CalcCoil.States;

namespace AKompakt.Classes
{
    /// <summary>
    /// Rates a direct expansion coil of the database (DX, DCF) with the coil engine's freon coil at the
    /// given evaporating or condensing temperature. The calc string has the layout of the water coils
    /// (3 finned height, 4 finned length, 7 rows, 8 fin pitch ×10, 9 circuits, 10 suction connection mm,
    /// 11 inspection side).
    /// </summary>
    internal class FreonCoilRating
    {
        internal double Capacity, Sensible, Latent, Velocity, PressDrop, DryPressDrop, OutletTemperature, OutletRelHumidity, Condensate,
            RefrigerantFlow, RefrigerantPressDrop;
        internal CoilData CoilData;
        internal string SuctionConnection;

        internal FreonCoilRating(string calcString, string model, double flow, double tIn, double rhIn, double tRefrigerant, bool evaporator,
            double superheat, double subcooling)
        {
            var s = calcString.Split(';');
            Func<int, double> n = i => double.Parse(s[i].Replace(",", "."), CultureInfo.InvariantCulture);
            int rows = (int)n(7), circuits = (int)n(9), length = (int)n(4), height = (int)n(3);
            double finPitch = 0.1 * n(8);
            var coil = new FreonCoil(GeometryType.P25x22, rows, length, height, 0, finPitch, new[] { circuits },
                n(11) == 0 ? InspectionSide.Right : InspectionSide.Left, new[] { 0 }, new[] { 0 });
            coil.InputData.AirParametersIn.Temperature = tIn;
            coil.InputData.AirParametersIn.RelHumidity = rhIn;
            coil.UsageData.AirVolFlowrate = flow;
            coil.UsageDataFreon.Superheating = superheat;
            coil.UsageDataFreon.Subcooling = subcooling;
            if (evaporator)
            {
                coil.UsageDataFreon.EvaporationTemperature = tRefrigerant;
                coil.CalculateEvaporator();
            }
            else
            {
                coil.UsageDataFreon.CondensationTemperature = tRefrigerant;
                coil.CalculateCondenser();
            }
            Capacity = Math.Abs(coil.UsageData.CoilCapacity) / 1000;
            OutletTemperature = coil.InputData.AirParametersOut.Temperature.Value;
            OutletRelHumidity = coil.InputData.AirParametersOut.RelHumidity.Value;
            Sensible = Math.Abs(OutletTemperature - tIn) * flow * 1.2 / 3600 * 1.006;
            Latent = Math.Max(0, Capacity - Sensible);
            Condensate = coil.UsageData.CondensateFlowRate;
            Velocity = coil.FreonResults.AirVelocity;
            PressDrop = coil.FreonResults.CalculatedAirWetPressureDrop;
            DryPressDrop = Condensate > 0 ? PressDrop / 1.35 : PressDrop;
            // Refrigerant side (approximation of an R410A circuit): the enthalpy difference between the
            // subcooled liquid and the superheated vapour carries the capacity, and the circuit pressure
            // drop grows with the mass flow per circuit to the power 1.8.
            RefrigerantFlow = Capacity / (160 + 1.1 * subcooling + 0.9 * superheat);
            RefrigerantPressDrop = 25 * Math.Pow(RefrigerantFlow / circuits / 0.01, 1.8);
            SuctionConnection = s[10];
            CoilData = new CoilData(length, height, finPitch, (int)n(10), (int)n(10), coil.FreonResults.CoilNomenclature, rows, (int)n(1), circuits, model);
        }
    }
}
