/*
 * Holds one product's input data in numbered persisted fields, exposes them through typed
 * properties, and carries many runtime-only calculation results marked NonSerialized. Deserialize
 * reads a SOAP file, and the OnDeserializing and OnDeserialized hooks rebuild runtime state: they
 * create a new HX instance and map the stored flows QtyEA and QtySA into volume or mass fields
 * according to Methode. Serialize maps those fields back before it writes. Bypass data lives in
 * Field22 to Field27, and most of its setters act only while a bypass type is stored, so the type
 * has to be set first. CopyTo and Clone duplicate an instance, HoleMöglicheTypKanten derives the
 * allowed edge values that KanteGültig checks, and BerechnePreis runs the external calculation on
 * the object itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Soap;

namespace CalvoNor.Net
{
    #region HE class

    /// <summary>
    /// Only fields without NonSerialized reach the file. OptionalField marks fields that a file may
    /// lack; those load as the type default. Formatter deserialization runs neither constructors
    /// nor field initializers, so a missing optional field does not receive the initializer value
    /// written here.
    /// </summary>
    [Serializable]
    public class HE: IProduktDatenObjekt
    {
        /// <summary>
        /// Field initializers do not run during deserialization, so this field comes back null when
        /// a file lacks it. The KundenID getter turns that null into an empty string on first read.
        /// </summary>
        [OptionalField]
        private string Field00 = "";
        public string KundenID { get { if (Field00 == null) { Field00 = ""; } return Field00; } set { Field00 = value; } }
        #region Eingabewerte
        #region allgemeine Daten

        /// <summary>
        /// Field0 to Field20 are the persisted inputs. The typed properties below only cast or copy
        /// them, and CopyTo copies them by these numbered names.
        /// </summary>
        public int Field0;
        public string Field1 = "";
        public string Field2 = "";
        public int Field3;
        public int Field4;
        public int Field5;
        public int Field6;
        public double Field7;
        public double Field8;
        public double Field9;
        public double Field10;
        public double Field11;
        public double Field12;
        public double Field13;
        public double Field14;
        public double Field15;
        /// <summary>
        /// Enth11 and Enth21 are not written to the file, but CopyTo still passes them to a copy.
        /// </summary>
        [NonSerialized]
        public double Enth11;
        [NonSerialized]
        public double Enth21;
        public double Field16;
        public double Field17;
        public double Field18;
        public double Field19;
        public double Field20;

        /// <summary>
        /// The enum is stored as a plain int and cast back without a range check, so any int
        /// round-trips unchanged.
        /// </summary>
        internal PlattentauscherTypen.Baureihe Baureihe
        {
            get { return (PlattentauscherTypen.Baureihe)Field0; }
            set { Field0 = (int)value; }
        }
        /// <summary>
        /// Write-only property. Storing a Kundentyp empties Field2, and the Evbetotyp setter
        /// empties Field1, so at most one of Gerätetyp and Spezialtyp stays set after the most
        /// recent assignment.
        /// </summary>
        public string _Kundentyp
        {
            set
            {
                Field1 = value;
                Field2 = "";
            }
        }
        /// <summary>
        /// The string holds fixed-position parts: characters 0-1, 2-3 and 5-6. Characters 5-6 are
        /// either digits or "##".
        /// </summary>
        public string Evbetotyp
        {
            get { return Field2; }
            set
            {
                Field2 = value;
                // For example, a value starting "0304x12" calls SetzeEvbetoTypFelder("03", "04",
                // "12"). With "##" at 5-6 the edge part is passed as "", which yields 0. Values
                // shorter than seven characters leave the three derived type numbers unchanged.
                // Non-digit parts make int.Parse throw from this setter.
                if (!String.IsNullOrEmpty(Field2) && Field2.Length >= 7)
                    SetzeEvbetoTypFelder(Field2.Substring(0, 2), Field2.Substring(2, 2), Field2.Substring(5, 2) == "##" ? "" : Field2.Substring(5, 2));
                // Field1 is cleared even when the new value is empty or too short to parse.
                Field1 = "";
            }
        }
        internal PlattentauscherTypen.Gehäusematerial Gehäusematerial
        {
            get { return (PlattentauscherTypen.Gehäusematerial)Field3; }
            set { Field3 = (int)value; }
        }
        internal PlattentauscherTypen.Blockmaterial Blockmaterial
        {
            get { return (PlattentauscherTypen.Blockmaterial)Field4; }
            set { Field4 = (int)value; }
        }
        /// <summary>
        /// Any nonzero stored value reads as true. The setter only ever writes 0 or 1.
        /// </summary>
        public bool ZusätzlichAbgedichtet
        {
            get { return Field5 != 0; }
            set
            {
                if (value) Field5 = 1;
                else Field5 = 0;
            }
        }
        /// <summary>
        /// Methode decides whether the persisted QtyEA and QtySA are read as volume flows or as
        /// mass flows, in both InitializeAfterLoad and Serialize.
        /// </summary>
        internal AllgemeineTypen.VolumenstromTyp Methode
        {
            get { return (AllgemeineTypen.VolumenstromTyp)Field6; }
            set { Field6 = (int)value; }
        }
        /// <summary>
        /// QtyEA and QtySA are only the persisted form of the two flows. During a session the
        /// Volumen… and Masse… fields hold the working values, and Serialize copies those back in
        /// here before writing.
        /// </summary>
        public double QtyEA
        {
            get { return Field7; }
            set
            {
                Field7 = value;
            }
        }
        public double QtySA
        {
            get { return Field8; }
            set
            {
                Field8 = value;
            }
        }
        /// <summary>
        /// The setter also writes HX.Level, so HX must exist. It does after construction and after
        /// InitializeAfterLoad. Deserialization itself fills Field9 directly and does not go
        /// through this setter.
        /// </summary>
        public double Level
        {
            set
            {
                HX.Level = value;
                Field9 = value;
            }
            get { return Field9; }
        }
        /// <summary>
        /// t11 and t21 are persisted. After loading, a value above 100 in either one zeroes both
        /// RLF11 and RLF21.
        /// </summary>
        public double t11
        {
            get { return Field10; }
            set { Field10 = value; }
        }
        public double t21
        {
            get { return Field11; }
            set { Field11 = value; }
        }
        public double RLF11
        {
            get { return Field12; }
            set { Field12 = value; }
        }
        public double RLF21
        {
            get { return Field13; }
            set { Field13 = value; }
        }
        public double Feuchte11
        {
            get { return Field14; }
            set { Field14 = value; }
        }
        public double Feuchte21
        {
            get { return Field15; }
            set { Field15 = value; }
        }

        #endregion allgemeine Daten

        #region Klappendaten

        /// <summary>
        /// Field21 to Field27 hold the bypass state as ints and doubles, and CopyTo copies them.
        /// </summary>
        public int Field21;
        public int Field22;
        public int Field23;
        public int Field26;
        public double Field27;

        /// <summary>
        /// Setting true also stores 0 in Field22, which removes the bypass type. MitBypass then
        /// reads false, and the bypass setters below stop taking effect. Setting false leaves
        /// Field22 as it is.
        /// </summary>
        public bool ZweiTauscherImGegensinn
        {
            get { return Field21 != 0; }
            set
            {
                if (value)
                {
                    Field21 = 1;
                    Field22 = 0;
                }
                else
                    Field21 = 0;
            }
        }
        /// <summary>
        /// True for any nonzero type code, so every bypass-dependent property keys off Field22
        /// alone.
        /// </summary>
        public bool MitBypass
        {
            get { return Field22 != 0; }
        }
        internal BypassTypen.BypassTyp BypassTyp
        {
            get { return (BypassTypen.BypassTyp)Field22; }
            set { Field22 = (int)value; }
        }

        /// <summary>
        /// Both properties compare the raw code directly: 1 for BypassInFortluft and 2 for
        /// BypassInAussenluft.
        /// </summary>
        public bool BypassInFortluft { get { return Field22 == 1; } }
        public bool BypassInAussenluft { get { return Field22 == 2; } }
        /// <summary>
        /// The getter is false whenever there is no bypass. The setter ignores values while
        /// MitBypass is false, so the bypass type must be stored before this is set.
        /// </summary>
        public bool BypassMitte
        {
            get { return MitBypass && (Field23 != 0); }
            set
            {
                if (MitBypass)
                {
                    if (value) Field23 = 1; else Field23 = 0;
                }
            }
        }

        /// <summary>
        /// The storage is inverted: Field24 == 0 means true. Without a bypass the getter reports
        /// true no matter what Field24 holds, and the setter does nothing.
        /// </summary>
        public bool BypassOhneBlech
        {
            get { return (!MitBypass) || (Field24 == 0); }
            set
            {
                if (MitBypass)
                {
                    if (value) Field24 = 0; else Field24 = 1;
                }
            }
        }

        /// <summary>
        /// Same inverted scheme as BypassOhneBlech, using Field25.
        /// </summary>
        public bool BypassOhneKlappe
        {
            get { return (!MitBypass) || (Field25 == 0); }
            set
            {
                if (MitBypass)
                {
                    if (value) Field25 = 0; else Field25 = 1;
                }
            }
        }

        /// <summary>
        /// The -1 initializers apply only to new instances. A file without these fields loads them
        /// as 0.
        /// </summary>
        [field: OptionalField]
        public double Case2Field7 = -1;
        [field: OptionalField]
        public double Case2Field8 = -1;
        /// <summary>
        /// The default 1 makes BypassOhneBlech and BypassOhneKlappe read false on a new instance
        /// that has a bypass.
        /// </summary>
        public int Field24 = 1;
        public int Field25 = 1;

        /// <summary>
        /// True only while a bypass exists and Field26 is exactly 1. The setter is ignored without
        /// a bypass.
        /// </summary>
        public bool BypasslängeErfasst
        {
            get { return MitBypass && (Field26 == 1); }
            set 
            {
                if (MitBypass)
                {
                    if (value) Field26 = 1; else Field26 = 0;
                }
            }
        }
        /// <summary>
        /// Without a bypass the getter returns 0 and writes are dropped. A length stored earlier
        /// stays in Field27 and shows up again once a bypass type is set.
        /// </summary>
        public double ErfassteBypasslänge
        {
            get { if (MitBypass) return Field27; else return 0; }
            set { if (MitBypass) Field27 = value; }
        }

        #endregion Klappendaten

        #region nVapo

        /// <summary>
        /// A file that lacks Case2Field10 to Case2Field15 loads them as 0, not as these initializer
        /// values. After loading, a value above 100 in Case2Field10 or Case2Field11 zeroes both
        /// Case2Field12 and Case2Field13.
        /// </summary>
        [field: OptionalField]
        public double Case2Field10 = -274;
        [field: OptionalField]
        public double Case2Field11 = -274;
        [field: OptionalField]
        public double Case2Field12 = -1;
        [field: OptionalField]
        public double Case2Field13 = -1;
        [field: OptionalField]
        public double Case2Field14 = -1;
        [field: OptionalField]
        public double Case2Field15 = -1;

        #endregion

        #region Daten für die Konstruktionszeichnung

        /// <summary>
        /// Persisted, but the constructor and InitializeAfterLoad both set FlanschBreite to 25. A
        /// stored value therefore does not survive loading.
        /// </summary>
        public double Field28 = 25;

        public double FlanschBreite
        {
            get { return Field28; }
            set { Field28 = value; }
        }

        #endregion

        #region Was wird berechnet?

        /// <summary>
        /// Files that lack this field load it as false.
        /// </summary>
        [OptionalField]
        private bool Field29;

        public bool WirkungsgradTrocken
        {
            get { return Field29; }
            set
            {
                Field29 = value;
            }
        }

        #endregion

        #endregion Eingabewerte

        #region Umlösungen

        /// <summary>
        /// Solutions are never persisted. Loading and CopyTo each install a fresh empty collection,
        /// so a loaded or copied object has no solution until it is calculated again.
        /// </summary>
        [NonSerialized]
        internal LösungCollection Lösungen = new LösungCollection();
        /// <summary>
        /// Both properties just delegate to the collection.
        /// </summary>
        internal Lösung Lösung { get { return Lösungen.Lösung; } }
        public bool HatLösung { get { return Lösungen.HatLösung; } }

        #endregion Umlösungen

        /// <summary>
        /// Reset to "" on load and in CopyTo. It is not set anywhere in this class.
        /// </summary>
        [NonSerialized]
        public string Dateipfad = "";      // Pfad aus dem dieses PlattenT geladen worden ist
        /// <summary>
        /// Built with AllgemeineParameter.level at construction. After loading it is rebuilt from
        /// Level, and CopyTo rebuilds it from the source's HX.Level.
        /// </summary>
        [NonSerialized]
        internal HX HX = new HX(AllgemeineParameter.level);
        [NonSerialized]
        public double? TauscherBreiteT = 0;
        [NonSerialized]
        public double? TauscherBreiteC = 0;
        /// <summary>
        /// The constructor leaves only the value 0 here. InitializeAfterLoad replaces the list with
        /// an empty one, so KanteGültig returns false for every value after loading until
        /// InitialisiereKLWerte runs.
        /// </summary>
        [NonSerialized]
        public List<int> m_AlleKLWerte = new List<int>();
        [NonSerialized]
        public double Diagonale;
        [NonSerialized]
        public double GeschwindigkeitAussenluft;
        [NonSerialized]
        public double GeschwindigkeitFortluft;
        /// <summary>
        /// Starts at 10 and is set back to 10 by InitializeAfterLoad.
        /// </summary>
        [NonSerialized]
        public double nWirkberOben = 10;
        #region Betriebsdaten EA, SA, FOL, AUL
        // Allgemeine Daten
        [NonSerialized]
        public double MasseAussenluft;
        [NonSerialized]
        public double VolumenAussenluftEintritt;
        [NonSerialized]
        public double VolumenFortluftEintritt;
        [NonSerialized]
        public double BetriebsvolumenAussenluftEintritt;
        [NonSerialized]
        public double BetriebsvolumenFortluftEintritt;
        [NonSerialized]
        public double VolumenAussenluftAustritt;
        [NonSerialized]
        public double VolumenFortluftAustritt;
        [NonSerialized]
        public double MasseFortluft;
        [NonSerialized]
        public double Bypassbreite;
        [NonSerialized]
        public double BypassAnströmGeschwindigkeit;
        [NonSerialized]
        public double BypassDruckverlust;
        #endregion Betriebsdaten EA, SA, FOL, AUL

        public double NettoZuluftVolumen
        {
            // Derived on every read from the inlet outdoor-air volume and DichtigkeitEATR through
            // UIUtilities. Nothing is cached.
            get { return UIUtilities.NettoZuluftVolumen(VolumenAussenluftEintritt, DichtigkeitEATR); }
        }

        #region Daten aus Berechnungen
        [NonSerialized]
        public string cTyp = "";
        /// <summary>
        /// InitializeAfterLoad sets this from maxDiagonal != 0, so a stored maximum of exactly 0
        /// counts as undefined.
        /// </summary>
        [NonSerialized]
        public bool maximaleDiagonaleDefiniert = false;          // die maximale Diagonale wird für die Solverberechnung bei falschen Eingaben so klein gesetzt, dass zum schluß eine Fehlermeldung angezeigt wird, dass keine Lösung gefunden wurde.
        [NonSerialized]
        public bool MaximaleDiagonaleZuKlein = false;
        [NonSerialized]
        public double t12;               //   Fortluft Austritt feucht
        [NonSerialized]
        public double RLF12;             //     "
        [NonSerialized]
        public double Feuchte12;         //     "
        [NonSerialized]
        public double Enth12;            //     "
        [NonSerialized]
        public bool lDruckTest=false;
        [NonSerialized]
        public double Baulänge;
        [NonSerialized]
        public double rhoEAIn;
        [NonSerialized]
        public double rhoSAIn;
        [NonSerialized]
        public double rhoEAOut;
        [NonSerialized]
        public double rhoSAOut;
        [NonSerialized]
        public double minEff=0.1;
        [NonSerialized]
        public double maxEff=99.9;
        [NonSerialized]
        public bool sucheErp2018Notwendig = true;
        [NonSerialized]
        public bool lErst=false;  //Programmsteuerung für Regelschleife ?
        [NonSerialized]
        public int nTeilDruck=0; //Übergabe Parameter teilg
        [NonSerialized]
        public bool ab_flag;
        [NonSerialized]
        public double kantl; // aktuelle kantenlaenge
        [NonSerialized]
        public double DiagonalenZuschlagFürSuche;
        [NonSerialized]
        public double v1;
        [NonSerialized]
        public double v2; //SA,EA geometrische Geschwindigkeit vor Berechnung Diagonalänge
        #endregion Daten aus Berechnungen

        #region Daten für Löseralgorithmus

        [NonSerialized]
        public double nl;     //   Anzahl der Kanäle pro Lage /G1/ /G2
        [NonSerialized]
        public double nFkFaktor;   //interpolierter nWert
        [NonSerialized]
        public double heizfl;       //   HT-Trennwandfläche
        [NonSerialized]
        public double oberfl;       //   Hilfswert f. Divisionen in Fkt.f.dUC feucht
        [NonSerialized]
        public double p;           //    Dicke des Wärmetauscherpaketes
        [NonSerialized]
        public double p1;          //    Fortluftkanalbreite
        [NonSerialized]
        public double h;           //    Höhe der Kanäle

        #endregion Daten für Löseralgorithmus

        #region Ausgabewerte
        #region Temperatur im AUL und FOL
        /// <summary>
        /// The output fields below are filled by the calculation. InitializeAfterLoad zeroes most
        /// of them, and CopyTo carries them over.
        /// </summary>
        [NonSerialized]
        public bool lFeucht;
        [NonSerialized]
        public double t22;               //   Abluft Austritt feucht
        [NonSerialized]
        public double t22Trocken;
        [NonSerialized]
        public double Enth22;            //     "
        [NonSerialized]
        public double Feuchte22;         //     "
        [NonSerialized]
        public double RLF22;             //     "
        #endregion Temperatur im AUL und FOL

        #region Durchströmungsvariablen

        [NonSerialized]
        public double DruckverlustAbluft;
        [NonSerialized]
        public double DruckverlustAussenluft;
        [NonSerialized]
        public double StandardDruckverlustAbluft;
        [NonSerialized]
        public double StandardDruckverlustAussenluft;
        [NonSerialized]
        public double DruckverlustErhöhungProzent;
        [NonSerialized]
        public double DruckverlustErhöhungAbsolut;
        [NonSerialized]
        public double DichtigkeitOACF;
        [NonSerialized]
        public double DichtigkeitEATR;
        [NonSerialized]
        public double rueckw2;
        [NonSerialized]
        public double rueckw1;
        [NonSerialized]
        public double RFZ;
        [NonSerialized]
        public int nFolKl;
        [NonSerialized]
        public int nAulKl;        //          Laeufe
        [NonSerialized]
        public double nFolKlm;    //    Strömungsw. bei Eintritt Fortluft /L10/
        [NonSerialized]
        public double nAulKlm;    //    Strömungsw. bei Eintritt Außenluft /L16/
        [NonSerialized]
        public double nFolKldm;   //   Strömungsw. bei Austritt Fortluft /L11/
        [NonSerialized]
        public double nAulKldm;   //    Strömungsw. bei Austritt Außenluft /L17/
        [NonSerialized]
        public int mx;        //           Umsetzung für Treffen der upper bound
        [NonSerialized]
        public bool TeilungNotwendig;  //       Wärmetauscher muss notwendigerweise geteilt werden wg. zu großer ASL /L2/
        [NonSerialized]
        public bool lFolAulTyp;
        [NonSerialized]
        public double rt;          //   Oeffnungswinkel in Bogenmass
        [NonSerialized]
        public double rx;
        #endregion Durchströmungsvariablen

        #region Leistungsberechnungen
        [NonSerialized]
        public double Kondensatmenge;
        [NonSerialized]
        public double Leistung;
        [NonSerialized]
        public double LeistungTrocken;
        [NonSerialized]
        public double A1;
        [NonSerialized]
        public double A2;
        [NonSerialized]
        public double PlattenabstandS1;
        [NonSerialized]
        public double PlattenabstandS2;
        [NonSerialized]
        public double AktiveBreite;
        #endregion Leistungsberechnungen
        #region Preis und Bauvarianten
        [NonSerialized]
        public double? MinAutoBypassBreite;
        [NonSerialized]
        public double kanteAUL;
        [NonSerialized]
        public double kanteFOL;
        [NonSerialized]
        public double Preis;
        [NonSerialized]
        public double Gewicht;
        [NonSerialized]
        public int HKlasseEN13053;
        [NonSerialized]
        public double LeistungsEffizienzEN13053;
        [NonSerialized]
        public bool IstErp2018Erfüllt;
        [NonSerialized]
        public double ThermischeEffizienzErp2018;
        [NonSerialized]
        public bool IstAhriZertifiziert;
        /// <summary>
        /// Checks three sources in order: a non-empty InternalProduktTyp, then the type of the
        /// current solution, then null. GetProduktTyp skips the first source.
        /// </summary>
        public string ProduktTyp { get { if (!String.IsNullOrEmpty(InternalProduktTyp)) return InternalProduktTyp; else if (this.HatLösung) return this.Lösung.Type; else return null; } }
        [NonSerialized]
        public double TotalEffektivität;
        [NonSerialized]
        public double SensibleEffektivitätFeucht;
        [NonSerialized]
        public double SensibleEffektivitätTrocken;
        [NonSerialized]
        public double LatenteEffektivität;
        [NonSerialized]
        public string Waehrung = "";
        [NonSerialized]
        public double FeuchtTemperatur12;
        [NonSerialized]
        public double FeuchtTemperatur22;
        [NonSerialized]
        public double AussenluftAbkühlung;
        [NonSerialized]
        public double Wasserbedarf;
        [NonSerialized]
        public double AbluftVerweilzeit;
        [NonSerialized]
        public double AussenluftVerweilzeit;
        [NonSerialized]
        public double Taupunkt;
        [NonSerialized]
        public double MinSoftcoolBreite;
        [NonSerialized]
        public double MaxSoftcoolBreite;
        [NonSerialized]
        public bool IstMinMaxSoftcoolBreiteBerechnet;
        [NonSerialized]
        public double SoftcoolKBreite;
        [NonSerialized]
        public double RWZ_AUL_Trocken;
        [NonSerialized]
        public double RWZ_AUL_Feucht;
        [NonSerialized]
        public double RFZ_AUL;
        [NonSerialized]
        public string m_PreisFaktorenKundenID;
        [NonSerialized]
        public DateTime? m_PreisFaktorenZuletztGeändert;
        /// <summary>Steuert ob soll die FOL Wärmetauscherbreite von Fall1 übernommen werden soll, wenn Fall2 berechnet wird</summary>
        [NonSerialized]
        public bool IstBypassbreiteÜbernommenVonFall1 = false;
        [NonSerialized]
        public int AnzahlBypassKlappenStellmotoren;

        /// <summary>
        /// Combines the ID with the last-change date only when the ID is non-empty and the date is
        /// present. The result is the ID, a space and the six-digit yyMMdd form, formatted with the
        /// invariant culture. A null ID returns null, and an ID without a date returns the ID
        /// alone.
        /// </summary>
        public string PreisFaktorenKennung
        {
            get
            {
                string t = m_PreisFaktorenKundenID;
                if (!string.IsNullOrEmpty(t) && m_PreisFaktorenZuletztGeändert.HasValue)
                {
                    t += " " + m_PreisFaktorenZuletztGeändert.Value.ToString("yyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                }
                return t;
            }
        }            

        [NonSerialized]
        public double MaxDifferenzDruck;
        [NonSerialized]
        public double? Einfriergrenze;
        #endregion Preis und Bauvarianten

        #endregion Ausgabewerte
        /// <summary>
        /// The three type numbers are not persisted. SetzeEvbetoTypFelder is their only writer, and
        /// OnDeserializedMethod rebuilds them from Evbetotyp after loading.
        /// </summary>
        [NonSerialized]
        private int m_KantenLängeTyp;
        public int KantenLängeTyp { get { return m_KantenLängeTyp; } }
        [NonSerialized]
        private int m_AbluftAbstandTyp;
        public int AbluftAbstandTyp { get { return m_AbluftAbstandTyp; } }
        [NonSerialized]
        private int m_AussenluftAbstandTyp;
        public int AussenluftAbstandTyp { get { return m_AussenluftAbstandTyp; } }

        /// <summary>
        /// When non-empty it takes priority in ProduktTyp. CopyTo copies it.
        /// </summary>
        [OptionalField]
        public string InternalProduktTyp;

        /// <summary>
        /// Spezialtyp follows Field2, which the Evbetotyp setter writes. Gerätetyp follows Field1,
        /// which _Kundentyp writes.
        /// </summary>
        public bool Spezialtyp { get { return !String.IsNullOrEmpty(Field2); } }
        public bool Gerätetyp { get { return Field1 != ""; } }
        /// <summary>
        /// Both references are optional in files. CopyTo gives the copy its own new instance of
        /// each, filled through the object's CopyTo.
        /// </summary>
        [OptionalField]
        public ProjektDaten ProjektDaten;
        [OptionalField]
        public EingebettetesDokument m_EingebettetesDokument;

        [OptionalField]
        public string m_ApplikationsVersion;
        /// <summary>
        /// This class reads it only in OnDeserializedMethod, where true forces the Vapobloc
        /// sub-type.
        /// </summary>
        [OptionalField]
        [Obsolete]
        public bool m_IstVapobloc;
        /// <summary>
        /// Readable only through UnterTyp. The constructor, Clone, SetzeUnterTyp and the loading
        /// hook are the writers shown here.
        /// </summary>
        [OptionalField]
        private PlattentauscherTypen.PlattentauscherUnterTyp m_UnterTyp = PlattentauscherTypen.PlattentauscherUnterTyp.Standard;

        internal PlattentauscherTypen.PlattentauscherUnterTyp UnterTyp
        {
            get { return m_UnterTyp; }
        }
        /// <summary>
        /// The Softcool check comes first, so a Softcool product gets 5 to 7 weeks whatever its
        /// block material. Other products with a plastic block get an open range (null, null). All
        /// remaining products get 3 to 5 weeks.
        /// </summary>
        LieferzeitInWochen IProduktDatenObjekt.StandardLieferzeitInWochen
        {
            get
            {
                if (IstSoftcoolProdukt)
                {
                    return new LieferzeitInWochen(5, 7);
                }

                if (PlattentauscherTypen.IstKunststoffBlock(Blockmaterial))
                {
                    return new LieferzeitInWochen(null, null);
                }
                else
                {
                    return new LieferzeitInWochen(3, 5);
                }
            }
        }

        /// <summary>
        /// Internal, so outside the assembly instances come from Clone or Deserialize. The
        /// enum-backed fields are set to undef through their properties, but the Gehäusetyp getter
        /// still reports Einbautyp. The list holding only 0 makes KanteGültig(0) true until
        /// InitialisiereKLWerte runs.
        /// </summary>
        internal HE(PlattentauscherTypen.PlattentauscherUnterTyp unterTyp)
        {
            m_AlleKLWerte.Clear();
            m_AlleKLWerte.Add(0);
            Blockmaterial = PlattentauscherTypen.Blockmaterial.undef;
            Gehäusematerial = PlattentauscherTypen.Gehäusematerial.undef;
            BypassKlappenmaterial = BypassTypen.BypassKlappenmaterial.undef;
            Plattenanordnung = PlattentauscherTypen.Plattenanordnung.undef;
            Gehäusetyp = PlattentauscherTypen.Gehäusetyp.undef;
            FlanschBreite = 25;
            m_UnterTyp = unterTyp;
            DifferenzDruck = 0;
        }

        /// <summary>
        /// Reads UnterTyp, Blockmaterial and Gehäusetyp, so call it after those are set. The result
        /// replaces the list rather than adding to it.
        /// </summary>
        public void InitialisiereKLWerte()
        {
            m_AlleKLWerte = HoleMöglicheTypKanten(UnterTyp, Blockmaterial, Gehäusetyp);
        }

        /// <summary>
        /// Returns an empty list for undef material, for AluminiumHydrophil under Vapobloc, and for
        /// Softcool with any other material. Vapobloc blocks take their edges from VapoblocTypen,
        /// and plastic blocks filter Kunststofftypen.AlleKanten. Everything else walks the range 2
        /// to maxKante through fixed whitelists. maxKante is 42 unless the housing is Anflanschtyp,
        /// where NTypen supplies the limit.
        /// </summary>
        internal static List<int> HoleMöglicheTypKanten(PlattentauscherTypen.PlattentauscherUnterTyp unterTyp, PlattentauscherTypen.Blockmaterial blockMaterial, PlattentauscherTypen.Gehäusetyp gehäuseTyp)
        {
            bool istAnflanschtyp = gehäuseTyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp;
            List<int> kanten = new List<int>();
            if (blockMaterial == PlattentauscherTypen.Blockmaterial.undef)
                return kanten;
            if (blockMaterial == PlattentauscherTypen.Blockmaterial.AluminiumHydrophil && unterTyp == PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc)
                return kanten;
            if (PlattentauscherTypen.IstSoftcoolProdukt(unterTyp) && blockMaterial != PlattentauscherTypen.Blockmaterial.AluminiumHydrophil)
                return kanten;
            if (PlattentauscherTypen.IstVapoblocBlock(blockMaterial))
                return VapoblocTypen.HoleAlleKanten(blockMaterial, gehäuseTyp).ToList();

            if (PlattentauscherTypen.IstKunststoffBlock(blockMaterial))
            {
                int maxKante = 42;
                if (istAnflanschtyp)
                    maxKante = NTypen.HoleMaximaleKantenlänge(blockMaterial);
                foreach (int kante in Kunststofftypen.AlleKanten)
                {
                    if (kante <= maxKante)
                        kanten.Add(kante);
                }
            }
            else
            {
                int maxKante = 42;
                if (istAnflanschtyp)
                    maxKante = NTypen.HoleMaximaleKantenlänge(blockMaterial);
                // Walkthrough for a material that reaches this loop and is neither Edelstahl nor
                // AluminiumHydrophil, with a non-Softcool product and maxKante 42: the result is 2
                // to 10, 12, 14, 16, 18, 20, 24 and 28, which is 16 values. An Anflanschtyp limit
                // of 20 drops 24 and 28.
                for (int kante = 2; kante <= maxKante; kante++)
                {
                    // Softcool products keep only 8 to 18. Because the hydrophil rule below is an
                    // else-if, it is not applied on top of this one, so after the general
                    // whitelist Softcool keeps 8, 9, 10, 12, 14, 16 and 18.
                    if (PlattentauscherTypen.IstSoftcoolProdukt(unterTyp))
                    {
                        if (kante < 8 || kante > 18)
                            continue;
                    }
                    else if (blockMaterial == PlattentauscherTypen.Blockmaterial.AluminiumHydrophil && (kante < 6 || kante > 18 || kante == 7))
                    {
                        // Non-Softcool AluminiumHydrophil keeps 6 and 8 to 18. After the general
                        // whitelist that leaves 6, 8, 9, 10, 12, 14, 16 and 18, which is eight
                        // values.
                        continue;
                    }

                    if (blockMaterial == PlattentauscherTypen.Blockmaterial.Edelstahl)
                    {
                        // Edelstahl uses its own whitelist. With the limit 42 it yields 2 to 6, 9,
                        // 10, 12, 14, 18, 20, 24 and 28, which is 13 values.
                        if ((kante >= 2 && kante <= 6) || kante == 9 || kante == 10 || kante == 12 || kante == 14 || kante == 18 || kante == 20 || kante == 24 || kante == 28)
                            kanten.Add(kante);
                    }
                    else if ((kante >= 2 && kante <= 10) || kante == 12 || kante == 14 || kante == 16 || kante == 18 || kante == 20 || kante == 24 || kante == 28)
                    {
                        kanten.Add(kante);
                    }
                }
            }
            return kanten;
        }

        public bool KanteGültig(int k)
        {
            // A plain membership test against whatever list was last installed, so the result
            // depends on whether InitialisiereKLWerte has run since construction or loading.
            return m_AlleKLWerte.Contains(k);
        }
     
        #region WinPoly 5.0 Daten

        /// <summary>
        /// Field30 to Field38 are optional, so files without them load 0 into each.
        /// </summary>
        [OptionalField]
        public int Field30;
        [OptionalField]
        public int Field31;
        [OptionalField]
        public int Field32;
        [OptionalField]
        public int Field33;
        [OptionalField]
        public int Field34;
        [OptionalField]
        public int Field35;
        [OptionalField]
        public int Field36;
        [OptionalField]
        public double Field37;
        [OptionalField]
        public int Field38;

        public double Width
        {
            get { return Field16; }
            set { Field16 = value; }
        }

        /// <summary>
        /// InitializeAfterLoad treats a value of 0 as no maximum diagonal defined.
        /// </summary>
        public double maxDiagonal
        {
            get { return Field17; }
            set { Field17 = value; }
        }

        public double maxPrLossEA
        {
            get { return Field18; }
            set { Field18 = value; }
        }

        public double maxPrLossSA
        {
            get { return Field19; }
            set { Field19 = value; }
        }

        internal BypassTypen.BypassKlappenmaterial BypassKlappenmaterial
        {
            get { return (BypassTypen.BypassKlappenmaterial)Field30; }
            set { Field30 = (int)value; }
        }

        public bool BreiteGeteilt
        {
            get { return Field31 != 0; }
            set
            {
                Field31 = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Any stored int is returned cast to the enum. PUDichtstoff is only the fallback for the
        /// catch branch.
        /// </summary>
        internal PlattentauscherTypen.Dichtstoff Dichtstoff
        {
            get
            {
                PlattentauscherTypen.Dichtstoff dichtstoff = PlattentauscherTypen.Dichtstoff.PUDichtstoff;
                try
                {
                    dichtstoff = (PlattentauscherTypen.Dichtstoff)Field32;
                }
                catch (Exception)
                {
                    dichtstoff = PlattentauscherTypen.Dichtstoff.PUDichtstoff;
                }
                return dichtstoff;
            }
            set { Field32 = (int)value; }
        }

        internal PlattentauscherTypen.Plattenanordnung Plattenanordnung
        {
            get
            {
                PlattentauscherTypen.Plattenanordnung anordnung = PlattentauscherTypen.Plattenanordnung.Stehend;
                try
                {
                    anordnung = (PlattentauscherTypen.Plattenanordnung)Field33;
                }
                catch (Exception)
                {
                    anordnung = PlattentauscherTypen.Plattenanordnung.Stehend;
                }
                return anordnung;
            }
            set { Field33 = (int)value; }
        }

        /// <summary>
        /// undef is reported as Einbautyp, so callers never read undef here. HoleMöglicheTypKanten
        /// and the bypass descriptions therefore treat an unset housing like Einbautyp.
        /// </summary>
        internal PlattentauscherTypen.Gehäusetyp Gehäusetyp
        {
            get
            {
                PlattentauscherTypen.Gehäusetyp gehäusetyp = PlattentauscherTypen.Gehäusetyp.Einbautyp;
                try
                {
                    gehäusetyp = (PlattentauscherTypen.Gehäusetyp)Field34;
                    if (gehäusetyp == PlattentauscherTypen.Gehäusetyp.undef)
                    {
                        gehäusetyp = PlattentauscherTypen.Gehäusetyp.Einbautyp;
                    }
                }
                catch (Exception)
                {
                    gehäusetyp = PlattentauscherTypen.Gehäusetyp.Einbautyp;
                }
                return gehäusetyp;
            }
            set { Field34 = (int)value; }
        }

        /// <summary>Bypass mit Umluftklappe 1= mit</summary>
        public bool MitUmluftklappe
        {
            // Only exactly 1 counts as true. The setter writes 1 or 0.
            get { return Field35 == 1; }
            set { Field35 = value ? 1 : 0; }
        }

        internal PlattentauscherTypen.SoftcoolBauform SoftcoolBauform
        {
            get { return (PlattentauscherTypen.SoftcoolBauform)Field36; }
            set { Field36 = (int)value; }
        }
    
        
        /// <summary>
        /// Set to 0 by the constructor and before each deserialization, so a file that lacks
        /// Field37 loads as 0.
        /// </summary>
        public double DifferenzDruck
        {
            get { return Field37; }
            set { Field37 = value; }
        }

        internal PlattentauscherTypen.LochbildTyp LochbildTyp
        {
            get { return (PlattentauscherTypen.LochbildTyp)Field38; }
            set { Field38 = (int)value; }
        }

        /// <summary>
        /// Runs before any fields are read from the stream. A value present in the file therefore
        /// overwrites this reset, while a missing one stays 0.
        /// </summary>
        [OnDeserializing]
        void BeforeDeserializing(StreamingContext context)
        {
            DifferenzDruck = 0;
        }

        /// <summary>
        /// Loads data from stream and deserializes using soap formatter
        /// </summary>
        /// <param name="zielpfad">path to datafile</param>
        /// <returns>HE data object</returns>
        public static HE Deserialize(string zielpfad)
        {
            HE file;
            try
            {
                FileStream s = new FileStream(zielpfad, FileMode.Open, FileAccess.Read);
                SoapFormatter sof = new SoapFormatter();
                sof.TypeFormat = FormatterTypeStyle.XsdString;
                sof.AssemblyFormat = FormatterAssemblyStyle.Simple;   // echte Assemblynamen im XML
                sof.Binder = new SimpleBinder();
                sof.SurrogateSelector = DatumSurrogat.HoleSelector();
                // OnDeserializedMethod runs inside this call, so its parse errors are also wrapped
                // by the catch below.
                file = (HE)sof.Deserialize(s);
                s.Close();
            }
            catch (Exception)
            {
                WinpolyException ex = new WinpolyException(WinpolyExceptionType.EinlesenMisslungen, zielpfad, true);
                throw ex;
            }
            return file;
        }

        /// <summary>
        /// Rebuilds every runtime-only field after loading, since deserialization leaves
        /// NonSerialized fields at their type defaults. OnDeserializedMethod calls it first. It
        /// does not fill m_AlleKLWerte; InitialisiereKLWerte must do that.
        /// </summary>
        private static void InitializeAfterLoad(HE obj)
        {
            obj.HX = new HX(obj.Level);
            // The three volume methods send the stored flows to the Volumen… fields and zero the
            // mass fields. Massenstrom does the reverse, and undef zeroes all four.
            switch (obj.Methode)
            {
                case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
                case AllgemeineTypen.VolumenstromTyp.EffektivesVolumen:
                case AllgemeineTypen.VolumenstromTyp.NennVolumen:
                    obj.VolumenFortluftEintritt = obj.QtyEA;
                    obj.VolumenAussenluftEintritt = obj.QtySA;
                    obj.MasseFortluft = 0;
                    obj.MasseAussenluft = 0;
                    break;
                case AllgemeineTypen.VolumenstromTyp.Massenstrom:
                    obj.VolumenFortluftEintritt = 0;
                    obj.VolumenAussenluftEintritt = 0;
                    obj.MasseFortluft = obj.QtyEA;
                    obj.MasseAussenluft = obj.QtySA;
                    break;
                case AllgemeineTypen.VolumenstromTyp.undef:
                    obj.VolumenFortluftEintritt = 0;
                    obj.VolumenAussenluftEintritt = 0;
                    obj.MasseFortluft = 0;
                    obj.MasseAussenluft = 0;
                    break;
            }
            obj.maximaleDiagonaleDefiniert = (obj.maxDiagonal != 0);
            // With "##" at positions 5-6, the edge values come from four-digit parts at 7-10 and
            // 12-15. The string must then be at least 16 characters long. For example, a suffix
            // "##0012x0014" gives kanteFOL 12 and kanteAUL 14.
            if ((!string.IsNullOrEmpty(obj.Field2)) && (obj.Field2.Length >= 7) && (obj.Field2.Substring(5, 2) == "##"))
            {
                obj.kanteFOL = int.Parse(obj.Field2.Substring(7, 4));
                obj.kanteAUL = int.Parse(obj.Field2.Substring(12, 4));
            }
            // Overrides any stored flange width with 25.
            obj.FlanschBreite = 25;
            obj.GeschwindigkeitAussenluft = 0;
            obj.GeschwindigkeitFortluft = 0;
            // A fresh empty collection, so HatLösung is false after loading.
            obj.Lösungen = new LösungCollection();
            obj.Dateipfad = "";
            obj.Bypassbreite = 0;
            obj.BypassAnströmGeschwindigkeit = 0;
            obj.t12 = 0;
            obj.RLF12 = 0;
            obj.Feuchte12 = 0;
            obj.Enth12 = 0;
            obj.MaximaleDiagonaleZuKlein = false;
            obj.lDruckTest = false;
            obj.TauscherBreiteT = 0;
            obj.TauscherBreiteC = 0;
            obj.rhoEAIn = 0;
            obj.rhoSAIn = 0;
            obj.lErst = false;        //Programmsteuerung für Regelschleife ?
            obj.nTeilDruck = 0; //Übergabe Parameter teilg
            obj.ab_flag = false;
            obj.kantl = 0;; // aktuelle kantenlaenge
            // Left empty, so KanteGültig rejects every value until InitialisiereKLWerte is called.
            obj.m_AlleKLWerte = new List<int>();

            obj.DiagonalenZuschlagFürSuche = 0;
            obj.v1 = 0;
            obj.v2 = 0; //SA,EA geometrische Geschwindigkeit vor Berechnung Diagonalänge

            obj.nl = 0;     //   Anzahl der Kanäle pro Lage /G1/ /G2
            obj.nFkFaktor = 0;   //interpolierter nWert
            obj.heizfl = 0;       //   HT-Trennwandfläche
            obj.oberfl = 0;       //   Hilfswert f. Divisionen in Fkt.f.dUC feucht
            obj.p = 0;           //    Dicke des Wärmetauscherpaketes
            obj.p1 = 0;          //    Fortluftkanalbreite
            obj.h = 0;           //    Höhe der Kanäle

            obj.lFeucht = false;
            obj.nWirkberOben = 10;
            obj.t22 = 0;
            obj.Enth22 = 0;
            obj.Feuchte22 = 0;
            obj.RLF22 = 0;
            obj.DruckverlustAbluft = 0;
            obj.DruckverlustAussenluft = 0;
            obj.rueckw2 = 0;
            obj.rueckw1 = 0;
            obj.nFolKl = 0;
            obj.nAulKl = 0;
            obj.nFolKlm = 0;
            obj.nAulKlm = 0;
            obj.nFolKldm = 0;
            obj.nAulKldm = 0;
            obj.mx = 0;
            obj.lFolAulTyp = false;
            obj.rt = 0;
            obj.rx = 0;
            obj.cTyp = "";
            obj.Kondensatmenge = 0;
            obj.Leistung = 0;
            obj.LeistungTrocken = 0;
            obj.A1 = 0;
            obj.A2 = 0;
            obj.RFZ = 0;
            obj.LatenteEffektivität = 0;
        }

        /// <summary>
        /// Before writing, it overwrites QtyEA and QtySA on the passed object from the working
        /// volume or mass fields chosen by Methode, so the file reflects the current flows.
        /// FileMode.Create replaces an existing file. Failures become a WinpolyException of type
        /// SchreibenMisslungen.
        /// </summary>
        public static void Serialize(HE obj, string zielpfad)
        {
            switch (obj.Methode)
            {
                case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
                case AllgemeineTypen.VolumenstromTyp.EffektivesVolumen:
                case AllgemeineTypen.VolumenstromTyp.NennVolumen:
                    obj.QtyEA = obj.VolumenFortluftEintritt;
                    obj.QtySA = obj.VolumenAussenluftEintritt;
                    break;
                case AllgemeineTypen.VolumenstromTyp.Massenstrom:
                    obj.QtyEA = obj.MasseFortluft;
                    obj.QtySA = obj.MasseAussenluft;
                    break;
                case AllgemeineTypen.VolumenstromTyp.undef:
                    obj.MasseFortluft = 0; ;
                    obj.QtySA = 0; ;
                    break;
            }
            try
            {
                FileStream s = new FileStream(zielpfad, FileMode.Create);
                SoapFormatter sof = new SoapFormatter();
                sof.TypeFormat = FormatterTypeStyle.XsdString;
                sof.AssemblyFormat = FormatterAssemblyStyle.Simple;   // echte Assemblynamen im XML
                sof.Binder = new SimpleBinder();
                // Writing uses no surrogate selector. Deserialize adds one when reading.
                sof.Serialize(s, obj);
                s.Close();
            }
            catch (Exception)
            {
                WinpolyException ex = new WinpolyException(WinpolyExceptionType.SchreibenMisslungen, zielpfad, true);
                throw ex;
            }
        }

        public HE Clone()
        {
            // Keeps the current sub-type.
            return Clone(m_UnterTyp);
        }

        internal HE Clone(PlattentauscherTypen.PlattentauscherUnterTyp unterTyp)
        {
            // The constructor runs fully here, unlike during deserialization, and CopyTo then
            // overwrites nearly everything.
            HE re = new HE(unterTyp);
            CopyTo(re);
            // CopyTo copied the source's sub-type, so it must be assigned again afterwards for the
            // requested one to take effect.
            re.m_UnterTyp = unterTyp;

            return re;
        }

        #region Methoden die zum ‚Vereinheitlichen’ gedacht sind

        /// <summary>
        /// BypassTyp is assigned first because the position, plate, flap and length setters are
        /// ignored unless a nonzero type is stored. If the new type is stored as 0, those values
        /// are silently dropped. A null argument throws ArgumentNullException.
        /// </summary>
        internal void SetzeBypass(BypassBeschreibung bypass)
        {
            if (bypass == null) throw new ArgumentNullException("bypass");
            this.BypassTyp = bypass.BypassTyp;
            this.BypassMitte = bypass.Mittig;
            this.BypassOhneBlech = bypass.OhneBlech;
            this.BypassOhneKlappe = bypass.OhneKlappe;
            this.MitUmluftklappe = bypass.MitUmluftKlappe;
            this.BypassKlappenmaterial = bypass.Klappenmaterial;
            this.MinAutoBypassBreite = bypass.MinAutoBypassBreite;
            // The length is written before the flag. Both writes are ignored when there is no
            // bypass.
            if (bypass.ManuelleBypassBreite != null)
            {
                this.ErfassteBypasslänge = bypass.ManuelleBypassBreite.Value;
                this.BypasslängeErfasst = true;
            }
            else
            {
                this.BypasslängeErfasst = false;
            }

        }

        /// <summary>
        /// Static version of HoleBypassBeschreibung for use without an instance. Example:
        /// Anflanschtyp with a non-plastic block and no Softcool gives klappeOhneStellmotor false
        /// and therefore NurMitKlappe. Unlike the instance method, it neither narrows the flap
        /// materials nor consults the Vapobloc-Kombi check.
        /// </summary>
        internal static BypassBeschreibung ErzeugeBypassBeschreibungOhneBypass(PlattentauscherTypen.Gehäusetyp gehäusetyp, PlattentauscherTypen.Blockmaterial blockmaterial, bool istSoftcoolProdukt)
        {
            bool klappeOhneStellmotor = (gehäusetyp != PlattentauscherTypen.Gehäusetyp.Anflanschtyp || PlattentauscherTypen.IstKunststoffBlock(blockmaterial)) && !istSoftcoolProdukt;
            var klappenMöglichkeiten = klappeOhneStellmotor ? BypassMöglichkeiten.KlappenMöglichkeitenTyp.KeineEinschränkung : BypassMöglichkeiten.KlappenMöglichkeitenTyp.NurMitKlappe;
            var bypass = new BypassBeschreibung(!istSoftcoolProdukt, true,
                  gehäusetyp != PlattentauscherTypen.Gehäusetyp.Anflanschtyp && !istSoftcoolProdukt, klappenMöglichkeiten,
                  !istSoftcoolProdukt && !(gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp),
                  false, false,
                  BypassMöglichkeiten.AlleKlappenmaterialien);
            bypass.SetzeBypass(BypassTypen.BypassTyp.OhneBypass);
            return bypass;
        }

        /// <summary>
        /// Builds the options from the current housing, block and sub-type, then loads the stored
        /// bypass state into them.
        /// </summary>
        internal BypassBeschreibung HoleBypassBeschreibung()
        {
            bool klappeOhneStellmotor = (Gehäusetyp != PlattentauscherTypen.Gehäusetyp.Anflanschtyp || PlattentauscherTypen.IstKunststoffBlock(Blockmaterial)) && !IstSoftcoolProdukt;

            var klappenMöglichkeiten = klappeOhneStellmotor ? BypassMöglichkeiten.KlappenMöglichkeitenTyp.KeineEinschränkung : BypassMöglichkeiten.KlappenMöglichkeitenTyp.NurMitKlappe;
            List<BypassTypen.BypassKlappenmaterial> materialien = BypassMöglichkeiten.AlleKlappenmaterialien;

            if (IstSoftcoolProdukt)
            {
                // Iterates over a copy because removing items from a List while enumerating it
                // throws InvalidOperationException. Softcool keeps only Alu and AluRALbeschichtet.
                foreach (BypassTypen.BypassKlappenmaterial item in new List<BypassTypen.BypassKlappenmaterial>(materialien))
                {
                    switch (item)
                    {
                        case BypassTypen.BypassKlappenmaterial.Alu:
                        case BypassTypen.BypassKlappenmaterial.AluRALbeschichtet:
                            break;
                        default:
                            materialien.Remove(item);
                            break;
                    }
                }
            }

            // Same rule as the fifth constructor argument in the static variant, plus false for a
            // Vapobloc combination as reported by HEExtensions.
            var anflanschTypOhneMotorMöglich = !IstSoftcoolProdukt && Gehäusetyp != PlattentauscherTypen.Gehäusetyp.Anflanschtyp && !HEExtensions.IstVapoblocKombi(this); 
            var bypass = new BypassBeschreibung(!IstSoftcoolProdukt, true,
                 Gehäusetyp != PlattentauscherTypen.Gehäusetyp.Anflanschtyp && !IstSoftcoolProdukt,
                 klappenMöglichkeiten,
                 anflanschTypOhneMotorMöglich,
                 false, false,
                 materialien);
            if (!MitBypass)
            {
                bypass.SetzeBypass(BypassTypen.BypassTyp.OhneBypass);
            }
            else
            {
                // The drive position and shaft are always passed as undef. The manual length is
                // passed only when BypasslängeErfasst is true, and null otherwise.
                bypass.SetzeBypass(BypassTyp, BypassOhneBlech, BypassOhneKlappe, MitUmluftklappe,
                      BypassKlappenmaterial, BypassTypen.BypassAntriebsposition.undef, BypassTypen.BypassAntriebswelle.undef,
                      BypassMitte ? BypassTypen.BypassPosition.Mittig : BypassTypen.BypassPosition.Seitlich,
                     BypasslängeErfasst ? ErfassteBypasslänge : (double?)null);
            }
            return bypass;
        }

        #endregion Methoden die zum ‚Vereinheitlichen’ gedacht sind

        /// <summary>
        /// Copies all persisted fields and most runtime results into nT. Solutions, file path,
        /// lDruckTest and lErst are not copied but reset, and HX is rebuilt. When this object has
        /// no ProjektDaten or embedded document, nT keeps whatever it already held in those fields.
        /// </summary>
        public void CopyTo(HE nT)
        {
            nT.Field00 = Field00;
            nT.Field0 = Field0;
            nT.Field1 = Field1;
            nT.Field2 = Field2;
            nT.Field3 = Field3;
            nT.Field4 = Field4;
            nT.Field5 = Field5;
            nT.Field6 = Field6;
            nT.Field7 = Field7;
            nT.Field8 = Field8;
            nT.Field9 = Field9;
            nT.Field10 = Field10;
            nT.Field11 = Field11;
            nT.Field12 = Field12;
            nT.Field13 = Field13;
            nT.Field14 = Field14;
            nT.Field15 = Field15;

            nT.Enth11 = Enth11;
            nT.Enth21 = Enth21;
            nT.Field16 = Field16;
            nT.Field17 = Field17;
            nT.Field18 = Field18;
            nT.Field19 = Field19;
            nT.Field20 = Field20;
            nT.Field21 = Field21;
            nT.Field22 = Field22;
            nT.Field23 = Field23;
            nT.Field24 = Field24;
            nT.Field25 = Field25;
            nT.Field26 = Field26;
            nT.Field27 = Field27;
            nT.Field28 = Field28;
            nT.Field29 = Field29;
            nT.Field30 = Field30;
            nT.Field31 = Field31;
            nT.Field32 = Field32;
            nT.Field33 = Field33;
            nT.Field34 = Field34;
            nT.Field35 = Field35;
            nT.Field36 = Field36;
            nT.Field37 = Field37;
            nT.Field38 = Field38;
            nT.Diagonale = Diagonale;
            nT.GeschwindigkeitAussenluft = GeschwindigkeitAussenluft;
            nT.GeschwindigkeitFortluft = GeschwindigkeitFortluft;
            // A fresh collection, so the copy must be calculated again before HatLösung is true.
            nT.Lösungen = new LösungCollection();
            nT.Dateipfad = "";
            // Built from the source's HX.Level. The Level setter keeps that equal to Field9, which
            // is copied above.
            nT.HX = new HX(HX.Level);
            nT.MasseAussenluft = MasseAussenluft;
            nT.VolumenAussenluftEintritt = VolumenAussenluftEintritt;
            nT.VolumenFortluftEintritt = VolumenFortluftEintritt;
            nT.VolumenAussenluftAustritt = VolumenAussenluftAustritt;
            nT.VolumenFortluftAustritt = VolumenFortluftAustritt;
            nT.MasseFortluft = MasseFortluft;
            nT.Bypassbreite = Bypassbreite;
            nT.BypassAnströmGeschwindigkeit = BypassAnströmGeschwindigkeit;
            nT.maximaleDiagonaleDefiniert = maximaleDiagonaleDefiniert;
            nT.MaximaleDiagonaleZuKlein = MaximaleDiagonaleZuKlein;
            nT.t12 = t12;
            nT.RLF12 = RLF12;
            nT.Feuchte12 = Feuchte12;
            nT.Enth12 = Enth12;
            nT.lDruckTest = false;
            nT.TauscherBreiteT = TauscherBreiteT;
            nT.TauscherBreiteC = TauscherBreiteC;
            nT.Baulänge = Baulänge;
            nT.rhoEAIn = rhoEAIn;
            nT.rhoSAIn = rhoSAIn;
            nT.rhoEAOut = rhoEAOut;
            nT.rhoSAOut = rhoSAOut;
            nT.lErst = false;        //Programmsteuerung für Regelschleife ?
            nT.nTeilDruck = nTeilDruck; //Übergabe Parameter teilg
            nT.ab_flag = ab_flag;
            nT.kantl = kantl; // aktuelle kantenlaenge
            // A new list, so later changes to one object's edge values do not affect the other.
            nT.m_AlleKLWerte = new List<int>(m_AlleKLWerte);
            nT.DiagonalenZuschlagFürSuche = DiagonalenZuschlagFürSuche;
            nT.v1 = v1;
            nT.v2 = v2; //SA,EA geometrische Geschwindigkeit vor Berechnung Diagonalänge
            nT.nl = nl;     //   Anzahl der Kanäle pro Lage /G1/ /G2
            nT.nFkFaktor = nFkFaktor;   //interpolierter nWert
            nT.heizfl = heizfl;       //   HT-Trennwandfläche
            nT.oberfl = oberfl;       //   Hilfswert f. Divisionen in Fkt.f.dUC feucht
            nT.p = p;           //    Dicke des Wärmetauscherpaketes
            nT.p1 = p1;          //    Fortluftkanalbreite
            nT.h = h;           //    Höhe der Kanäle
            nT.lFeucht = lFeucht;
            nT.nWirkberOben = nWirkberOben;
            nT.t22 = t22;
            nT.t22Trocken = t22Trocken;
            nT.Enth22 = Enth22;
            nT.Feuchte22 = Feuchte22;
            nT.RLF22 = RLF22;
            nT.DruckverlustAbluft = DruckverlustAbluft;
            nT.DruckverlustAussenluft = DruckverlustAussenluft;
            nT.StandardDruckverlustAussenluft = StandardDruckverlustAussenluft;
            nT.StandardDruckverlustAbluft = StandardDruckverlustAbluft;
            nT.rueckw2 = rueckw2;
            nT.RFZ = RFZ;
            nT.rueckw1 = rueckw1;
            nT.nFolKl = nFolKl;
            nT.nAulKl = nAulKl;        //          Laeufe
            nT.nFolKlm = nFolKlm;    //    Strömungsw. bei Eintritt Fortluft /L10/
            nT.nAulKlm = nAulKlm;    //    Strömungsw. bei Eintritt Außenluft /L16/
            nT.nFolKldm = nFolKldm;   //   Strömungsw. bei Austritt Fortluft /L11/
            nT.nAulKldm = nAulKldm;   //    Strömungsw. bei Austritt Außenluft /L17/
            nT.mx = mx;        //           Umsetzung für Treffen der upper bound
            nT.lFolAulTyp = lFolAulTyp;
            nT.rt = rt;          //   Oeffnungswinkel in Bogenmass
            nT.rx = rx;
            nT.cTyp = cTyp;
            nT.Kondensatmenge = Kondensatmenge;
            nT.Leistung = Leistung;
            nT.LeistungTrocken = LeistungTrocken;
            nT.A1 = A1;
            nT.A2 = A2;
            nT.PlattenabstandS1 = PlattenabstandS1;
            nT.PlattenabstandS2 = PlattenabstandS2;
            nT.AktiveBreite = AktiveBreite;
            nT.minEff = minEff;
            nT.maxEff = maxEff;
            nT.sucheErp2018Notwendig = sucheErp2018Notwendig;
            nT.MinAutoBypassBreite = MinAutoBypassBreite;
            nT.kanteAUL = kanteAUL;
            nT.kanteFOL = kanteFOL;
            nT.Preis = Preis;
            nT.Waehrung = Waehrung;
            nT.Gewicht = Gewicht;
            nT.TotalEffektivität = TotalEffektivität;
            nT.SensibleEffektivitätFeucht = SensibleEffektivitätFeucht;
            nT.SensibleEffektivitätTrocken = SensibleEffektivitätTrocken;
            nT.LatenteEffektivität = LatenteEffektivität;
            nT.HKlasseEN13053 = HKlasseEN13053;
            nT.LeistungsEffizienzEN13053 = LeistungsEffizienzEN13053;
            nT.IstErp2018Erfüllt = IstErp2018Erfüllt;
            nT.ThermischeEffizienzErp2018 = ThermischeEffizienzErp2018;
            nT.QtyEA = QtyEA;
            nT.QtySA = QtySA;
            nT.AussenluftAbkühlung = AussenluftAbkühlung;
            nT.Wasserbedarf = Wasserbedarf;
            nT.AussenluftVerweilzeit = AussenluftVerweilzeit;
            nT.AbluftVerweilzeit = AbluftVerweilzeit;
            nT.Taupunkt = Taupunkt;
            nT.MinSoftcoolBreite = MinSoftcoolBreite;
            nT.MaxSoftcoolBreite = MaxSoftcoolBreite;
            nT.IstMinMaxSoftcoolBreiteBerechnet = IstMinMaxSoftcoolBreiteBerechnet;
            nT.SoftcoolKBreite = SoftcoolKBreite;
            nT.RWZ_AUL_Trocken = RWZ_AUL_Trocken;
            nT.RWZ_AUL_Feucht = RWZ_AUL_Feucht;
            nT.RFZ_AUL = RFZ_AUL;
            nT.m_PreisFaktorenZuletztGeändert = m_PreisFaktorenZuletztGeändert;
            nT.m_PreisFaktorenKundenID = m_PreisFaktorenKundenID;

            nT.m_AbluftAbstandTyp = m_AbluftAbstandTyp;
            nT.m_AussenluftAbstandTyp = m_AussenluftAbstandTyp;
            nT.m_KantenLängeTyp = m_KantenLängeTyp;
            nT.Case2Field7 = Case2Field7;
            nT.Case2Field8 = Case2Field8;
            nT.Case2Field10 = Case2Field10;
            nT.Case2Field11 = Case2Field11;
            nT.Case2Field12 = Case2Field12;
            nT.Case2Field13 = Case2Field13;
            nT.Case2Field14 = Case2Field14;
            nT.Case2Field15 = Case2Field15;
            nT.InternalProduktTyp = InternalProduktTyp;
            nT.m_ApplikationsVersion = m_ApplikationsVersion;

            nT.IstBypassbreiteÜbernommenVonFall1 = IstBypassbreiteÜbernommenVonFall1;
            nT.AnzahlBypassKlappenStellmotoren = AnzahlBypassKlappenStellmotoren;
            
            if (this.ProjektDaten != null)
            {
                nT.ProjektDaten = new ProjektDaten();
                this.ProjektDaten.CopyTo(nT.ProjektDaten);
            }
            if (m_EingebettetesDokument != null)
            {
                nT.m_EingebettetesDokument = new EingebettetesDokument();
                m_EingebettetesDokument.CopyTo(nT.m_EingebettetesDokument);
            }
            // Clone assigns the sub-type again after this call.
            nT.m_UnterTyp = m_UnterTyp;
            nT.DifferenzDruck = DifferenzDruck;
            nT.DruckverlustErhöhungAbsolut = DruckverlustErhöhungAbsolut;
            nT.DruckverlustErhöhungProzent = DruckverlustErhöhungProzent;
            nT.DichtigkeitEATR = DichtigkeitEATR;
            nT.DichtigkeitOACF = DichtigkeitOACF;
        }

        /// <summary>
        /// Berechnet den Preis fuer den aktuellen WP.
        /// </summary>
        /// <returns>Preisangabe.</returns>
        public ProduktPreis BerechnePreis()
        {
            try
            {
                PlattentauscherBerechnungen.Berechnen(this, EnvironmentMode.Standard, null);
                if (Preis > 0)
                {
                    return new ProduktPreis(Preis, Waehrung);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void LöscheEingebettetesDokument()
        {
            // Only the reference is dropped. A later Serialize writes no embedded document.
            m_EingebettetesDokument = null;
        }
        #region IProduktDatenObjekt Members

        public string GetProduktTyp()
        {
            // Unlike ProduktTyp, this ignores InternalProduktTyp.
            if (HatLösung) return this.Lösung.Type; else return null;
        }

        public bool IstVapoblocProdukt { get { return UnterTyp == PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc; } }

        /// <summary>
        /// These flags delegate to PlattentauscherTypen using the current sub-type, so
        /// SetzeUnterTyp changes all of them at once.
        /// </summary>
        public bool IstSoftcoolProdukt { get { return PlattentauscherTypen.IstSoftcoolProdukt(UnterTyp); } }
        public bool IstDatacenterSoftcoolProdukt { get { return PlattentauscherTypen.IstDatacenterSoftcoolProdukt(UnterTyp); } }
        public bool IstSoftcoolKühlBetrieb { get { return PlattentauscherTypen.IsSoftcoolKühlBetrieb(UnterTyp); } }

        public bool IstStandardProdukt { get { return UnterTyp == PlattentauscherTypen.PlattentauscherUnterTyp.Standard; } }

        ProjektDaten IProduktDatenObjekt.ProjektDaten { get { return this.ProjektDaten; } }

        #endregion

        /// <summary>
        /// Setzt alle Evbetotyp Felder
        /// </summary>
        /// <param name="abluftAbstand">Abluft Abstandstyp</param>
        /// <param name="zuluftAbstand">Außenluft Abstandstyp</param>
        /// <param name="kantenlänge">Kanten Längentyp</param>
        public void SetzeEvbetoTypFelder(string abluftAbstand, string zuluftAbstand, string kantenlänge)
        {
            if (!String.IsNullOrEmpty(zuluftAbstand))
                m_AussenluftAbstandTyp = int.Parse(zuluftAbstand, System.Globalization.CultureInfo.InvariantCulture);
            else
                m_AussenluftAbstandTyp = 0;
            if (!String.IsNullOrEmpty(abluftAbstand))
                m_AbluftAbstandTyp = int.Parse(abluftAbstand, System.Globalization.CultureInfo.InvariantCulture);
            else
                m_AbluftAbstandTyp = 0;
            if (!String.IsNullOrEmpty(kantenlänge))
                m_KantenLängeTyp = int.Parse(kantenlänge, System.Globalization.CultureInfo.InvariantCulture);
            else
                m_KantenLängeTyp = 0;
        }

        #region IProduktDatenObjekt Members

        public EingebettetesDokument EingebettetesDokument
        {
            get { return m_EingebettetesDokument; }
        }

        #endregion

        #region IProduktDatenObjekt Members

        public string ApplikationsVersion
        {
            get { return m_ApplikationsVersion; }
        }

        #endregion
        #region BypassTyp

        /// <summary>
        /// Changes only the sub-type field. Derived lists such as m_AlleKLWerte are not recomputed
        /// until InitialisiereKLWerte is called.
        /// </summary>
        internal void SetzeUnterTyp(PlattentauscherTypen.PlattentauscherUnterTyp plattentauscherUnterTyp)
        {
            m_UnterTyp = plattentauscherUnterTyp;
        }
        /// <summary>
        /// Runs after every field is read. InitializeAfterLoad comes first so the runtime state
        /// exists, then the non-persisted type numbers are rebuilt from Evbetotyp, then the
        /// obsolete Vapobloc flag is applied.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            InitializeAfterLoad(this);
            if (!String.IsNullOrEmpty(Evbetotyp) && Evbetotyp.Length >= 7)
                SetzeEvbetoTypFelder(Evbetotyp.Substring(0, 2), Evbetotyp.Substring(2, 2), Evbetotyp.Substring(5, 2) == "##" ? "" : Evbetotyp.Substring(5, 2));
            if (m_IstVapobloc)
            {
                m_UnterTyp = PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc;
            }
            // Example: t11 = 120 zeroes both RLF11 and RLF21, even when t21 is normal.
            if ((t11 > 100) || (t21 > 100))
            {
                RLF11 = 0;
                RLF21 = 0;
            }
            // The same rule for the second case: a value above 100 in either field zeroes both
            // Case2Field12 and Case2Field13.
            if ((Case2Field10 > 100) || (Case2Field11 > 100))
            {
                Case2Field12 = 0;
                Case2Field13 = 0;
            }

        }

        #endregion

        #endregion WinPoly 5.0 Daten
    }

    #endregion HE class
}
