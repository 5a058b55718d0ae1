/*
 * Fits calibration constants for a furnace model from three measured operating points, and keeps
 * every input, intermediate and result in shared static fields. BerechneRückwärmzahlKonstanten
 * converts the mass flows and derives the flow velocities. It then fills rows 1 to 3 of A with v²,
 * v and 1, and builds the right-hand side k from iteratively solved nG values. GleichungRechnen
 * then checks the determinant, eliminates upward and substitutes forward, leaving the three
 * coefficients in konstanten[1..3]. Druckkonstanten separately fits a power law to two pressure
 * readings. Because the state is shared, typ, Breite, Kantenlaenge and the rho arrays must be set
 * before either path runs.
 */
using System;
using System.Windows.Forms;
namespace CalvoNor.Net.KonstantenErmittlung
{
    static class KonstantenBerechnung
    {

        /// <summary>
        /// Set by detABerechnen; true means the 3x3 system in A has a nonzero determinant.
        /// </summary>
        public static Boolean ok = false;
        public static double Kantenlaenge = 0;  //Seitenlänge des Brammenquerschnitts
        public static double Breite = 0;        //Bramenbreite
        public static double n = 0;             //Stromzahl
        public static double typ = 0;           //Löchergröße / Dorndurchmesser beim Ofen-Typ
        public static double Abstand = 0;       //Abstand zwischen den Löchern / zwischen Schlitzen
        /// <summary>
        /// Iterated nG for each operating point at indices 1 to 3, written by BerechnenG.
        /// </summary>
        public static double[] nGWerte = new double[4];
        //Spruchweiten
        public static double[] v = new double[4];
        //Interpolationsbasis
        public static double[] V = new double[4];       //3600 * v
        public static double[] mAUL = new double[4];    //AUL-Hauptvolumenstrom
        public static double[] mABL = new double[4];    //ABL-Hauptvolumenstrom
        //Speichervariablen für die Konstantenermittlung
        public static double[] RückwärmzahlenSoll = new double[4];
        public static double[] hMassenfaktoren = new double[4];
        /// <summary>
        /// A and k use indices 1 to 3 only; row and column 0 are never read by the solver methods.
        /// </summary>
        public static double[,] A = new double[4, 4];
        public static double[] konstanten = new double[4];
        public static double[] k = new double[4];
        //Speichervariablen
        public static double[] t = new double[4];

        //Dichte von LUFT
        public static double[] rhoAUL = new double[4];      //Dichte AUL
        public static double[] rhoABL = new double[4];      //Dichte ABL

        public static double p1 = 0;    //Reibungsdruckacht
        public static double p2 = 0;    //Reibungsdruckacht

        public static double ap = 0;    //Kalibrierkonstante ap
        public static double ep = 0;    //Kalibrierkonstante ep

        #region Einstiegspunkt
        /// <summary>
        /// Solves only when the determinant is nonzero; otherwise it shows a message box and leaves
        /// konstanten unchanged.
        /// </summary>
        public static void GleichungRechnen()
        {

            detABerechnen();
            if (ok == true)
            {
                Umformen();
                Aufloesen();
            }
            else
            {
                MessageBox.Show("es gibt keine Lösung!");
            }
        }
        #endregion

        /// <summary>
        /// Expands the determinant along column 1 over indices 1 to 3; only an exact zero counts as
        /// unsolvable, so a nearly singular matrix still passes.
        /// </summary>
        public static Boolean detABerechnen()
        {
            double a = 0;
            a = A[1, 1] * (A[2, 2] * A[3, 3]
                                    - A[2, 3] * A[3, 2])
                                    - A[2, 1] * (A[1, 2] * A[3, 3]
                                            - A[1, 3] * A[3, 2])
                                    + A[3, 1] * (A[1, 2] * A[2, 3]
                                            - A[1, 3] * A[2, 2]);
            if (a == 0)
            {
                ok = false;
            }
            else
            {
                ok = true;
            }
            return ok;   //Gleichungssystem ist lösbar: ok = true
        }

