/*
 * Takes a snapshot of a KundentypenRow for comparison. It keeps six column values read by column
 * name, the first exchanger wrapper, and the alternative price and currency from that wrapper's
 * project data. Equals decides equality from these fields alone, so the stored change date plays
 * no part in it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoNor.Net
{
    /// <summary>
    /// Datencontainer der relevanten Daten eines Kundentyps (datensatzes) die bei einem
    /// Vergleich mit einem anderen Kundentyp Datensatz Einfluss ausüben.
    /// </summary>
    public sealed class KundenTypVergleichsdaten
    {
        /// <summary>
        /// Holds KUNDTYP, BREITE, HOEHE, ABZ_HOEHE, ABZ_BREITE and BEMERKUNG in this order. Equals
        /// compares them position by position, so both instances must have been filled by this
        /// constructor.
        /// </summary>
        private readonly List<object> m_SpaltenWerte;
        private readonly DateTime? m_GeändertAm;
        private readonly TauscherWrapper m_Tauscher;
        private readonly double? m_AlternativPreis;
        private readonly string m_AlternativWährung;

        public DateTime? GeändertAm
        {
            get { return m_GeändertAm; }
        }

        public KundenTypVergleichsdaten(KundentypenRow row)
        {
            m_SpaltenWerte = new List<object>();

            m_SpaltenWerte.Add(row["KUNDTYP"]);
            m_SpaltenWerte.Add(row["BREITE"]);
            m_SpaltenWerte.Add(row["HOEHE"]);
            m_SpaltenWerte.Add(row["ABZ_HOEHE"]);
            m_SpaltenWerte.Add(row["ABZ_BREITE"]);
            m_SpaltenWerte.Add(row["BEMERKUNG"]);

            m_GeändertAm = row.GEAENDERTAM;
            // This is null when the list column is empty or holds no entries, and price and
            // currency then become null through the null-conditional chain.
            m_Tauscher = row.TAUSCHERLISTE?.FirstOrDefault();
            m_AlternativPreis = m_Tauscher?.Tauscher?.ProjektDaten?.AlternativPreis;
            m_AlternativWährung = m_Tauscher?.Tauscher?.ProjektDaten?.Währung;
        }

        public bool Equals(KundenTypVergleichsdaten x)
        {
            // Compares identity, not content: snapshots of two distinct but equal wrappers are
            // unequal, while two null wrappers match.
            if (!ReferenceEquals(m_Tauscher, x.m_Tauscher))
            { return false; }

            if (m_AlternativPreis != x.m_AlternativPreis)
            { return false; }

            if (m_AlternativWährung != x.m_AlternativWährung)
            { return false; }

            for (int i = 0; i < m_SpaltenWerte.Count; i++)
            {
                object m = m_SpaltenWerte[i];
                object o = x.m_SpaltenWerte[i];
                if (!m.Equals(o))
                    return false;
            }

            return true;
        }
    }
}
