using System;

namespace CalvoNor.Net
{
    internal static class HXFormeln
    {
        /// <summary>
        /// R is in J/(kmol·K) and Ml, Mw in kg/kmol, so the pressure and density formulas below
        /// come out in bar and kg/m³.
        /// </summary>
        private const double R = 8.31441e003;
        private const double Ml = 2.896e001;
        private const double Mw = 1.802e001;
        private const double g = 9.81e000;
        private const double r0 = 2.5005e003;

        /// <summary>
        /// Berechnet Temperatur in Kelvin
        /// Holt die Temperatur über Celsius temp und gibt den Wert in Kelvin zurück
        /// </summary>
        /// <param name="t">Temperatur in Celsius</param>
        /// <returns>Temperatur in Kelvin</returns>
        public static double T(double t)
        {
            // The offset here is 273.16, not 273.15.
            return t + 2.7316e002;
        }

        /// <summary>
        /// Berechne den Druck p mit Höhe H, Temperatur (°C) und Feuchtigkeitsgrad phi
        /// über die allgemeine Druckberechnung p_ 
        /// </summary>
        public static double p(double H, double t, double phi)
        {
            double x_alt = 0;
            double x_neu = 0;
            double p_neu = 0;

            // Dry air must return early: x stays 0 in the loop, the relative-change test becomes
            // 0/0 = NaN, and the loop would never end.
            if (phi == 0)
            {
                // 284.0976 equals Ml·g (28.96 · 9.81), so this is the barometric formula with H in
                // metres and 1.01325 bar at H = 0.
                return 1.01325e000 * Math.Pow(Math.E, -(2.840976e002 * H / R / T(t)));
            }
            // Pressure depends on x and x depends on pressure, so iterate from dry air until x
            // changes by less than 1e-5 relative.
            do
            {
                x_alt = x_neu;
                p_neu = p_(x_neu, t, H);
                x_neu = x(phi, p_neu, t);
            }
            while (!(((x_neu - x_alt) / x_neu) < 1e-5));
            return p_neu;
        }

        /// <summary>
        /// Berechne den Druck p mit der Feuchtigkeit x, Temperatur (°C) und Höhe H
        /// </summary>
        public static double p_(double x, double t, double H)// Druck aus Höhe H und Temperatur t- Luftfeuchtigkeit
        {
            // The factor turns dry-air molar mass into moist-air molar mass; for x = 0.01 it is
            // 1.01 / 1.01607 ≈ 0.994.
            return 1.01325e000 * Math.Pow(Math.E, -(2.840976e002 * H / R / T(t) * ((1 + x) / (1 + (x * Ml / Mw)))));
        }

        /// <summary>
        /// Berechne rho für Druck p
        /// </summary>
        public static double rho(double p, double x, double t)
        {
            // p is in bar, so 1e5 gives Pa; p = 1.01325, x = 0, t = 20 gives about 1.204 kg/m³.
            return Ml * p * 1e005 / R / T(t) * ((1 + x) / (1 + (x * Ml / Mw)));
        }

        /// <summary>
        /// Sättigung x berechnen für Druck p, Temperatur (°C)
        /// </summary>
        public static double xs(double p, double t)
        {
            double ps = Stoffwerte.pd(t);
            try
            {
                // 0.62224 is Mw/Ml (18.02 / 28.96).
                return 0.6222375690607734 * ps / (p - ps);
            }
            catch
            {
                return 1e100;
            }
        }

        /// <summary>
        /// Sättigung x berechnen für Druck p, Temperatur (°C) und Feuchtigkeit phi
        /// </summary>
        public static double x(double phi, double p, double t)
        {
            double pp = phi * Stoffwerte.pd(t);
            try
            {
                return 0.6222375690607734 * pp / (p - pp);
            }
            catch
            {
                return 1e100;
            }
        }

        /// <summary>
        /// Relative Feuchte phi berechnen für Druck p, Temperatur (°C) und Sättigung x
        /// </summary>
        public static double phi(double p, double t, double x)
        {
            // Inverts the x formula: the vapour partial pressure over the saturation pressure.
            return p * x * Ml / Mw / (Stoffwerte.pd(t) * (1 + (x * Ml / Mw)));
        }

        /// <summary>
        /// Enthalpie h berechnen für Temperatur (°C) und Feuchtigkeit x
        /// </summary>
        public static double h(double x, double t)
        {
            // r0 is the latent heat at 0 °C, added once per kg of water.
            return t * Stoffwerte.cpl(t) + x * (r0 + t * Stoffwerte.cpd(t));
        }


