/*
 * Extension methods on HE that return the mass flows and velocities to use in calculations, plus
 * two type checks. Each of the four flow accessors rejects null first, then halves the stored
 * value when IstVapoblocKombi is true and otherwise returns it unchanged.
 */
using static CalvoNor.Net.PlattentauscherTypen;
using System;

namespace CalvoNor.Net
{
    public static class HEExtensions
    {
        /// <summary>
        /// Example: a Vapobloc combination with MasseAussenluft 4000 returns 2000, and any other
        /// exchanger returns 4000. The other three accessors follow the same pattern.
        /// </summary>
        public static double MasseAussenluftFürBerechnung(this HE tauscher)
        {
            if (tauscher == null)
            { throw new ArgumentNullException("tauscher"); }

            if (tauscher.IstVapoblocKombi())
            {
                return tauscher.MasseAussenluft / 2.0;
            }
            else
            {
                return tauscher.MasseAussenluft;
            }
        }

        public static double MasseFortluftFürBerechnung(this HE tauscher)
        {
            if (tauscher == null)
            { throw new ArgumentNullException("tauscher"); }

            if (tauscher.IstVapoblocKombi())
            {
                return tauscher.MasseFortluft / 2.0;
            }
            else
            {
                return tauscher.MasseFortluft;
            }
        }

        public static double GeschwindigkeitAussenluftFürBerechnung(this HE tauscher)
        {
            if (tauscher == null)
            { throw new ArgumentNullException("tauscher"); }

            if (tauscher.IstVapoblocKombi())
            {
                return tauscher.GeschwindigkeitAussenluft / 2.0;
            }
            else
            {
                return tauscher.GeschwindigkeitAussenluft;
            }
        }

        public static double GeschwindigkeitFortluftFürBerechnung(this HE tauscher)
        {
            if (tauscher == null)
            { throw new ArgumentNullException("tauscher"); }

            if (tauscher.IstVapoblocKombi())
            {
                return tauscher.GeschwindigkeitFortluft / 2.0;
            }
            else
            {
                return tauscher.GeschwindigkeitFortluft;
            }
        }

        /// <summary>
        /// Both conditions must hold: a Vapobloc without a combi edge, or a combi edge on another
        /// subtype, counts as not combined. This method has no null check of its own, unlike the
        /// four callers above.
        /// </summary>
        public static bool IstVapoblocKombi(this HE tauscher)
        {
            return tauscher.UnterTyp == PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc
                && VapoblocTypen.IstKombiKante(tauscher.KantenLängeTyp);
        }

        /// <summary>
        /// True only for Blockmaterial PP.
        /// </summary>
        public static bool IstKunststoff(this HE tauscher)
        {
            return tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.PP;
        }
    }
}
