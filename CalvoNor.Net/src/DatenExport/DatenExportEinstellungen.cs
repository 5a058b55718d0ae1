/*
 * Holds the data export dialog's settings as strings and stores them as XML in a file under
 * AllgemeineParameter.CurrentUserPath. Serialize writes the current instance and overwrites any
 * existing file. The static Deserialize reads the file back. It returns null instead of throwing
 * when the file is missing or cannot be read, so callers must treat null as "no saved settings".
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace CalvoNor.Net.DatenExport {
    public sealed class DatenExportEinstellungen {
        /// <summary>
        /// Der Name der Datei.
        /// </summary>
        private const string m_DateiName = "DatenExportEinstellungen.xml";

        public string Typ {
            get;
            set;
        }

        public string AktiveBreite {
            get;
            set;
        }

        public string PlattenabstandTypVon {
            get;
            set;
        }

        public string PlattenabstandTypBis {
            get;
            set;
        }

        public string KantenlängeTypVon {
            get;
            set;
        }

        public string KantenlängeTypBis {
            get;
            set;
        }

        public string XAchsenTyp {
            get;
            set;
        }

        public string XAchseVon {
            get;
            set;
        }

        public string XAchseBis {
            get;
            set;
        }

        public string XAchseSchrittweite {
            get;
            set;
        }

        public string YAchsenTyp {
            get;
            set;
        }

        public string LuftstromTyp {
            get;
            set;
        }

        public string R {
            get;
            set;
        }

        public string HöheÜberMeer {
            get;
            set;
        }

        public string AussenluftTemperatur {
            get;
            set;
        }

        public string AussenluftRelFreuchte {
            get;
            set;
        }

        public string AbluftTemperatur {
            get;
            set;
        }

        public string AbluftRelFeuchte {
            get;
            set;
        }

        public void Serialize() {
            try {
                string quellDatei = DatenExportEinstellungen.GetFilePath();

                var x = new XmlSerializer(typeof(DatenExportEinstellungen));
                TextWriter writer = new StreamWriter(quellDatei);

                // An empty prefix mapped to an empty namespace stops XmlSerializer from adding the
                // xmlns:xsi and xmlns:xsd declarations to the root element.
                var nameSpace = new XmlSerializerNamespaces();
                nameSpace.Add(string.Empty, string.Empty);
                x.Serialize(writer, this, nameSpace);
                writer.Close();
            }
            catch (Exception ex) {
                // The error is logged to the console and then rethrown, so a failed save still
                // reaches the caller.
                Console.WriteLine(ex);
                throw;
            }
        }

        public static DatenExportEinstellungen Deserialize() {
            var deserializer = new XmlSerializer(typeof(DatenExportEinstellungen));
            try {
                string quellDatei = DatenExportEinstellungen.GetFilePath();
                using (var fileStream = new FileStream(quellDatei, FileMode.Open)) {
                    return (DatenExportEinstellungen)deserializer.Deserialize(fileStream);
                }
            }
            catch (Exception) {
                // Any exception is swallowed here, including a missing file or malformed XML, and
                // the caller sees null.
                return null;
            }
        }

        private static string GetFilePath() {
            return Path.Combine(AllgemeineParameter.CurrentUserPath, DatenExportEinstellungen.m_DateiName);
        }

    }
}
