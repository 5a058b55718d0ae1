/*
 * For a given bypass, tries to calculate a bypass width on the left exchanger and then, only if
 * that gives no solution, on the right one. It returns that width together with a picture. The
 * constructor stores Clone() results instead of the passed exchangers, and every call reuses these
 * two stored objects, replacing their bypass first.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using static CalvoNor.Net.PlattentauscherTypen;

namespace CalvoNor.Net
{
    internal class PlattentauscherBypassContext : IBypassContext
    {
        readonly HE m_LinkerTauscher;
        readonly HE m_RechterTauscher;
        /// <summary>
        /// When false, nothing is calculated, the width is always null and the picture comes from
        /// the left exchanger.
        /// </summary>
        readonly bool m_SindEingabenVorhanden;
        readonly EnvironmentMode m_EnvironmentMode;

        public PlattentauscherBypassContext(HE linkerTauscher, HE rechterTauscher, EnvironmentMode environmentMode, bool sindEingabenVorhanden)
        {
            m_LinkerTauscher = linkerTauscher.Clone();
            m_RechterTauscher = rechterTauscher.Clone();
            m_EnvironmentMode = environmentMode;
            m_SindEingabenVorhanden = sindEingabenVorhanden;
        }

        public void HoleBypassInfos(BypassBeschreibung bypass, out double? berechneteBypassBreite, out Image bild)
        {
            HE bypassTauscher = null;

            // Both sides take the bypass before either is calculated, so whichever side supplies
            // the width or the picture reflects it.
            m_LinkerTauscher.SetzeBypass(bypass);
            m_RechterTauscher.SetzeBypass(bypass);

            if (m_SindEingabenVorhanden)
            {
                try
                {
                    // Exceptions are swallowed; HatLösung decides afterwards whether this side
                    // counts.
                    PlattentauscherBerechnungen.Berechnen(m_LinkerTauscher, m_EnvironmentMode, null);
                }
                catch
                {
                    // Ein fehlgeschlagene Berechnung ist OK
                }

                if (m_LinkerTauscher.HatLösung)
                {
                    bypassTauscher = m_LinkerTauscher;
                }
            }

            if (m_SindEingabenVorhanden && bypassTauscher == null) // Versuche es auf der rechten Seite...
            {
                try
                {
                    PlattentauscherBerechnungen.Berechnen(m_RechterTauscher, m_EnvironmentMode, null);
                }
                catch
                {
                    // Ein fehlgeschlagene Berechnung ist OK
                }

                if (m_RechterTauscher.HatLösung)
                {
                    bypassTauscher = m_RechterTauscher;
                }
            }

            if (bypassTauscher != null)
            {
                berechneteBypassBreite = bypassTauscher.Bypassbreite;
            }
            else
            {
                berechneteBypassBreite = null;
            }

            // The picture comes from the side that gave a solution, or else from the left
            // exchanger, so a picture is returned even when no width was found.
            bild = PlattentauscherUtilities.HoleTauscherBild(bypassTauscher ?? m_LinkerTauscher).Bild;

        }

        [ExcludeFromCodeCoverage]
        public string HoleStandardBypassDateiKürzel()
        {
            throw new NotSupportedException();
        }
    }
}
