/*
 * Collects display results: each Add call turns one calculated exchanger into a Lösung and appends
 * it. Callers read the results by enumeration, through Count, or through the first entry. The list
 * is private, grows only through Add and empties only through Clear, so entries keep their
 * insertion order. Add also writes the full type description back onto the exchanger it reads, so
 * that exchanger is changed as a side effect.
 */
using System.Collections.Generic;
using System.Collections;

namespace CalvoNor.Net
{
    /// <summary>
    /// Eine Liste mit Lösungen.
    /// </summary>
    internal class LösungCollection : IEnumerable<Lösung>
    {
        /// <summary>
        /// Readonly reference, so the same list instance lives as long as the collection; Clear
        /// empties it rather than replacing it.
        /// </summary>
        private readonly List<Lösung> m_Lösungen = new List<Lösung>();

        /// <summary>
        /// Fügt eine neue Lösung zur Liste hinzu.
        /// </summary>
        /// <param name="tauscher">Der zu fügende Plattentauscher</param>
        /// <param name="cTyp">Der Grundtyp des Plattentauschers</param>
        public void Add(HE tauscher, string cTyp)
        {
            // Each call creates a new Lösung, so adding the same exchanger twice gives two
            // independent entries.
            var neueLösung = new Lösung();

            neueLösung.Typ = cTyp;
            // The full description is built from the exchanger and the base type, stored in Type,
            // and then copied to the exchanger's InternalProduktTyp, so that value on the
            // exchanger reflects the latest Add.
            neueLösung.Type = PlattentauscherUtilities.HoleKompletteTypbeschreibung(tauscher, cTyp);
            tauscher.InternalProduktTyp = neueLösung.Type;

            //Bypass: 0=kein Bypass, 1=im Fortluftstrom, 2=im Volumenstrom
            if (tauscher.MitBypass)
            {
                // With a bypass, 1 means it sits in the exhaust stream and 2 covers any other
                // position; the three flags below are copied only in this branch.
                if (tauscher.BypassInFortluft)
                    neueLösung.Bypass = 1;
                else
                    neueLösung.Bypass = 2;

                // Each flag is copied one to one; without a bypass none of them is written, and
                // they keep their default false.
                if (tauscher.BypassMitte)
                    neueLösung.BypassMitte = true;
                else
                    neueLösung.BypassMitte = false;

                if (tauscher.BypassOhneBlech)
                    neueLösung.BypassOhneBlech = true;
                else
                    neueLösung.BypassOhneBlech = false;

                if (tauscher.BypassOhneKlappe)
                    neueLösung.BypassOhneKlappe = true;
                else
                    neueLösung.BypassOhneKlappe = false;
            }
            else
            {
                // No bypass sets only the code 0; further down, BypassLength is set to 0 for the
                // same case.
                neueLösung.Bypass = 0;
            }

            double vEA;
            double vSA;

            // Velocities are computed here rather than read from the exchanger; the two out values
            // go into vEA and vSA below.
            PlattentauscherBerechnungen.BerechneAnströmgeschwindigkeiten(tauscher, out vEA, out vSA);

            neueLösung.Methode = (int)tauscher.Methode;
            neueLösung.BlocMat = tauscher.Blockmaterial;
            neueLösung.CasingMat = tauscher.Gehäusematerial;
            // Altitude and p0 come from the exchanger's HX member, not from the exchanger itself.
            neueLösung.Level = tauscher.HX.Level;
            neueLösung.p0 = tauscher.HX.p0;

            //FORTLUFT
            neueLösung.VEAIn = tauscher.VolumenFortluftEintritt;
            neueLösung.VEAOut = tauscher.VolumenFortluftAustritt;
            neueLösung.dEAIn = tauscher.rhoEAIn;
            neueLösung.dEAOut = tauscher.rhoEAOut;
            neueLösung.mEA = tauscher.MasseFortluft;
            neueLösung.vEA = vEA;
            neueLösung.pVEA = tauscher.DruckverlustAbluft;
            neueLösung.TEAIn = tauscher.t11;
            neueLösung.TEAOut = tauscher.t12;
            neueLösung.rHEAIn = tauscher.RLF11;
            neueLösung.rHEAOut = tauscher.RLF12;
            neueLösung.aHEAIn = tauscher.Feuchte11;
            neueLösung.aHEAOut = tauscher.Feuchte12;
            neueLösung.HRFEADry = tauscher.p;
            neueLösung.Cond = tauscher.Kondensatmenge;
            neueLösung.EntEAIn = tauscher.Enth11;
            neueLösung.EntEAOut = tauscher.Enth12;
            //AUSSENLUFT
            neueLösung.VSAIn = tauscher.VolumenAussenluftEintritt;
            neueLösung.VSAOut = tauscher.VolumenAussenluftAustritt;
            neueLösung.dSAIn = tauscher.rhoSAIn;
            neueLösung.dSAOut = tauscher.rhoSAOut;
            neueLösung.mSA = tauscher.MasseAussenluft;
            neueLösung.vSA = vSA;
            neueLösung.pVSA = tauscher.DruckverlustAussenluft;
            neueLösung.TSAIn = tauscher.t21;
            neueLösung.TSAOut = tauscher.t22;
            neueLösung.TSAOutDry = tauscher.t22Trocken;
            neueLösung.rHSAIn = tauscher.RLF21;
            neueLösung.rHSAOut = tauscher.RLF22;
            neueLösung.aHSAIn = tauscher.Feuchte21;
            neueLösung.aHSAOut = tauscher.Feuchte22;
            // Recovery figures arrive in percent and are stored as fractions, so 82 becomes 0.82.
            // RFZ near the end gets the same division, while HRFEADry, taken from p, is copied
            // unscaled.
            neueLösung.HRFSAdry = tauscher.RWZ_AUL_Trocken / 100;
            neueLösung.HRFSAwet = tauscher.RWZ_AUL_Feucht / 100;
            neueLösung.EntSAIn = tauscher.Enth21;
            neueLösung.EntSAOut = tauscher.Enth22;

            neueLösung.Power = tauscher.Leistung;
            neueLösung.PowerDry = tauscher.LeistungTrocken;
            neueLösung.A1 = tauscher.A1;
            neueLösung.A2 = tauscher.A2;
            neueLösung.Diagonal = tauscher.Diagonale;
            neueLösung.ConstrWidth = tauscher.Baulänge;
            neueLösung.Surface = tauscher.oberfl;
            neueLösung.HeatingArea = tauscher.heizfl;
            neueLösung.TauscherbreiteT = tauscher.TauscherBreiteT;
            neueLösung.TauscherbreiteC = tauscher.TauscherBreiteC;
            neueLösung.Plattenabstand = tauscher.PlattenabstandS1;
            // Gegenstrom is set from the flag for two exchangers running in opposite directions,
            // not from the exchanger's own type.
            neueLösung.Gegenstrom = tauscher.ZweiTauscherImGegensinn;
            neueLösung.rt = tauscher.rt;
            neueLösung.rx = tauscher.rx;
            neueLösung.Preis = tauscher.Preis;
            neueLösung.Waehrung = tauscher.Waehrung;
            neueLösung.Gewicht = tauscher.Gewicht;
            // Both edge values are cast to int before storage.
            neueLösung.folkl = (int)tauscher.kanteFOL;
            neueLösung.aulkl = (int)tauscher.kanteAUL;
            neueLösung.Width = tauscher.Width;
            // Without a bypass the width is stored as 0 even if the exchanger reports one, which
            // keeps it consistent with Bypass = 0.
            if (tauscher.MitBypass)
                neueLösung.BypassLength = tauscher.Bypassbreite;
            else
                neueLösung.BypassLength = 0;

            neueLösung.mx = tauscher.mx;
            neueLösung.FlanschBreite = tauscher.FlanschBreite;
            neueLösung.AktiveBreite = tauscher.AktiveBreite;
            neueLösung.RFZ = tauscher.RFZ_AUL / 100;
            neueLösung.TotalEffektivität = tauscher.TotalEffektivität;
            neueLösung.SensibleEffektivitätTrocken = tauscher.SensibleEffektivitätTrocken;
            neueLösung.SensibleEffektivitätFeucht = tauscher.SensibleEffektivitätFeucht;
            neueLösung.HKlasse13053 = tauscher.HKlasseEN13053;
            neueLösung.LeistungsEffizienzEN13053 = tauscher.LeistungsEffizienzEN13053;
            neueLösung.IstAhriZertifiziert = tauscher.IstAhriZertifiziert;
            neueLösung.IstErp2018Erfüllt = tauscher.IstErp2018Erfüllt;
            neueLösung.ThermischeEffizienzErp2018 = tauscher.ThermischeEffizienzErp2018;
            neueLösung.Baureihe = tauscher.Baureihe;
            neueLösung.StandardDruckverlustAbluft = tauscher.StandardDruckverlustAbluft;
            neueLösung.StandardDruckverlustAussenluft = tauscher.StandardDruckverlustAussenluft;
            neueLösung.AnzahlBypassKlappenStellmotoren = tauscher.AnzahlBypassKlappenStellmotoren;

            // The entry is appended last, so an exception in any getter above leaves the list
            // unchanged, although InternalProduktTyp may already have been set.
            m_Lösungen.Add(neueLösung);
        }

