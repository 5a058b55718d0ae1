using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using SWF = System.Windows.Forms;
using System.Security.Permissions;
using System.Security;

namespace CalvoNor.Net
{
	/// <summary>
    /// 
    /// WICHTIG: Alle Änderungen an Feldern in der Klasse Preferences, welche nicht [OptionalField]
    /// markiert sind, müssen in der JNI-Wrapper-Klasse Preferences_IC nachgezogen werden!
    /// 
	/// </summary>
    [Serializable]
	public class Preferences
	{
		// Called before deserialization, so that fields missing in files of
		// previous versions keep their default values.
		[OnDeserializing]
		private void BeforeDeserializing(StreamingContext context)
		{
			// Statt Defaultwert in den OptionalField-Markierungen zu verwenden, kann man also auch diese
			// Funktion verwenden
			InitOptionalFields();
		}

		/// <summary>
		/// Defaults for the optional fields. Binary deserialization runs neither the constructor
		/// nor field initializers, so only values set here survive for fields a file lacks. Faktor,
		/// KundenID, SMTPServer and EMail are not set here, so a file without them yields 0 or
		/// null.
		/// </summary>
		private void InitOptionalFields()
		{
		    WinterAussenluftTemperatur = -12d;
		    WinterAussenluftRelativeFeuchte = 90d;
		    WinterAbluftTemperatur = 22d;
		    WinterAbluftRelativeFeuchte = 40d;
		    SommerAussenluftTemperatur = 32d;
		    SommerAussenluftRelativeFeuchte = 40d;
		    SommerAbluftTemperatur = 24d;
		    SommerAbluftRelativeFeuchte = 50d;
		    MaximalerDruckverlust = 250d;

            EvbetoSachbearbeiter = null;
		    // Resolved at run time, so the default follows the current user's personal folder.
		    Speicherpfad = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            Datenbankpfad = null;
            GültigkeitInMonate = 3;
            AutomatischeUpdateSuche = true;

		    // Of the unit switches only SiKgHAktiv defaults to true. The others stay false.
		    SiKgHAktiv = true;
		}

		public string Kopf1 = "Muster AG, Musterstrasse 1, CH-0000 Musterstadt, Switzerland";
		public string Kopf2 = "Tel. 0000 (0)00 000 00 00";
		public string Kopf3 = "Fax 0000 (0)00 000 00 01";
		public double RLF = 90;
        /// <summary>
        /// Obsolete fields stay in the class because they are still part of the serialized form.
        /// </summary>
        [Obsolete]
		public double Temperatur = -11;
        [OptionalField]
        public double Faktor = 1;
		
		#region Winter,Sommer Temperatur,Feuchtewerte

        [OptionalField]
        public double WinterAussenluftTemperatur;

        [OptionalField]
        public double WinterAussenluftRelativeFeuchte;
        
        [OptionalField]
        public double WinterAbluftTemperatur;

        [OptionalField]
        public double WinterAbluftRelativeFeuchte;

        [OptionalField]
        public double SommerAussenluftTemperatur;

        [OptionalField]
        public double SommerAussenluftRelativeFeuchte;

        [OptionalField]
        public double SommerAbluftTemperatur;

        [OptionalField]
        public double SommerAbluftRelativeFeuchte;

		#endregion

        #region Suchparameter

        // Durch den Wegfall der ausschließlichen Verwendung des Wirkungsgrades wegen den
        // Hochleistungsaustauscher, welche einen Wärmebereich abdecken muss, wurde diese Wert
        // nicht mehr verwendet.
        [OptionalField]
        [Obsolete]
        public double Wirkungsgrad;

        [OptionalField]
        public double MaximalerDruckverlust;

        #endregion

        #region User Einstellungen

        // Einfluss für die Auswahl vom Rahmenmaterial.
        [OptionalField]
        public BaureihenFilter BaureihenFilter;

        [OptionalField]
        public string EvbetoSachbearbeiter;

