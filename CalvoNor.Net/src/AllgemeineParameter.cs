/*
 * Holds application-wide state in static fields: preferences, global settings, the user kind,
 * customer types, the five price-factor tables and the ordered list of product descriptions. Load
 * fills this state in a fixed order. It must run before DatenbankPfad or anything else that reads
 * Einstellungen or GlobalSettings is used. Price-factor tables are found by scanning the database
 * folder for files whose names end in a type code, taking the newest match, and
 * SetzePreisFaktorenTabelle routes each one into its static field. In service mode,
 * PreisfaktorenEinlesenFürService reloads the tables per customer and path, and skips the reload
 * when neither has changed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace CalvoNor.Net
{
    internal static class AllgemeineParameter
    {
        /// <summary>
        /// This path is relative to the Personal special folder; HoleStandardPfad combines the two
        /// outside server mode.
        /// </summary>
        private const string m_StandardDatenbankPfad = @"Winpoly.Net\Database";

        public static Preferences Einstellungen;
        public static GlobalSettings GlobalSettings;

        public static KundentypenDataTable Kundentypen;
        /// <summary>
        /// These five are filled through SetzePreisFaktorenTabelle with the code that matches their
        /// suffix (AN, CA, VB, AC, RP). Each is null when no file for its code was found in the
        /// searched folder, or when loading that file threw.
        /// </summary>
        public static KundenfaktorenDataTable KundenfaktorenAN;
        public static KundenfaktorenDataTable KundenfaktorenCA;
        public static KundenfaktorenDataTable KundenfaktorenVB;
        public static KundenfaktorenDataTable KundenfaktorenAC;
        public static KundenfaktorenDataTable KundenfaktorenRP;
        /// <summary>
        /// Only PreisfaktorenEinlesen sets this, from the second-newest RP file in the folder. It
        /// does so when the loaded RP table's customer ID has a particular prefix and the user-kind
        /// check used there returns false.
        /// </summary>
        public static KundenfaktorenDataTable KundenfaktorenRPAlternativ;

        public static GlobalUnitSystemManager GlobalUnitSystemManager;

        /// <summary>
        /// Load records its argument here, but Load itself branches on the argument, not on this
        /// field.
        /// </summary>
        public static bool IstServiceMode;

        /// <summary>
        /// Schaltet die Grenzprüfungen der Berechnungen aus (Datenexport).
        /// </summary>
        public static bool GrenzenDeaktivieren;

        /// <summary>
        /// Lässt IstEvbetoBenutzer false liefern, solange gesetzt (Typenliste des Services für Standardbenutzer).
        /// </summary>
        public static bool StandardBenutzerErzwingen;

        public static MaterialWärmeLeitfähigkeitKonstanten WärmeleitfähigkeitKonstanten;

        /// <summary>
        /// Stays Standard until Load decides the user kind from whether the customer overview file
        /// exists.
        /// </summary>
        public static User Benutzer = User.Standard;

        public const double StandardDifferenzdruck = 0;

        /// <summary>
        /// Only set true when Load deserializes a customer-types file. The service-mode and
        /// selectable-price branches set it false, and a failed lookup leaves it unchanged.
        /// </summary>
        public static bool KundentypenVorhanden = false;
        private static string m_KundentypenFilename = "";
        /// <summary>
        /// Load sets this true exactly when it moves Benutzer away from User.Standard.
        /// </summary>
        public static bool PreiseWählbar = false;

        internal static string StandardDatenbankPfad
        {
            // Reads Utilities.IstServerBetrieb on every access, so the result follows the current
            // mode: the executable's folder in server mode, otherwise a folder under the Personal
            // special folder.
            get { return HoleStandardPfad(Utilities.IstServerBetrieb); }
        }

        public static double level
        {
            get
            {
                // Returns 0 until Load has created Einstellungen, so the level can be read before
                // start-up finishes.
                if (Einstellungen == null)
                {
                    return 0;
                }
                return Einstellungen.Level;
            }
        }

        public static string KundentypenFilename
        {
            get { return m_KundentypenFilename; }
            set
            {
                if (m_KundentypenFilename != value)
                {
                    m_KundentypenFilename = value;    
                }
            }
        }

        public enum User
        {
            Standard,
            Evbeto
        }

        /// <summary>
        /// The order set in the static constructor is the lookup order for the product searches in
        /// Utilities, where the first matching description wins. Load may insert one more entry at
        /// index 3, and the cast it uses there relies on this object being a List.
        /// </summary>
        public static readonly IEnumerable<IProduktbeschreibung> Produktbeschreibungen;      

        static AllgemeineParameter()
        {
            List<IProduktbeschreibung> produktbeschreibungen = new List<IProduktbeschreibung>();
            // The field is assigned before the Add calls, so the readonly field and the local name
            // the same list and the calls fill it in place.
            Produktbeschreibungen = produktbeschreibungen;
            produktbeschreibungen.Add(VapoblocProduktBeschreibung.Instance);
            produktbeschreibungen.Add(PlattentauscherProduktBeschreibung.Instance);
            produktbeschreibungen.Add(GegenstromProduktBeschreibung.Instance);
            produktbeschreibungen.Add(AccublocProduktBeschreibung.Instance);
            produktbeschreibungen.Add(SoftcoolProduktBeschreibung.Instance);
            produktbeschreibungen.Add(SoftcoolDatacenterProduktBeschreibung.Instance);
            produktbeschreibungen.Add(GDProduktBeschreibung.Instance);            
        }

        public static bool IstEvbetoBenutzer()
        {
            return Benutzer == User.Evbeto && !StandardBenutzerErzwingen;
        }

        public static string CurrentUserPath
        {
            // Per-user roaming application-data folder with a fixed vendor subfolder; the folder
            // is only combined here, not created.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Evbeto AG\Winpoly"); }
        }

        public static string CurrentCommonApplicationData
        {
            // Machine-wide counterpart of CurrentUserPath, shared by all users; this folder is
            // also only combined, not created.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Evbeto AG\Winpoly"); }
        }

        public static string DatenbankPfad
        {
            get
            {
                // Server mode takes the path from GlobalSettings and desktop mode from
                // Einstellungen. Whichever object the mode needs must already be set by Load, or
                // the member access throws NullReferenceException. A null or empty configured path
                // falls back to StandardDatenbankPfad.
                if (Utilities.IstServerBetrieb)
                {
                    if (!String.IsNullOrEmpty(GlobalSettings.DatenbankPfad))
                    {
                        return GlobalSettings.DatenbankPfad;
                    }
                }
                else
                {
                    if (!String.IsNullOrEmpty(Einstellungen.Datenbankpfad))
                    {
                        return Einstellungen.Datenbankpfad;
                    }
                }
                return StandardDatenbankPfad;
            }
        }

        internal static string HoleDatenbankPfad(string defaultPfad, string benutzerPfad)
        {
            // Returns benutzerPfad unless it is null or empty, so an empty user setting means the
            // default: HoleDatenbankPfad("D", "") gives "D".
            if (!String.IsNullOrEmpty(benutzerPfad))
            {
                return benutzerPfad;
            }
            return defaultPfad;
        }

        internal static string HoleStandardPfad(bool istServerBetrieb)
        {
            // The mode comes in as a parameter, so callers can get the standard path for either
            // mode regardless of the current IstServerBetrieb.
            if (istServerBetrieb)
            {
                return Application.StartupPath;
            }
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), m_StandardDatenbankPfad);
        }

        public static bool IstDatenbankPfadStandard
        {
            get
            {                
                // Compares case-insensitively under the invariant culture, so a configured path
                // that differs from the standard path only in letter case still counts as
                // standard.
                return String.Compare(StandardDatenbankPfad, DatenbankPfad, true, CultureInfo.InvariantCulture) == 0;
            }
        }

        public static bool IstDatenbankPfadVorhanden
        {
            get
            {
                // Any exception turns into false instead of propagating, including one from
                // reading DatenbankPfad before Load.
                try
                {
                    if (Directory.Exists(DatenbankPfad))
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
                return false;
            }
        }

        /// <summary>
        /// This file decides the user kind in Load: when present (outside service mode) the user
        /// becomes Evbeto and prices are selectable.
        /// </summary>
        private static bool IstKundenübersichtVorhanden
        {
            get
            {
                try
                {
                    if (IstDatenbankPfadVorhanden)
                    {
                        return File.Exists(Path.Combine(DatenbankPfad, "Kundenübersicht\\Kunden.DAT"));
                    }
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Order matters: preferences first, since the unit manager needs UnitSystemId and
        /// DatenbankPfad needs Einstellungen; the user kind must be set before price factors are
        /// read, because PreisfaktorenEinlesen asks IstEvbetoBenutzer.
        /// </summary>
        public static bool Load(bool showErrorMessageBox, bool isServiceMode)
        {
            IstServiceMode = isServiceMode;
            // Service mode skips the stored preferences and starts from defaults;
            // showErrorMessageBox is only passed on to deserialization.
            Einstellungen = !isServiceMode ? Preferences.Deserialize(showErrorMessageBox) : new Preferences();
            // The manager is created only on the first Load; later calls keep it even if
            // UnitSystemId has changed.
            if (GlobalUnitSystemManager == null)
            {
                GlobalUnitSystemManager = new GlobalUnitSystemManager(Einstellungen.UnitSystemId);
            }
            GlobalSettings = new GlobalSettings(isServiceMode);

            // Outside service mode, an extra counterflow description is inserted when both the
            // RekPlusUtilities DLL check and the customer overview file succeed. It goes in at
            // index 3 of the seven-entry list, ahead of the entry that was fourth, so lookups try
            // it first.
            if (isServiceMode)
            {
                Einstellungen.CultureID = "en-en";
            }
            else if (RekPlusUtilities.IstRekPlusDllVorhanden() && IstKundenübersichtVorhanden)
            {
                ((List<IProduktbeschreibung>)Produktbeschreibungen).Insert(3, GegenstromProduktBeschreibung.RekPlusDllInstance);
            }

            try
            {
                // IstKundenübersichtVorhanden is evaluated again here, so it re-checks the file
                // system rather than reusing the earlier result.
                if (!isServiceMode && IstKundenübersichtVorhanden)
                {
                    Benutzer = User.Evbeto;
                    PreiseWählbar = true;
                }
                else
                {
                    Benutzer = User.Standard;
                    PreiseWählbar = false;
                }                
                
                WärmeleitfähigkeitKonstanten = new MaterialWärmeLeitfähigkeitKonstanten(isServiceMode);

                // With selectable prices, no factor file is read here. Service mode passes a null
                // path, so HolePreisFaktorenDatei returns null for every type and all five tables
                // become null until PreisfaktorenEinlesenFürService loads them per customer.
                // Otherwise the newest file of each type in DatenbankPfad is loaded, with no
                // customer prefix applied.
                if (PreiseWählbar)
                {
                    KundenfaktorenAN = null;
                    KundenfaktorenAN = null;
                    KundenfaktorenAN = null;
                    KundenfaktorenAN = null;
                }
                else if (isServiceMode)
                {
                    PreisfaktorenEinlesen(null, null);                    
                }
                else
                {
                    PreisfaktorenEinlesen(null, DatenbankPfad);
                }

                // Customer types are looked up only in desktop mode without selectable prices.
                if (isServiceMode)
                {
                    KundentypenFilename = "";
                    KundentypenVorhanden = false;                    
                }
                else if (PreiseWählbar)
                {
                    KundentypenVorhanden = false;
                }
                else
                {
                    try
                    {
                        string dateiName = null;
                        if (IstDatenbankPfadVorhanden)
                        {
                            // Kunden-Dateinamen aus Datenbank einlesen
                            string[] kundentypenDateien = Directory.GetFiles(DatenbankPfad, "*GT.Dat");
                            if (kundentypenDateien.Length > 0)
                            {
                                // Takes the *GT.Dat file with the latest LastWriteTime; of two
                                // matches, the more recently written one is used.
                                dateiName = HoleNeusteDatei(kundentypenDateien);
                            }
                        }

                        // Kundentypen, the flag and the filename are set only after
                        // deserialization succeeds. Any exception is swallowed and leaves the
                        // previous customer-type state untouched.
                        if (!String.IsNullOrEmpty(dateiName))
                        {
                            Kundentypen = KundentypenDataTable.Deserialize(dateiName);
                            KundentypenVorhanden = true;
                            KundentypenFilename = dateiName;
                        }
                    }
                    catch (Exception)
                    {
                        // Kundentypen konnten nicht ermittelt werden...                 
                    }
                }
                
                // Success is reported as true; failures surface as exceptions, never as false.
                return true;
            }
            catch (Exception ex1)
            {
                // Rewraps the error as a plain Exception that carries only the original message.
                throw new Exception(ex1.Message);                
            }
        }

        internal static void PreisfaktorenEinlesen(string kundenID, string datenbankPfad)
        {
            // Spezialkunden.Clear runs before the five loads, because LadePreisfaktorenTabelle may
            // call Spezialkunden.SetzeIstTalnoLia again for a loaded file.
            Spezialkunden.Clear();
            LadePreisfaktorenTabelle(kundenID, datenbankPfad, "AN");
            LadePreisfaktorenTabelle(kundenID, datenbankPfad, "CA");
            LadePreisfaktorenTabelle(kundenID, datenbankPfad, "VB");
            LadePreisfaktorenTabelle(kundenID, datenbankPfad, "AC");
            LadePreisfaktorenTabelle(kundenID, datenbankPfad, "RP");

            // The alternative comes from the second-newest RP file in the same folder, searched
            // without a customer prefix. With fewer than two RP files the lookup returns null and
            // KundenfaktorenRPAlternativ is not assigned.
            if (KundenfaktorenRP != null && KundenfaktorenRP.KundenID.StartsWith("MOUKRE", StringComparison.InvariantCultureIgnoreCase) && !IstEvbetoBenutzer())
            {
                // Holle alternativ Datei...
                string alternativDatei = HolePreisFaktorenDatei(null, datenbankPfad, "RP", true);
                if (!String.IsNullOrEmpty(alternativDatei))
                {
                    KundenfaktorenRPAlternativ = KundenfaktorenDataTable.DeserializeConfident(alternativDatei);
                }
            }
        }

        internal static string LadePreisfaktorenTabelle(string kundenId, string datenbankPfad, string preisFaktorenTyp)
		{
			// Returns the path of the file used, or null when no file was found, the deserialized
			// table was null, or an exception occurred. A missing file or an exception clears that
			// type's table. A null result from DeserializeConfident returns early without calling
			// SetzePreisFaktorenTabelle.
			try
			{
				string datei = HolePreisFaktorenDatei(kundenId, datenbankPfad, preisFaktorenTyp);
				if (!String.IsNullOrEmpty(datei))
				{
					KundenfaktorenDataTable tabelle = KundenfaktorenDataTable.DeserializeConfident(datei);
					if (tabelle == null)
					{
						return null;
					}
					SetzePreisFaktorenTabelle(tabelle, preisFaktorenTyp);
					// The table is stored before this customer check. If the check or
					// SetzeIstTalnoLia throws, the catch clears the table again.
					if (Spezialkunden.IstDateiVonKunde("SEVLUZ", datei))
					{
						Spezialkunden.SetzeIstTalnoLia();
					}
				}
				else
				{
					SetzePreisFaktorenTabelle(null, preisFaktorenTyp);
				}
				return datei;
			}
			catch (Exception)
			{
				SetzePreisFaktorenTabelle(null, preisFaktorenTyp);
			}
			return null;
		}

        private static string HolePreisFaktorenDatei(string kundenId, string datenbankPfad, string preisFaktorenTyp, bool holeAlternativDatei = false)
        {
            // A null or empty path returns null at once; this is how the service-mode Load clears
            // all five tables.
            if (String.IsNullOrEmpty(datenbankPfad))
            {
                return null;
            }

            // A null customer ID becomes empty, and every file name starts with the empty string,
            // so every file of the type matches.
            if (kundenId == null)
            {
                kundenId = "";
            }

            string[] dateien;
            List<string> treffer;

            try
            {
                // The search pattern is built from the type code, e.g. "RP" gives "*RP.Dat".
                string suchPattern = "*" + preisFaktorenTyp + ".Dat";
                if (!Directory.Exists(datenbankPfad))
                {
                    return null;
                }

                dateien = Directory.GetFiles(datenbankPfad, suchPattern);
            }
            catch (Exception)
            {
                return null;
            }
            treffer = new List<string>();
            if (dateien.Length > 0)
            {
                foreach (string dateiName in dateien)
                {
                    // A file matches when its name without extension starts with the customer ID,
                    // ignoring case: kundenId "k1" matches "K1_xyzRP.Dat".
                    if (Path.GetFileNameWithoutExtension(dateiName).StartsWith(kundenId, StringComparison.InvariantCultureIgnoreCase))
                    {
                        treffer.Add(dateiName);
                    }
                }
            }
            else
            {
                treffer.AddRange(dateien);
            }

            return HoleNeusteDatei(treffer, holeAlternativDatei);
        }

        /// <summary>
        /// Returns the path with the latest LastWriteTime; on equal times, the one listed first is
        /// kept. Paths whose FileInfo throws are skipped, and null or empty input gives null.
        /// </summary>
        private static string HoleNeusteDatei(IEnumerable<string> dateien, bool holeAlternativDatei = false)
        {
            if (dateien == null)
            {
                return null;
            }

            string dateiName = null;
            DateTime? dateiZeitpunkt = null;
            var fileInfoList = new List<FileInfo>();
            foreach (string dateiPfad in dateien)
            {
                DateTime zeitpunkt;
                FileInfo info;
                try
                {
                    info = new FileInfo(dateiPfad);
                    zeitpunkt = info.LastWriteTime;
                }
                catch (Exception)
                {
                    continue;
                }
                if (dateiZeitpunkt == null || dateiZeitpunkt < zeitpunkt)
                {
                    dateiZeitpunkt = zeitpunkt;
                    dateiName = dateiPfad;
                }
                fileInfoList.Add(info);
            }
            // Sorts the collected infos by LastWriteTime ascending, drops the newest and returns
            // the one that is then last. Files written at t1 < t2 < t3 give the t2 one; with one
            // file or none the result is null.
            if (holeAlternativDatei)
            {
                // Zweitneuste Datei, falls nicht vorhanden, 
                // wird null zurückgegeben
                try
                {
                    fileInfoList.Sort(((p1, p2) => DateTime.Compare(p1.LastWriteTime, p2.LastWriteTime)));
                    if (fileInfoList.Count > 1)
                    {
                        fileInfoList.RemoveAt(fileInfoList.Count - 1);
                        return Path.Combine(fileInfoList[fileInfoList.Count - 1].DirectoryName, fileInfoList[fileInfoList.Count - 1].Name);
                    }
                }
                catch (Exception)
                {
                    return null;
                }
                return null;
            }
            return dateiName;
        }

        internal static void PreisfaktorenEinlesenFürService(string kundenID, string dataPath)
        {
            // Reloads only when the customer ID or the path differs from the last call, so
            // repeated calls for the same customer reuse the loaded tables. Both remembered values
            // start as null, so a first call with two nulls loads nothing.
            if (m_CurrentKundenID != kundenID || m_CurrentDataPath != dataPath)
            {
                PreisfaktorenEinlesen(kundenID, dataPath);
                m_CurrentKundenID = kundenID;
                m_CurrentDataPath = dataPath;
            }
        }

        /// <summary>
        /// Cache key of PreisfaktorenEinlesenFürService. It is updated only after
        /// PreisfaktorenEinlesen returns, so a load that throws leaves the old key in place.
        /// </summary>
        private static string m_CurrentKundenID;
        private static string m_CurrentDataPath;

        /// <summary>
        /// Setzt die angegebene Preisfaktorentabelle in der entsprechenden Global Variable.
        /// </summary>
        internal static void SetzePreisFaktorenTabelle(KundenfaktorenDataTable tabelle, string preisFaktorenTyp)
        {
            // Any code other than these five throws NotSupportedException; passing a null tabelle
            // clears the matching field.
            switch (preisFaktorenTyp)
            {
                case ("AN"):
                    KundenfaktorenAN = tabelle;
                    break;
                case ("CA"):
                    KundenfaktorenCA = tabelle;
                    break;
                case ("VB"):
                    KundenfaktorenVB = tabelle;
                    break;
                case ("AC"):
                    KundenfaktorenAC = tabelle;
                    break;
                case ("RP"):
                    KundenfaktorenRP = tabelle;
                    break;
                default:
                    throw new NotSupportedException();
            }
        }

    }
}
