/*
 * Holds user settings and stores them as a binary-serialized file Pref.dat under
 * AllgemeineParameter.CurrentUserPath. The constructor and an OnDeserializing hook both call
 * InitOptionalFields, so fields missing from an older file keep their defaults while fields
 * present in the file overwrite them. Deserialize returns a new default instance when the file is
 * absent or cannot be read; Serialize writes the whole object, creating the directory first. Both
 * use the same formatter setup, with simple assembly names and SimpleBinder.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace CalvoNor.Net
{
    /// <summary>
    /// BinaryFormatter stores every field by name, so renaming a field or changing its type affects
    /// reading existing Pref.dat files.
    /// </summary>
    [Serializable]
    public class Preferences
    {
        public string Firma;

        public double Level;

        public string Name;

        #region angepasst nach deutscher Norm

        public string Abteilung;


        /// <summary>
        ///     Winter: Aussenluft Temperatur
        /// </summary>
        [OptionalField]
        public double WinterAussenluftTemperatur = -12;

        /// <summary>
        ///     Winter: Aussenluft Relative Feuchte
        /// </summary>
        [OptionalField]
        public double WinterAussenluftRelativeFeuchte = 90;

        /// <summary>
        ///     Winter: Abluft Temperatur
        /// </summary>
        [OptionalField]
        public double WinterAbluftTemperatur = 22;

        /// <summary>
        ///     Winter: Abluft Relative Feuchte
        /// </summary>
        [OptionalField]
        public double WinterAbluftRelativeFeuchte = 40;

        /// <summary>
        ///     Sommer: Aussenluft Temperatur
        /// </summary>
        [OptionalField]
        public double SommerAussenluftTemperatur = 32;

        /// <summary>
        ///     Sommer: Aussenluft Relative Feuchte
        /// </summary>
        [OptionalField]
        public double SommerAussenluftRelativeFeuchte = 40;

        /// <summary>
        ///     Sommer: Abluft Temperatur
        /// </summary>
        [OptionalField]
        public double SommerAbluftTemperatur = 24;

        /// <summary>
        ///     Sommer: Abluft Relative Feuchte
        /// </summary>
        [OptionalField]
        public double SommerAbluftRelativeFeuchte = 50;

        /// <summary>
        ///     Max. Gesamtdruckverlust = 250 Pa
        /// </summary>
        [OptionalField]
        public double MaximalerDruckverlust = 250;

        #endregion

        /// <summary>
        /// The initializer 1 applies only through the constructor; InitOptionalFields does not set
        /// Faktor, so a file without this field yields 0.
        /// </summary>
        [OptionalField]
        public Double Faktor = 1;

        /// <summary>
        /// Runs before values from the stream are assigned, because field initializers are not
        /// executed during deserialization; it also queries the environment mode and the personal
        /// folder.
        /// </summary>
        [OnDeserializing]
        private void BeforeDeserializing(StreamingContext context)
        {
            InitOptionalFields();
        }

        /// <summary>
        /// Its type must be serializable as well, and it stays null when the file lacks it.
        /// </summary>
        [OptionalField]
        public BaureihenFilter BaureihenFilter;

        #region kundenspezifisch

        /// <summary>
        /// Deserialize overwrites this with an empty string after loading, so the stored value is
        /// not returned from Deserialize.
        /// </summary>
        [OptionalField]
        public string KundenID = "";

        #endregion

        [OptionalField]
        public string EvbetoSachbearbeiter = null;

        #region im Moment nicht verwendet

        [OptionalField]
        [Obsolete]
        public string Gültigkeit;

        #endregion

        /// <summary>
        /// Gets 3 from InitOptionalFields.
        /// </summary>
        [OptionalField]
        public int GültigkeitInMonate;

        /// <summary>
        /// Kopf1, Kopf2, Kopf3 and RLF carry no OptionalField attribute, so a stored file lacking
        /// them fails to deserialize and Deserialize then returns defaults.
        /// </summary>
        public string Kopf1 = "Beispiel AG, Musterstrasse 1, CH-0000-Musterstadt, Switzerland";
        public string Kopf2 = "Tel. 0041 (0)00 000 00 00";
        public string Kopf3 = "Fax 0041 (0)00 000 00 01";

        public double RLF = 90;

        #region Software

        /// <summary>
        /// Defaults to the user's personal folder via InitOptionalFields.
        /// </summary>
        [OptionalField]
        public string Speicherpfad;

        [OptionalField]
        public string Datenbankpfad;

        [OptionalField]
        public string WindowPosition;

        [OptionalField]
        public string CultureID;


        [OptionalField]
        public string UnitSystemId;

        #endregion

        [OptionalField]
        public string SMTPServer = "";

        [OptionalField]
        public string EMail = "";

        [OptionalField]
        public bool SiFeuchtkugelTemperaturAktiv;

        [OptionalField]
        public bool SiM3SAktiv;

        [OptionalField]
        public bool SiKgHAktiv;

        [OptionalField]
        public bool UsCelsiusAktiv;

        /// <summary>
        ///     Sucht beim Start automatisch nach möglichen Updates.
        /// </summary>
        [OptionalField]
        public bool AutomatischeUpdateSuche;

        [OptionalField]
        public string ZuletztVerwendetesProduktId;

        /// <summary>
        /// No OptionalField attribute, so a stored file must contain this field to deserialize.
        /// </summary>
        [Obsolete]
        public double Temperatur = -11;

        [OptionalField]
        [Obsolete]
        public double Wirkungsgrad;

        /// <summary>
        /// Null when no category was stored or the file predates the field.
        /// </summary>
        [OptionalField]
        public Int32? ZuletztVerwendeteProduktKategorie;

        /// <summary>
        /// Initializers run first, then InitOptionalFields sets the same defaults again.
        /// </summary>
        public Preferences()
        {
            InitOptionalFields();
        }

        /// <summary>
        ///     Lädt die Standardwerte.
        /// </summary>
        private void InitOptionalFields()
        {
            WinterAussenluftTemperatur = -12;
            WinterAussenluftRelativeFeuchte = 90;
            WinterAbluftTemperatur = 22;
            WinterAbluftRelativeFeuchte = 40;

            SommerAussenluftTemperatur = 32;
            SommerAussenluftRelativeFeuchte = 40;
            SommerAbluftTemperatur = 24;
            SommerAbluftRelativeFeuchte = 50;
            MaximalerDruckverlust = 250;

            EvbetoSachbearbeiter = null;

            Speicherpfad = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            Datenbankpfad = null;

            GültigkeitInMonate = 3;

            AutomatischeUpdateSuche = true;

            SiKgHAktiv = true;


            // AHRI mode starts with "IP" units, every other mode with "SI".
            if (Program.GetStartupEnvironmentMode() == EnvironmentMode.AHRI)
                UnitSystemId = "IP";
            else
                UnitSystemId = "SI";
        }

        public static Preferences Deserialize(bool showErrorMessage)
        {
            // Serialize builds the same path, so both always read and write one file per user
            // path.
            string fileName = Path.Combine(AllgemeineParameter.CurrentUserPath, "Pref" + ".dat");

            if (File.Exists(fileName))
            {
                // Kept as fallback; replaced by the deserialized object on success.
                var obj = new Preferences();
                try
                {
                    var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                    var formatter = new BinaryFormatter();
                    // Assembly names are written without version details and type lookup goes
                    // through SimpleBinder, in both Deserialize and Serialize.
                    formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                    formatter.Binder = new SimpleBinder();
                    obj = (Preferences)formatter.Deserialize(fs);
                    // After this check KundenID is set to an empty string unconditionally.
                    if (obj.KundenID == null)
                        obj.KundenID = "";
                    obj.KundenID = "";
                    fs.Close();
                    return obj;
                }
                catch (Exception ex)
                {
                    // The file is left in place; the user sees the message only when
                    // showErrorMessage is true, and defaults are returned either way.
                    if (showErrorMessage)
                        MessageBox.Show(ex.Message, "Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    obj = new Preferences();
                    return obj;
                }
            }
            else
            {
                return new Preferences();
            }
        }

        public static void Serialize(Preferences obj)
        {
            string fileName = Path.Combine(AllgemeineParameter.CurrentUserPath, "Pref" + ".dat");

            try
            {
                // The directory is created first, since FileMode.Create does not create missing
                // directories.
                if (!Directory.Exists(AllgemeineParameter.CurrentUserPath))
                    Directory.CreateDirectory(AllgemeineParameter.CurrentUserPath);

                // FileMode.Create overwrites an existing Pref.dat from the start.
                var fs = new FileStream(fileName, FileMode.Create);
                var formatter = new BinaryFormatter();
                formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                formatter.Binder = new SimpleBinder();
                formatter.Serialize(fs, obj);
                fs.Close();
            }
            catch (Exception ex)
            {
                // Unlike Deserialize, errors here are always shown to the user.
                MessageBox.Show(ex.Message, "Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
