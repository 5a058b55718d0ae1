/*
 * Computes a Rückfeuchtzahl from inlet speeds, with separate piecewise curves for summer and
 * winter, each fitted to measured points of one exchanger type and width. RfzKurve picks the
 * season and forwards to one RfzKurveFürFall. That object builds its curves on first use, turning
 * each RfzMesspunkt into a point of speed and scaled value through the IRfzBerechnung held in the
 * shared RfzTauscherTyp. Evaluation then chooses a fitted parabola, a leading parabola or one of
 * two trailing straight lines, depending on the mean speed.
 */
using System;
using System.Collections.Generic;

namespace CalvoNor.Net {
    /// <summary>
    /// Quadratische Kurven zur Berechnung der Rückfeuchtzahl
    /// </summary>
    internal class RfzKurve {
        private readonly RfzKurveFürFall m_Sommerfall;
        private readonly RfzKurveFürFall m_Winterfall;

        public object Typ {
            get;
            private set;
        }

        public double Breite {
            get;
            private set;
        }

        /// <summary>
        /// Messpunkte für Sommer-/Winterfall!
        /// </summary>
        public RfzKurve(object typ, double breite, List<RfzMesspunkt> winterMesspunkte, List<RfzMesspunkt> sommerMesspunkte, IRfzBerechnung berechnung) {
            Typ = typ;
            Breite = breite;

            // Both seasonal curves share one RfzTauscherTyp, so type, width and calculation object
            // are the same for both.
            RfzTauscherTyp tauscherTyp = new RfzTauscherTyp(typ, berechnung, breite);
            m_Winterfall = new RfzKurveFürFall(tauscherTyp, winterMesspunkte);
            m_Sommerfall = new RfzKurveFürFall(tauscherTyp, sommerMesspunkte);
        }

        /// <summary>
        /// Summer applies only when both temperatures are at least 18.0; for example, 20.0 and 17.5
        /// select winter.
        /// </summary>
        public double BerechneRückfeuchtzahl(double t11, double t21, double v11, double v21) {
            return BerechneRückfeuchtzahl(v11, v21, (t11 >= 18.0) && (t21 >= 18.0));
        }

        /// <summary>
        /// Berechnet Rückfeuchtzahl mit Sommer-/Winterkennung {true, false}
        /// </summary>
        public double BerechneRückfeuchtzahl(double v11, double v21, bool istSommerfall) {
            if (istSommerfall) {
                return m_Sommerfall.BerechneRückfeuchtzahl(v11, v21);
            }
            return m_Winterfall.BerechneRückfeuchtzahl(v11, v21);
        }        
    }

    internal class RfzKurveFürFall {
        // Beginnt unten links = min Winter = niedrigste Anströmgeschwindigkeit
        // geht bis zur höchsten Geschwindigkeit
        private readonly List<RfzMesspunkt> m_Messpunkte;
        
        private Parabel m_HauptKurve;
        // Gültigkeitsbereich: 0 bis erster Hauptkurvenpunkt
        private Parabel m_KurveVorne; 
        // Gültigkeitsbereich: hinter der Hauptkurve bis m_MaxHinten1Geschwindigkeit
        private Gerade m_KurveHinten1;
        // Gültigkeitsbereich: größer als m_MaxHinten1Geschwindigkeit
        private Gerade m_KurveHinten2;

        private readonly RfzTauscherTyp m_TauscherTyp;

        private List<VorgabePunkt> m_HauptkurvenPunkte;

        private const double m_MaxHinten1Geschwindigkeit = 6.0; 

        /// <summary>
        /// Only stores its inputs. The curves are built on the first BerechneRückfeuchtzahl call,
        /// and at least three measured points are needed by then or the indexing in ErzeugeKurven
        /// throws.
        /// </summary>
        public RfzKurveFürFall(RfzTauscherTyp tauscherTyp, List<RfzMesspunkt> messpunkte) {
            m_TauscherTyp = tauscherTyp;
            m_Messpunkte = messpunkte;
        }

        /// <summary>
        /// Picks a range by mean speed. Below the first point it uses the leading parabola, and
        /// from the first to the third point inclusive the main parabola. Above the third point it
        /// uses the line through the second and third points up to 6.0, and the second line beyond
        /// that.
        /// </summary>
        public double BerechneRückfeuchtzahl(double v11, double v21) {
            if (m_HauptKurve == null) {
                ErzeugeKurven();
            }
            // The curve is indexed by the mean of both inlet speeds, which callers pass as twice
            // what BerechneAnströmGeschwindigkeit returns, matching the sum in ErzeugeKurven.
            double vMittelwert = (v11 + v21) / 2.0;
            double rfz;
            // Only the first and third points bound the main range, so any further measured points
            // affect only the parabola fit.
            if (vMittelwert < m_HauptkurvenPunkte[0].X) {
                rfz = m_KurveVorne.BerechneY(vMittelwert);
            }
            else if (vMittelwert > m_HauptkurvenPunkte[2].X) {
                if (vMittelwert <= m_MaxHinten1Geschwindigkeit) {
                    rfz = m_KurveHinten1.BerechneY(vMittelwert);
                }
                else {
                    rfz = m_KurveHinten2.BerechneY(vMittelwert);
                }
            }
            else {
                rfz = m_HauptKurve.BerechneY(vMittelwert);
            }
            return rfz;
        }

