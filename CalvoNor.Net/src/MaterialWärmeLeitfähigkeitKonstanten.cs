/*
 * Builds an enumerable list of materials, each with German and English names and a heat
 * conductivity, read once in the constructor from XML. Outside service mode, and when a database
 * path is configured, it first tries a file below that path. If no file could be opened, it falls
 * back to the stream from Utilities.HoleEingebetteDatei. Each element becomes a
 * MaterialWärmeLeitfähigkeit whose Id is its position among the elements, and callers read them by
 * enumerating the instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace CalvoNor.Net
{
    internal sealed class MaterialWärmeLeitfähigkeitKonstanten : IEnumerable<MaterialWärmeLeitfähigkeitKonstanten.MaterialWärmeLeitfähigkeit>
    {
        public const string DatenbankDateiName = "WärmeleitfähigkeitKonstanten.xml";

        private readonly List<MaterialWärmeLeitfähigkeit> m_Wärmeleitfähigkeiten;

        public MaterialWärmeLeitfähigkeitKonstanten(bool isServiceMode)
        {
            m_Wärmeleitfähigkeiten = new List<MaterialWärmeLeitfähigkeit>();

            Stream dateiStream = null;

            try
            {
                // In service mode, or without a configured path, no file is tried and the embedded
                // data is used.
                if (!isServiceMode && AllgemeineParameter.IstDatenbankPfadVorhanden)
                {
                    string pfad = AllgemeineParameter.DatenbankPfad;

                    if (AllgemeineParameter.IstEvbetoBenutzer())
                    {
                        // For this user type the file sits in a subfolder of that name below the
                        // database path.
                        pfad = Path.Combine(pfad, "WärmeleitfähigkeitKonstanten");
                    }

                    string dbPfad = Path.Combine(pfad, DatenbankDateiName);

                    if (File.Exists(dbPfad))
                    {
                        try
                        {
                            // A file that exists but cannot be opened leaves dateiStream null, and
                            // any other failure in this block resets it. Both cases fall back to
                            // the embedded data.
                            dateiStream = new FileStream(dbPfad, FileMode.Open, FileAccess.Read);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
                dateiStream = null;
            }

            if (dateiStream == null)
            {
                dateiStream = Utilities.HoleEingebetteDatei(Properties.Resources.WärmeleitfähigkeitKonstanten, DatenbankDateiName);
            }

            // Disposes whichever stream was used, file or embedded.
            using (dateiStream)
            {
                try
                {
                    var dateiInhalt = new XmlDocument();
                    dateiInhalt.XmlResolver = null;
                    dateiInhalt.Load(dateiStream);

                    // Counts only elements, so Ids run 0, 1, 2 in file order, with comments and
                    // whitespace skipped.
                    int items = 0;
                    foreach (XmlNode knoten in dateiInhalt.DocumentElement.ChildNodes)
                    {
                        XmlElement element = knoten as XmlElement;
                        if (element == null)
                        {
                            continue;
                        }

                        string nameDE = element.GetAttribute("nameDE");
                        string nameEN = element.GetAttribute("nameEN");

                        string strHeatConductivity = element.GetAttribute("heatConductivity");
                        double heatConductivity = 0.0;
                        if (!string.IsNullOrEmpty(strHeatConductivity))
                        {
                            // A missing attribute gives 0.0, but text that Double.Parse rejects
                            // throws and sends the whole load to the catch below.
                            heatConductivity = Double.Parse(strHeatConductivity, CultureInfo.InvariantCulture);
                        }

                        var mat = new MaterialWärmeLeitfähigkeit(nameDE, nameEN, heatConductivity, items);
                        m_Wärmeleitfähigkeiten.Add(mat);

                        items++;
                    }
                }
                catch (Exception)
                {
                    // Any failure discards entries already read, leaving exactly one entry with Id
                    // 0.
                    m_Wärmeleitfähigkeiten.Clear();
                    //Eigener Fehlerwert für "Nicht gefunden"
                    m_Wärmeleitfähigkeiten.Add(new MaterialWärmeLeitfähigkeit("Edelstahl 4301", "Edelstahl 4301", 20.8, 0));
                }
            }
        }

        internal class MaterialWärmeLeitfähigkeit
        {
            private readonly string m_NameDE;
            private readonly string m_NameEN;

            internal MaterialWärmeLeitfähigkeit(string nameDE, string nameEN, double leitfähigkeit, int id)
            {
                m_NameDE = nameDE;
                m_NameEN = nameEN;
                WärmeLeitfähigkeit = leitfähigkeit;
                Id = id;
            }

            public int Id
            {
                get;
                private set;
            }

            public string GetName(string languageCode)
            {
                // Any casing of de, such as DE, selects the German name when it is non-empty.
                // Every other code, and a German entry without nameDE, gets the English name.
                // languageCode must not be null.
                if (languageCode.ToLowerInvariant() == "de" && !string.IsNullOrEmpty(m_NameDE))
                {
                    return m_NameDE;
                }

                return m_NameEN;
            }

            public double WärmeLeitfähigkeit
            {
                get;
                private set;
            }

            public bool IstMaterial(string material)
            {
                // Exact, case-sensitive match on either name. An empty string matches an entry
                // that lacked that attribute, since GetAttribute returns empty text.
                if (material == m_NameDE || material == m_NameEN)
                {
                    return true;
                }

                return false;
            }
        }

        public IEnumerator<MaterialWärmeLeitfähigkeit> GetEnumerator()
        {
            // Enumerates the entries in file order, which is also Id order.
            return m_Wärmeleitfähigkeiten.GetEnumerator();
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return m_Wärmeleitfähigkeiten.GetEnumerator();
        }
    }
}
