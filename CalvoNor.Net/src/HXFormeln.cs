using System;

namespace CalvoNor.Net
{
    /// <summary>
    /// Formeln für die Berechnung der Feuchte und deren physikalischen Eigenschaften.
    /// </summary>
    static class HXFormeln
    {
        private const double R = 8314.41, Ml = 28.96, Mw = 18.02, g = 9.81, r0 = 2500.5;

        /// <summary>
        /// Berechnet die thermodynamische Temperatur (K).
        /// </summary>
        /// <param name="t">Die Temperatur (&#176;C).</param>
        /// <returns>Die Temperatur (K).</returns>
        public static double T(double t)
        {
            return t + 273.16;
        }

        /// <summary>
        /// Berechnet den Luftdruck (bar).
        /// </summary>
        /// <param name="H">Die Höhe (m).</param>
        /// <param name="t">Die aktuell im betrachteten Zustand vorliegende Temperatur (&#176;C).</param>
        /// <param name="phi">Relative Luftfeuchte (1 = 100%)</param>
        /// <returns>Der Druck (bar).</returns>
        public static double p(double H, double t, double phi)
        {
            double pi0 = 0, pi = 0, pii = 0;

            if (phi == 0)
            {
                return 1.01325 * Math.Pow(Math.E, -(g * Ml * H / R / T(t)));
            }

            do
            {
                pi0 = pi;
                pii = p_(pi, t, H);
                pi = x(phi, pii, t);
            } while (!((pi - pi0) / pi < 1e-5));

            return pii;
        }

        /// <summary>
        /// Berechnet den Luftdruck aus absoluter Feuchte, Temperatur und Höhe.
        /// </summary>
        /// <param name="x">Absolute Luftfeuchte (kg/kg)</param>
        /// <param name="t">Temperatur (&#176;C)</param>
        /// <param name="H">Höhe (m)</param>
        /// <returns>Druck (bar)</returns>
        public static double p_(double x, double t, double H)
        {
            return 1.01325 * Math.Pow(Math.E, -(g * Ml * H / R / T(t) * ((1 + x) / (1 + x * Ml / Mw))));
        }

        /// <summary>
        /// Berechnet Dichte
        /// </summary>
        /// <param name="p">Druck (bar)</param>
        /// <param name="x">Absolute Luftfeuchte (kg/kg)</param>
        /// <param name="t">Temperatur (&#176;C)</param>
        /// <returns>(kg/m3)</returns>
        public static double rho(double p, double x, double t)
        {
            return Ml * p * 1e5 / R / T(t) * ((1 + x) / (1 + x * Ml / Mw));
        }

        /// <summary>
        /// Berechnet die absolute Sättigungsfeuchte.
        /// </summary>
        /// <remarks>
        /// p = Gesamtdruck (bar)
        /// pd = Sättigungsdruck (bar)
        /// </remarks>
        /// <param name="p">aktueller Gesamtdruck (bar)</param>
        /// <param name="t">aktuelle Temperatur (&deg;C)</param>
        /// <returns>Absolute Sättigungsfeuchte (kg/kg)</returns>
        public static double xs(double p, double t)
        {
            double pd = Stoffwerte.pd(t);

            try
            {
                return Mw / Ml * pd / (p - pd);
            }
            catch
            {
                return 1e100;
            }
        }

        /// <summary>
        /// Berechnet aus der Relativen Luftfeuchte &phi; die Absolute Luftfeuchte.
        /// </summary>
        /// <remarks>
        /// p = Gesamtdruck (bar)
        /// pd = Wasserdampfpartialdruck (bar)
        /// </remarks>
        /// <param name="phi">Relative Luftfeuchte (1 = 100%)</param>
        /// <param name="p">Gesamtdruck (bar)</param>
        /// <param name="t">Temperatur (&deg;C)</param>
        /// <returns>Absolute Luftfeuchte (kg/kg)</returns>
        public static double x(double phi, double p, double t)
        {
            double pd = phi * Stoffwerte.pd(t);

            try
            {
                return Mw / Ml * pd / (p - pd);
            }
            catch
            {
                return 1e100;
            }
        }

        /// <summary>
        /// Berechnet aus der absoluten Luftfeuchte die Relative Luftfeuchte &phi;.
        /// </summary>
        /// <remarks>
        /// p = Gesamtdruck (bar)
        /// pd = Wasserdampfpartialdruck (bar)
        /// </remarks>
        /// <param name="p">Gesamtdruck (bar)</param>
        /// <param name="t">Temperatur (&deg;C)</param>
        /// <param name="x">Absolute Luftfeuchte (kg/kg)</param>
        /// <returns>Relative Luftfeuchte (1 = 100%)</returns>
        public static double phi(double p, double t, double x)
        {
            return p * x * Ml / Mw / (Stoffwerte.pd(t) * (1 + x * Ml / Mw));
        }

