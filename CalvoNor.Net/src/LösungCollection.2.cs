/*
 * Builds and keeps the list of calculated solutions. Add turns one HE into a Lösung by copying its
 * settings and results, converting the bypass options to a code and percentages to fractions, and
 * appends it; the Lösung property returns the first entry added. Clear empties the list, HatLösung
 * reports whether anything was added, and enumeration walks the entries in the order they were
 * added.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace CalvoNor.Net
{
    /// <summary>
    /// Wraps a List so that callers can only add through Add, clear, count and enumerate, but
    /// cannot remove or insert single entries.
    /// </summary>
    class LösungCollection : IEnumerable<Lösung>
    {
        List<Lösung> m_Lösungen = new List<Lösung>();

        public int Count
        {
            get
            {
                return this.m_Lösungen.Count;
            }
        }

        /// <summary>
        /// Reads the values of tauscher as they are at call time, so results computed later do not
        /// reach this entry. It also writes the built type description back into
        /// tauscher.InternalProduktTyp.
        /// </summary>
        public void Add(HE tauscher, string cTyp)
        {
            Lösung lösung = new Lösung();

            lösung.Typ = cTyp;

            // The full description is built first and then stored on both the solution and the
            // exchanger, so both show the same text.
            lösung.Type = PlattentauscherUtilities.HoleKompletteTypbeschreibung(tauscher, cTyp);

            tauscher.InternalProduktTyp = lösung.Type;

            // The three bypass flags are set only inside this branch; without a bypass they keep
            // their default of false and Bypass becomes 0.
            if (tauscher.MitBypass)
            {
                if (tauscher.BypassInFortluft)
                {
                    lösung.Bypass = 1;
                }
                else
                {
                    lösung.Bypass = 2;
                }

                if (tauscher.BypassMitte)
                {
                    lösung.BypassMitte = true;
                }
                else
                {
                    lösung.BypassMitte = false;
                }

                if (tauscher.BypassOhneBlech)
                {
                    lösung.BypassOhneBlech = true;
                }
                else
                {
                    lösung.BypassOhneBlech = false;
                }

                if (tauscher.BypassOhneKlappe)
                {
                    lösung.BypassOhneKlappe = true;
                }
                else
                {
                    lösung.BypassOhneKlappe = false;
                }
            }
            else
            {
                lösung.Bypass = 0;
            }

            double VA;
            double VS;

            // Derives the inflow velocities VA and VS from tauscher; they are stored below as vEA
            // and vSA.
            PlattentauscherBerechnungen.BerechneAnströmgeschwindigkeiten(tauscher, out VA, out VS);

            // Anlagendaten

            lösung.Methode = (int)tauscher.Methode;

            lösung.BlocMat = tauscher.Blockmaterial;

            lösung.CasingMat = tauscher.Gehäusematerial;

            lösung.Level = tauscher.HX.Level;

            lösung.p0 = tauscher.HX.p0;

            // Fortluftdaten

            lösung.VEAIn = tauscher.VolumenFortluftEintritt;

            lösung.VEAOut = tauscher.VolumenFortluftAustritt;

            lösung.dEAIn = tauscher.rhoEAIn;

            lösung.dEAOut = tauscher.rhoEAOut;

            lösung.mEA = tauscher.MasseFortluft;

            lösung.vEA = VA;

            lösung.pVEA = tauscher.DruckverlustAbluft;

            lösung.TEAIn = tauscher.t11;

            lösung.TEAOut = tauscher.t12;

            lösung.rHEAIn = tauscher.RLF11;

            lösung.rHEAOut = tauscher.RLF12;

            lösung.aHEAIn = tauscher.Feuchte11;

            lösung.aHEAOut = tauscher.Feuchte12;

            lösung.HRFEADry = tauscher.p;

            lösung.Cond = tauscher.Kondensatmenge;

            lösung.EntEAIn = tauscher.Enth11;

            lösung.EntEAOut = tauscher.Enth12;

            // Aussenluftdaten

            lösung.VSAIn = tauscher.VolumenAussenluftEintritt;

            lösung.VSAOut = tauscher.VolumenAussenluftAustritt;

            lösung.dSAIn = tauscher.rhoSAIn;

            lösung.dSAOut = tauscher.rhoSAOut;

            lösung.mSA = tauscher.MasseAussenluft;

            lösung.vSA = VS;

            lösung.pVSA = tauscher.DruckverlustAussenluft;

            lösung.TSAIn = tauscher.t21;

            lösung.TSAOut = tauscher.t22;

            lösung.TSAOutDry = tauscher.t22Trocken;

            lösung.rHSAIn = tauscher.RLF21;

            lösung.rHSAOut = tauscher.RLF22;

            lösung.aHSAIn = tauscher.Feuchte21;

            lösung.aHSAOut = tauscher.Feuchte22;

            // RWZ values come as percentages and are stored as fractions, so 80.0 becomes 0.8;
            // HRFEADry above takes p without this division.
            lösung.HRFSAdry = tauscher.RWZ_AUL_Trocken / 100.0;

            lösung.HRFSAwet = tauscher.RWZ_AUL_Feucht / 100.0;

            lösung.EntSAIn = tauscher.Enth21;

            lösung.EntSAOut = tauscher.Enth22;

            // Allgemeine Informationen

            lösung.Power = tauscher.Leistung;

            lösung.PowerDry = tauscher.LeistungTrocken;

            lösung.A1 = tauscher.A1;

            lösung.A2 = tauscher.A2;

            lösung.Diagonal = tauscher.Diagonale;

            lösung.ConstrWidth = tauscher.Baulänge;

            lösung.Surface = tauscher.oberfl;

            lösung.HeatingArea = tauscher.heizfl;

            lösung.Tauscherbreite = tauscher.nGesBreite;

            lösung.Plattenabstand = tauscher.PlattenabstandS1;

            lösung.Gegenstrom = tauscher.ZweiTauscherImGegensinn;

            lösung.rt = tauscher.rt;

            lösung.rx = tauscher.rx;

            lösung.Preis = tauscher.Preis;

            lösung.Waehrung = tauscher.Waehrung;

            lösung.Gewicht = tauscher.Gewicht;

            lösung.folkl = (int)tauscher.kanteFOL;

            lösung.aulkl = (int)tauscher.kanteAUL;

            lösung.Width = tauscher.Width;

            // Without a bypass the length is set to 0.0 instead of copying Bypassbreite.
            if (tauscher.MitBypass)
            {
                lösung.BypassLength = tauscher.Bypassbreite;
            }
            else
            {
                lösung.BypassLength = 0.0;
            }

            lösung.mx = tauscher.mx;

            lösung.FlanschBreite = tauscher.FlanschBreite;

            lösung.AktiveBreite = tauscher.AktiveBreite;

            lösung.RFZ = tauscher.RFZ_AUL / 100.0;

            lösung.SensibleEffektivitätTrocken = tauscher.SensibleEffektivitätTrocken;

            lösung.SensibleEffektivitätFeucht = tauscher.SensibleEffektivitätFeucht;

            lösung.HKlasse13053 = tauscher.HKlasseEN13053;

            lösung.LeistungsEffizienzEN13053 = tauscher.LeistungsEffizienzEN13053;

            lösung.IstErp2018Erfüllt = tauscher.IstErp2018Erfüllt;

            lösung.ThermischeEffizienzErp2018 = tauscher.ThermischeEffizienzErp2018;

            lösung.Baureihe = tauscher.Baureihe;

            lösung.StandardDruckverlustAbluft = tauscher.StandardDruckverlustAbluft;

            lösung.StandardDruckverlustAussenluft = tauscher.StandardDruckverlustAussenluft;

            // The solution is appended only after every value is set, so if any getter above
            // throws, the list stays unchanged.
            m_Lösungen.Add(lösung);
        }

        public void Clear()
        {
            m_Lösungen.Clear();
        }

        public bool HatLösung
        {
            get
            {
                return m_Lösungen.Count > 0;
            }
        }

        /// <summary>
        /// Returns the first solution added, or null when the list is empty, so callers need
        /// HatLösung or a null check first.
        /// </summary>
        public Lösung Lösung
        {
            get
            {
                if (m_Lösungen.Count > 0)
                {
                    return (Lösung)m_Lösungen[0];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Hands out the list's own enumerator, so adding or clearing while a foreach runs over
        /// this collection makes the enumerator throw.
        /// </summary>
        public IEnumerator<Lösung> GetEnumerator()
        {
            return (IEnumerator<Lösung>)m_Lösungen.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return (IEnumerator)m_Lösungen.GetEnumerator();
        }
    }
}
