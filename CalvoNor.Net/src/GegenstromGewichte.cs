/*
 * Loads counterflow weight rows from the GegenstromGewichte XML resource the first time they are
 * needed, keeps them in a static list and answers lookups by type, group and optional material.
 * Both public entry points go through the Positionen or SindDatenVonExternerDatei getters, which
 * call LadePositionen before reading the shared fields. Reset drops the list, so the next access
 * reads the data again. A row with an unknown group or an empty type is skipped, but any exception
 * while reading leaves the list empty.
 */
using System;
using System.IO.Compression;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using CalvoNor.Net.Properties;
using static CalvoNor.Net.GegenstromGewichte;


namespace CalvoNor.Net
{
    internal static class GegenstromGewichte
    {
        public const string DatenbankDateiName = "GegenstromGewichte.xml";

        private static List<GegenstromGewichtPosition> m_Positionen;
        private static bool m_SindDatenVonExternerDatei;


        /// <summary>
        /// Scans the rows in document order and returns the first one whose type filter matches,
        /// whose group is equal and whose material fits, so row order in the XML decides ties.
        /// Returns null when nothing matches, which includes the case where loading failed and the
        /// list is empty.
        /// </summary>
        public static GegenstromGewichtPosition HoleGewichtPosition(GegenstromTypBeschreibung typ,
                                                                    GruppenTyp gruppe, string material = null)
        {
            foreach (var position in Positionen)
            {
                if (GegenstromUtilities.IstPositionFürTyp(typ, position.Typ))
                {
                    if (position.Gruppe == gruppe)
                    {
                        // A null or empty material accepts every row of that type and group,
                        // whatever its Material; otherwise the text must match exactly and
                        // case-sensitively under invariant culture.
                        if (string.IsNullOrEmpty(material) || string.Compare(material, position.Material, StringComparison.InvariantCulture) == 0)
                        {
                            return position;
                        }
                    }
                }
            }
            return null;
        }

        public static bool SindDatenVonExternerDatei
        {
            get
            {
                // Loading first ensures the flag has been set by the resource helper before it is
                // read.
                LadePositionen();
                return m_SindDatenVonExternerDatei;
            }
        }

        private static List<GegenstromGewichtPosition> Positionen
        {
            get
            {
                LadePositionen();
                return m_Positionen;
            }
        }

        private static void LadePositionen()
        {
            // The list is assigned before parsing, so after a failed load it stays an empty list
            // rather than null and is not read again until Reset.
            if (m_Positionen == null)
            {
                m_Positionen = new List<GegenstromGewichtPosition>();

                // The helper fills m_SindDatenVonExternerDatei through the out parameter while it
                // opens the stream.
                using (var stream = Utilities.HoleEingebetteDatei(Resources.GegenstromGewichte, DatenbankDateiName, out m_SindDatenVonExternerDatei))
                {
                    try
                    {
                        var doc = new XmlDocument();
                        doc.Load(stream);

                        // Each child is cast to XmlElement, so a comment or text node among the
                        // children throws InvalidCastException, and the catch below then empties
                        // the whole list.
                        foreach (XmlElement position in doc.DocumentElement.ChildNodes)
                        {
                            // GetAttribute returns an empty string for a missing attribute, so
                            // absent values reach the checks below as "" rather than null.
                            var typ = position.GetAttribute("TYP");
                            var material = position.GetAttribute("Material");
                            var gruppeString = position.GetAttribute("Gruppe");
                            GruppenTyp gruppe;
                            try
                            {
                                // Parsing ignores case, and numeric text such as "2" is also
                                // accepted by Enum.Parse. Empty or unknown names throw
                                // ArgumentException and end up as Unkown.
                                gruppe = (GruppenTyp) Enum.Parse(typeof (GruppenTyp), gruppeString, true);
                            }
                            catch (ArgumentException)
                            {
                                gruppe = GruppenTyp.Unkown;
                            }

                            // A missing or unparsable weight stays null instead of failing the
                            // row. NumberStyles.Any allows thousands separators, so with invariant
                            // culture "12,5" is read as 125.
                            double? grundgewicht = null;
                            double value;
                            if (double.TryParse(position.GetAttribute("GrundGewicht"), NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                                grundgewicht = value;
                            double? millimetergewicht = null;
                            if (double.TryParse(position.GetAttribute("MillimeterGewicht"), NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                                millimetergewicht = value;
                            double? bypassGrundgewicht = null;
                            if (double.TryParse(position.GetAttribute("BypassGrundGewicht"), NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                                bypassGrundgewicht = value;
                            double? bypassMillimetergewicht = null;
                            if (double.TryParse(position.GetAttribute("BypassMillimeterGewicht"), NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                                bypassMillimetergewicht = value;

                            // Rows are kept only with a known group and a non-empty type; material
                            // may be empty.
                            if (gruppe != GruppenTyp.Unkown && !string.IsNullOrEmpty(typ))
                                m_Positionen.Add(new GegenstromGewichtPosition(typ,
                                                                               material,
                                                                               gruppe,
                                                                               grundgewicht,
                                                                               millimetergewicht,
                                                                               bypassGrundgewicht,
                                                                               bypassMillimetergewicht));
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure, including a type string that the filter constructor cannot
                        // parse, discards the rows already added, so lookups never see part of a
                        // table.
                        m_Positionen.Clear();
                    }
                }
            }
        }

        public static void Reset()
        {
            // Only the list is cleared; the flag is written again by the next load.
            m_Positionen = null;
        }


        /// <summary>
        /// Holds one immutable weight row. Its type text is parsed into a GegenstromTypFilter in
        /// the constructor, so a malformed type throws while the table is being loaded.
        /// </summary>
        internal sealed class GegenstromGewichtPosition
        {
            public GegenstromGewichtPosition(string typ,
                                             string material,
                                             GruppenTyp gruppe,
                                             double? grundGewicht,
                                             double? millimeterGewicht,
                                             double? bypassGrundGewicht, 
                                             double? bypassMillimeterGewicht)
            {
                Typ = new GegenstromTypFilter(typ);
                Material = material;
                Gruppe = gruppe;
                GrundGewicht = grundGewicht;
                MillimeterGewicht = millimeterGewicht;
                BypassGrundGewicht = bypassGrundGewicht;
                BypassMillimeterGewicht = bypassMillimeterGewicht;
            }

            public GegenstromTypFilter Typ { get; private set; }
            public string Material { get; private set; }
            public GruppenTyp Gruppe { get; private set; }
            public double? GrundGewicht { get; private set; }
            public double? MillimeterGewicht { get; private set; }
            public double? BypassGrundGewicht { get; private set; }
            public double? BypassMillimeterGewicht { get; private set; }
        }
        

        public enum GruppenTyp
        {
            /// <summary>
            /// Zero is also the default value and marks rows that the loader discards.
            /// </summary>
            Unkown = 0,
            Basis = 1,
            BypKlappe = 2,
            BypKonsole = 3
        }
    }
}
