/*
 * Carries the inputs of one cooling calculation and, once SoftcoolBerechnungen.BerechneTauscher
 * has run, its result. Inputs are set only by the constructor. BerechnungsErgebnis stays null
 * until SetzeErgebnis is called and is replaced as a whole on each call.
 */
namespace CalvoNor.Net {
    internal class SoftcoolKühlbetrieb {

        #region Properties

        /// <summary>
        /// In m³/h; the calculation divides it by 3600.
        /// </summary>
        public double AbluftStandardVolumen { get; private set; }

        /// <summary>
        /// In g/kg; the calculation divides it by 1000.
        /// </summary>
        public double AbluftAbsoluteFeuchte { get; private set; }

        /// <summary>
        /// In °C; the cooling formula measures it against 26 °C.
        /// </summary>
        public double AbluftTemperatur { get; private set; }

        public double AussenluftStandardVolumen { get; private set; }

        public double AussenluftAbsoluteFeuchte { get; private set; }

        /// <summary>
        /// In °C; the cooling formula measures it against 32 °C and lowers it to get the outlet
        /// temperature.
        /// </summary>
        public double AussenluftTemperatur { get; private set; }

        /// <summary>
        /// In millimetres; divided by 1000, and zero gives zero dwell times.
        /// </summary>
        public double AktiveBreite { get; private set; }

        /// <summary>
        /// Multiplied by 100 to get pascals, e.g. 1013 → 101300 Pa.
        /// </summary>
        public double UmgebungsDruck { get; private set; }

        /// <summary>
        /// A spacing number such as 15 or 80, turned into the name "Abstand1515" and so on; a
        /// number without a matching name makes the calculation throw.
        /// </summary>
        public int PlattenAbstandTyp { get; private set; }

        /// <summary>
        /// In tenths of a metre, e.g. 6 → 0.6 m.
        /// </summary>
        public int KantenLängeTyp { get; private set; }

        /// <summary>
        /// Null until SetzeErgebnis runs.
        /// </summary>
        public Ergebnis BerechnungsErgebnis { get; private set; }

        #endregion

        #region Construct
        /// <summary>
        /// Stores the values without checks; bad values only show up during the calculation.
        /// </summary>
        public SoftcoolKühlbetrieb(double abluftStandardVolumen, double abluftAbsoluteFeuchte, double abluftTemperatur,
            double aussenluftStandardVolumen, double aussenluftAbsoluteFeuchte,double aussenluftTemperatur, double aktiveBreite, double umgebungsDruck,
            int plattenAbstandTyp, int kantenLängeTyp) {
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
        #endregion

        #region Methods

        /// <summary>
        /// BerechneTauscher fills this positionally: the exhaust saturation temperature goes into
        /// abluftTaupunkt, and the widths arrive in millimetres.
        /// </summary>
        public void SetzeErgebnis(
            double abluftVerweilzeit, double aussenluftVerweilzeit, double aussenluftAbkühlug, double aussenLuftAusstrittTemperatur,
            double abluftTaupunkt, double kühlLeistung, double wasserbedarf, double minAktiveBreite, double maxAktiveBreite) {
            BerechnungsErgebnis = new Ergebnis(
                abluftVerweilzeit, aussenluftVerweilzeit, aussenluftAbkühlug, aussenLuftAusstrittTemperatur,
                          abluftTaupunkt, kühlLeistung, wasserbedarf, minAktiveBreite, maxAktiveBreite);
        }

        #endregion

        #region Ergebnis

        /// <summary>
        /// Immutable snapshot of one calculation; all values are set only through the constructor.
        /// </summary>
        internal sealed class Ergebnis {

            #region Properties

            public double AbluftVerweilzeit { get; private set; }

            public double AussenluftVerweilzeit { get; private set; }

            /// <summary>
            /// In kelvin, equal to outside inlet minus outlet temperature after the 1.9 K limit.
            /// </summary>
            public double AussenluftAbkühlug { get; private set; }

            public double AussenLuftAusstrittTemperatur { get; private set; }

            /// <summary>
            /// Result of the 0.1 K enthalpy search, never below 12 °C.
            /// </summary>
            public double AbluftTaupunkt { get; private set; }

            public double KühlLeistung { get; private set; }

            /// <summary>
            /// In kg/h, always KühlLeistung × 2.025.
            /// </summary>
            public double Wasserbedarf { get; private set; }

            /// <summary>
            /// Both width limits are in millimetres, derived from the 0.010 s and 1.5 s dwell-time
            /// bounds.
            /// </summary>
            public double MinAktiveBreite { get; private set; }

            public double MaxAktiveBreite { get; private set; }

            #endregion

            #region Construct
            public Ergebnis(double abluftVerweilzeit, double aussenluftVerweilzeit, double aussenluftAbkühlug, double aussenLuftAusstrittTemperatur, double abluftTaupunkt,
                double kühlLeistung, double wasserbedarf, double minAktiveBreite, double maxAktiveBreite) {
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
            #endregion
        }
    #endregion
    }
}