        public static void Umformen()
        {

            // Works from the bottom row up (n = 3, then 2) and zeroes column n above the diagonal,
            // so A ends lower triangular; this local n hides the static field of the same name.
            for (int n = 3; n > 1; n--)
            {
                // t[0] and t[1..n] hold row n divided by its pivot; a zero pivot gives infinity or
                // NaN, not an exception.
                t[0] = k[n] / A[n, n];      //1. Eleminieren Teil I
                for (int j = 1; j <= n; j++) //j= 1;2;3
                {
                    t[j] = A[n, j] / A[n, n];   //2. Eleminseren Teil II
                }
                for (int i = 1; i < n; i++)   //i=1;2    1 bei 3x3 Matrix
                {
                    k[i] = k[i] - A[i, n] * t[0];
                    for (int j = 1; j <= n; j++) //j = 1;2;3
                    {
                        // j reaches n last, so every earlier column still uses the original A[i,
                        // n], and on the last pass A[i, n] minus A[i, n] times 1 leaves exactly
                        // zero.
                        A[i, j] = A[i, j] - A[i, n] * t[j];
                    }
                }
            }//for
        }

        public static void Aufloesen()
        {
            // Forward substitution on the lower triangle left by Umformen, row 1 first; each
            // result is rounded to 10 decimals.
            konstanten[1] = Math.Round(k[1] / A[1, 1], 10);
            konstanten[2] = Math.Round((k[2] - A[2, 1] * konstanten[1]) / A[2, 2], 10);
            konstanten[3] = Math.Round((k[3] - A[3, 1] * konstanten[1] - A[3, 2] * konstanten[2]) / A[3, 3], 10);
        }

        /// <summary>
        /// Fits p = ap · rhoAUL[1] · Kantenlaenge · v^ep through the readings p1 at v[1] and p2 at
        /// v[2].
        /// </summary>
        public static void Druckkonstanten()
        {
            Abstand = AbstandBerechnen(typ);
            // Channels across the width, e.g. Breite 0.5 with Abstand 0.0025 gives n = 100.
            n = Breite / (2 * Abstand);

            for (int i = 0; i < 3; i++)
            {
                // Divides the hourly flow by the time conversion and the cross section n · Abstand
                // · Kantenlaenge; only v[0..2] are set here.
                v[i] = V[i] / Constants.HourToSeconds / n / Abstand / Kantenlaenge;
            }
            // Log slope between the two points, e.g. p1 = 4, p2 = 1, v[1] = 2, v[2] = 1 gives ep =
            // ln 4 / ln 2 = 2.
            ep = Math.Round((Math.Log(p1) - Math.Log(p2)) / (Math.Log(v[1]) - Math.Log(v[2])), 10);
            ap = Math.Round(p1 / Math.Pow(v[1], ep) / rhoAUL[1] / Kantenlaenge, 10);
        }

        public static void BerechneRückwärmzahlKonstanten()
        {
            int anzahlStromproben;

            Abstand = AbstandBerechnen(typ);
            for (int i = 1; i < 4; i++)
            {
                // Rescales in place, so after this call mAUL and mABL hold per-second values at
                // indices 1 to 3.
                mAUL[i] = mAUL[i] / Constants.HourToSeconds;
                mABL[i] = mABL[i] / Constants.HourToSeconds;
                // Ratio of ABL to AUL flow, passed to BerechnenG as h.
                hMassenfaktoren[i] = mABL[i] / mAUL[i];
            }

            // Spruchweiten berechnen
            vBerechnen(v, mAUL, rhoAUL, mABL, rhoABL, Breite);
            //solve A, k
            for (int i = 1; i < 4; i++)
            {
                // Row i states konstanten[1]·v² + konstanten[2]·v + konstanten[3] = k[i], so the
                // solve fits a quadratic through the three points.
                A[i, 1] = v[i] * v[i];
                A[i, 2] = v[i];
                A[i, 3] = 1;
            }

            // Counts channels as Breite / Abstand rounded, which is about twice the n used for the
            // velocities.
            anzahlStromproben = (int)(Math.Round(Breite / Abstand));

            //Berechne die nG Werte
            for (int i = 1; i < 4; i++)
            {
                // If BerechnenG fails, nGWerte[i] is 0, which makes k[i] 0 as well.
                BerechnenG(RückwärmzahlenSoll[i], hMassenfaktoren[i], out nGWerte[i]);
                k[i] = nGWerte[i] * 1004 * mABL[i] / (anzahlStromproben * Math.Pow(Kantenlaenge, 2));
            }

        }//Berechne

