// Stand-in for the COM server ReCamB (class CRecuInc, CLSID 555B20F0-9D1B-4E2A-BEB7-417F9496B805),
// a cross-flow plate recuperator calculation that cannot be had here, and COM does not run under Mono.
// It carries only the members that CRex uses and rates the recuperator for real from them:
// square plates of side LunghezzaEsterna (less the bypass length), a stack of height AltezzaEsterna
// with channels of pitch Passo, the two streams in alternate channels, both unmixed (epsilon-NTU),
// laminar flow between parallel plates for heat transfer and pressure drop.
using System;
using System.Runtime.InteropServices;

namespace ReCamB
{
    /// <summary>The recuperator calculation object, as the interop assembly of the COM server names it.</summary>
    [Guid("555B20F0-9D1B-4E2A-BEB7-417F9496B805")]
    public interface CRecuInc
    {
        string Password { get; set; }
        short ModoCalcolo { get; set; }
        short Serie { get; set; }
        short Passo { get; set; }
        short SigillaturaSuppl { get; set; }
        short TipoByPass { get; set; }
        short OpzAZ { get; set; }
        short OpzAR { get; set; }
        short CodeTempRange { get; set; }
        short materiale { get; set; }
        short TipoRendimentoMinimo { get; set; }
        short TipoPortata { get; set; }
        short OpzCD { get; set; }
        float Patm { get; set; }
        float DPmax { get; set; }
        float RendimentoMin { get; set; }
        float PortataAriaRinnovoStd { get; set; }
        float PortataAriaEspulsaStd { get; set; }
        float TempAriaRinnovoIN { get; set; }
        float TempAriaEspulsaIN { get; set; }
        float UmidRelRinnovoIN { get; set; }
        float UmidRelEspulsaIN { get; set; }
        float AltezzaEsterna { get; set; }
        float LunghezzaEsterna { get; set; }
        float LunghezzaByPass { get; set; }
        void CalcRecuInc();
        float OUTDPrinnovo { get; }
        float OUTVelocitaRinnovo { get; }
        float OUTTempAriaRinnovo { get; }
        float OUTUmidRelRinnovo { get; }
        float OUTPotenza { get; }
        float OUTDPespulsa { get; }
        float OUTVelocitaEspulsa { get; }
        float OUTTempAriaEspulsa { get; }
        float OUTUmidRelEspulsa { get; }
        float OUTDryRappTemp { get; }
        float OUTDryEta { get; }
        short Cod_Return { get; }
    }

    /// <summary>
    /// Return codes: 0 rated; 1 geometry that gives no channel (height, length or pitch);
    /// 2 a flow not above zero; 3 a relative humidity outside 0..100 %;
    /// 4 rated, but a pressure drop above DPmax; 5 rated, but an efficiency below RendimentoMin.
    /// </summary>
    [Guid("555B20F0-9D1B-4E2A-BEB7-417F9496B805")]
    public class CRecuIncClass : CRecuInc
    {
        const double PlateThickness = 0.00015; // m, aluminium foil
        const double NusseltLaminar = 7.54;    // parallel plates, constant wall temperature
        const double AirConductivity = 0.026;  // W/(m K)
        const double AirViscosity = 1.5e-5;    // m²/s
        const double AirCp = 1006.0;           // J/(kg K)
        const double StdDensity = 1.204;       // kg/m³ at 20 °C, 1013.25 mbar

        public string Password { get; set; }
        public short ModoCalcolo { get; set; }
        public short Serie { get; set; }
        public short Passo { get; set; }
        public short SigillaturaSuppl { get; set; }
        public short TipoByPass { get; set; }
        public short OpzAZ { get; set; }
        public short OpzAR { get; set; }
        public short CodeTempRange { get; set; }
        public short materiale { get; set; }
        public short TipoRendimentoMinimo { get; set; }
        public short TipoPortata { get; set; }
        public short OpzCD { get; set; }
        public float Patm { get; set; }
        public float DPmax { get; set; }
        public float RendimentoMin { get; set; }
        public float PortataAriaRinnovoStd { get; set; }
        public float PortataAriaEspulsaStd { get; set; }
        public float TempAriaRinnovoIN { get; set; }
        public float TempAriaEspulsaIN { get; set; }
        public float UmidRelRinnovoIN { get; set; }
        public float UmidRelEspulsaIN { get; set; }
        public float AltezzaEsterna { get; set; }
        public float LunghezzaEsterna { get; set; }
        public float LunghezzaByPass { get; set; }

        public float OUTDPrinnovo { get; private set; }
        public float OUTVelocitaRinnovo { get; private set; }
        public float OUTTempAriaRinnovo { get; private set; }
        public float OUTUmidRelRinnovo { get; private set; }
        public float OUTPotenza { get; private set; }
        public float OUTDPespulsa { get; private set; }
        public float OUTVelocitaEspulsa { get; private set; }
        public float OUTTempAriaEspulsa { get; private set; }
        public float OUTUmidRelEspulsa { get; private set; }
        public float OUTDryRappTemp { get; private set; }
        public float OUTDryEta { get; private set; }
        public short Cod_Return { get; private set; }

