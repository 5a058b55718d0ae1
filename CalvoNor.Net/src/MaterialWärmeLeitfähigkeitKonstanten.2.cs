/*
 * Loads a list of materials with their heat conductivity from an XML file and exposes it for
 * enumeration. Outside service mode, and when a database path is set, a file in that folder is
 * preferred (in a subfolder for one kind of user). If the file is missing or cannot be opened, the
 * embedded resource copy is used. Each child element of the root becomes one entry, with ids 0, 1,
 * 2 in document order. If the XML cannot be read, the list holds a single fallback entry instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

using WinPoly.Config;
using CalvoNor.Net.Properties;

namespace CalvoNor.Net
{
	/// <summary>
	/// MaterialWärmeLeitfähigkeitKonstanten
	/// </summary>
	sealed class MaterialWärmeLeitfähigkeitKonstanten : IEnumerable<MaterialWärmeLeitfähigkeitKonstanten.MaterialWärmeLeitfähigkeit>
	{
        public const string DatenbankDateiName = "WärmeleitfähigkeitKonstanten.xml";

	    #region KonstantenListe

        private readonly List<MaterialWärmeLeitfähigkeit> m_Wärmeleitfähigkeiten;
	    #endregion KonstantenListe

		#region Konstruktor

		public MaterialWärmeLeitfähigkeitKonstanten(bool isServiceMode)
		{
            m_Wärmeleitfähigkeiten = new List<MaterialWärmeLeitfähigkeit>();

            // Lese die Datei ein
			Stream stream = null;

            try
            {
                // In service mode the folder lookup is skipped entirely and the embedded file is
                // used.
                if (!isServiceMode && AllgemeineParameter.IstDatenbankPfadVorhanden)
                {
                    // Prüfe, ob Datei im Datenbankordner liegt
                    string pfad = AllgemeineParameter.DatenbankPfad;

                    #region Evbetobenutzer?

                    // Prüfe, ob wir einen Evbetobenutzer haben, das sollte so sein
                    if (AllgemeineParameter.IstEvbetoBenutzer())
                    {
                        // Im Pfadende ist dann nochmal der konstante Ordner dran
                        pfad = Path.Combine(pfad, "WärmeleitfähigkeitKonstanten");
                    }
                    #endregion Evbetobenutzer?

                    string dateiPfad = Path.Combine(pfad, DatenbankDateiName);

                    // Gibt's die Datei?
                    if (File.Exists(dateiPfad))
                    {
                        try
                        {
                            // An open failure is swallowed and leaves stream null, which selects
                            // the embedded file below.
                            stream = new FileStream(dateiPfad, FileMode.Open, FileAccess.Read);
                        }
                        catch (Exception)
                        {
                            // Datei nicht lesbar, dann die eingebettete Datei verwenden
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any error while finding the path also falls back to the embedded file.
                stream = null;
            }

            if (stream == null)
            {
                stream = Utilities.HoleEingebetteDatei(Resources.WärmeleitfähigkeitKonstanten, DatenbankDateiName);
            }

			// Disposes whichever stream was chosen, file or embedded.
			using (stream)
			{
                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(stream);

                    // Lese alle Wärmeleitfähigkeiten ein.
                    int id = 0;
                    // OfType skips comments and text nodes, so only elements consume ids.
                    foreach (XmlElement element in xmlDoc.DocumentElement.ChildNodes.OfType<XmlElement>())
                    {
                        string nameDE = element.GetAttribute("nameDE");
                        string nameEN = element.GetAttribute("nameEN");
                        string wlf = element.GetAttribute("heatConductivity");
                        double leitfähigkeit = 0.0;

                        // A missing or empty heatConductivity gives 0.0. A malformed value makes
                        // double.Parse throw, which triggers the fallback below.
                        if (!String.IsNullOrEmpty(wlf))
                        {
                            leitfähigkeit = double.Parse(wlf, CultureInfo.InvariantCulture);
                        }

                        MaterialWärmeLeitfähigkeit wl = new MaterialWärmeLeitfähigkeit(nameDE, nameEN, leitfähigkeit, id);
                        this.m_Wärmeleitfähigkeiten.Add(wl);
                        id++;
                    }
                }
                catch (Exception)
                {
                    // Clearing drops any entries read before the failure, so the list is either
                    // complete or just the single fallback entry.
                    this.m_Wärmeleitfähigkeiten.Clear();
                    this.m_Wärmeleitfähigkeiten.Add(new MaterialWärmeLeitfähigkeit("Edelstahl 4301", "Edelstahl 4301", 20.8, 0));
                }
			}
        }
        #endregion

        #region IEnumerable<MaterialWärmeLeitfähigkeit> Members

        public IEnumerator<MaterialWärmeLeitfähigkeit> GetEnumerator()
        {
            return this.m_Wärmeleitfähigkeiten.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((System.Collections.IEnumerable)this.m_Wärmeleitfähigkeiten).GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Immutable entry: the names, conductivity and id are fixed by the constructor.
        /// </summary>
        internal class MaterialWärmeLeitfähigkeit
        {
            private readonly string m_NameDE;
            private readonly string m_NameEN;

            public int Id { get; private set; }

            public string GetName(string languageCode)
            {
                // Any casing of "de" returns the German name when it is non-empty. Every other
                // case returns the English name, even when that is empty. A null languageCode
                // throws.
                if (languageCode.ToLowerInvariant() == "de" && !String.IsNullOrEmpty(this.m_NameDE))
                {
                    return this.m_NameDE;
                }

                return this.m_NameEN;
            }

            public double WärmeLeitfähigkeit { get; private set; }

            internal MaterialWärmeLeitfähigkeit(string nameDE, string nameEN, double leitfähigkeit, int id)
            {
                this.m_NameDE = nameDE;
                this.m_NameEN = nameEN;
                this.WärmeLeitfähigkeit = leitfähigkeit;
                this.Id = id;
            }

            public bool IstMaterial(string material)
            {
                // Exact, case-sensitive match against either the German or the English name.
                if (material == this.m_NameDE || material == this.m_NameEN)
                {
                    return true;
                }

                return false;
            }
        }
    }
}
