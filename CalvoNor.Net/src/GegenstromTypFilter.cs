/*
 * Splits a dash-separated type string into series, middle-part type, height type and plate-spacing
 * type. Parsing stops at the first missing segment and leaves the remaining properties null. For
 * example, "CV-X-10S-25" gives series CV, no middle-part type, height 10 and spacing 25.
 */
using System;
using System.Globalization;
using CalvoNor.Net.Properties;

namespace CalvoNor.Net
{
    internal class GegenstromTypFilter
    {
        public GegenstromTypFilter(string typFilter, bool mitMittelteilTyp = false)
        {
            if (typFilter == null)
                throw new ArgumentNullException("typFilter");
            // Splitting never yields an empty array, so splitted[0] exists even for an empty
            // string.
            var splitted = typFilter.Split('-');

            // Baureihe
            Baureihe = GegenstromTypen.Baureihe.CR;
            // Any first segment other than CV, CK or CX, including an empty one, keeps the CR
            // default.
            if (splitted[0] == GegenstromTypen.Baureihe.CV.ToString())
                Baureihe = GegenstromTypen.Baureihe.CV;
            else if (splitted[0] == GegenstromTypen.Baureihe.CK.ToString())
                Baureihe = GegenstromTypen.Baureihe.CK;
            else if (splitted[0] == "CX")
                Baureihe = null;

            if (splitted.Length <= 1)
                return;

            // MittelteilTyp
            if (mitMittelteilTyp && splitted[1] != "X")
                MittelteilTyp = int.Parse(splitted[1]);

            if (splitted.Length <= 2)
                return;

            // Höhentyp
            var hoehe = splitted[2];
            // Every 'S' is removed, not only a trailing one, so "10S" parses as 10.
            hoehe = hoehe.Replace("S", "");
            HöhenTyp = int.Parse(hoehe, CultureInfo.InvariantCulture);

            if (splitted.Length <= 3)
                return;

            // Plattenabstandstyp
            PlattenabstandTyp = int.Parse(splitted[3], CultureInfo.InvariantCulture);
        }

        public GegenstromTypen.Baureihe? Baureihe { get; private set; }
        public int? HöhenTyp { get; private set; }
        public int? PlattenabstandTyp { get; private set; }
        public int? MittelteilTyp { get; private set; }
    }
}
