/*
 * Describes one Accubloc, a regenerative unit with an exhaust side and an outdoor-air side. It
 * persists the inputs in numbered fields that named properties read and write, and keeps computed
 * results in NonSerialized fields. V11/M11 and V21/M21 share the stored slots Field2 and Field6
 * according to Methode, so Methode must be set before flows are assigned. Serialize and
 * Deserialize write and read the object with BinaryFormatter. Loading runs BeforeDeserializing for
 * defaults, then AfterDeserializing to turn old type codes into four-character codes and clear
 * humidity inputs. BerechnePreis runs the full calculation through AccublocBerechnungen and reads
 * back the price it leaves in Preis and Währung.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;

namespace CalvoNor.Net
{
	/// <summary>
	/// ALLGEMEINE PARAMETER UND FORMELN
	/// </summary>
	[Serializable]
	public class Accubloc : IProduktDatenObjekt
	{
        /* 0 */ public int Field0 = 0;
        /* 1 */ public double Field1;
        /* 2 */ public double Field2;
        /* 3 */ public double Field3;
        /* 4 */ public double Field4;
        /* 5 */ public double Field5;
        /* 6 */ public double Field6;
        /* 7 */ public double Field7;
        /* 8 */ public double Field8;
        /* 9 */ public double Field9;
        /// <summary>
        /// Field initializers take effect only through the constructor. Deserialization skips them,
        /// so BeforeDeserializing re-seeds Field14, Field15, Field16 and Field18, and stored values
        /// then overwrite these.
        /// </summary>
        public int Field13 = 1;
        public int Field14 = 0;
        /* 16 */ [OptionalField] public int Field16 = 0;
        /* 15 */ [OptionalField] public double Field15 = -1;
        /* 18 */ public double Field18 = 0;

        /* 10 */ public double Field10;
        /* 11 */ public double Field11;
        /* 12 */ public double Field12;
        /* 17 */ [OptionalField] public string Field17;

        #region Neue Felder für Biogas => Feld 2 wird gebraucht für die Fensivität

        /// <summary>
        /// Optional, so files without them load with 0. The check on Case2Field3 and Case2Field7 in
        /// AfterDeserializing then changes nothing.
        /// </summary>
        [OptionalField]
        public double Case2Field2;
        [OptionalField]
        public double Case2Field3;
        [OptionalField]
        public double Case2Field4;
        [OptionalField]
        public double Case2Field5;
        [OptionalField]
        public double Case2Field6;
        [OptionalField]
        public double Case2Field7;
        [OptionalField]
        public double Case2Field8;
        [OptionalField]
        public double Case2Field9;

        #endregion


	    /// <summary>
	    /// Optional object fields. A file without them leaves them null, so callers of
	    /// ProjektDaten, EingebettetesDokument and ApplikationsVersion must allow for null.
	    /// </summary>
	    [OptionalField]
	    public ProjektDaten ProjektDaten;

        [OptionalField]
        public EingebettetesDokument m_EingebettetesDokument;

        [OptionalField]
	    public string m_ApplikationsVersion;

        /// <summary>
        /// None of these NonSerialized result fields are saved. After Deserialize they hold 0,
        /// false or null until the calculation fills them again.
        /// </summary>
        [NonSerialized]
        public double FeuchtTemperatur12;
        [NonSerialized]
        public double FeuchtTemperatur22;
        [NonSerialized]
        public double DruckverlustErhöhungProzent;
        [NonSerialized]
        public double DruckverlustErhöhungAbsolut;
        [NonSerialized]
        public double DichtigkeitOACF;
        [NonSerialized]
        public double DichtigkeitEATR;
        [NonSerialized]
        public double MaxDifferenzDruck;
        [NonSerialized]
        public bool Berechnet;
        [NonSerialized]
        public double Gewicht;
        [NonSerialized]
        public double Preis;
        [NonSerialized]
        public string Währung;
        [NonSerialized]
        public string m_PreisFaktorenKundenID;
        [NonSerialized]
        public DateTime? m_PreisFaktorenZuletztGeändert;
        [NonSerialized]
        public int HKlasse;
        [NonSerialized]
        public double LeistungsEffizienz;
        [NonSerialized]
        public bool IstErp2018Erfüllt;
        [NonSerialized]
        public double ThermischeEffizienzErp2018;
        [NonSerialized]
        public double LatenteEffektivität;
        [NonSerialized]
        public double SensibleEffektivitätTrocken;
        [NonSerialized]
        public double TotalEffektivität;
        [NonSerialized]
        public double RWZ;
        [NonSerialized]
        public double RWZAbluft;
        [NonSerialized]
        public double RFZ;
        [NonSerialized]
        public double x12;
        [NonSerialized]
        public double h12;
        [NonSerialized]
        public double rho11;
        [NonSerialized]
        public double rho12;
        [NonSerialized]
        public double x22;
        [NonSerialized]
        public double h22;
        [NonSerialized]
        public double rho21;
        [NonSerialized]
        public double rho22;
        [NonSerialized]
        public double Leistung;
        [NonSerialized]
        public double Baulänge;

        // wird nicht bei BG verwendet
        [NonSerialized]
        public double t12;
        [NonSerialized]
        public double phi12;
        [NonSerialized]
        public double Kondensat;
        [NonSerialized]
        public double V12;
        [NonSerialized]
        public double M12;
        [NonSerialized]
        public double GeschwindigkeitAbluft;
        [NonSerialized]
        public double DruckverlustAbluft;
        [NonSerialized]
        public double t22;
        [NonSerialized]
        public double phi22;
        [NonSerialized]
        public double V22;
        [NonSerialized]
        public double M22;
        [NonSerialized]
        private double _V1;
        [NonSerialized]
        private double _M1;
        [NonSerialized]
        private double _V2;
        [NonSerialized]
        private double _M2;
        [NonSerialized]
        public double GeschwindigkeitAussenluft;
        [NonSerialized]
        public double StandardDruckverlustAbluft;
        [NonSerialized]
        public double StandardDruckverlustAussenluft;
        [NonSerialized]
        public double BetriebsvolumenAbluft;
        [NonSerialized]
        public double BetriebsvolumenAussenluft;
        [NonSerialized]
        public double DruckverlustAussenluft;

		[NonSerialized]
		public string Dateipfad = "";

		[NonSerialized]
		public string Dateiname = "";

        /// <summary>
        /// Both sides use the same BerechneRe formula; they differ only in which stored velocity
        /// they pass.
        /// </summary>
        public double Re1
        {
            get { return BerechneRe(GeschwindigkeitAbluft); }
        }

        public double Re2
        {
            get { return BerechneRe(GeschwindigkeitAussenluft); }
        }

        /// <summary>
        /// Linear in v with dh = 1.59. Example: v = 2 gives 2 × 1.59 / 0.01535 ≈ 207.2.
        /// </summary>
        public static double BerechneRe(double v)
        {
            return v * dh / 0.01535;
        }

		// Konstruktor
		internal Accubloc(AllgemeineTypen.VolumenstromTyp Methode)
		{
            // Methode is assigned first so any later flow assignment routes to Field2 or Field6
            // correctly. The code "M" is stored raw; only AfterDeserializing converts stored
            // codes.
            this.Methode = Methode;
			Level = AllgemeineParameter.level;
			t21 = 0;
            phi21 = 0;
            AccublocTyp = "M";
            AnordnungLiegend = true;
		}

        /// <summary>
        /// Stored as an int in Field0. The value decides how Field2 and Field6 are interpreted.
        /// </summary>
        internal AllgemeineTypen.VolumenstromTyp Methode
        {
            get
            {
                return (AllgemeineTypen.VolumenstromTyp)this.Field0;
            }
            set
            {
                this.Field0 = (int)value;
            }
        }

        public double Level
        {
            get
            {
                return Field1;
            }
            set
            {
                Field1 = value;
            }
        }

        /// <summary>
        /// Derived from Level on each read through HXFormeln.p with the fixed arguments 20 and 0.8.
        /// </summary>
        public double p
        {
            get
            {
                return HXFormeln.p(Level, 20, 0.8);
            }
        }

        /// <summary>
        /// Constant false for every instance; no input changes it.
        /// </summary>
        internal bool IstTüvZertifiziert
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Field2 holds the volume flow under NennVolumen or StandardVolumen. Under Massenstrom the
        /// volume flow comes from the unsaved _V1. Any other Methode reads 0, and the setter
        /// ignores the value.
        /// </summary>
        public double V11
        {
            get
            {
                switch (this.Methode)
                {
                    case AllgemeineTypen.VolumenstromTyp.Massenstrom:
                        return this._V1;
                    case AllgemeineTypen.VolumenstromTyp.NennVolumen:
                    case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
                        return this.Field2;
                    default:
                        return 0.0;
                }
            }
            set
            {
                switch (this.Methode)
                {
                    case AllgemeineTypen.VolumenstromTyp.Massenstrom:
                        this._V1 = value;
                        break;
                    case AllgemeineTypen.VolumenstromTyp.NennVolumen:
                    case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
                        this.Field2 = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Under Massenstrom the mass flow itself is Field2. Example: M11 = 5000 stores Field2 =
        /// 5000, and after switching Methode to NennVolumen the same 5000 reads back through V11.
        /// </summary>
        public double M11
        {
            get
            {
                switch (this.Methode)
                {
                    case AllgemeineTypen.VolumenstromTyp.Massenstrom:
                        return this.Field2;
                    case AllgemeineTypen.VolumenstromTyp.NennVolumen:
                    case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
                        return this._M1;
                    default:
                        return 0.0;
                }
            }
            set
            {
                switch (this.Methode)
                {
                    case AllgemeineTypen.VolumenstromTyp.Massenstrom:
                        this.Field2 = value;
                        break;
                    case AllgemeineTypen.VolumenstromTyp.NennVolumen:
                    case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
                        this._M1 = value;
                        break;
                }
            }
        }

		public double t11
		{
			get
			{
				return Field3;
			}
			set
			{
			    Field3 = value;
			}
		}

		public double phi11
		{
			get
			{
				return Field4;
			}
			set
			{
			    Field4 = value;
			}
		}

		public double x11
		{
			get
			{
				return Field5;
			}
			set
			{
			    Field5 = value;
			}

		}

		/// <summary>
		/// Divides x11 by 1000 before computing. The result is recomputed on every read.
		/// </summary>
		public double h11
		{
			get
			{
				return HXFormeln.h(x11 / 1000, t11);
			}
		}

		/// <summary>
		/// Second-side counterpart of V11, using Field6 and _V2.
		/// </summary>
		public double V21
		{
			get
			{
                switch (this.Methode)
                {
                    case AllgemeineTypen.VolumenstromTyp.Massenstrom:
                        return this._V2;
                    case AllgemeineTypen.VolumenstromTyp.NennVolumen:
                    case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
                        return this.Field6;
                    default:
                        return 0.0;
                }
			}
			set
			{
                switch (this.Methode)
                {
                    case AllgemeineTypen.VolumenstromTyp.Massenstrom:
                        this._V2 = value;
                        break;
                    case AllgemeineTypen.VolumenstromTyp.NennVolumen:
                    case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
                        this.Field6 = value;
                        break;
                }
			}
		}

		/// <summary>
		/// Second-side counterpart of M11, using Field6 and _M2.
		/// </summary>
		public double M21
		{
			get
			{
                switch (this.Methode)
                {
                    case AllgemeineTypen.VolumenstromTyp.Massenstrom:
                        return this.Field6;
                    case AllgemeineTypen.VolumenstromTyp.NennVolumen:
                    case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
                        return this._M2;
                    default:
                        return 0.0;
                }
			}
			set
			{
                switch (this.Methode)
                {
                    case AllgemeineTypen.VolumenstromTyp.Massenstrom:
                        this.Field6 = value;
                        break;
                    case AllgemeineTypen.VolumenstromTyp.NennVolumen:
                    case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
                        this._M2 = value;
                        break;
                }
			}
		}

		public double t21
		{
			get
			{
				return Field7;
			}
			set
			{
			    Field7 = value;
			}

		}

		public double phi21
		{
			get
			{
			    return Field8;
			}
			set
			{
			    Field8 = value;
			}

		}

		public double x21
		{
			get
			{
				return Field9;
			}
			set
			{
			    Field9 = value;
			}
		}

		public double h21
		{
			get
			{
				// Same computation as h11, using the second-side values x21 and t21.
				return HXFormeln.h(x21 / 1000, t21);
			}
		}

		/// <summary>
		/// Depends on V21, so it follows the current Methode. Under EffektivesVolumen, V21 is 0.
		/// </summary>
		public double NettoZuluftVolumen
		{
            get { return UIUtilities.NettoZuluftVolumen(V21, DichtigkeitEATR); } // Ausdünstung in der Zuluft bestimmt aus Abluft
		}
		
		/// <summary>
		/// Casts the stored int without range checks, so any value from a file becomes an enum
		/// value.
		/// </summary>
		internal AccublocTypen.VentilatorenAnordnung VentilatorenAnordnung
		{
			get
			{
			    return (AccublocTypen.VentilatorenAnordnung) this.Field14;
			}
			set
			{
				this.Field14 = (int) value;
			}
		}

		internal AccublocTypen.SpeicherMaterial SpeicherMaterial
		{
			get
			{
			    return (AccublocTypen.SpeicherMaterial) this.Field16;
			}
			set
			{
				this.Field16 = (int) value;
			}
		}

		public double Breite
		{
			get
			{
				return Field10;
			}
			set
			{
			    Field10 = value;
			}
		}

		public double Höhe
		{
			get
			{
				return Field11;
			}
			set
			{
			    Field11 = value;
			}
		}

		/// <summary>
		/// Example: Breite 1075 and Höhe 1050 give (1000 × 1000) / 2,000,000 = 0.5.
		/// </summary>
		public double A
		{
			get
			{
				return (Breite - 75) * (Höhe - 50) / 2000000; // Fläche Kanalöffnung (in m²)
			}
		}
		/// <summary>
		/// Subtracts 107 in width and 92 in height. Example: 1075 × 1050 gives 968 × 958 /
		/// 2,000,000 ≈ 0.4637.
		/// </summary>
		public double Af
		{
			get
			{
				//Fläche Wabenmatrix
                return (Breite - 52 - 30 - 25) * (Höhe - 52 - 40) / 2000000; //52: 26 Dichtung + 2 Öffnung (Seite) Innenbreite zu max. Blechbreite bzw. max Element ; 52 (40 bei Höhe) = 25 + 25 (10 + 15) 
			}
		}

		public double L
		{
			get
			{
			    return Field12;
			}
			set
			{
                Field12 = value;
			}
		}

		/// <summary>
		/// Reads true only for Field13 == 1; any other stored value reads as false.
		/// </summary>
		public bool AnordnungLiegend
		{
		    get
		    {
		        return Field13 == 1;
		    }
		    set
		    {
		        if (value) Field13 = 1; else Field13 = 0;
		    }
		}

		/// <summary>
		/// Fixed geometry constants, returned on each read and never stored.
		/// </summary>
		public double b
		{
			get
			{
				return 2;
			}
		}
		
		public double s
		{
			get
			{
				return 0.1;
			}
		}
		
		public double d
		{
			get
			{
				return 1.9;
			}
		}

		public double h
		{
			get
			{
				return 2.45;
			}
		}

		/// <summary>
		/// Static because the static BerechneRe needs it without an instance.
		/// </summary>
		public static double dh
		{
			get
			{
				return 1.59;
			}
		}

		public double delta
		{
			get
			{
				return 0.0004474;
			}
		}

		public double chi
		{
			get
			{
				return 1.235;
			}
		}

		public double xsiL
		{
			get
			{
				/* Länge des Puffers bezogen auf dh */
				return 2.516;
			}
		}

		public double psi
		{
			get
			{
				return 0.1118;
			}
		}

		public double fq
		{
			get
			{
                return 0.88825;
            }
        }

        /* 15 */
        public double LängeManuell
        {
            get
            {
                return Field15;
            }
            set
            {
                Field15 = value;
            }
        }

        /* 17 */
        public string AccublocTyp
        {
            get
            {
                return Field17;
            }
            set
            {
                Field17 = value;
            }
        }

        public double Schaltzeit
		{
			get
			{
				return 20; // 20 s <- aus alten Berechnungen übertragen.
			}
		}

        #region IProduktDatenObjekt

        /// <summary>
        /// Explicit interface member that returns the same public ProjektDaten field.
        /// </summary>
        ProjektDaten IProduktDatenObjekt.ProjektDaten
        {
            get { return ProjektDaten; }
        }


        public EingebettetesDokument EingebettetesDokument
        {
            get { return m_EingebettetesDokument; }
        }

        public string ApplikationsVersion
        {
            get { return m_ApplikationsVersion; }
        }

        /// <summary>
        /// Appends " " plus the date as yyMMdd, with invariant culture, only when an ID exists and
        /// a date is set. A null or empty ID is returned unchanged, and the date is then ignored.
        /// </summary>
        public string PreisFaktorenKennung
        {
            get
            {
                var result = m_PreisFaktorenKundenID;
                if (!String.IsNullOrEmpty(result) && m_PreisFaktorenZuletztGeändert != null)
                {
                    result += " " + ((DateTime)m_PreisFaktorenZuletztGeändert).ToString("yyMMdd", CultureInfo.InvariantCulture);
                }
                return result;
            }
        }

        #endregion

        /// <summary>
        /// FileMode.Create replaces an existing file. On any failure the stream is closed if it was
        /// opened, and an Exception naming the path wraps the cause.
        /// </summary>
        public static void Serialize(Accubloc obj, string OutputPfad)
		{
			FileStream fs = null;

			try
			{
				fs = new FileStream(OutputPfad, System.IO.FileMode.Create);
					//Create neuer ADatei wird erzeugt falls nicht vorhanden
                var bf = new BinaryFormatter {AssemblyFormat = FormatterAssemblyStyle.Simple, Binder = new SimpleBinder()};
                bf.Serialize(fs, obj);
				fs.Close();
			}

			catch (Exception ex)
			{
                if (fs != null) fs.Close();
				throw new Exception("Speichern von " + OutputPfad + " misslungen!", ex);
			}
		}

		/// <summary>
		/// Reads with the same formatter settings that Serialize writes with. A wrong stored type
		/// fails in the cast and is wrapped like an I/O error.
		/// </summary>
		public static Accubloc Deserialize(string inputPfad)
		{
			FileStream fs = null;
		
			try
			{
				Accubloc _obj = null;
				fs = new FileStream(inputPfad, FileMode.Open, FileAccess.Read);
                var bf = new BinaryFormatter { AssemblyFormat = FormatterAssemblyStyle.Simple, Binder = new SimpleBinder() };
                _obj = (Accubloc) bf.Deserialize(fs);
				fs.Close();
				return _obj;
			}
			catch (Exception ex)
			{
                if (fs != null) fs.Close();
				throw new Exception("Öffnen von " + inputPfad + " misslungen!", ex);
			}
		}

        /// <summary>
        /// Sets values that must hold when the file lacks these fields. Stored values read
        /// afterwards replace them. DifferenzDruck is declared further down, and that position has
        /// no effect.
        /// </summary>
        [OnDeserializing]
        private void BeforeDeserializing(StreamingContext context)
        {
            // es wird aus der Serialisierung nie der Default-Wert gewählt!

            SpeicherMaterial = AccublocTypen.SpeicherMaterial.Aluminium;
            VentilatorenAnordnung = AccublocTypen.VentilatorenAnordnung.SaugseitigSaugseitig;
            LängeManuell = -1;
            DifferenzDruck = 0;
        }

        public double DifferenzDruck
        {
            get { return Field18; }
            set { Field18 = value; }
        }

	    

        /// <summary>
        /// Example: an empty type code with L = 600 becomes "600", then "6C20". If either stored
        /// temperature, Field3 or Field7, exceeds 100, both humidity inputs are set to 0; the Case2
        /// values are checked the same way.
        /// </summary>
        [OnDeserialized]
        private void AfterDeserializing(StreamingContext context)
        {
            if (string.IsNullOrEmpty(AccublocTyp))
            {
                AccublocTyp = ((int) L).ToString(CultureInfo.InvariantCulture);
            }
            AccublocTyp = NeuenTypCodeErmitteln(AccublocTyp);

            // Berechnung beagt bei Abwesenheit von Feld3 bzw Feld7 => else Lüftungsberechnung => else HP-Berechnung
            // es soll hier überprüft werden, ob Feld3 bzw. Feld7 per Seril gesetzt wurden
            if (Field3 > 100.0 || Field7 > 100.0)
            {
                Field4 = 0;
                Field8 = 0;
            }

            if (Case2Field3 > 100.0 || Case2Field7 > 100.0)
            {
                Case2Field4 = 0;
                Case2Field8 = 0;
            }
        }

        /// <summary>
        /// Speicherlänge in mm aus dem Typcode (erste Ziffer × 100, AccublocTypInfo); das
        /// Speichermaterial hat darauf keinen Einfluss.
        /// </summary>
        public static double HoleSpeicherlänge(string accublocTyp)
        {
            // The result comes only from the type code, through AccublocTypInfo.
            return AccublocTypInfo.Create(accublocTyp, AccublocTypen.SpeicherMaterial.Aluminium).SpeicherlängeInMillimeter;
        }

        /// <summary>
        /// Old export codes and old display codes map to the same four-character codes, e.g. "400"
        /// and "4C" both give "5C25". Unlisted codes, null and codes that are already converted
        /// pass through unchanged, so converting twice gives the same result.
        /// </summary>
        internal static string NeuenTypCodeErmitteln(string accublocTyp)
        {
            string neuerTyp = accublocTyp;
            // neue Modelle außerhalb des Bereichs "S/M/L" und "4/5/6"
            switch (accublocTyp)
            {
                    // alter Exportcode
                case "400":
                    neuerTyp = "5C25";
                    break;
                case "500":
                    neuerTyp = "5C20";
                    break;
                case "600":
                    neuerTyp = "6C20";
                    break;
                case "S":
                    neuerTyp = "5L25";
                    break;
                case "M":
                    neuerTyp = "5L20";
                    break;
                case "L":
                    neuerTyp = "6L20";
                    break;

                    // alter Diaplaycode
                case "4C":
                    neuerTyp = "5C25";
                    break;
                case "5C":
                    neuerTyp = "5C20";
                    break;
                case "6C":
                    neuerTyp = "6C20";
                    break;
                case "4L":
                    neuerTyp = "5L25";
                    break;
                case "5L":
                    neuerTyp = "5L20";
                    break;
                case "6L":
                    neuerTyp = "6L20";
                    break;
            }

            return neuerTyp;
        }

        public Accubloc Clone()
        {
            // Delegates the copy to UIUtilities.Clone.
            return UIUtilities.Clone(this);
        }

        /// <summary>
        /// Gibt den Druckverlust bei entsprechender Anströmgeschwindigkeit für den ausgewählten Accubloc-Typ wieder.
        /// </summary>
        /// <param name="v">Anströmgeschwindigkeit</param>
        /// <returns>Druckverlust in Pa</returns>
        public static double Druckverlust(string accublocTyp, double v, double rho)
        {
            // Passes rho before v to the lookup, the reverse of this method's own parameter order.
            return AccublocDatenpunkte.HoleDruckverlust(accublocTyp, rho, v);
        }


        internal static bool IstClassicTyp(string accublocTyp)
        {
            // True whenever the code contains "C" anywhere, e.g. "5C20" gives true and "5L25"
            // gives false. A null code throws.
            return accublocTyp.Contains("C");
        }

        public string ProduktTyp { get { return AccublocUtilities.HoleAccublocTyp(this); } }

        LieferzeitInWochen IProduktDatenObjekt.StandardLieferzeitInWochen
        {
            get
            {
                // Returns 6 to 8 weeks for a unit that AccublocBerechnungen counts as standard.
                // Otherwise both bounds are null.
                return AccublocBerechnungen.IstStandardAccubloc(this)
                           ? new LieferzeitInWochen(6, 8)
                           : new LieferzeitInWochen(null, null);
            }
        }

        /// <summary>
        /// liefert null, wenn der Preis nicht ermittelt werden kann
        /// </summary>
        public ProduktPreis BerechnePreis()
        {
            // Runs the full calculation, which also overwrites this object's result fields, then
            // reads Preis and Währung. Any exception, or a Preis of 0 or less, yields null.
            try
            {
                AccublocBerechnungen.Berechnen(this);
                return Preis > 0 ? new ProduktPreis(Preis, Währung) : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void LöscheEingebettetesDokument()
        {
            // After this, EingebettetesDokument returns null, and a later Serialize stores no
            // document.
            m_EingebettetesDokument = null;
        }
    }
}
