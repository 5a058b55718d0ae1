
// ReSharper disable once CheckNamespace
namespace CalvoNor.Net
{
    /// <summary>
    /// Works out sizes and parts of a counterflow exchanger type. Most methods look up the type's
    /// data record through GegenstromDatenpunkte.HoleGegenstromTypDaten and return one field,
    /// looking it up again on each call. A type is combined when its record names a first part
    /// type. Plate area then sums the two part types recursively, and each part type is rebuilt
    /// with the same Baureihe and the plate spacing type that GegenstromDatenpunkte picks for it.
    /// </summary>
    internal static class CRUtilities
    {
        internal static double HolePlattenflächeInQuadratmeter(GegenstromTypBeschreibung typ)
        {
            // For a combined type the result is the sum of both part types, each computed by this
            // same method.
            if (IstTauscherKombiniert(typ))
            {
                return HolePlattenflächeInQuadratmeter(HoleTeilTyp1(typ)) +
                       HolePlattenflächeInQuadratmeter(HoleTeilTyp2(typ));
            }

            // Example: H = 500 and A = 346 give hAlle 123000 and einSteg (250 * 50) / 2 = 6250.
            // Four of those add 25000, and 148000 / 1000000 gives 0.148.
            var h = HoleH(typ);
            var hAlle = h * 246;
            var einSteg = ((h / 2d) * ((HoleA(typ) - 246d) / 2d)) / 2d;
            var lsklAbzug = einSteg * 4d;
            return (hAlle + lsklAbzug) / 1000000d;
        }

        internal static double HoleAnströmfläche(GegenstromTypBeschreibung typ, double aktiveBreite)
        {
            // Both lengths are divided by 1000 before multiplying. Example: Anströmhöhe 600 and
            // width 800 give 0.6 * 0.8 = 0.48.
            return (HoleAnströmhöhe(typ) / 1000) * (aktiveBreite / 1000);
        }

        public static void HoleAbmessungen(GegenstromTypBeschreibung typ, bool mitKlappe, out double a, out double h, out double d, out double? f)
        {
            var typDaten = GegenstromDatenpunkte.HoleGegenstromTypDaten(typ);
            a = typDaten.AohneKlappe;
            h = typDaten.H;
            f = typDaten.F;
            d = typDaten.D;

            // The flap surcharge is added only to a, and h, d and f stay as stored.
            if (mitKlappe)
            {
                a += typDaten.AKlappenAufschlag;
            }
        }

        public static double HoleA(GegenstromTypBeschreibung typ)
        {
            return GegenstromDatenpunkte.HoleGegenstromTypDaten(typ).AohneKlappe;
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
            var typDaten = GegenstromDatenpunkte.HoleGegenstromTypDaten(typ);
            // Only the presence of TeilTyp1 decides whether a type is combined, and TeilTyp2 is
            // not checked here.
            return typDaten.TeilTyp1.HasValue;
        }

        public static GegenstromTypBeschreibung HoleTeilTyp1(GegenstromTypBeschreibung typ)
        {
            var typDaten = GegenstromDatenpunkte.HoleGegenstromTypDaten(typ);
            // TeilTyp1.Value throws InvalidOperationException for a type that is not combined, so
            // IstTauscherKombiniert must be true first.
            return new GegenstromTypBeschreibung(typ.Baureihe, typDaten.TeilTyp1.Value, GegenstromDatenpunkte.HoleBestenPlattenabstandTypFürTeilTyp(typ.Baureihe, typDaten.TeilTyp1.Value, typ.PlattenabstandTyp));
        }

        public static GegenstromTypBeschreibung HoleTeilTyp2(GegenstromTypBeschreibung typ)
        {
            var typDaten = GegenstromDatenpunkte.HoleGegenstromTypDaten(typ);
            // Same precondition as HoleTeilTyp1, here for TeilTyp2.
            return new GegenstromTypBeschreibung(typ.Baureihe, typDaten.TeilTyp2.Value, GegenstromDatenpunkte.HoleBestenPlattenabstandTypFürTeilTyp(typ.Baureihe, typDaten.TeilTyp2.Value, typ.PlattenabstandTyp));
        }


        public static int HoleInternenRekPlusTyp(GegenstromTypBeschreibung typ)
        {
            return GegenstromDatenpunkte.HoleGegenstromTypDaten(typ).InternerTyp;
        }
    }
}
