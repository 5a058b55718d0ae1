/*
 * Holds the inputs and results for one plate heat exchanger configuration and saves and loads them
 * as SOAP files. Persisted inputs live in plain fields named FieldN and some optional extras, and
 * most typed properties only cast or map these fields. Everything marked NonSerialized is working
 * or result data that a calculation fills in. Deserialize reads a file, and the OnDeserialized
 * hook then rebuilds the transient state through InitializeAfterLoad, which also copies QtyEA and
 * QtySA into volume or mass fields according to Methode. Serialize does the reverse mapping before
 * writing. CopyTo and Clone duplicate persisted and computed values, and the bypass helpers
 * convert between the flat bypass fields and a BypassBeschreibung.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization;
using System.Globalization;

namespace CalvoNor.Net
{
	/// <summary>
	/// Zusammenfassende Beschreibung für HE.
	/// </summary>
	/// 
	[Serializable()]
	public class HE : IProduktDatenObjekt
	{
		/// <summary>
		/// Reads the current solution from Lösungen; callers should check HatLösung first, as
		/// ProduktTyp does.
		/// </summary>
		internal Lösung Lösung
		{
			get
			{
				return Lösungen.Lösung;
			}
		}

		/// <summary>
		/// Not serialized, and field initializers do not run when the formatter creates the object,
		/// so InitializeAfterLoad and CopyTo each assign a fresh empty collection.
		/// </summary>
		[NonSerialized]
		internal LösungCollection Lösungen = new LösungCollection();

		public bool HatLösung
		{
			get
			{
				return Lösungen.HatLösung;
			}
		}

		#region Invariante Felder für serialisierung
		/// <summary>
		/// Not saved; InitializeAfterLoad and CopyTo reset it to an empty string.
		/// </summary>
		[NonSerialized]
		public string Dateipfad = "";

		

		[OptionalField()]
		private string Field00 = "";
		public String KundenID
		{
			get
			{
				// Field00 is optional, so a file written without it loads as null; the getter
				// turns that into an empty string and stores it back.
				if (Field00 == null) { Field00 = ""; }
				return Field00;
			}
			set
			{
				Field00 = value;
			}
		}

		/// <summary>
		/// When non-empty it overrides the solution's type in ProduktTyp; CopyTo carries it over
		/// unchanged.
		/// </summary>
		[OptionalField()]
		public string InternalProduktTyp; //Do not use this member directly

		/// <summary>
		/// Stores the Baureihe enum as an int; the Baureihe property casts to and from it.
		/// </summary>
		public int Field0;

		internal PlattentauscherTypen.Baureihe Baureihe
		{
			get
			{
				return (PlattentauscherTypen.Baureihe)this.Field0;
			}
			set
			{
				Field0 = (int)value;
			}
		}

		/// <summary>
		/// Field1 and Field2 are kept mutually exclusive by the setters of _Kundentyp and
		/// Evbetotyp, because setting one empties the other. Gerätetyp tests Field1 and Spezialtyp
		/// tests Field2.
		/// </summary>
		public string Field1 = "";
		public string Field2 = "";

		/// <summary>
		/// Write-only. It empties Field2 but leaves AbluftAbstandTyp, AussenluftAbstandTyp and
		/// KantenLängeTyp as an earlier Evbetotyp left them.
		/// </summary>
		public string _Kundentyp //set where neccessary
		{
			set
			{
				this.Field1 = value;
				this.Field2 = "";
			}
		}

		public string Evbetotyp
		{
			get
			{
				return Field2;
				}
			set
			{
				this.Field2 = value;
				// Characters 0-1 go to abluftAbstand, 2-3 to zuluftAbstand and 5-6 to kantenlänge;
				// "##" at 5-6 passes null, which yields KantenLängeTyp 0. Example: "0305-12" gives
				// 3, 5 and 12. A shorter string is stored but leaves the parsed numbers unchanged.
				// Non-digits make int.Parse throw after Field2 is assigned but before Field1 is
				// cleared.
				if (!string.IsNullOrEmpty(Field2) && Field2.Length >= 7) //Enough length to contain abluftAbstandTyp, zuluftAbstandTyp and kantenlängenTyp
				{
					SetzeEvbetoTypFelder(this.Field2.Substring(0, 2), this.Field2.Substring(2, 2), this.Field2.Substring(5, 2) == "##" ? null : this.Field2.Substring(5, 2));
				}
				this.Field1 = "";
			}
		}

		/// <summary>
		/// Optional fields load as null from files written without them; CopyTo makes new instances
		/// of both objects when they are present.
		/// </summary>
		[OptionalField()]
		public ProjektDaten ProjektDaten;
		[OptionalField()]
		public EingebettetesDokument m_EingebettetesDokument;
		[OptionalField()]
		public string m_ApplikationsVersion;

		/// <summary>
		/// When a loaded file has this set, OnDeserializedMethod switches m_UnterTyp to Vapobloc.
		/// </summary>
		[Obsolete()]
		[OptionalField()]
		public bool m_IstVapobloc;

		/// <summary>
		/// Set by the constructor, Clone and SetzeUnterTyp; a file without it loads the enum's zero
		/// value unless m_IstVapobloc overrides it.
		/// </summary>
		[OptionalField()]
		private PlattentauscherTypen.PlattentauscherUnterTyp m_UnterTyp;

		internal PlattentauscherTypen.PlattentauscherUnterTyp UnterTyp
		{
			get { return this.m_UnterTyp; }
		}

		/// <summary>
		/// Stores the Gehäusematerial enum as an int; the constructor starts it at undef.
		/// </summary>
		public int Field3;

		internal PlattentauscherTypen.Gehäusematerial Gehäusematerial
		{
			get
			{
				return (PlattentauscherTypen.Gehäusematerial)this.Field3;
			}
			set
			{
				this.Field3 = (int)value;
			}
		}

		/// <summary>
		/// Stores the Blockmaterial enum as an int; its value drives HoleKLWerte, the delivery time
		/// and the flap options.
		/// </summary>
		public int Field4;

		internal PlattentauscherTypen.Blockmaterial Blockmaterial
		{
			get
			{
				return (PlattentauscherTypen.Blockmaterial)this.Field4;
			}
			set
			{
				this.Field4 = (int)value;
			}
		}

		/// <summary>
		/// Any non-zero value reads as true, while the setter writes only 1 or 0.
		/// </summary>
		public int Field5;

		/// <summary>
		/// Gibt an, ob der Tauscher zusätzlich zum Sitz mit Dichtband o.Ä, abgedichtet ist
		/// </summary>
		/// <remarks>
		/// Sie wird nur bei der Berechnung des Gewichts verwendet,
		/// muss hier also auch hin.
		/// </remarks>
		public bool ZusätzlichAbgedichtet
		{
			get
			{
				return this.Field5 != 0; 
			}
			set
			{
				if (value)
					this.Field5 = 1; 
				else
					this.Field5 = 0; 
			}
		}

		/// <summary>
		/// Methode decides, in InitializeAfterLoad and Serialize, whether QtyEA and QtySA are
		/// handled as volumes or as masses.
		/// </summary>
		public int Field6;

		internal AllgemeineTypen.VolumenstromTyp Methode
		{
			get
			{
				return (AllgemeineTypen.VolumenstromTyp)this.Field6;
			}
			set
			{
				this.Field6 = (int)value;
			}
		}

		/// <summary>
		/// On load QtyEA is copied into VolumenFortluftEintritt or MasseFortluft according to
		/// Methode, and Serialize copies the working value back before writing.
		/// </summary>
		public double Field7;

		public double QtyEA
		{
			get
			{
				return this.Field7;
			}
			set
			{
				this.Field7 = value;
			}
		}

		/// <summary>
		/// QtySA maps to VolumenAussenluftEintritt or MasseAussenluft in the same way.
		/// </summary>
		public double Field8;

		public double QtySA
		{
			get
			{
				return this.Field8;
			}
			set
			{
				this.Field8 = value;
			}
		}

		public double Field9;

		/// <summary>
		/// New objects build it from AllgemeineParameter.level; after loading, InitializeAfterLoad
		/// rebuilds it from the saved Level, because the initializer does not run then.
		/// </summary>
		[NonSerialized]
		internal HX HX = new HX(AllgemeineParameter.level);

		public double Level
		{
			get
			{
				return this.Field9;
			}
			set
			{
				// HX is updated together with Field9 so that both hold the same level; assigning
				// Field9 directly leaves HX unchanged.
				this.HX.Level = value;
				this.Field9 = value;
			}
		}

		public double Field10;

		public double t11
		{
			get
			{
				return this.Field10;
			}
			set
			{
				this.Field10 = value;
			}
		}

		public double Field11;

		public double t21
		{
			get
			{
				return this.Field11;
			}
			set
			{
				this.Field11 = value;
			}
		}

		/// <summary>
		/// OnDeserializedMethod zeroes Field12 and Field13 when t11 or t21 exceeds 100.
		/// </summary>
		public double Field12;

		public double RLF11
		{
			get
			{
				return this.Field12;
			}
			set
			{
				this.Field12 = value;
			}
		}

		public double Field13;

		public double RLF21
		{
			get
			{
				return this.Field13;
			}
			set
			{
				this.Field13 = value;
			}
		}

		public double Field14;

		public double Feuchte11
		{
			get
			{
				return this.Field14;
			}
			set
			{
				this.Field14 = value;
			}
		}

		public double Field15;

		public double Feuchte21
		{
			get
			{
				return this.Field15;
			}
			set
			{
				this.Field15 = value;
			}
		}

		/// <summary>
		/// Not saved, yet CopyTo copies both values.
		/// </summary>
		[NonSerialized]
		public double Enth11;
		[NonSerialized]
		public double Enth21;

		public EingebettetesDokument EingebettetesDokument
		{
			get { return m_EingebettetesDokument; }
		}

		public double Field16;

		public double Width
		{
			get
			{
				return this.Field16;
			}
			set
			{
				this.Field16 = value;
			}
		}

		public double Field17;

		public double maxDiagonal
		{
			get
			{
				return this.Field17;
			}
			set
			{
				this.Field17 = value;
			}
		}

		public double Field18;

		public double maxPrLossEA
		{
			get
			{
				return this.Field18;
			}
			set
			{
				this.Field18 = value;
			}
		}

		public double Field19;

		public double maxPrLossSA
		{
			get
			{
				return this.Field19;
			}
			set
			{
				this.Field19 = value;
			}
		}

		public double Field20;

		public int Field21;

		/// <summary>
		/// Geben an, ob zwei Tauscher hintereinander im Gegensinn verwendet werden soll
		/// </summary>
		/// <remarks>
		/// Wird verwendet, um die Bausweise zu kennzeichnen.
		/// Ebenso wird bei der Angebotserstellung für die Ausgabe des Freitextfensters für den Roboter verwendet.
		/// </remarks>
		public bool ZweiTauscherImGegensinn
		{
			get
			{ 
				return Field21 != 0;
			}
			set 
			{
				if (value)
				{
					Field21 = 1;
					Field22 = 0; //Wenn zwei Tauscher im Gegensinn, dann kein Bypass
				}
				else
				{
					Field21 = 0;
				}
			}
		}

		/// <summary>
		/// Stores the BypassTyp enum as an int. Zero makes MitBypass false, 1 and 2 are tested by
		/// BypassInFortluft and BypassInAussenluft, and setting ZweiTauscherImGegensinn to true
		/// resets it to 0.
		/// </summary>
		public int Field22;

		public bool MitBypass { get { return Field22 != 0; } }

		internal BypassTypen.BypassTyp BypassTyp
		{
			get { return (BypassTypen.BypassTyp)Field22; }
			set { Field22 = (int)value; }
		}

		public bool BypassInFortluft { get { return Field22 == 1; } }
		public bool BypassInAussenluft { get { return Field22 == 2; } }

		/// <summary>
		/// While MitBypass is false, the setters of BypassMitte, BypassOhneBlech, BypassOhneKlappe,
		/// BypasslängeErfasst and ErfassteBypasslänge do nothing, and their getters return false,
		/// true, true, false and 0. BypassTyp must therefore be set before them, as SetzeBypass
		/// does.
		/// </summary>
		public int Field23;

		public bool BypassMitte
		{ get { return MitBypass && Field23 != 0; }
			set
			{
				if (MitBypass)
				{
					if (value)
						Field23 = 1;
					else
						Field23 = 0;
				}
			}
		}

		/// <summary>
		/// Inverted flag: 0 means BypassOhneBlech, and the default 1 means a bypass with sheet.
		/// </summary>
		public int Field24 = 1;

		public bool BypassOhneBlech
		{
			get { return !MitBypass || Field24 == 0; }
			set
			{
				if (MitBypass)
				{
					if (value)
						Field24 = 0;
					else
						Field24 = 1;
				}
			}
		}

		/// <summary>
		/// Inverted like Field24: 0 means BypassOhneKlappe, and the default 1 means with flap.
		/// </summary>
		public int Field25 = 1;

		public bool BypassOhneKlappe
		{
			get { return !MitBypass || Field25 == 0; }
			set
			{
				if (MitBypass)
				{
					if (value)
						Field25 = 0;
					else
						Field25 = 1;
				}
			}
		}

		/// <summary>
		/// BypasslängeErfasst tests for exactly 1, unlike the non-zero tests used by the other
		/// flags.
		/// </summary>
		public int Field26;

		// Achtung. Dieses Feld ist sehr irreführend benannt. es wird nur für die Bypasslänge benutzt, nicht für die Bypassbreite
		public bool BypasslängeErfasst
		{
			get { return MitBypass && Field26 == 1; }
			set
			{
				if (MitBypass)
				{
					if (value)
						Field26 = 1;
					else
						Field26 = 0;
				}
			}
		}

		/// <summary>
		/// ErfassteBypasslänge reports 0 without a bypass, even if Field27 still holds an earlier
		/// length.
		/// </summary>
		public double Field27;

		// Achtung. Dieses Feld ist sehr irreführend benannt. es wird nur für die Bypasslänge benutzt, nicht für die Bypassbreite
		public double ErfassteBypasslänge
		{
			get
			{
				if (MitBypass)
					return Field27;
				else
					return 0;
			}
			set
			{
				if (MitBypass)
				{
					Field27 = value;
				}
			}
		}

		/// <summary>
		/// InitializeAfterLoad sets FlanschBreite back to 25 on every load, so a different saved
		/// value does not survive loading.
		/// </summary>
		public double Field28 = 25;

		public double FlanschBreite
		{
			get { return Field28; }
			set { Field28 = value; }
		}

		/// <summary>
		/// Optional, so files without it load WirkungsgradTrocken as false.
		/// </summary>
		[OptionalField()]
		private bool Field29;

		public bool WirkungsgradTrocken
		{
			get { return Field29 ; }
			set { Field29 = value; }
		}

		#region Id330-s nicht in der Softcool Konfiguration gesetzt
		/// <summary>
		/// All of these are optional, so a file without them loads each as 0 and the getters below
		/// interpret that value.
		/// </summary>
		[OptionalField()]
		public int Field30;
		[OptionalField()]
		public int Field31;
		[OptionalField()]
		public int Field32;
		[OptionalField()]
		public int Field33;
		[OptionalField()]
		public int Field34;
		[OptionalField()]
		public int Field35;
		[OptionalField()]
		public int Field36;

		internal BypassTypen.BypassKlappenmaterial BypassKlappenmaterial
		{
			get { return (BypassTypen.BypassKlappenmaterial)Field30; }
			set { Field30 = (int)value; }
		}

		public bool BreiteGeteilt
		{
			get { return Field31 != 0; }
			set { Field31 = value ? 1 : 0; }
		}

		internal PlattentauscherTypen.Dichtstoff Dichtstoff
		{
			get
			{
				PlattentauscherTypen.Dichtstoff dich = PlattentauscherTypen.Dichtstoff.PUDichtstoff;
				try
				{
					dich = (PlattentauscherTypen.Dichtstoff)Field32;
				}
				catch (Exception ) { dich = PlattentauscherTypen.Dichtstoff.PUDichtstoff; }
				return dich;
			}
			set
			{
				Field32 = (int)value;
			}
		}

		/// <summary>
		/// 2 ist stehend
		/// 1 liegend
		/// 0 und 3 undefiniert
		/// </summary>
		internal PlattentauscherTypen.Plattenanordnung Plattenanordnung
		{
			get { PlattentauscherTypen.Plattenanordnung ret = PlattentauscherTypen.Plattenanordnung.Stehend; try { ret = (PlattentauscherTypen.Plattenanordnung)Field33; } catch (Exception) { ret = PlattentauscherTypen.Plattenanordnung.Stehend; } return ret; }
			set { Field33 = (int)value; }
		}

		internal PlattentauscherTypen.Gehäusetyp Gehäusetyp
		{
			// Reports undef as Einbautyp, so the constructor's undef still reads as Einbautyp and
			// the bypass helpers treat such a product as not Anflanschtyp.
			get { PlattentauscherTypen.Gehäusetyp ret = PlattentauscherTypen.Gehäusetyp.Einbautyp; try { ret = (PlattentauscherTypen.Gehäusetyp)Field34; if (ret == PlattentauscherTypen.Gehäusetyp.undef) ret = PlattentauscherTypen.Gehäusetyp.Einbautyp; } catch (Exception) { ret = PlattentauscherTypen.Gehäusetyp.Einbautyp; } return ret; }
			set { Field34 = (int)value; }
		}

		/// <summary>
		/// Only exactly 1 reads as true; the setter writes 1 or 0.
		/// </summary>
		public bool MitUmluftklappe
		{
			get { return Field35 == 1; }
			set { Field35 = value ? 1 : 0; }
		}

		internal PlattentauscherTypen.SoftcoolBauform SoftcoolBauform
		{
			get { return (PlattentauscherTypen.SoftcoolBauform)Field36; }
			set { Field36 = (int)value; }
		}
		#endregion

		/// <summary>
		/// Backing field of DifferenzDruck; BeforeDeserializing zeroes it before the stream is
		/// read.
		/// </summary>
		[OptionalField()]
		public double Field37;
		#endregion


		#region Berechnete Felder fuer Seite 1
		/// <summary>
		/// Computed results are NonSerialized, so they are not saved and must be recalculated or
		/// reset after loading.
		/// </summary>
		[NonSerialized] public double Diagonale;
		[NonSerialized] public double GeschwindigkeitAussenluft, GeschwindigkeitFortluft, MasseAussenluft, VolumenAussenluftEintritt, VolumenFortluftEintritt, BetriebsvolumenAussenluftEintritt, BetriebsvolumenFortluftEintritt, VolumenAussenluftAustritt, VolumenFortluftAustritt, MasseFortluft, Bypassbreite, BypassAnströmGeschwindigkeit,BypassDruckverlust;

		[NonSerialized] public bool maximaleDiagonaleDefiniert;
		[NonSerialized] public bool MaximaleDiagonaleZuKlein;
		[NonSerialized] public double t12 , RLF12 , Feuchte12, Enth12;
		//Druckverluste, geschwindigkeiten , feuchtedaten, KLappenbreit
		#endregion

		#region berechnete Felder fuer Seite 2
		[NonSerialized] public bool lDruckTest; //Auf wahr falls der Aufruf von Fall 1 aus der DruckTest Procedure stammt
		[NonSerialized] public double nGesBreite;
		[NonSerialized] public double Baulänge;
		[NonSerialized] public double rhoEAIn;
		[NonSerialized] public double rhoSAIn;
		[NonSerialized] public double rhoEAOut;
		[NonSerialized] public double rhoSAOut;
		[NonSerialized] public bool lErst;
		[NonSerialized] public int nTeilDruck;
		[NonSerialized] public bool ab_flag;
		[NonSerialized] public double kantl;
		/// <summary>
		/// Permitted edge-length values checked by KanteGültig. The constructor leaves only 0 in
		/// it, InitialisiereKLWerte fills it, and loading empties it.
		/// </summary>
		[NonSerialized] public List<int> m_AlleKLWerte = new List<int>();
		[NonSerialized] public double DiagonalenZuschlagFürSuche;
		[NonSerialized] public double v1;
		[NonSerialized] public double v2;
		[NonSerialized] public double nl;
		[NonSerialized] public double nFkFaktor;
		[NonSerialized] public double heizfl;
		[NonSerialized] public double oberfl;
		[NonSerialized] public double p, p1, h;
		[NonSerialized] public bool lFeucht;
		/// <summary>
		/// InitializeAfterLoad restores 10, because the initializer does not run on
		/// deserialization.
		/// </summary>
		[NonSerialized] public double nWirkberOben = 10;
		[NonSerialized] public double t22, t22Trocken, Enth22, Feuchte22, RLF22;
		[NonSerialized] public double DruckverlustAbluft, DruckverlustAussenluft;

		[NonSerialized] public double StandardDruckverlustAbluft, StandardDruckverlustAussenluft;

		[NonSerialized] public double rueckw2, rueckw1, RFZ;
		[NonSerialized] public int nFolKl, nAulKl;
		[NonSerialized] public double nFolKlm, nAulKlm, nFolKldm, nAulKldm;
		[NonSerialized] public int mx;
		[NonSerialized] public bool TeilungNotwendig;
		[NonSerialized] public bool lFolAulTyp;
		[NonSerialized] public double rt;
		[NonSerialized] public double rx;
		[NonSerialized] public string cTyp = "";
		[NonSerialized] public double Kondensatmenge;
		[NonSerialized] public double Leistung;
		[NonSerialized] public double LeistungTrocken;
		[NonSerialized] public double A1, A2, PlattenabstandS1, PlattenabstandS2;
		[NonSerialized] public double AktiveBreite;
		// minEff bestimmt den geringsten wert in Prozent bei der Temperaturmessung
		[NonSerialized] public double minEff = 0.1;
		// maxEff bestimmt den höchsten Wert in Prozent bei der Temperaturmessung
		[NonSerialized] public double maxEff = 99.9;

		/// <summary>
		/// Filled on load from Field2 when its characters 5-6 are "##".
		/// </summary>
		[NonSerialized] public double kanteAUL,kanteFOL;
		[NonSerialized] public double Preis;
		[NonSerialized] public string         Waehrung = "";
		[NonSerialized] public double Gewicht;
		[NonSerialized] public int HKlasseEN13053;
		[NonSerialized] public double LeistungsEffizienzEN13053;

		[NonSerialized] public double SensibleEffektivitätFeucht;
		[NonSerialized] public double SensibleEffektivitätTrocken;
		[NonSerialized] public double LatenteEffektivität;

		[NonSerialized] public bool IstErp2018Erfüllt;
		[NonSerialized] public double ThermischeEffizienzErp2018;

		[NonSerialized] public double FeuchtTemperatur12 , FeuchtTemperatur22;
		[NonSerialized] public double AussenluftAbkühlung;
		[NonSerialized] public double Wasserbedarf;
		[NonSerialized] public double AbluftVerweilzeit;
		[NonSerialized] public double AussenluftVerweilzeit;
		[NonSerialized] public double Taupunkt;
		[NonSerialized] public double MinSoftcoolBreite, MaxSoftcoolBreite;
		[NonSerialized] public bool IstMinMaxSoftcoolBreiteBerechnet;
		[NonSerialized] public double SoftcoolKBreite;
		[NonSerialized] public double RWZ_AUL_Trocken;
		[NonSerialized] public double RWZ_AUL_Feucht;
		[NonSerialized] public double RFZ_AUL;

		#endregion

		#region Preisfaktoren

		#region Felder für Case2

		//strg-F "Case2Felder"
		//-> wenn Felder geändert werden müssen CopyTo, Deserialisierung für alte Dateien, CaseBuilder und Muster.config bzw QuickPreisBerechnung.config angepasst werden

		[OptionalField]
		public double Case2Field7 = -1;
		/// <summary>
		/// The initializers -1 and -274 apply only to new objects; a file without these optional
		/// fields loads them as 0, because initializers are skipped when deserializing.
		/// </summary>
		[OptionalField]
		public double Case2Field8 = -1;
		[OptionalField]
		public double Case2Field10 = -274;
		[OptionalField]
		public double Case2Field11 = -274;
		[OptionalField]
		public double Case2Field12 = -1;
		[OptionalField]
		public double Case2Field13 = -1;
		[OptionalField]
		public double Case2Field14 = -1;
		[OptionalField]
		public double Case2Field15 = -1;

		//strg-F "Case2Felder"
		//-> wenn Felder geändert werden müssen CopyTo, Deserialisierung für alte Dateien, CaseBuilder und Muster.config bzw QuickPreisBerechnung.config angepasst werden

		#endregion

		[NonSerialized]
		public string m_PreisFaktorenKundenID;
		/// <summary>
		/// Appends a space and the change date as yyMMdd in invariant culture only when the ID is
		/// non-empty and a date is set; otherwise the ID is returned as is, which may be null.
		/// </summary>
		public string PreisFaktorenKennung
		{
			get
			{
				string kundenID = m_PreisFaktorenKundenID;
				if (!string.IsNullOrEmpty(kundenID) && m_PreisFaktorenZuletztGeändert.HasValue)
				{
					kundenID = kundenID + " " + m_PreisFaktorenZuletztGeändert.Value.ToString("yyMMdd", CultureInfo.InvariantCulture);
				}
				return kundenID;
			}
		}

		[NonSerialized]
		public bool IstBypassbreiteÜbernommenVonFall1;

		[NonSerialized]
		public double DruckverlustErhöhungProzent;
		[NonSerialized]
		public double DruckverlustErhöhungAbsolut;

		[NonSerialized]
		public double DichtigkeitOACF;
		[NonSerialized]
		public double DichtigkeitEATR;
		#endregion

		/// <summary>
		/// Zieldatum der letzten Änderung der Kundenpreise
		/// </summary>
		[NonSerialized]
		public DateTime? m_PreisFaktorenZuletztGeändert;

		/// <summary>
		/// nur für den Quick3-Button
		/// </summary>
		[NonSerialized] public double MaxDifferenzDruck;

		[NonSerialized] public double? Einfriergrenze;

		/// <summary>
		/// <para>
		/// Flag, welches Differenzdruck beachtet werden muss. 0 = keine Beachtung. Wert von DifferenzDruck sollte 0 sein!
		/// </para>
		/// <para>1 = Berechnung muss unter dem angegebenem Differenzdruck berechnet werden</para> 
		/// <para>> 1 = Differenzdruck wird für weiter Berechnungen benutzt (als zus. Parameter)</para>
		/// <para>Dies soll die bisher genutzten Flags ersetzen, da nur mit diesem Wert noch erweitert werden kann!</para>
		/// </summary>
		public double DifferenzDruck
		{
			get { return Field37; }
			set { Field37 = value; }
		}


		/// <summary>
		/// Sets the enum-backed fields to undef through their properties and starts the edge list
		/// with only 0, so KanteGültig(0) is true until InitialisiereKLWerte runs.
		/// </summary>
		internal HE(PlattentauscherTypen.PlattentauscherUnterTyp unterTyp)
		{
			this.m_AlleKLWerte.Clear();
			this.m_AlleKLWerte.Add(0);
			Blockmaterial = PlattentauscherTypen.Blockmaterial.undef;
			Gehäusematerial = PlattentauscherTypen.Gehäusematerial.undef;
			BypassKlappenmaterial = BypassTypen.BypassKlappenmaterial.undef;
			Plattenanordnung = PlattentauscherTypen.Plattenanordnung.undef;
			Gehäusetyp = PlattentauscherTypen.Gehäusetyp.undef;
			FlanschBreite = 25;
			m_UnterTyp = unterTyp;
			this.DifferenzDruck = 0;
		}

		/// <summary>
		/// Replaces the list with HoleKLWerte for the current UnterTyp and Blockmaterial, so call
		/// it after both are set; a later change of either leaves the list as it was.
		/// </summary>
		public void InitialisiereKLWerte()
		{
			this.m_AlleKLWerte = HoleKLWerte(UnterTyp, Blockmaterial);
		}

		/// <summary>
		/// Builds the allowed edge-length values with 0 always first. Only 0 is returned for an
		/// undef or PolymerPP block, for AluminiumHydrophil with Vapobloc, and for a softcool
		/// product whose block is not AluminiumHydrophil.
		/// </summary>
		internal static List<int> HoleKLWerte(PlattentauscherTypen.PlattentauscherUnterTyp unterTyp, PlattentauscherTypen.Blockmaterial blockMaterial)
		{
			List<int> klWerte = new List<int>();
			klWerte.Add(0);

			if (blockMaterial == PlattentauscherTypen.Blockmaterial.undef) { return klWerte; }
            if (blockMaterial == PlattentauscherTypen.Blockmaterial.PolymerPP) { return klWerte; }

			if ((blockMaterial == PlattentauscherTypen.Blockmaterial.AluminiumHydrophil) && (unterTyp == PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc))
			{
				return klWerte;
			}

			if (PlattentauscherTypen.IstSoftcoolProdukt(unterTyp))
				if (blockMaterial != PlattentauscherTypen.Blockmaterial.AluminiumHydrophil)
				{
					return klWerte;
				}

			// Plastic blocks take every value from Kunststofftypen.AlleKanten after the 0 and skip
			// the numeric scan.
			if (PlattentauscherTypen.IstKunststoffBlock(blockMaterial))
			{
                foreach (var kk in Kunststofftypen.AlleKanten) { klWerte.Add(kk); }
            }
            else
			{
				for (int i = 2; i <= 42; i++) //wir fangen bei 2 an weil 0 und 1 keine Bedeutung haben!!!
				{
					// Softcool keeps 8 to 18, non-softcool AluminiumHydrophil keeps 3 to 18, and
					// other materials scan the full 2 to 42.
					if (PlattentauscherTypen.IstSoftcoolProdukt(unterTyp))
					{
						if (i < 8)
						{
							continue;
						}
						if ((i > 18))
						{
							continue;
						}
					}
                    else
                    {
						if ((blockMaterial == PlattentauscherTypen.Blockmaterial.AluminiumHydrophil) && ((i < 3) || (i > 18)))
						{
							continue;
						}
					}
				
					// Within the kept range, every value from 2 to 10 is added, and above 10 only
					// 12, 14, 16, 18, 20, 24 and 28. Example: non-softcool Edelstahl gives 0, 2 to
					// 10, then 12, 14, 16, 18, 20, 24 and 28.
					if (blockMaterial == PlattentauscherTypen.Blockmaterial.Edelstahl)
					{
						if ((i >= 2) && (i <= 10))
						{
							klWerte.Add(i);
						}
						else
						{
							switch (i) //all length up 10 are valid ;random additions
							{
								case 12:
								case 14:
								case 16:
								case 18:
								case 20:
								case 24:
								case 28:
									klWerte.Add(i);
									break;
								default:
									break;
							}
						}
					}
					else
					{
						// The same selection applies to every other non-plastic block. For
						// non-softcool AluminiumHydrophil this gives 0, 3 to 10, then 12, 14, 16
						// and 18.
						if ((i >= 2) && (i <= 10))
						{
							klWerte.Add(i);
						}
						else
						{
							switch (i) //all length up 10 are valid ;random additions
							{
								case 12:
								case 14:
								case 16:
								case 18:
								case 20:
								case 24:
								case 28:
									klWerte.Add(i);
									break;
								default:
									break;
							}
						}
					}	
				}
            }
			return klWerte;
		}

		/// <summary>
		/// Tests membership in m_AlleKLWerte. After loading a file the list is empty, so every
		/// value, 0 included, is rejected until InitialisiereKLWerte runs.
		/// </summary>
		public bool KanteGültig(int k)
		{
			if (m_AlleKLWerte.Contains(k))
			{
				return true;
			}
			else
			{
				return false;
			}	// of if l_AlleKLWerte.contains(k)
		}	// of function KanteG

		/// <summary>
		/// Reads one HE from a SOAP file. The OnDeserialized hook runs inside
		/// formatter.Deserialize, so the returned object already has its transient state rebuilt.
		/// </summary>
		public static HE Deserialize(string zielpfad)
		{
			HE objN;
			try
			{
				// Any failure, including a missing file or an object of another type, is replaced
				// by a WinpolyException of type EinlesenMisslungen that carries the path.
				FileStream fs = new FileStream(zielpfad, FileMode.Open, FileAccess.Read);
				SoapFormatter formatter = new SoapFormatter();
				// These formatter settings are the same as in Serialize, so files written there
				// can be read back here.
				formatter.TypeFormat = FormatterTypeStyle.XsdString;
				formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
				formatter.Binder = new SimpleBinder();
				objN = (HE)formatter.Deserialize(fs);
				fs.Close();
			}
			catch (Exception)
			{
				WinpolyException w =
					new WinpolyException(
					  WinpolyExceptionType.EinlesenMisslungen,
					  zielpfad,
					  true //writetrace
					  );
				throw w;
			}
			return objN;
		}

		/// <summary>
		/// Resets the transient working fields that the formatter leaves at their defaults and maps
		/// the persisted flows into the working volume or mass fields.
		/// </summary>
		private static void InitializeAfterLoad(HE obj)
		{
			// Energieberechnungssystem

			obj.HX = new HX(obj.Level);
			// For the three volume methods, QtyEA and QtySA become the entry volumes and the
			// masses are zeroed; Massenstrom does the reverse, and undef clears all four.
			switch (obj.Methode)
			{
				case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
				case AllgemeineTypen.VolumenstromTyp.EffektivesVolumen:
				case AllgemeineTypen.VolumenstromTyp.NennVolumen:
					obj.VolumenFortluftEintritt = obj.QtyEA;
					obj.VolumenAussenluftEintritt = obj.QtySA;
					obj.MasseFortluft = 0d;
					obj.MasseAussenluft = 0d;
					break;
				case AllgemeineTypen.VolumenstromTyp.Massenstrom:
					obj.VolumenFortluftEintritt = 0d;
					obj.VolumenAussenluftEintritt = 0d;
					obj.MasseFortluft = obj.QtyEA;
					obj.MasseAussenluft = obj.QtySA;
					break;
				case AllgemeineTypen.VolumenstromTyp.undef:
					obj.VolumenFortluftEintritt = 0d;
					obj.VolumenAussenluftEintritt = 0d;
					obj.MasseFortluft = 0d;
					obj.MasseAussenluft = 0d;
					break;
			}

			// A zero maxDiagonal means no limit was given.
			obj.maximaleDiagonaleDefiniert = !(obj.maxDiagonal == 0);
			// For special types whose characters 5-6 are "##", the four characters at index 7 are
			// parsed as kanteFOL and the four at index 12 as kanteAUL.
			if ((!String.IsNullOrEmpty(obj.Field2)) && (obj.Field2.Length >= 7) && (obj.Field2.Substring(5, 2) == "##"))
			{
				obj.kanteFOL = int.Parse(obj.Field2.Substring(7, 4));
				obj.kanteAUL = int.Parse(obj.Field2.Substring(12, 4));
			}

			obj.FlanschBreite = 25;

			obj.GeschwindigkeitAussenluft = 0;
			obj.GeschwindigkeitFortluft = 0;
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
			obj.nGesBreite = 0;
			obj.rhoEAIn = 0;
			obj.rhoSAIn = 0;
			obj.lErst = false;
			obj.nTeilDruck = 0;
			obj.ab_flag = false;
			obj.kantl = 0;
			// Left empty here, so KanteGültig accepts no value until InitialisiereKLWerte runs.
			obj.m_AlleKLWerte = new List<int>();
			obj.DiagonalenZuschlagFürSuche = 0;
			obj.v1 = 0;
			obj.v2 = 0;
			obj.nl = 0;
			obj.nFkFaktor = 0;
			obj.heizfl = 0;
			obj.oberfl = 0;
			obj.p = 0;
			obj.p1 = 0;
			obj.h = 0;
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
		/// Copies the working flows back into QtyEA and QtySA according to Methode, mirroring
		/// InitializeAfterLoad, so edits made to the volume or mass fields are what gets saved.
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
					obj.MasseFortluft = 0;
					obj.QtySA = 0;
					break;
			}
			try
			{
				// FileMode.Create overwrites an existing file; any error is rethrown as a
				// WinpolyException of type SchreibenMisslungen that carries the path.
				FileStream fs = new FileStream(zielpfad, FileMode.Create);
				SoapFormatter formatter = new SoapFormatter();
				formatter.TypeFormat = FormatterTypeStyle.XsdString;
				formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
				formatter.Binder = new SimpleBinder();
				formatter.Serialize(fs, obj);
				fs.Close();
			}
			catch (Exception)
			{
				WinpolyException w =
					new WinpolyException(
					  WinpolyExceptionType.SchreibenMisslungen,
					  zielpfad,
					  true //writetrace
					  );
				throw w;
			}
		}

		public HE Clone()
		{
			return Clone(this.m_UnterTyp);
		}

		/// <summary>
		/// Creates a fresh HE, copies this one into it and then sets the sub-type, so the clone
		/// ends up with the given unterTyp even though CopyTo copied this object's sub-type.
		/// </summary>
		internal HE Clone(PlattentauscherTypen.PlattentauscherUnterTyp unterTyp)
		{
			HE newT = new HE(unterTyp);
			this.CopyTo(newT);
			newT.m_UnterTyp = unterTyp;
			return newT;
		}

		internal void SetzeBypass(BypassBeschreibung bypass)
		{
			if (bypass == null) throw new ArgumentNullException("bypass");
			// BypassTyp is set first because the following bypass setters are ignored while
			// MitBypass is false; with OhneBypass they all have no effect.
			this.BypassTyp = bypass.BypassTyp;
			this.BypassMitte = bypass.Mittig;
			this.BypassOhneBlech = bypass.OhneBlech;
			this.BypassOhneKlappe = bypass.OhneKlappe;
			this.MitUmluftklappe = bypass.MitUmluftKlappe;
			this.BypassKlappenmaterial = bypass.Klappenmaterial;

			// A manual width from the description is stored as the recorded bypass length, with
			// the length written before the flag; both take effect only with a bypass.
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
		/// Builds a description for a product without bypass from housing, block and softcool flag
		/// alone, and offers all flap materials without filtering.
		/// </summary>
		internal static BypassBeschreibung ErzeugeBypassBeschreibungOhneBypass(PlattentauscherTypen.Gehäusetyp gehäusetyp, PlattentauscherTypen.Blockmaterial blockmaterial, bool istSoftcoolProdukt)
        {

			// The flap option is UndefinierteKlappe unless the housing is Anflanschtyp and the
			// block is not plastic, which gives StandardKlappe.
			bool zusätzlichekappenMöglich = gehäusetyp != PlattentauscherTypen.Gehäusetyp.Anflanschtyp || PlattentauscherTypen.IstKunststoffBlock(blockmaterial);
			var klappenMöglichkeiten = zusätzlichekappenMöglich ? BypassMöglichkeiten.KlappenMöglichkeitenTyp.UndefinierteKlappe : BypassMöglichkeiten.KlappenMöglichkeitenTyp.StandardKlappe;
            var alleKlappenmaterial = BypassMöglichkeiten.AlleKlappenmaterialien;
			var hger = new BypassBeschreibung(
            !istSoftcoolProdukt,
            !(gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp),
            klappenMöglichkeiten,
            !istSoftcoolProdukt && !((gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)),
            false,
            false,
            alleKlappenmaterial);

			hger.SetzeBypass(BypassTypen.BypassTyp.OhneBypass,false, false, false, BypassTypen.BypassKlappenmaterial.undef,BypassTypen.BypassAntriebsposition.undef, BypassTypen.BypassAntriebswelle.undef, BypassTypen.BypassPosition.undef, null, null);
			return hger;

        }

        /// <summary>
        /// Instance counterpart: takes the same options from this object's Gehäusetyp and
        /// Blockmaterial, limits softcool products to the Alu and AluRALbeschichtet flap materials,
        /// and fills in the current bypass settings.
        /// </summary>
        internal BypassBeschreibung HoleBypassBeschreibung()
        {

			bool zusätzlichekappenMöglich = this.Gehäusetyp != PlattentauscherTypen.Gehäusetyp.Anflanschtyp || PlattentauscherTypen.IstKunststoffBlock(this.Blockmaterial);
			var klappenMöglichkeiten = zusätzlichekappenMöglich ? BypassMöglichkeiten.KlappenMöglichkeitenTyp.UndefinierteKlappe : BypassMöglichkeiten.KlappenMöglichkeitenTyp.StandardKlappe;
			var alleKlappenmaterial = BypassMöglichkeiten.AlleKlappenmaterialien;
			// The loop enumerates a copy, so calling Remove on alleKlappenmaterial does not change
			// the sequence being enumerated.
			if (this.IstSoftcoolProdukt)
            {
				// Bei softcool nur Alu erlauben.
				foreach(BypassTypen.BypassKlappenmaterial bk in new List<BypassTypen.BypassKlappenmaterial>(alleKlappenmaterial))
                {
					switch (bk)
					{
						case BypassTypen.BypassKlappenmaterial.Alu:
						case BypassTypen.BypassKlappenmaterial.AluRALbeschichtet:
							break;
						default:
							alleKlappenmaterial.Remove(bk);
							break;
							
					}
				}
            }
			var ret = new BypassBeschreibung(
                !this.IstSoftcoolProdukt,
                !(this.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp),
                klappenMöglichkeiten,
				!this.IstSoftcoolProdukt && !((this.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)),
                false,
                false,
                alleKlappenmaterial);

			if (this.MitBypass)
			{
				// Drive position and shaft are passed as undef, the position is Mittig or Seitlich
				// depending on BypassMitte, and the length is passed only when BypasslängeErfasst
				// is true.
				ret.SetzeBypass(this.BypassTyp, this.BypassOhneBlech, this.BypassOhneKlappe, this.MitUmluftklappe, this.BypassKlappenmaterial, BypassTypen.BypassAntriebsposition.undef, BypassTypen.BypassAntriebswelle.undef, this.BypassMitte ? BypassTypen.BypassPosition.Mittig : BypassTypen.BypassPosition.Seitlich, this.BypasslängeErfasst ? this.ErfassteBypasslänge : (double?)null, null);
			}
			else
			{
				ret.SetzeBypass(BypassTypen.BypassTyp.OhneBypass, false, false, false, BypassTypen.BypassKlappenmaterial.undef, BypassTypen.BypassAntriebsposition.undef, BypassTypen.BypassAntriebswelle.undef, BypassTypen.BypassPosition.undef, null, null);
			}
			return ret;
		}

		/// <summary>
		/// Copies persisted fields, computed results and Case2 values into nT, giving lists and
		/// nested objects new instances. Lösungen and Dateipfad are reset, lDruckTest and lErst are
		/// set to false, and HX is rebuilt from this HX's Level. Fields not named here, such as
		/// Einfriergrenze, MaxDifferenzDruck or m_IstVapobloc, keep nT's values.
		/// </summary>
		public void CopyTo(HE nT)
		{
			nT.Field00 = this.Field00;
			nT.Field0 = this.Field0;
			nT.Field1 = this.Field1;
			nT.Field2 = this.Field2;
			nT.Field3 = this.Field3;
			nT.Field4 = this.Field4;
			nT.Field5 = this.Field5;
			nT.Field6 = this.Field6;
			nT.Field7 = this.Field7;
			nT.Field8 = this.Field8;
			nT.Field9 = this.Field9;
			nT.Field10 = this.Field10;
			nT.Field11 = this.Field11;
			nT.Field12 = this.Field12;
			nT.Field13 = this.Field13;
			nT.Field14 = this.Field14;
			nT.Field15= this.Field15;
			nT.Enth11 = this.Enth11;
			nT.Enth21 = this.Enth21;
			nT.Field16 = this.Field16;
			nT.Field17 = this.Field17;
			nT.Field18 = this.Field18;
			nT.Field19 = this.Field19;
			nT.Field20 = this.Field20;
			nT.Field21 = this.Field21;
			nT.Field22 = this.Field22;
			nT.Field23 = this.Field23;
			nT.Field24 = this.Field24;
			nT.Field25 = this.Field25;
			nT.Field26 = this.Field26;
			nT.Field27 = this.Field27;
			nT.Field28 = this.Field28;
			nT.Field29 = this.Field29;
			nT.Field30 = this.Field30;
			nT.Field31 = this.Field31;
			nT.Field32 = this.Field32;
			nT.Field33 = this.Field33;
			nT.Field34 = this.Field34;
			nT.Field35 = this.Field35;
			nT.Field36 = this.Field36;

			nT.Diagonale = this.Diagonale;
			nT.GeschwindigkeitAussenluft = this.GeschwindigkeitAussenluft;
			nT.GeschwindigkeitFortluft = this.GeschwindigkeitFortluft;
			nT.Lösungen = new LösungCollection();
			nT.Dateipfad = "";
			nT.HX = new HX(this.HX.Level);
			nT.MasseAussenluft = this.MasseAussenluft;
			nT.VolumenAussenluftEintritt = this.VolumenAussenluftEintritt;
			nT.VolumenFortluftEintritt = this.VolumenFortluftEintritt;
			nT.VolumenAussenluftAustritt = this.VolumenAussenluftAustritt;
			nT.VolumenFortluftAustritt = this.VolumenFortluftAustritt;
			nT.MasseFortluft = this.MasseFortluft;
			nT.Bypassbreite = this.Bypassbreite;
			nT.BypassAnströmGeschwindigkeit = this.BypassAnströmGeschwindigkeit;
			nT.maximaleDiagonaleDefiniert = this.maximaleDiagonaleDefiniert;
			nT.MaximaleDiagonaleZuKlein = this.MaximaleDiagonaleZuKlein;
			nT.t12 = this.t12;
			nT.RLF12 = this.RLF12;
			nT.Feuchte12 = this.Feuchte12;
			nT.Enth12 = this.Enth12;
			nT.lDruckTest = false;
			nT.nGesBreite = this.nGesBreite;
			nT.Baulänge = this.Baulänge;
			nT.rhoEAIn = this.rhoEAIn;
			nT.rhoSAIn = this.rhoSAIn;
			nT.rhoEAOut = this.rhoEAOut;
			nT.rhoSAOut = this.rhoSAOut;
			nT.lErst = false;
			nT.nTeilDruck = this.nTeilDruck;
			nT.ab_flag = this.ab_flag;
			nT.kantl = this.kantl;
			nT.m_AlleKLWerte = new List<int>(this.m_AlleKLWerte);
			nT.DiagonalenZuschlagFürSuche = this.DiagonalenZuschlagFürSuche;
			nT.v1 = this.v1;
			nT.v2 = this.v2;
			nT.nl = this.nl;
			nT.nFkFaktor = this.nFkFaktor;
			nT.heizfl = this.heizfl;
			nT.oberfl = this.oberfl;
			nT.p = this.p;
			nT.p1 = this.p1;
			nT.h = this.h;
			nT.lFeucht = this.lFeucht;
			nT.nWirkberOben = this.nWirkberOben;
			nT.t22 = this.t22;
			nT.t22Trocken = this.t22Trocken;
			nT.Enth22 = this.Enth22;
			nT.Feuchte22 = this.Feuchte22;
			nT.RLF22 = this.RLF22;
			nT.DruckverlustAbluft = this.DruckverlustAbluft;
			nT.DruckverlustAussenluft = this.DruckverlustAussenluft;
			nT.StandardDruckverlustAussenluft = this.StandardDruckverlustAussenluft;
			nT.StandardDruckverlustAbluft = this.StandardDruckverlustAbluft;
			nT.rueckw2 = this.rueckw2;
			nT.RFZ = this.RFZ;
			nT.rueckw1 = this.rueckw1;
			nT.nFolKl = this.nFolKl;
			nT.nAulKl = this.nAulKl;
			nT.nFolKlm = this.nFolKlm;
			nT.nAulKlm = this.nAulKlm;
			nT.nFolKldm = this.nFolKldm;
			nT.nAulKldm = this.nAulKldm;
			nT.mx = this.mx;
			nT.lFolAulTyp = this.lFolAulTyp;
			nT.rt = this.rt;
			nT.rx = this.rx;
			nT.cTyp = this.cTyp;
			nT.Kondensatmenge = this.Kondensatmenge;
			nT.Leistung = this.Leistung;
			nT.LeistungTrocken = this.LeistungTrocken;
			nT.A1 = this.A1;
			nT.A2 = this.A2;
			nT.PlattenabstandS1 = this.PlattenabstandS1;
			nT.PlattenabstandS2 = this.PlattenabstandS2;
			nT.AktiveBreite = this.AktiveBreite;
			nT.minEff = this.minEff;
			nT.maxEff = this.maxEff;
			nT.kanteAUL = this.kanteAUL;
			nT.kanteFOL = this.kanteFOL;
			nT.Preis = this.Preis;
			nT.Waehrung = this.Waehrung;
			nT.Gewicht = this.Gewicht;
			nT.SensibleEffektivitätFeucht = this.SensibleEffektivitätFeucht;
			nT.SensibleEffektivitätTrocken = this.SensibleEffektivitätTrocken;
			nT.LatenteEffektivität = this.LatenteEffektivität;
			nT.HKlasseEN13053 = this.HKlasseEN13053;
			nT.LeistungsEffizienzEN13053 = this.LeistungsEffizienzEN13053;
			nT.IstErp2018Erfüllt = this.IstErp2018Erfüllt;
			nT.ThermischeEffizienzErp2018 = this.ThermischeEffizienzErp2018;
			nT.QtyEA = this.QtyEA;
			nT.QtySA = this.QtySA;
			nT.AussenluftAbkühlung = this.AussenluftAbkühlung;
			nT.Wasserbedarf = this.Wasserbedarf;
			nT.AussenluftVerweilzeit = this.AussenluftVerweilzeit;
			nT.AbluftVerweilzeit = this.AbluftVerweilzeit;
			nT.Taupunkt = this.Taupunkt;
			nT.MinSoftcoolBreite = this.MinSoftcoolBreite;
			nT.MaxSoftcoolBreite = this.MaxSoftcoolBreite;
			nT.IstMinMaxSoftcoolBreiteBerechnet = this.IstMinMaxSoftcoolBreiteBerechnet;
			nT.SoftcoolKBreite = this.SoftcoolKBreite;
			nT.RWZ_AUL_Trocken = this.RWZ_AUL_Trocken;
			nT.RWZ_AUL_Feucht = this.RWZ_AUL_Feucht;
			nT.RFZ_AUL = this.RFZ_AUL;
			nT.m_PreisFaktorenZuletztGeändert = this.m_PreisFaktorenZuletztGeändert;
			nT.m_PreisFaktorenKundenID = this.m_PreisFaktorenKundenID;
			// The parsed numbers are copied directly rather than parsed again from Field2.
			nT.m_AbluftAbstandTyp = this.m_AbluftAbstandTyp;
			nT.m_AussenluftAbstandTyp = this.m_AussenluftAbstandTyp;
			nT.m_KantenLängeTyp = this.m_KantenLängeTyp;

			nT.Case2Field7 = this.Case2Field7;
			nT.Case2Field8 = this.Case2Field8;
			nT.Case2Field10 = this.Case2Field10;
			nT.Case2Field11 = this.Case2Field11;
			nT.Case2Field12 = this.Case2Field12;
			nT.Case2Field13 = this.Case2Field13;
			nT.Case2Field14 = this.Case2Field14;
			nT.Case2Field15 = this.Case2Field15;

			nT.InternalProduktTyp = this.InternalProduktTyp;

			nT.m_ApplikationsVersion = this.m_ApplikationsVersion;
			nT.IstBypassbreiteÜbernommenVonFall1 = this.IstBypassbreiteÜbernommenVonFall1;
			
			if (this.ProjektDaten != null)
			{
				nT.ProjektDaten = new ProjektDaten();
				this.ProjektDaten.CopyTo(nT.ProjektDaten);
			}

			if (this.m_EingebettetesDokument != null)
			{
				nT.m_EingebettetesDokument = new EingebettetesDokument();
				this.m_EingebettetesDokument.CopyTo(nT.m_EingebettetesDokument);
			}

			nT.m_UnterTyp = this.m_UnterTyp;

			// Goes through the property, which writes Field37.
			nT.DifferenzDruck = this.DifferenzDruck;

			nT.DruckverlustErhöhungAbsolut = this.DruckverlustErhöhungAbsolut;
			nT.DruckverlustErhöhungProzent = this.DruckverlustErhöhungProzent;
			nT.DichtigkeitEATR = this.DichtigkeitEATR;
			nT.DichtigkeitOACF = this.DichtigkeitOACF;
		}

		/// <summary>
		/// Returns the Product Type as displayed on the cover page
		/// </summary>
		public string ProduktTyp
		{
			// InternalProduktTyp takes priority; otherwise the current solution's Type is
			// returned, or null when there is no solution. GetProduktTyp below skips the
			// InternalProduktTyp step.
			get
			{
				if (!string.IsNullOrEmpty(this.InternalProduktTyp))
				{
					return this.InternalProduktTyp;
				}
				else if (HatLösung)
				{
					return this.Lösung.Type;
				}
				return null;
			}
		}

		/// <summary>
		/// Returns the Product Type as displayed on the cover page
		/// </summary>
		public string GetProduktTyp()
		{
			if (HatLösung)
			{
				return this.Lösung.Type;
			}
			return null;
		}

		/// <summary>
		/// Runs before any field is read, so Field37 is 0 for files that lack it.
		/// </summary>
		[OnDeserializing]
		private void BeforeDeserializing(StreamingContext context)
        {
			// Do not assign other fields of the object. They are already default initialized at this time.
			DifferenzDruck = 0;
        }

		[OnDeserialized()]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			// Order matters: the transient fields are reset first, then the type numbers are
			// parsed from Field2, the obsolete Vapobloc flag overrides the sub-type, and the
			// humidity values are checked.
			InitializeAfterLoad(this);

			if (!string.IsNullOrEmpty(this.Evbetotyp) && this.Evbetotyp.Length >= 7)
			{
				SetzeEvbetoTypFelder(this.Evbetotyp.Substring(0, 2), this.Evbetotyp.Substring(2, 2), this.Evbetotyp.Substring(5, 2) == "##" ? null : this.Evbetotyp.Substring(5, 2));
			}

			if (m_IstVapobloc)
			{
				m_UnterTyp = PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc;
			}

			// Only the relative humidity fields are zeroed; the temperatures themselves stay as
			// loaded.
			if ((t11 > 100) || (t21 > 100))
			{
				//Falsche Daten aus älteren Dateien
				Field12 = 0;
				Field13 = 0;
			}
			// The same check and reset applied to the Case2 copies.
			if ((Case2Field10 > 100) || (Case2Field11 > 100))
			{
				//Falsche Daten aus älteren Dateien
				Case2Field12 = 0;
				Case2Field13 = 0;
			}
		}

		/// <summary>
		/// Each null or empty argument yields 0; any other value is parsed as an invariant-culture
		/// integer, and a non-numeric value throws FormatException.
		/// </summary>
		public void SetzeEvbetoTypFelder(string abluftAbstand, string zuluftAbstand, string kantenlänge)
		{
			if(!String.IsNullOrEmpty(zuluftAbstand))
			{
				m_AussenluftAbstandTyp = int.Parse(zuluftAbstand ,CultureInfo.InvariantCulture);
			}
			else
			{
				m_AussenluftAbstandTyp = 0;
			}
			if(!String.IsNullOrEmpty(abluftAbstand))
			{
				m_AbluftAbstandTyp = int.Parse(abluftAbstand, CultureInfo.InvariantCulture);
			}
			else
			{
				m_AbluftAbstandTyp = 0;
			}
			if(!String.IsNullOrEmpty(kantenlänge))
			{
				m_KantenLängeTyp = int.Parse(kantenlänge, CultureInfo.InvariantCulture);
			}
			else
			{
				m_KantenLängeTyp = 0;
			}
		}

		public int KantenLängeTyp
		{
			get { return this.m_KantenLängeTyp; }
		}
		public int AbluftAbstandTyp
		{
			get { return this.m_AbluftAbstandTyp; }
		}
		public int AussenluftAbstandTyp
		{
			get { return this.m_AussenluftAbstandTyp; }
		}
		/// <summary>
		/// Not saved; these are derived from Field2 by the Evbetotyp setter and on load, and CopyTo
		/// copies them.
		/// </summary>
		[NonSerialized]
		private int m_KantenLängeTyp;
		[NonSerialized]
		private int m_AbluftAbstandTyp;
		[NonSerialized]
		private int m_AussenluftAbstandTyp;


		/// <summary>
		/// True whenever Field2 is non-empty, even if it is too short to be parsed.
		/// </summary>
		public bool Spezialtyp
		{
			get { return !String.IsNullOrEmpty(Field2); }
		}

		public bool IstVapoblocProdukt
		{
			get
			{
				return UnterTyp == PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc;
			}
		}

		public bool IstSoftcoolProdukt
		{
			get
			{
				return PlattentauscherTypen.IstSoftcoolProdukt(UnterTyp);
			}
		}

		public bool IstDatacenterSoftcoolProdukt
		{
			get
			{
				return PlattentauscherTypen.IstDatacenterSoftcoolProdukt(UnterTyp);
			}
		}

		public bool IstSoftcoolKühlBetrieb
		{
			get
			{
				return PlattentauscherTypen.IsSoftcoolKühlBetrieb(UnterTyp);
			}
		}

		public bool IstStandardProdukt
		{
			get
			{
				return UnterTyp == PlattentauscherTypen.PlattentauscherUnterTyp.Standard;
			}
		}

		/// <summary>
		/// True when Field1 is anything but the empty string, null included.
		/// </summary>
		public bool Gerätetyp
		{
			get { return Field1 != ""; }
		}

		LieferzeitInWochen IProduktDatenObjekt.StandardLieferzeitInWochen
		{
			get
			{
				// Softcool is checked first, so a softcool product with a plastic block still gets
				// 5 to 7 weeks. Plastic blocks get no bounds, and all others get 3 to 5.
				if (this.IstSoftcoolProdukt)
				{
					return new LieferzeitInWochen(5, 7);
				}
				else if (PlattentauscherTypen.IstKunststoffBlock(this.Blockmaterial))
				{
					return new LieferzeitInWochen(null, null);
				}
				return new LieferzeitInWochen(3, 5);
			}
		}

		public string ApplikationsVersion
		{
			get
			{
				return this.m_ApplikationsVersion;
			}
		}

		/// <summary>
		/// Changes only the sub-type; the edge list stays as it was until InitialisiereKLWerte is
		/// called.
		/// </summary>
		internal void SetzeUnterTyp(PlattentauscherTypen.PlattentauscherUnterTyp plattentauscherUnterTyp)
		{
			this.m_UnterTyp = plattentauscherUnterTyp;
		}
	}
}
