/*
 * Holds the inputs and the result of one cooling-mode calculation for a plate heat exchanger. The
 * constructor fixes the input values. SoftcoolBerechnungen.BerechneTauscher reads them and stores
 * its outputs through SetzeErgebnis, after which callers read BerechnungsErgebnis.
 * BerechnungsErgebnis is null until that call, and each later call replaces the whole result
 * object instead of updating it.
 */
namespace CalvoNor.Net
{
    internal class SoftcoolKühlbetrieb
    {
        /// <summary>
        /// Read-only output record that only SetzeErgebnis builds. As BerechneTauscher fills it,
        /// the residence times are in seconds and AussenluftAbkühlug is the outdoor-air temperature
        /// drop in K. AbluftTaupunkt is the exhaust wet-bulb temperature found by the enthalpy
        /// search, KühlLeistung is in kW, Wasserbedarf is in kg/h and the two widths are in mm.
        /// </summary>
        internal sealed class Ergebnis
        {
            public double AbluftVerweilzeit { get; private set; }
            public double AussenluftVerweilzeit { get; private set; }
            public double AussenluftAbkühlug { get; private set; }
            public double AussenLuftAusstrittTemperatur { get; private set; }
            public double AbluftTaupunkt { get; private set; }
            public double KühlLeistung { get; private set; }
            public double Wasserbedarf { get; private set; }
            public double MinAktiveBreite { get; private set; }
            public double MaxAktiveBreite { get; private set; }

            public Ergebnis(double abluftVerweilzeit, double aussenluftVerweilzeit, double aussenluftAbkühlug,
            double aussenLuftAusstrittTemperatur, double abluftTaupunkt, double kühlLeistung, double wasserbedarf,
            double minAktiveBreite, double maxAktiveBreite)
            {
                AbluftVerweilzeit = abluftVerweilzeit;
                AussenluftVerweilzeit = aussenluftVerweilzeit;
                AussenluftAbkühlug = aussenluftAbkühlug;
                AussenLuftAusstrittTemperatur = aussenLuftAusstrittTemperatur;
                AbluftTaupunkt = abluftTaupunkt;
                KühlLeistung = kühlLeistung;
                Wasserbedarf = wasserbedarf;
                MinAktiveBreite = minAktiveBreite;
                MaxAktiveBreite = maxAktiveBreite;
            }
        }
        
        /// <summary>
        /// BerechneTauscher expects volumes in m3/h, absolute humidities in g/kg, temperatures in
        /// °C, the active width in mm and the ambient pressure in hPa. KantenLängeTyp is in tenths
        /// of a metre, so 6 gives 0.6 m. PlattenAbstandTyp must be 15, 20, 30, 40, 60 or 80,
        /// otherwise the calculation throws when it maps the value to a spacing.
        /// </summary>
        public SoftcoolKühlbetrieb(double abluftStandardVolumen, double abluftAbsoluteFeuchte, double abluftTemperatur,
            double aussenluftStandardVolumen, double aussenluftAbsoluteFeuchte, double aussenluftTemperatur, 
            double aktiveBreite, double umgebungsDruck, int plattenAbstandTyp, int kantenLängeTyp)
        {
            AbluftStandardVolumen = abluftStandardVolumen;
            AbluftAbsoluteFeuchte = abluftAbsoluteFeuchte;
            AbluftTemperatur = abluftTemperatur;
            AussenluftStandardVolumen = aussenluftStandardVolumen;
            AussenluftAbsoluteFeuchte = aussenluftAbsoluteFeuchte;
            AussenluftTemperatur = aussenluftTemperatur;
            AktiveBreite = aktiveBreite;
            UmgebungsDruck = umgebungsDruck;
            PlattenAbstandTyp = plattenAbstandTyp;
            KantenLängeTyp = kantenLängeTyp;
        }

        public double AbluftStandardVolumen { get; private set; }
        public double AbluftAbsoluteFeuchte { get; private set; }
        public double AbluftTemperatur { get; private set; }
        public double AussenluftStandardVolumen { get; private set; }
        public double AussenluftAbsoluteFeuchte { get; private set; }
        public double AussenluftTemperatur { get; private set; }
        public double AktiveBreite { get; private set; }
        public double UmgebungsDruck { get; private set; }
        public int PlattenAbstandTyp { get; private set; }
        public int KantenLängeTyp { get; private set; }

        public Ergebnis BerechnungsErgebnis { get; private set; }

        /// <summary>
        /// The nine values are passed to Ergebnis by position, so callers must keep this parameter
        /// order; two swapped doubles still compile.
        /// </summary>
        public void SetzeErgebnis(double abluftVerweilzeit, double aussenluftVerweilzeit, double aussenluftAbkühlug,
            double aussenLuftAusstrittTemperatur, double abluftTaupunkt, double kühlLeistung, double wasserbedarf,
            double minAktiveBreite, double maxAktiveBreite)
        {
            BerechnungsErgebnis = new Ergebnis(abluftVerweilzeit, aussenluftVerweilzeit, aussenluftAbkühlug,
                aussenLuftAusstrittTemperatur, abluftTaupunkt, kühlLeistung, wasserbedarf, minAktiveBreite, maxAktiveBreite);
        }
    }
}