        /// <summary>
        /// Löscht alle Lösungen.
        /// </summary>
        public void Clear()
        {
            // Afterwards Lösung returns null and HatLösung returns false until Add runs again.
            m_Lösungen.Clear();
        }


        /// <summary>
        /// Gibt an, ob wenigstens eine Lösung vorhanden ist.
        /// </summary>
        /// <returns>true, wenn mindestens eine Lösung vorhanden ist, ansonsten false</returns>
        public bool HatLösung
        {
            get { return m_Lösungen.Count > 0; }
        }

        /// <summary>
        /// Gibt die erste Lösung zurück, oder null, wenn die Liste leer ist.
        /// </summary>
        public Lösung Lösung
        {
            get
            {
                Lösung l = null;
                if (m_Lösungen.Count > 0)
                {
                    // Index 0 is the first entry added since the last Clear; on an empty list the
                    // property returns null instead of throwing.
                    l = m_Lösungen[0];
                }

                return l;
            }
        }

        /// <summary>
        /// Gibt die Anzahl der Lösungen zurück.
        /// </summary>
        public int Count
        {
            get { return m_Lösungen.Count; }
        }

        #region Implementation of IEnumerable<Lösung>

        /// <summary>
        /// Gibt einen Enumerator für die Liste der Lösungen zurück.
        /// </summary>
        /// <returns>Ein Enumerator des Lösungs-Arrays.</returns>
        public IEnumerator<Lösung> GetEnumerator()
        {
            // Returns the list's own enumerator, so calling Add or Clear while a caller is
            // enumerating makes the next MoveNext throw InvalidOperationException.
            return m_Lösungen.GetEnumerator();
        }

        #endregion

        #region Implementation of IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Non-generic path required by IEnumerable; it yields the same sequence as the generic
            // one.
            return m_Lösungen.GetEnumerator();
        }

        #endregion
    }
}