        public static double AbstandBerechnen(double typ)
        {
            // Type 12 uses a fixed spacing; any other value maps linearly, e.g. typ 10 gives (10 +
            // 15) / 10000 = 0.0025.
            if (typ == 12)
            {
                return 0.0135;
            }
            else
            {
                return (typ + 15) / 10000;
            }
        }

        public static void vBerechnen(double[] V, double[] mAUL, double[] rhoAUL, double[] mABL, double[] rhoABL, double Breite)
        {
            // Reads the static Abstand, so AbstandBerechnen must run first; also overwrites the
            // static n.
            n = Breite / (2 * Abstand);

            for (int i = 0; i < 4; i++)
            {
                double AULS = mAUL[i] / rhoAUL[i] / n / Abstand / Kantenlaenge;
                double ABLS = mABL[i] / rhoABL[i] / n / Abstand / Kantenlaenge;


                // Each velocity is the smaller of the two flows, each divided by its density and
                // the cross section; the results go to the static v at indices 0 to 3.
                if (AULS < ABLS)
                {
                    v[i] = AULS;
                }
                else
                {
                    v[i] = ABLS;
                }
            }
        }

        public static Boolean BerechnenG(double rückWärmzahlSoll, double h, out double nG)
        {
            double NG = 20; //idealerweise mit doporelter Rückwärmzahl starten!
            double C = BerechnenC(h, NG);
            double deltaRückWärmzahl;
            try
            {
                do
                {
                    // Model value for the target: h · (1 − x0(C, NG) · e^(−NG−C) / C), with C = h
                    // · NG.
                    double faktorInGleichung = 1 - x0_fkt(C, NG) * Math.Exp(-NG - C) / C;
                    double rueckwaermZahlBerechnet = faktorInGleichung * h;
                    deltaRückWärmzahl = rückWärmzahlSoll - rueckwaermZahlBerechnet;
                    // Steps NG by 1.5 times the remaining error and repeats until that error is at
                    // most 0.0001.
                    double sprungWeitenKorrektur = 1.5*deltaRückWärmzahl;
                    NG += sprungWeitenKorrektur;
                    C = BerechnenC(h, NG);
                } while (Math.Abs(deltaRückWärmzahl) > 0.0001);
            }
            catch
            {
                // Any exception ends the search with nG = 0 and a false result.
                nG = 0;
                return false;
            }
            nG = NG;
            return true;
        }

        private static double BerechnenC(double h, double testnG)
        {

            return h * testnG;

        }

        /// <summary>
        /// Sums over k the terms nG^k / k! · Σ over l &gt; k of nC^l · (l − k) / l!; Zähler1 holds
        /// k! and Zähler2 holds l!.
        /// </summary>
        private static double x0_fkt(double nC, double nG)
        {
            double x0Summe = 0;
            double x0 = 0;
            double Über = 0;
            double Über_1 = 0;
            double Zähler1 = 1;
            double Zähler2 = 1;

            for (int k = 0; k <= 100; k++)
            {

                Über = 0;
                if (k > 0)
                {
                    Zähler1 = Zähler1 * k;
                }
                Zähler2 = Zähler1;
                for (int l = k + 1; l <= 100; l++)
                {

                    Zähler2 = Zähler2 * l;
                    Über_1 = Math.Pow(nC, l) * (l - k) / Zähler2;
                    Über = Über + Über_1;
                    // Each sum stops once its newest term is at most 1/10000 of the running total,
                    // and never goes past index 100.
                    if (Über_1 <= Über / 10000)
                    {
                        break;
                    }
                }
                if (k > 0)
                {
                    x0 = Über * Math.Pow(nG, k) / Zähler1;
                }
                else
                {
                    // For k = 0 the divisor k! is 1, so this branch needs no division.
                    x0 = Über * Math.Pow(nG, k);
                }
                x0Summe = x0Summe + x0;
                if (x0 <= x0Summe / 10000)
                {
                    break;
                }
            }
            return x0Summe;
        }
    }//Class
}//namespace