        public void CalcRecuInc()
        {
            double pitch = Passo / 1000.0;
            double side = (LunghezzaEsterna - (TipoByPass == 1 ? LunghezzaByPass : 0)) / 1000.0;
            double height = AltezzaEsterna / 1000.0;
            int channels = pitch > PlateThickness ? (int)(height / pitch) : 0;
            if (side <= 0 || channels < 2) { Cod_Return = 1; return; }
            if (PortataAriaRinnovoStd <= 0 || PortataAriaEspulsaStd <= 0) { Cod_Return = 2; return; }
            if (UmidRelRinnovoIN < 0 || UmidRelRinnovoIN > 100 || UmidRelEspulsaIN < 0 || UmidRelEspulsaIN > 100) { Cod_Return = 3; return; }

            double p = (Patm > 0 ? Patm : 1013.25) * 100.0;
            double gap = pitch - PlateThickness;
            double hydraulicDiameter = 2 * gap;
            // Each stream has every other channel; the plates between them carry the heat.
            double freeArea = channels / 2 * gap * side;
            double plateArea = (channels - 1) * side * side;
            double alpha = NusseltLaminar * AirConductivity / hydraulicDiameter;
            double ua = plateArea / (2 / alpha);

            double massFresh = PortataAriaRinnovoStd / 3600.0 * StdDensity;
            double massExhaust = PortataAriaEspulsaStd / 3600.0 * StdDensity;
            double cFresh = massFresh * AirCp, cExhaust = massExhaust * AirCp;
            double cMin = Math.Min(cFresh, cExhaust), cMax = Math.Max(cFresh, cExhaust);
            double cr = cMin / cMax, ntu = ua / cMin;
            double eps = 1 - Math.Exp(Math.Pow(ntu, 0.22) / cr * (Math.Exp(-cr * Math.Pow(ntu, 0.78)) - 1));

            double tFreshIn = TempAriaRinnovoIN, tExhaustIn = TempAriaEspulsaIN;
            double q = eps * cMin * (tExhaustIn - tFreshIn);
            double tFreshOut = tFreshIn + q / cFresh;
            double tExhaustOut = tExhaustIn - q / cExhaust;

            OUTTempAriaRinnovo = (float)tFreshOut;
            OUTTempAriaEspulsa = (float)tExhaustOut;
            OUTUmidRelRinnovo = (float)RelHumidityAfter(tFreshIn, UmidRelRinnovoIN, tFreshOut, p);
            OUTUmidRelEspulsa = (float)RelHumidityAfter(tExhaustIn, UmidRelEspulsaIN, tExhaustOut, p);
            OUTPotenza = (float)(Math.Abs(q) / 1000.0);
            OUTDryEta = (float)(eps * 100);
            OUTDryRappTemp = (float)(tExhaustIn == tFreshIn ? 0 : (tFreshOut - tFreshIn) / (tExhaustIn - tFreshIn) * 100);

            OUTVelocitaRinnovo = (float)Velocity(PortataAriaRinnovoStd, (tFreshIn + tFreshOut) / 2, p, freeArea);
            OUTVelocitaEspulsa = (float)Velocity(PortataAriaEspulsaStd, (tExhaustIn + tExhaustOut) / 2, p, freeArea);
            OUTDPrinnovo = (float)PressureDrop(OUTVelocitaRinnovo, (tFreshIn + tFreshOut) / 2, p, side, hydraulicDiameter);
            OUTDPespulsa = (float)PressureDrop(OUTVelocitaEspulsa, (tExhaustIn + tExhaustOut) / 2, p, side, hydraulicDiameter);

            Cod_Return = 0;
            if (DPmax > 0 && Math.Max(OUTDPrinnovo, OUTDPespulsa) > DPmax) Cod_Return = 4;
            else if (RendimentoMin > 0 && OUTDryEta < RendimentoMin) Cod_Return = 5;
        }

        static double Density(double t, double p) => p / (287.05 * (t + 273.15));

        /// <summary>Mean velocity in the channels of one stream, at the mean temperature.</summary>
        static double Velocity(double stdFlow, double t, double p, double freeArea)
            => stdFlow / 3600.0 * StdDensity / Density(t, p) / freeArea;

        /// <summary>Laminar friction between parallel plates (f = 96/Re) plus entry and exit losses.</summary>
        static double PressureDrop(double v, double t, double p, double length, double dh)
        {
            double rho = Density(t, p);
            double re = Math.Max(v * dh / AirViscosity, 1);
            return (96 / re * length / dh + 1.5) * rho * v * v / 2;
        }

        static double SaturationPressure(double t) => 611.2 * Math.Exp(17.62 * t / (243.12 + t));

        /// <summary>Relative humidity (%) after sensible heating or cooling; the water content is kept until saturation.</summary>
        static double RelHumidityAfter(double tIn, double rhIn, double tOut, double p)
        {
            double pv = rhIn / 100 * SaturationPressure(tIn);
            double x = 0.622 * pv / (p - pv);
            double pvOut = x * p / (0.622 + x);
            return Math.Min(100, pvOut / SaturationPressure(tOut) * 100);
        }
    }
}