        private void ErzeugeKurven() {
            List<VorgabePunkt> punkte = new List<VorgabePunkt>();
            foreach (RfzMesspunkt position in m_Messpunkte) {
                double v11 = BerechneAnströmgeschwindigkeit(position.MasseAUL, position.DichteAUL);
                double v21 = BerechneAnströmgeschwindigkeit(position.MasseAUL, position.DichteABL);
                double v = v11 + v21;
                // Measured ratio is scaled by the type-specific factor before fitting; the
                // masses and densities of both streams are passed.
                double rfz_h = position.Rfz * m_TauscherTyp.RfzBerechnung.BerechneRWZFaktor(m_TauscherTyp.Typ, m_TauscherTyp.Breite, position.MasseAUL, position.DichteAUL, position.MasseABL, position.DichteABL, position.IstWinterfall);
                punkte.Add(new VorgabePunkt(v, rfz_h));
            }
            // Stored before the curves because BerechneRückfeuchtzahl reads the range bounds from
            // it. m_HauptKurve, assigned next, is what marks the curves as built.
            m_HauptkurvenPunkte = punkte;

            // Fitkurve für Hauptbereich
            m_HauptKurve = new Parabel(punkte);

            // vorne - kann  nur sinnvoll sein, weil x immer >= 0 und weil 2 hauptkurvenpunkte links 
            // und einer im Scheitelpunkt liegt - auch nur bestimmte Funktionstypen kommen in Frage
            m_KurveVorne = new Parabel(new List<VorgabePunkt>{new VorgabePunkt(0, 0.950), punkte[0], punkte[1]});

            // hinten
            m_KurveHinten1 = new Gerade(punkte[1], punkte[2]);

            // The second line starts on the first line at 6.0 if the third point lies at or below
            // 6.0, and otherwise at the third point itself; from there it falls 0.0177 per unit of
            // speed. Example: a start of (6.0, 0.70) gives 0.70 - 0.177 = 0.523 at 16.0.
            double x_6 = (punkte[2].X <= m_MaxHinten1Geschwindigkeit) ? m_MaxHinten1Geschwindigkeit : punkte[2].X;
            double y_6 = (punkte[2].X <= m_MaxHinten1Geschwindigkeit) ? m_KurveHinten1.BerechneY(x_6) : m_HauptkurvenPunkte[2].Y;
            double x_vorletzter = x_6 + 10.0;
            double y_vorletzter = y_6 - 0.0177 * (x_vorletzter - x_6);
            m_KurveHinten2 = new Gerade(new VorgabePunkt(x_6, y_6), new VorgabePunkt(x_vorletzter, y_vorletzter));
        }

        /// <summary>
        /// Delegates to the IRfzBerechnung with the stored type and width.
        /// </summary>
        private double BerechneAnströmgeschwindigkeit(double masseProSekunde, double dichte) {
            double breite = m_TauscherTyp.Breite;
            Object typ = m_TauscherTyp.Typ;
            double geschwindigkeit = m_TauscherTyp.RfzBerechnung.BerechneAnströmGeschwindigkeit(typ, breite, masseProSekunde, dichte);
            return geschwindigkeit;
        }
    }
    
    /// <summary>
    /// One measurement: mass and density for the AUL and ABL streams, the measured value, and a
    /// winter flag that is passed on to BerechneRWZFaktor.
    /// </summary>
    class RfzMesspunkt {
        public RfzMesspunkt(double masseAUL, double dichteAUL, double masseABL, double dichteABL, double rfz, bool istWinterfall) {
            MasseAUL = masseAUL;
            DichteAUL = dichteAUL;
            MasseABL = masseABL;
            DichteABL = dichteABL;
            Rfz = rfz;
            IstWinterfall = istWinterfall;
        }

        public double MasseAUL {
            get;
            private set;
        }

        public double DichteAUL {
            get;
            private set;
        }

        public double MasseABL {
            get;
            private set;
        }

        public double DichteABL {
            get;
            private set;
        }

        public double Rfz {
            get;
            private set;
        }

        public bool IstWinterfall {
            get;
            private set;
        }
    }

    /// <summary>
    /// Bundles the type object, calculation object and width that RfzKurveFürFall needs while
    /// building its curves.
    /// </summary>
    public class RfzTauscherTyp {
        public RfzTauscherTyp(Object typ,IRfzBerechnung rfzBerechnung,double breite) {
            Typ = typ;
            RfzBerechnung = rfzBerechnung;
            Breite = breite;
        }

        public Object Typ {
            get;
            private set;
        }

        public IRfzBerechnung RfzBerechnung {
            get;
            private set;
        }

        public double Breite { 
            get;
            private set;
        }
    }
}