        /// <summary>
        /// Temperatur berechnen für Enthalpie h, Feuchtigkeit, Temperatur (°C)
        /// </summary>
        public static double Temp(double h, double x, double t)
        {
            // cp is taken at the passed t, so this is exact only if that t already matches the
            // result.
            return (h - x * r0) / (Stoffwerte.cpl(t) + x * Stoffwerte.cpd(t));
        }

        /// <summary>
        /// Massestrom der Stoffwerte berechnen
        /// </summary>
        public static double MP(double VP, double rho, double x)
        {
            return VP * rho / (1 + x);
        }

        /// <summary>
        /// Volumenstrom für die Stoffwerte berechnen
        /// </summary>
        public static double VP(double MP, double rho, double x)
        {
            return MP * (1 + x) / rho;
        }

        /// <summary>
        /// Kühlleistung der Stoffwerte berechnen
        /// </summary>
        public static double Q(double MP, double dh)
        {
            // The division by 3600 turns a per-hour mass flow into per-second, e.g. kg/h times
            // kJ/kg gives kW.
            return MP * dh / 3600;
        }

        /// <summary>
        /// Luftdichte über relativer Luftfeuchte 
        /// </summary>
        /// <param name="temperatur">Temperatur (°C)</param>
        /// <param name="level">Höhenlage über NN, entspricht p0</param>
        /// <param name="relativeFeuchte">Relativer Luftfeuchte</param>
        internal static double BerechneDichteMitRelativerFeuchte(Double temperatur, Double level, Double relativeFeuchte)
        {
            // Aus der relativen Luftfeuchte die absolute berechnen
            HX hx = new HX(level);
            Double absoluteFeuchte = HX.FeuchteBerechnen(temperatur, relativeFeuchte, hx.p0);

            return BerechneDichteMitAbsoluterFeuchte(temperatur, level, absoluteFeuchte);
        }

        /// <summary>
        /// Luftdichte über absolute Luftfeuchte
        /// </summary>
        /// <param name="temperatur">Temperatur (°C)</param>
        /// <param name="level">Höhenlage über NN, entspricht p0</param>
        /// <param name="absoluteFeuchte">Absolutewert der Luftfeuchte</param>
        internal static double BerechneDichteMitAbsoluterFeuchte(Double temperatur, Double level, Double absoluteFeuchte)
        {
            HX hx = new HX(level);

            // rho expects bar and kg/kg, hence both divisions by 1000.
            Double rho = HXFormeln.rho(hx.P0 / 1000.0, absoluteFeuchte / 1000.0, temperatur);

            return rho;
        }

        /// <summary>
        /// Berechnet die relative Feuchte für die gewollte Dichte 1,2 kg/m³
        /// </summary>
        public static Double BerechneNennvolumenFeuche()
        {
            Double feuchte = 0;
            // Any real difference is below 10; if the loop never runs, 0 is returned.
            Double diff = 10.0;
            // About 3000 steps search for the humidity giving 1.2 kg/m³ at 20 °C and level 0;
            // summing 0.0001 explains the odd digits used below.
            for (Double r = 36.7; r < 37.00; r += 0.0001)
            {
                Double dichte = BerechneDichteMitRelativerFeuchte(20.0, 0.0, r);
                Double diffNew = Math.Abs(dichte - 1.2);
                if (diffNew < diff)
                {
                    diff = diffNew;
                    feuchte = r;
                }
            }

            return feuchte;
        }


        /// <summary>
        /// Berechnet die Luftdichte für die höhenabhängige relative Feuchtigkeit von 36.9%
        /// </summary>
        /// <param name="höheÜberMeer">Höhenlage über NN</param>
        public static Double BerechneNennvolumenDichte(Double höheÜberMeer)
        {
            // The humidity gives 1.2 kg/m³ only at level 0; other levels give other densities.
            Double dichte = BerechneDichteMitRelativerFeuchte(20.0, höheÜberMeer, 36.89420000000645);

            return dichte;
        }

        /// <summary>
        /// Berechnet die Luftdichte für die Standardvolumenberechnung
        /// </summary>
        /// <param name="höheÜberMeer">Höhenlage über NN</param>
        public static Double BerechneStandardVolumenDichte(Double höheÜberMeer)
        {
            Double dichte = BerechneDichteMitRelativerFeuchte(20.0, höheÜberMeer, 36.89420000000645);

            return dichte;
        }
    }
}