        /// <summary>
        /// Berechnet die thermodynamische Enthalpie eines Feuchten Gases
        /// als Summe der Enthalpie der trockenen Luft h(L) und des Wasserdampfes h(V).
        /// </summary>
        /// <remarks>
        /// Die trockene Luft wird als ideales Gas behandelt.
        /// 
        /// x = Absolute Luftfeuchte (g) (kg/kg)
        /// t = Temperatur (trockenes Gas) (°C)
        /// </remarks>
        /// <param name="t">Temperatur (°C)</param>
        /// <param name="x">Absolute Luftfeuchte (kg/kg)</param>
        /// <returns>Enthalpie (kJ/kg)</returns>
        public static double h(double x, double t)
        {
            return t * Stoffwerte.cpl(t) + x * (r0 + t * Stoffwerte.cpd(t));
        }

        /// <summary>
        /// Berechnet die Temperatur eines feuchten Gases
        /// mit Hilfe von Absoluter Feuchte und Enthalpie
        /// zum aktuellen Punkt.
        /// </summary>
        /// <remarks>
        /// h = Enthalpie (kJ/kg)
        /// x = Absolute Luftfeuchte (g) (kg/kg)
        /// t = Temperatur (°C)
        /// </remarks>
        /// <param name="h">Enthalpie (kJ/kg)</param>
        /// <param name="x">Absolute Luftfeuchte (kg/kg)</param>
        /// <param name="t">Temperatur (°C)</param>
        /// <returns>Temperatur (°C)</returns>
        public static double Temp(double h, double x, double t)
        {
            return (h - x * r0) / (Stoffwerte.cpl(t) + x * Stoffwerte.cpd(t));
        }

        /// <summary>
        /// Berechnet den Massenstrom.
        /// </summary>
        /// <param name="VP">Volumenstrom (m3/h)</param>
        /// <param name="rho">Dichte (kg/m3)</param>
        /// <param name="x">Absolute Feuchte (kg/kg)</param>
        /// <returns>Masstom</returns>
        public static double MP(double VP, double rho, double x)
        {
            return VP * rho / (1.0 + x);
        }

        /// <summary>
        /// Berechnet den Volumenstrom.
        /// </summary>
        /// <param name="MP">Massenstrom (kg/h)</param>
        /// <param name="rho">Dichte (kg/m3)</param>
        /// <param name="x">Absolute Feuchte (kg/kg)</param>
        /// <returns>Volumenstrom (m3/h)</returns>
        public static double VP(double MP, double rho, double x)
        {
            return MP * (1.0 + x) / rho;
        }

        /// <summary>
        /// Berechnet den Wärmestrom.
        /// </summary>
        /// <param name="MP">Massenstrom (kg/h)</param>
        /// <param name="dh">Spezifische Enthalpie (kJ/kg)</param>
        /// <returns>Wärmestrom</returns>
        public static double Q(double MP, double dh)
        {
            return MP * dh / Constants.HourToSeconds;
        }

        internal static double BerechneDichteMitAbsoluterFeuchte(double temperatur,
            double level, double absoluteFeuchte)
        {
            HX hx = new HX(level);
            return HXFormeln.rho(hx.P0 / 1000.0, absoluteFeuchte / 1000.0, temperatur);
        }

        internal static double BerechneDichteMitRelativerFeuchte(double temperatur,
            double level, double relativeFeuchte)
        {
            HX hx = new HX(level);
            double absoluteFeuchte = HX.FeuchteBerechnen(temperatur, relativeFeuchte, hx.p0);
            return BerechneDichteMitAbsoluterFeuchte(temperatur, level, absoluteFeuchte);
        }

        public static double BerechneNennvolumenFeuche()
        {
            double feuchte = 0;
            double delta = 10;
            for (double f = 36.7; f < 37.0; f += 0.0001)
            {
                double dichte = HXFormeln.BerechneDichteMitRelativerFeuchte(20.0, 0, f);
                double d = Math.Abs(dichte - 1.2);
                if (d < delta)
                {
                    delta = d;
                    feuchte = f;
                }
            }

            return feuchte;
        }

        public static double BerechneNennvolumenDichte(double höheÜberMeer)
        {
            double dichte = BerechneDichteMitRelativerFeuchte(20.0, höheÜberMeer, 36.89420000000645); // Feuchte
            return dichte;
        }
    }
}
