/*
 * Describes which bypass configurations a product permits, as flags set at construction plus a
 * copied list of supported damper materials. The two damper flags are not stored but derived from
 * one KlappenMöglichkeitenTyp value. Casing flags and damper options keep internal setters, so
 * code in the same assembly can still change them after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoNor.Net
{
    internal class BypassMöglichkeiten
    {
        private readonly List<BypassTypen.BypassKlappenmaterial> m_UnterstützteKlappenmaterialien;

        public bool IstAbluftBypassMöglich { get; private set; }

        public bool IstOhneBlechMöglich { get; internal set; }
        public bool IstMitBlechMöglich { get; internal set; }

        public KlappenMöglichkeitenTyp KlappenMöglichkeiten { get; internal set; }

        public bool IstMitUmluftKlappeMöglich { get; private set; }

        public bool IstAntriebAuswählbar { get; private set; }

        public bool IstPositionAuswählbar { get; private set; }


        /// <summary>
        /// Both derived flags are true for KeineEinschränkung; NurMitKlappe turns off only this
        /// one, and NurOhneKlappe only IstMitKlappeMöglich.
        /// </summary>
        public bool IstOhneKlappeMöglich 
        { 
            get 
            {
                return KlappenMöglichkeiten != KlappenMöglichkeitenTyp.NurMitKlappe;
            } 
        }

        public bool IstMitKlappeMöglich
        {
            get
            {
                return KlappenMöglichkeiten != KlappenMöglichkeitenTyp.NurOhneKlappe;
            }
        }

        /// <summary>
        /// Returns the internal list itself, not a copy.
        /// </summary>
        public IList<BypassTypen.BypassKlappenmaterial> UnterstützteKlappenmaterialien
        {
            get
            {
                return m_UnterstützteKlappenmaterialien;
            }
        }

        /// <summary>
        /// Builds a new list on every access, so callers may change it freely; it holds four
        /// materials and leaves out undef and the two numbered Edelstahl grades.
        /// </summary>
        public static List<BypassTypen.BypassKlappenmaterial> AlleKlappenmaterialien
        {
            get
            {
        List<BypassTypen.BypassKlappenmaterial> list = new List<BypassTypen.BypassKlappenmaterial>();
        list.Add(BypassTypen.BypassKlappenmaterial.Alu);
        list.Add(BypassTypen.BypassKlappenmaterial.AluSilikonVerdichtet);
        list.Add(BypassTypen.BypassKlappenmaterial.AluRALbeschichtet);
        list.Add(BypassTypen.BypassKlappenmaterial.Edelstahl);
                return list;
            }
        }

        public BypassMöglichkeiten(bool istAbluftBypassMöglich, bool istMitBlechMöglilch, bool istOhneBlechMöglich, KlappenMöglichkeitenTyp klappenMöglichkeiten, 
                                   bool istMitUmluftKlappeMöglich, bool istAntriebAuswählbar, bool istPositionAuswählbar, 
                                   IEnumerable<BypassTypen.BypassKlappenmaterial> unterstützteKlappenmaterialien)
        {
            IstAbluftBypassMöglich = istAbluftBypassMöglich;
            IstMitBlechMöglich = istMitBlechMöglilch;
            IstOhneBlechMöglich = istOhneBlechMöglich;
            KlappenMöglichkeiten = klappenMöglichkeiten;
            IstMitUmluftKlappeMöglich = istMitUmluftKlappeMöglich;
            IstAntriebAuswählbar = istAntriebAuswählbar;
            IstPositionAuswählbar = istPositionAuswählbar;
            // The sequence is copied, so later changes to the caller's collection have no effect
            // here; a null sequence makes the List constructor throw ArgumentNullException.
            m_UnterstützteKlappenmaterialien = new List<BypassTypen.BypassKlappenmaterial>(unterstützteKlappenmaterialien);
        }

        public bool WirdKlappenmaterialUnterstützt(BypassTypen.BypassKlappenmaterial klappenmaterial)
        {
            if (m_UnterstützteKlappenmaterialien.Contains(klappenmaterial))
                return true;

            return false;
        }
        public enum KlappenMöglichkeitenTyp
        {
            NurMitKlappe,
            NurOhneKlappe,
            KeineEinschränkung
        }
    }
}
