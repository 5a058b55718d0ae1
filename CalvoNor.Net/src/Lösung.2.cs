/*
 * Holds one calculated solution as a flat record, filled field by field by LösungCollection.Add
 * from an HE object. Values meant to persist sit in public fields named Field0 to Field55, each
 * wrapped by a property that only reads or writes it, with enums and bools stored as ints. Members
 * marked [NonSerialized] carry further results that are held in memory only, such as outlet
 * densities, efficiency ratings and standard pressure losses. Percentage results arrive here as
 * fractions, because Add divides them by 100.
 */
using System;

namespace CalvoNor.Net
{
    /// <summary>
    /// The properties add no logic: every read and write goes straight to the FieldN member behind
    /// it, so setting a FieldN directly and setting its property change the same value.
    /// </summary>
    class Lösung
    {
        // NOTE: Use Public Fields so that Settings will be serialized
        public string Field0 = "";
        public string Type { get { return Field0; } set { Field0 = value; } }

        /// <summary>
        /// Bypass code as Add writes it: 0 without bypass, 1 when BypassInFortluft is set, 2 for
        /// any other bypass.
        /// </summary>
        public int Field1;
        public int Bypass { get { return Field1; } set { Field1 = value; } }

        public int Field2;
        public int Methode { get { return Field2; } set { Field2 = value; } }

        /// <summary>
        /// The enum is kept as its int value and the property casts both ways, so any stored int
        /// reads back as that enum value even if the enum defines no such member.
        /// </summary>
        public int Field3;
        internal PlattentauscherTypen.Blockmaterial BlocMat { get { return (PlattentauscherTypen.Blockmaterial)Field3; } set { Field3 = (int)value; } }

        public int Field4;
        internal PlattentauscherTypen.Gehäusematerial CasingMat { get { return (PlattentauscherTypen.Gehäusematerial)Field4; } set { Field4 = (int)value; } }

        public double Field5;
        public double Level { get { return Field5; } set { Field5 = value; } }

        public double Field6;
        public double p0 { get { return Field6; } set { Field6 = value; } }

        public double Field7;
        public double VEAIn { get { return Field7; } set { Field7 = value; } }

        public double Field8;
        public double dEAIn { get { return Field8; } set { Field8 = value; } }

        public double Field9;
        public double mEA { get { return Field9; } set { Field9 = value; } }

        public double Field10;
        public double vEA { get { return Field10; } set { Field10 = value; } }

        public double Field11;
        public double pVEA { get { return Field11; } set { Field11 = value; } }

        public double Field12;
        public double TEAIn { get { return Field12; } set { Field12 = value; } }

        public double Field13;
        public double TEAOut { get { return Field13; } set { Field13 = value; } }

        public double Field14;
        public double rHEAIn { get { return Field14; } set { Field14 = value; } }

        public double Field15;
        public double rHEAOut { get { return Field15; } set { Field15 = value; } }

        public double Field16;
        public double aHEAIn { get { return Field16; } set { Field16 = value; } }

        public double Field17;
        public double aHEAOut { get { return Field17; } set { Field17 = value; } }

        public double Field18;
        /// <summary>
        /// Copied unchanged from the exchanger's p value, unlike HRFSAdry and HRFSAwet, which Add
        /// divides by 100.
        /// </summary>
        public double HRFEADry { get { return Field18; } set { Field18 = value; } }

        public double Field19;
        public double Cond { get { return Field19; } set { Field19 = value; } }

        public double Field20;
        public double EntEAIn { get { return Field20; } set { Field20 = value; } }

        public double Field21;
        public double EntEAOut { get { return Field21; } set { Field21 = value; } }

        public double Field22;
        public double VSAIn { get { return Field22; } set { Field22 = value; } }

        public double Field23;
        public double dSAIn { get { return Field23; } set { Field23 = value; } }

        public double Field24;
        public double mSA { get { return Field24; } set { Field24 = value; } }

        public double Field25;
        public double vSA { get { return Field25; } set { Field25 = value; } }

        public double Field26;
        public double pVSA { get { return Field26; } set { Field26 = value; } }

        public double Field27;
        public double TSAIn { get { return Field27; } set { Field27 = value; } }

        public double Field28;
        public double TSAOut { get { return Field28; } set { Field28 = value; } }

        public double Field29;
        public double TSAOutDry { get { return Field29; } set { Field29 = value; } }

        public double Field30;
        public double rHSAIn { get { return Field30; } set { Field30 = value; } }

        public double Field31;
        public double rHSAOut { get { return Field31; } set { Field31 = value; } }

        public double Field32;
        public double aHSAIn { get { return Field32; } set { Field32 = value; } }

        public double Field33;
        public double aHSAOut { get { return Field33; } set { Field33 = value; } }

        /// <summary>
        /// Stored as a fraction: Add divides the percentage by 100, so 72.5 becomes 0.725.
        /// </summary>
        public double Field34;
        public double HRFSAdry { get { return Field34; } set { Field34 = value; } }

