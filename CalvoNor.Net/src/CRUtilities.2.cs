/*
 * Derives plate area, face area and main dimensions of counterflow exchanger types from the
 * per-type records that GegenstromDatenpunkte returns. Every helper repeats that lookup instead of
 * caching it. Combined types, whose record names a first sub-type, are split into two sub-type
 * descriptions, each with the plate-spacing type chosen for that sub-type, and their plate areas
 * are added.
 */
using System;

namespace CalvoNor.Net
{
    /// <summary>
    /// Hilfsfunktionen zu den CR-Berechnungen.
    /// </summary>
    internal static class CRUtilities
    {
        internal static double HolePlattenflächeInQuadratmeter(GegenstromTypBeschreibung typ)
        {
            // Combined types recurse into both sub-types and sum their areas, so a sub-type that
            // is itself combined is split further.
            if (IstTauscherKombiniert(typ))
            {
                return HolePlattenflächeInQuadratmeter(HoleTeilTyp1(typ)) + HolePlattenflächeInQuadratmeter(HoleTeilTyp2(typ));
            }

            double h = HoleH(typ);

            // The plate is a 246-wide rectangle of height H plus four triangles. With H = 400 and
            // A = 546: 98400 + 4 × (200 × 150 / 2) = 158400 mm², so 0.1584 m² is returned.
            double rechtecksfläche = h * 246.0;
            double aessereLaenge = h / 2.0;
            double innereLaenge = (HoleA(typ) - 246.0) / 2.0;
            double dreiecksflaeche = aessereLaenge * innereLaenge / 2.0;
            double plattenfläche = rechtecksfläche + 4.0 * dreiecksflaeche;

            return plattenfläche / (1000 * 1000);
        }

        internal static double HoleAnströmfläche(GegenstromTypBeschreibung typ, double aktiveBreite)
        {
            var anströmhöhe = HoleAnströmhöhe(typ);
            // Both inputs are in millimetres: a height of 500 and a width of 950 give 0.5 × 0.95 =
            // 0.475 m².
            var anströmfläche = (anströmhöhe / 1000) * (aktiveBreite / 1000);
            return anströmfläche;
        }

        public static void HoleAbmessungen(GegenstromTypBeschreibung typ, out double a, out double h, out double d)
        {
            GegenstromTypDaten eintrag = GegenstromDatenpunkte.HoleGegenstromTypDaten(typ);
            a = eintrag.A;
            h = eintrag.H;

            // Types with HöhenTyp 106 or above always get 317; below that only MittelteilLängenTyp
            // 2 or 0 are accepted, and any other value throws NotSupportedException.
            if (typ.HöhenTyp >= 106)
            {
                d = 317;
            }
            else
            {
                if (typ.MittelteilLängenTyp == 2)
                {
                    d = 246;
                }
                else if (typ.MittelteilLängenTyp == 0)
                {
                    d = 191;
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
        }

        public static double HoleA(GegenstromTypBeschreibung typ)
        {
            return GegenstromDatenpunkte.HoleGegenstromTypDaten(typ).A;
        }

        public static double HoleH(GegenstromTypBeschreibung typ)
        {
            return GegenstromDatenpunkte.HoleGegenstromTypDaten(typ).H;
        }

        public static double HoleAnströmhöhe(GegenstromTypBeschreibung typ)
        {
            return GegenstromDatenpunkte.HoleGegenstromTypDaten(typ).AnströmHöhe;
        }

        public static double HoleBypassLamellenHöhenabzug(GegenstromTypBeschreibung typ)
        {
            return GegenstromDatenpunkte.HoleGegenstromTypDaten(typ).BypassKlappenHöhenabzug;
        }

        public static bool IstTauscherKombiniert(GegenstromTypBeschreibung typ)
        {
            return GegenstromDatenpunkte.HoleGegenstromTypDaten(typ).TeilTyp1 != null;
        }

        /// <summary>
        /// Reads TeilTyp1.Value, which throws when TeilTyp1 is null, so call it only after
        /// IstTauscherKombiniert returned true.
        /// </summary>
        public static GegenstromTypBeschreibung HoleTeilTyp1(GegenstromTypBeschreibung typ)
        {
            GegenstromTypDaten eintrag = GegenstromDatenpunkte.HoleGegenstromTypDaten(typ);
            return new GegenstromTypBeschreibung(typ.Baureihe, eintrag.TeilTyp1.Value, GegenstromDatenpunkte.HoleBestenPlattenabstandTypFürTeilTyp(typ.Baureihe, eintrag.TeilTyp1.Value, typ.PlattenabstandTyp));
        }

        /// <summary>
        /// Same precondition as HoleTeilTyp1; the sub-type keeps the series and gets the
        /// plate-spacing type that suits it.
        /// </summary>
        public static GegenstromTypBeschreibung HoleTeilTyp2(GegenstromTypBeschreibung typ)
        {
            GegenstromTypDaten eintrag = GegenstromDatenpunkte.HoleGegenstromTypDaten(typ);
            return new GegenstromTypBeschreibung(typ.Baureihe, eintrag.TeilTyp2.Value, GegenstromDatenpunkte.HoleBestenPlattenabstandTypFürTeilTyp(typ.Baureihe, eintrag.TeilTyp2.Value, typ.PlattenabstandTyp));
        }

        /// <summary>
        /// Ermittelt dem internen Typ, der dem Externen ähnlich ist.
        /// </summary>
        /// <param name="typ">Der externe Typ.</param>
        /// <returns>Der interne Typ.</returns>
        public static int HoleInternenRekPlusTyp(GegenstromTypBeschreibung typ)
        {
            return GegenstromDatenpunkte.HoleGegenstromTypDaten(typ).InternerTyp;
        }
    }
}
