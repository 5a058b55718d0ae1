/*
 * Holds the persisted inputs and the computed results of one Accubloc calculation, and saves or
 * loads them as a binary file. Inputs live in numbered fields that named properties read and
 * write. Results live in NonSerialized fields that other classes fill. The flow properties V11/M11
 * and V21/M21 share the stored slots Field2 and Field6, choosing a slot by Methode. Methode must
 * therefore be set before flows are assigned, or a value lands in the wrong slot. Loading runs
 * BeforeDeserializing to seed defaults, then AfterDeserializing to convert type codes and clear
 * humidity inputs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

using static CalvoNor.Net.AllgemeineTypen;
using static CalvoNor.Net.AccublocTypen;

namespace CalvoNor.Net
{
    /// <summary>
    /// Only fields without NonSerialized are written to the file. Fields marked OptionalField may
    /// be absent from a file without making the load fail; they then keep whatever
    /// BeforeDeserializing set, or their type default.
    /// </summary>
    [Serializable]
    public class Accubloc : IProduktDatenObjekt
    {
        /// <summary>
        /// Stores Methode as an int. Its value decides whether Field2 and Field6 are read as volume
        /// flows or as mass flows.
        /// </summary>
        public int Field0;
        public double Field1;
        public double Field18;

        /// <summary>
        /// Every NonSerialized field is skipped by the formatter, so after Deserialize it holds 0,
        /// false or null until some calculation writes it again.
        /// </summary>
        [NonSerialized]
        public double FeuchtTemperatur12;
        [NonSerialized]
        public double FeuchtTemperatur22;

        // Berechnungsergebnisse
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
        public double RWZ;
        [NonSerialized]
        public double RWZAbluft;
        [NonSerialized]
        public double RFZ;

        /// <summary>
        /// Persisted first-side flow. It holds the volume flow under StandardVolumen or NennVolumen
        /// and the mass flow under Massenstrom. The other quantity of the pair sits in _V1 or _M1,
        /// which are not saved.
        /// </summary>
        public double Field2;
        [NonSerialized]
        public double V12;
        [NonSerialized]
        private double _V1;
        [NonSerialized]
        public double M12;
        [NonSerialized]
        private double _M1;

        [NonSerialized]
        public double GeschwindigkeitAbluft;
        [NonSerialized]
        public double DruckverlustAbluft;

        public double Field3;
        [NonSerialized]
        public double t12;
        public double Field4;
        [NonSerialized]
        public double phi12;
        [NonSerialized]
        public double Kondensat;
        public double Field5;
        [NonSerialized]
        public double x12;
        [NonSerialized]
        public double h12;
        [NonSerialized]
        public double rho11;
        [NonSerialized]
        public double rho12;

        /// <summary>
        /// Persisted second-side flow, shared by V21 and M21 in the same way that Field2 is shared
        /// by V11 and M11.
        /// </summary>
        public double Field6;
        [NonSerialized]
        public double V22;
        [NonSerialized]
        public double M22;
        [NonSerialized]
        private double _V2;
        [NonSerialized]
        private double _M2;

        [NonSerialized]
        public double GeschwindigkeitAussenluft;
        [NonSerialized]
        public double DruckverlustAussenluft;

        [NonSerialized]
        public double StandardDruckverlustAbluft;
        [NonSerialized]
        public double StandardDruckverlustAussenluft;

        [NonSerialized]
        public double BetriebsvolumenAbluft;
        [NonSerialized]
        public double BetriebsvolumenAussenluft;

        public double Field7;
        [NonSerialized]
        public double t22;
        public double Field8;
        [NonSerialized]
        public double phi22;
        public double Field9;
        [NonSerialized]
        public double x22;
        /// <summary>
        /// Field14 and Field16 hold enum values as ints. Because Field16 is optional, a file
        /// without it leaves the Aluminium value that BeforeDeserializing put there.
        /// </summary>
        public int Field14;
        [OptionalField]
        public int Field16;
        [NonSerialized]
        public double h22;
        [NonSerialized]
        public double rho21;
        [NonSerialized]
        public double rho22;

        [NonSerialized]
        public double Leistung;

        /// <summary>
        /// The Case2 fields are optional, so a file without them leaves them at 0. The check on
        /// Case2Field3 and Case2Field7 in AfterDeserializing then does nothing.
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

        [NonSerialized]
        public int HKlasse;                 // H-Klasse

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

        public double Field10;
        public double Field11;
        public double Field12;
        [NonSerialized]
        public double Baulänge;

        [OptionalField]
        public string Field17;

        [OptionalField]
        public ProjektDaten ProjektDaten;

        [OptionalField]
        public EingebettetesDokument m_EingebettetesDokument;

        [OptionalField]
        public string m_ApplikationsVersion;

        /// <summary>
        /// Field13 == 1 means AnordnungLiegend. Field15 = -1 is the starting value of LängeManuell.
        /// These initializers run only through the constructor; deserialization skips them, which
        /// is why BeforeDeserializing sets LängeManuell to -1 again.
        /// </summary>
        public int Field13 = 1;
        [OptionalField]
        public double Field15 = -1;

        /// <summary>
        /// These start as "" only through the constructor. An object returned by Deserialize has
        /// them null until the caller assigns them.
        /// </summary>
        [NonSerialized]
        public string Dateipfad = "";
        [NonSerialized]
        public string Dateiname = "";

        /// <summary>
        /// Sets Methode first, so the flow setters called later route to the right fields. The type
        /// code "M" is stored as given; only AfterDeserializing passes stored codes through
        /// NeuenTypCodeErmitteln.
        /// </summary>
        internal Accubloc(VolumenstromTyp Methode)
        {
            this.Methode = Methode;
            Level = AllgemeineParameter.level;
            t21 = 0;
            phi21 = 0;

            AccublocTyp = "M";
            AnordnungLiegend = true;
        }

        internal VolumenstromTyp Methode
        {
            get { return (VolumenstromTyp)Field0; }
            set { Field0 = (int)value; }
        }

        public double Level
        {
            get { return Field1; }
            set { Field1 = value; }
        }

        public double DifferenzDruck
        {
            get { return Field18; }
            set { Field18 = value; }
        }

        /// <summary>
        /// Recomputed on every read from Level through HXFormeln.p with the fixed arguments 20 and
        /// 0.8; nothing is cached.
        /// </summary>
        public double p
        {
            get
            {
                return HXFormeln.p(Level, 20, 0.8);
            }
        }

        /// <summary>
        /// A code ending in "C" gives Classic, e.g. "5C"; anything else gives Light, e.g. "5L". A
        /// null AccublocTyp makes EndsWith throw.
        /// </summary>
        internal AccublocModelType ModelType
        {
            get { return IstClassicTyp(AccublocTyp) ? AccublocModelType.Classic : AccublocModelType.Light; }
        }

        /// <summary>
        /// Appends a space and the change date as yyMMdd, with invariant culture, only when the ID
        /// is non-empty and a date is set. Otherwise the ID is returned unchanged, including null
        /// or "". Example: ID "K1" plus a date yields "K1 " followed by six digits.
        /// </summary>
        public string PreisFaktorenKennung
        {
            get
            {
                var result = m_PreisFaktorenKundenID;
                if (!string.IsNullOrEmpty(result) && m_PreisFaktorenZuletztGeändert.HasValue)
                    result += " " + m_PreisFaktorenZuletztGeändert.Value.ToString("yyMMdd", CultureInfo.InvariantCulture);
                return result;
            }
        }

        /// <summary>
        /// Returns Field2 for StandardVolumen or NennVolumen, and _V1 for Massenstrom. Any other
        /// Methode, such as EffektivesVolumen, gives 0. In those cases the setter discards the
        /// value.
        /// </summary>
        public double V11
        {
            get
            {
                switch (Methode)
                {
                    case VolumenstromTyp.StandardVolumen:
                    case VolumenstromTyp.NennVolumen:
                        return Field2;
                    case VolumenstromTyp.Massenstrom:
                        return _V1;
                    default:
                        return 0;
                }
            }
            set
            {
                switch (Methode)
                {
                    case VolumenstromTyp.StandardVolumen:
                    case VolumenstromTyp.NennVolumen:
                        Field2 = value;
                        break;
                    case VolumenstromTyp.Massenstrom:
                        _V1 = value;
                        break;
                    case VolumenstromTyp.EffektivesVolumen:
                        break;
                }
            }
        }

        /// <summary>
        /// Mirrors V11 with the roles swapped. Example: under Massenstrom, M11 = 5000 stores 5000
        /// in Field2. Switching Methode to NennVolumen then makes V11 return that same 5000 as a
        /// volume flow.
        /// </summary>
        public double M11
        {
            get
            {
                switch (Methode)
                {
                    case VolumenstromTyp.StandardVolumen:
                    case VolumenstromTyp.NennVolumen:
                        return _M1;

                    case VolumenstromTyp.Massenstrom:
                        return Field2;

                    default:
                        return 0;
                }
            }
            set
            {
                switch (Methode)
                {
                    case VolumenstromTyp.StandardVolumen:
                    case VolumenstromTyp.NennVolumen:
                        _M1 = value;
                        break;

                    case VolumenstromTyp.Massenstrom:
                        Field2 = value;
                        break;

                    case VolumenstromTyp.EffektivesVolumen:
                        break;
                }
            }
        }

        public double t11
        {
            get { return Field3; }
            set { Field3 = value; }
        }

        public double phi11
        {
            get { return Field4; }
            set { Field4 = value; }
        }

        public double x11
        {
            get { return Field5; }
            set { Field5 = value; }
        }

        /// <summary>
        /// x11 is divided by 1000 before the call, so x11 is kept in units 1000 times larger than
        /// HXFormeln.h takes. The enthalpy is never stored.
        /// </summary>
        public double h11
        {
            get { return HXFormeln.h(x11 / 1000, t11); }
        }

        public double Re1
        {
            get { return BerechneRe(GeschwindigkeitAbluft); }
        }

        /// <summary>
        /// Linear in v with dh = 1.59. Example: v = 2 gives 2 × 1.59 / 0.01535 ≈ 207.2.
        /// </summary>
        public static double BerechneRe(double v)
        {
            return v * dh / 0.01535;
        }

        /// <summary>
        /// Same routing as V11, but on Field6 and _V2 for the second side.
        /// </summary>
        public double V21
        {
            get
            {
                switch (Methode)
                {
                    case VolumenstromTyp.StandardVolumen:
                    case VolumenstromTyp.NennVolumen:
                        return Field6;
                    case VolumenstromTyp.Massenstrom:
                        return _V2;
                    default:
                        return 0;
                }
            }
            set
            {
                switch (Methode)
                {
                    case VolumenstromTyp.StandardVolumen:
                    case VolumenstromTyp.NennVolumen:
                        Field6 = value;
                        break;
                    case VolumenstromTyp.Massenstrom:
                        _V2 = value;
                        break;
                    case VolumenstromTyp.EffektivesVolumen:
                        break;
                }

            }
        }

        /// <summary>
        /// Same routing as M11, but on Field6 and _M2. Under EffektivesVolumen it returns 0 and
        /// ignores writes.
        /// </summary>
        public double M21
        {
            get
            {
                switch (Methode)
                {
                    case VolumenstromTyp.StandardVolumen:
                    case VolumenstromTyp.NennVolumen:
                        return _M2;

                    case VolumenstromTyp.Massenstrom:
                        return Field6;

                    default:
                        return 0;
                }
            }
            set
            {
                switch (Methode)
                {
                    case VolumenstromTyp.StandardVolumen:
                    case VolumenstromTyp.NennVolumen:
                        _M2 = value;
                        break;

                    case VolumenstromTyp.Massenstrom:
                        Field6 = value;
                        break;

                    case VolumenstromTyp.EffektivesVolumen:
                        break;
                }
            }
        }

        public double t21
        {
            get { return Field7; }
            set { Field7 = value; }
        }

        public double phi21
        {
            get { return Field8; }
            set { Field8 = value; }
        }

        public double x21
        {
            get { return Field9; }
            set { Field9 = value; }
        }

        /// <summary>
        /// Computed like h11, from x21 / 1000 and t21.
        /// </summary>
        public double h21
        {
            get { return HXFormeln.h(x21 / 1000, t21); }
        }

        /// <summary>
        /// Casts the stored int with no range check, so any int read from a file becomes an enum
        /// value, including undefined ones.
        /// </summary>
        internal VentilatorenAnordnung VentilatorenAnordnung
        {
            get { return (VentilatorenAnordnung)Field14; }
            set { Field14 = (int)value; }
        }

        internal SpeicherMaterial SpeicherMaterial
        {
            get { return (SpeicherMaterial)Field16; }
            set { Field16 = (int)value; }
        }

        public double Re2
        {
            get { return BerechneRe(GeschwindigkeitAussenluft); }
        }

        public double Breite // b
        {
            get { return Field10; }
            set { Field10 = value; }
        }

        public double Höhe // h
        {
            get { return Field11; }
            set { Field11 = value; }
        }

        /// <summary>
        /// Subtracts 75 from Breite and 50 from Höhe, then divides by 2,000,000. Example: Breite
        /// 1075 and Höhe 1050 give 1000 × 1000 / 2,000,000 = 0.5. Smaller dimensions can give
        /// negative results.
        /// </summary>
        public double A
        {
            get { return (Breite - 75) * (Höhe - 50) / 2000000; }
        }

        /// <summary>
        /// Subtracts 107 from Breite and 92 from Höhe. Example: 1075 × 1050 gives 968 × 958 /
        /// 2,000,000 ≈ 0.4637.
        /// </summary>
        public double Af
        {
            get { return (Breite - 52 - 30 - 25) * (Höhe - 52 - 40) / 2000000; }
        }

        public double L
        {
            get { return Field12; }
            set { Field12 = value; }
        }

        /// <summary>
        /// True only when Field13 is exactly 1; any other stored number reads as false. The setter
        /// writes only 1 or 0.
        /// </summary>
        public bool AnordnungLiegend
        {
            get { return Field13 == 1; }
            set
            {
                if (value)
                    Field13 = 1; else
                    Field13 = 0;
            }
        }

        public double LängeManuell
        {
            get { return Field15; }
            set { Field15 = value; }
        }

        public string AccublocTyp
        {
            get { return Field17; }
            set { Field17 = value; }
        }

        /// <summary>
        /// Fixed constants, recomputed per read and never stored. dh is static because BerechneRe
        /// uses it without an instance.
        /// </summary>
        public double b => 2;
        public double s => 0.1;
        public double d => 1.9;
        public double h => 2.45;

        public static double dh => 1.59; // hydraulischer Durchmesser

        public double delta => 0.0004474;

        public double chi => 1.235;

        public double xsiL => 2.516;

        public double psi => 0.1118;
        public double fq => 0.88825;
        public double Schaltzeit => 20;

        public EingebettetesDokument EingebettetesDokument { get { return m_EingebettetesDokument; } }
        public string ApplikationsVersion { get { return m_ApplikationsVersion; } }

        /// <summary>
        /// FileMode.Create replaces an existing file. Any failure closes the stream if it was
        /// opened, then rethrows as an Exception carrying the path, with the cause as
        /// InnerException.
        /// </summary>
        public static void Serialize(Accubloc obj, string OutputPfad)
        {
            FileStream fs = null;
            try
            {
                fs = new FileStream(OutputPfad, FileMode.Create);

                // Construct a BinaryFormatter and use it to Serialize the data to the stream.
#pragma warning disable SYSLIB0011 // Type or member is obsolete
                BinaryFormatter formatter = new BinaryFormatter();
#pragma warning restore SYSLIB0011 // Type or member is obsolete

                // The simple assembly format and SimpleBinder are set on both Serialize and
                // Deserialize, so the writer and reader agree on how types are named.
                formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
                formatter.Binder = new SimpleBinder();

                formatter.Serialize(fs, obj);

                fs.Close();
            }
            catch (Exception ex)
            {
                if (fs != null) fs.Close();
                throw new Exception("Speichern von " + OutputPfad + " misslungen!", ex);
            }
        }
        /// <summary>
        /// Opens the file read-only. If the file holds another type, the cast throws, and that is
        /// wrapped in the same path-bearing Exception as I/O errors.
        /// </summary>
        public static Accubloc Deserialize(string inputPfad)
        {
            FileStream fs = null;
            try
            {
                Accubloc result = null;

                // Open the file containing the data that you want to deserialize.
                fs = new FileStream(inputPfad, FileMode.Open, FileAccess.Read);

                // Construct a BinaryFormatter and use it to Deserialize the data from the stream.
#pragma warning disable SYSLIB0011 // Type or member is obsolete
                BinaryFormatter formatter = new BinaryFormatter();
#pragma warning restore SYSLIB0011 // Type or member is obsolete

                formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
                formatter.Binder = new SimpleBinder();

                result = (Accubloc)formatter.Deserialize(fs);
                fs.Close();

                return result;
            }
            catch (Exception ex)
            {
                if (fs != null) fs.Close();
                throw new Exception("Öffnen von " + inputPfad + " misslungen!", ex);
            }
        }

        /// <summary>
        /// Runs before stored values are filled in. Anything the file contains overwrites these
        /// defaults, while fields missing from the file keep them.
        /// </summary>
        [OnDeserializing()]
        private void BeforeDeserializing(StreamingContext context)
        {
            SpeicherMaterial = AccublocTypen.SpeicherMaterial.Aluminium;
            VentilatorenAnordnung = AccublocTypen.VentilatorenAnordnung.SaugseitigSaugseitig;
            LängeManuell = -1;
            DifferenzDruck = 0;
        }

        /// <summary>
        /// An empty type code is rebuilt from L truncated to int, e.g. L = 500.7 gives "500", then
        /// "5C". The code is then converted. If either stored temperature exceeds 100, both
        /// relative-humidity inputs are set to 0, and the same check runs on the Case2 values.
        /// </summary>
        [OnDeserialized()]
        private void AfterDeserializing(StreamingContext context)
        {
            if (string.IsNullOrEmpty(AccublocTyp))
                AccublocTyp = ((int)L).ToString(CultureInfo.InvariantCulture);

            AccublocTyp = NeuenTypCodeErmitteln(AccublocTyp);

            if (Field3 > 100 || Field7 > 100)
            {
                Field4 = 0;
                Field8 = 0;
            }

            if (Case2Field3 > 100 || Case2Field7 > 100)
            {
                Case2Field4 = 0;
                Case2Field8 = 0;
            }
        }

        /// <summary>
        /// Maps the six listed codes to new ones. Any other string, including null and codes
        /// already converted such as "5C", comes back unchanged, so a second call changes nothing.
        /// </summary>
        internal static string NeuenTypCodeErmitteln(string accublocTyp)
        {
            string Result = accublocTyp;
            switch (accublocTyp)
            {
                case "400":
                    Result = "4C";
                    break;
                case "500":
                    Result = "5C";
                    break;
                case "600":
                    Result = "6C";
                    break;
                case "S":
                    Result = "4L";
                    break;
                case "M":
                    Result = "5L";
                    break;
                case "L":
                    Result = "6L";
                    break;
            }

            return Result;
        }

        public Accubloc Clone()
        {
            // Delegates the copy to UIUtilities.Clone.
            return UIUtilities.Clone<Accubloc>(this);
        }

        /// <summary>
        /// Note the argument order: the lookup takes rho before v, while this method takes v before
        /// rho.
        /// </summary>
        public static double Druckverlust(string accublocTyp, double v, double rho)
        {
            double result = AccublocDatenpunkte.HoleDruckverlust(accublocTyp, rho, v);
            return result;
        }

        public static double HoleSpeicherlänge(string accublocTyp)
        {
            return AccublocDatenpunkte.HoleSpeicherlänge(accublocTyp);
        }

        internal static bool IstClassicTyp(string accublocTyp)
        {
            return accublocTyp.EndsWith("C");
        }

        public string ProduktTyp
        {
            get { return AccublocUtilities.HoleAccublocTyp(this); }
        }

        /// <summary>
        /// Returns 6 to 8 weeks when AccublocBerechnungen counts this unit as standard. Otherwise
        /// both bounds are null.
        /// </summary>
        LieferzeitInWochen IProduktDatenObjekt.StandardLieferzeitInWochen
        {
            get { return AccublocBerechnungen.IstStandardAccubloc(this) ? new LieferzeitInWochen(6, 8) : new LieferzeitInWochen(null, null); }
        }
    }
}