        public double Field35;
        public double HRFSAwet { get { return Field35; } set { Field35 = value; } }

        public double Field36;
        public double EntSAIn { get { return Field36; } set { Field36 = value; } }

        public double Field37;
        public double EntSAOut { get { return Field37; } set { Field37 = value; } }

        public double Field38;
        public double Power { get { return Field38; } set { Field38 = value; } }

        public double Field39;
        public double PowerDry { get { return Field39; } set { Field39 = value; } }

        public double Field40;
        public double A1 { get { return Field40; } set { Field40 = value; } }

        public double Field41;
        public double A2 { get { return Field41; } set { Field41 = value; } }

        public double Field42;
        public double Diagonal { get { return Field42; } set { Field42 = value; } }

        public double Field43;
        public double ConstrWidth { get { return Field43; } set { Field43 = value; } }

        public double Field44;
        public double Surface { get { return Field44; } set { Field44 = value; } }

        public double Field45;
        public double HeatingArea { get { return Field45; } set { Field45 = value; } }

        /// <summary>
        /// Total exchanger width from nGesBreite, kept out of serialization, unlike Width, which is
        /// stored in Field46.
        /// </summary>
        [NonSerialized]
        public double Tauscherbreite;

        public double Field46;
        public double Width { get { return Field46; } set { Field46 = value; } }

        /// <summary>
        /// Holds the bypass width when the exchanger has a bypass and 0.0 otherwise, as Add sets
        /// it.
        /// </summary>
        public double Field47;
        public double BypassLength { get { return Field47; } set { Field47 = value; } }

        public double Field48;
        public double Plattenabstand { get { return Field48; } set { Field48 = value; } }

        /// <summary>
        /// A bool kept as an int: any nonzero value reads as true, and setting writes 1 or 0, so a
        /// stored 5 reads true and becomes 1 once reassigned.
        /// </summary>
        public int Field49;
        public bool BypassMitte { get { return this.Field49 != 0; } set { this.Field49 = value ? 1 : 0; } }

        public int Field50;
        public bool BypassOhneKlappe { get { return this.Field50 != 0; } set { this.Field50 = value ? 1 : 0; } }

        public int Field51;
        public bool BypassOhneBlech { get { return this.Field51 != 0; } set { this.Field51 = value ? 1 : 0; } }

        public int Field52;
        public bool Gegenstrom { get { return this.Field52 != 0; } set { this.Field52 = value ? 1 : 0; } }

        public double Field53;
        public double Preis { get { return Field53; } set { Field53 = value; } }

        public double Field54;
        public double Gewicht { get { return Field54; } set { Field54 = value; } }

        /// <summary>
        /// Currency text shown next to Preis; it defaults to empty, so it is not null on a new
        /// instance.
        /// </summary>
        public string Field55 = "";
        public string Waehrung { get { return Field55; } set { Field55 = value; } }

        /// <summary>
        /// The raw type string passed to Add, while Type holds the complete description built from
        /// it.
        /// </summary>
        [NonSerialized]
        public string Typ = "";

        [NonSerialized]
        public string Bauart = "";

        [NonSerialized]
        internal PlattentauscherTypen.Baureihe Baureihe;

        /// <summary>
        /// The 25.0 default is only the value before Add overwrites it with the exchanger's flange
        /// width.
        /// </summary>
        [NonSerialized]
        public double FlanschBreite = 25.0;

        [NonSerialized]
        public double rt = 0.0;

        [NonSerialized]
        public double rx = 0.0;

        [NonSerialized]
        public double mx = 0.0;

        [NonSerialized]
        public int folkl = 0;

        [NonSerialized]
        public int aulkl = 0;

        [NonSerialized]
        public double AktiveBreite = 0.0;

        [NonSerialized]
        public int HKlasse13053 = 0;

        [NonSerialized]
        public double LeistungsEffizienzEN13053 = 0.0;

        [NonSerialized]
        public bool IstErp2018Erfüllt = false;

        [NonSerialized]
        public double ThermischeEffizienzErp2018 = 0.0;

        [NonSerialized]
        public double SensibleEffektivitätFeucht = 0.0;

        [NonSerialized]
        public double SensibleEffektivitätTrocken = 0.0;

        /// <summary>
        /// Outlet densities and outlet volume flows are in-memory results only, while their inlet
        /// counterparts are persisted in Field8, Field23, Field7 and Field22.
        /// </summary>
        [NonSerialized]
        public double dEAOut = 0.0;

        [NonSerialized]
        public double dSAOut = 0.0;

        [NonSerialized]
        public double VEAOut = 0.0;

        [NonSerialized]
        public double VSAOut = 0.0;

        /// <summary>
        /// A fraction, since Add divides RFZ_AUL by 100.
        /// </summary>
        [NonSerialized]
        public double RFZ = 0.0;

        [NonSerialized]
        public double StandardDruckverlustAbluft = 0.0;

        [NonSerialized]
        public double StandardDruckverlustAussenluft = 0.0;
    }
}