        [OptionalField]
        [Obsolete]
        public string Gültigkeit;

        [OptionalField]
        public int GültigkeitInMonate;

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

        [OptionalField]
        public bool SiFeuchtkugelTemperaturAktiv;
        
        [OptionalField]
        public bool SiM3SAktiv;

        [OptionalField]
        public bool SiKgHAktiv;

        [OptionalField]
        public bool UsCelsiusAktiv;

        [OptionalField]
        public bool AutomatischeUpdateSuche;

        #endregion

		/// <summary>
		/// These fields have no [OptionalField], so every file read must contain them or
		/// deserialization fails.
		/// </summary>
		public string Firma;
		public string Name;
		public string Abteilung;
		public double Level;

        // Der Wert befindet sich in der neuen Datenbank bzw. im WebAccessItem
        [OptionalField]
		public string KundenID = "";

        [OptionalField]
        public string SMTPServer = "";

        [OptionalField]
		public string EMail = "";

		/// <summary>
		/// Uses the same defaults as deserialization, so new and loaded objects start alike.
		/// </summary>
		public Preferences()
		{
			// Setze die Default-Werte, welche bei den OptionalFields mitgeliefert werden.
			InitOptionalFields();
		}

        /// <summary>
        /// A missing file or any read error yields a fresh default object. A message is shown only
        /// if showErrorMessage is true.
        /// </summary>
        public static Preferences Deserialize(bool showErrorMessage)
		{
			string szFile = Path.Combine(AllgemeineParameter.CurrentUserPath, "Pref.dat");
			Preferences obj;
			if (File.Exists(szFile))
			{
				obj = new Preferences();
				try
				{
					var stream = new FileStream(szFile, FileMode.Open, FileAccess.Read);
					var formatter = new BinaryFormatter();
                    formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
                    formatter.Binder = new SimpleBinder();
					// Reading must use the same formatter settings and binder as Serialize.
					obj = (Preferences)formatter.Deserialize(stream);
					// Whatever the file holds, the returned object always ends up with an empty
					// KundenID.
					if (obj.KundenID == null)
						obj.KundenID = "";

                    // Aus Sicherheitsgründen wird eine eventuell vorhandene KundenID in der Pref.dat
                    // gelöscht, da die KundenID jetzt Session-basiert ist.
                    obj.KundenID = "";
                    
					stream.Close();
					return obj;
				}
				catch (Exception ex)
				{
					if (showErrorMessage)
					{
						SWF.MessageBox.Show(ex.Message,
                            "Winpoly.Net",
                            SWF.MessageBoxButtons.OK,
                            SWF.MessageBoxIcon.Exclamation);
					}
        			obj = new Preferences();
					return obj;
				}
			}
			Preferences newobj = new Preferences();
			return newobj;
		}

        /// <summary>
        /// Errors are shown in a message box and never passed on to the caller.
        /// </summary>
        public static void Serialize(Preferences obj)
		{
            // Fehlerquelle: File.Exitst wurde überprüft, aber dieses Verzeichnis
            // existiert möglicherweise wegen eines Fehlers nicht.
			string szFile = Path.Combine(AllgemeineParameter.CurrentUserPath, "Pref.dat");

            try
			{
                // Creating the directory first lets saving work even if the user directory does
                // not exist yet.
                if (!Directory.Exists(AllgemeineParameter.CurrentUserPath))
                {
                    Directory.CreateDirectory(AllgemeineParameter.CurrentUserPath);
                }

                // FileMode.Create overwrites an existing Pref.dat from the start.
                var fs = new FileStream(szFile, FileMode.Create);
                var formatter = new BinaryFormatter();
                formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
                formatter.Binder = new SimpleBinder();
                formatter.Serialize(fs, obj);
                fs.Close();
			}catch(Exception ex)
			{
				SWF.MessageBox.Show (ex.Message, "Winpoly.Net", SWF.MessageBoxButtons.OK, SWF.MessageBoxIcon.Exclamation);
			}
		}
	}
}
