/*
 * Holds one exchanger result for display as a flat record. Most named properties read and write
 * numbered public fields (Field0 to Field55), so a property and its field are always the same
 * storage. Enum properties cast to and from an int field, and the four bool properties store 0 or
 * 1 in an int field. Fields tagged NonSerialized hold extra results that sit beside the numbered
 * fields rather than among them. LösungCollection.Add builds and fills each instance, so the
 * initial values below only remain where Add does not assign a member, such as the bypass flags
 * when there is no bypass.
 */
using System;

namespace CalvoNor.Net
{
    /// <summary>
    /// Datenstruktur für die Lösungsanzeige
    /// </summary>
    internal class Lösung
    {
        /// <summary>
        /// Parameterless constructor; every member keeps its field initialiser or type default (0,
        /// false, null) until a caller assigns it.
        /// </summary>
        public Lösung()
        {
        }

        /// <summary>
        /// Field0 and Field55 are the only string backing fields, and both are initialised so they
        /// are not null before Add assigns them.
        /// </summary>
        public string Field0 = "";
        public string Field55 = "";

        //Typ Gesamt
        public string Type
        {
            // Type and Field0 share the same storage; Add puts the full type description here,
            // while Typ keeps only the base type passed to Add.
            get { return this.Field0; }
            set { this.Field0 = value; }
        }

        //Grundtyp
        [NonSerialized]
        public string Typ = "";

        /// <summary>
        /// Tauscherbreite für monolithische TES Typen Typ T
        /// </summary>
        [NonSerialized]
        public double? TauscherbreiteT = 0;

        /// <summary>
        /// Tauscherbreite für monolithische TES Typen Typ C
        /// </summary>
        [NonSerialized]
        public double? TauscherbreiteC = 0;

        [NonSerialized]
        public string Bauart = "";
        /// <summary>
        /// Defaults to 25, but Add overwrites it with the exchanger's flange width, so the default
        /// only matters for instances not built by Add.
        /// </summary>
        [NonSerialized]
        public double FlanschBreite = 25;

        //Bypass: 0=kein Bypass, 1=im Abluftstrom, 2=im Volumenstrom
        public int Bypass
        {
            // Stored without a range check; Add writes only 0, 1 or 2, choosing 1 when the bypass
            // is in the exhaust stream and 2 for any other bypass.
            get { return this.Field1; }
            set { this.Field1 = value; }
        }

        //1=Platten laminar, Bypass-Höhe: mitte,
        //2=Platten turbulent, Bypass-Höhe: mitte
        //3= Platten laminar, Bypass-Höhe: Maximal
        //5=Platten turbulent, Bypass-Höhe: Maximal
        public int Methode
        {
            // Stored as a plain int; Add fills it by casting the exchanger's method enum, so the
            // values follow that enum's numbering.
            get { return this.Field2; }
            set { this.Field2 = value; }
        }

        internal PlattentauscherTypen.Blockmaterial BlocMat
        {
            // The setter stores the enum's underlying int in Field3 and the getter casts that int
            // back as is; CasingMat does the same with Field4.
            get { return (PlattentauscherTypen.Blockmaterial)this.Field3; }
            set { this.Field3 = (int)value; }
        }

        internal PlattentauscherTypen.Gehäusematerial CasingMat
        {
            get { return (PlattentauscherTypen.Gehäusematerial)this.Field4; }
            set { this.Field4 = (int)value; }
        }

        //Höhe über Normalnull
        public double Level
        {
            get { return this.Field5; }
            set { this.Field5 = value; }
        }

        public double p0
        {
            get { return this.Field6; }
            set { this.Field6 = value; }
        }

        //Abluft:
        //Volumenstrom netto in den Plattentauscher
        public double VEAIn
        {
            get { return this.Field7; }
            set { this.Field7 = value; }
        }

        //Dichte am Eintritt
        public double dEAIn
        {
            get { return this.Field8; }
            set { this.Field8 = value; }
        }

        //Massenstrom Abluft
        public double mEA
        {
            get { return this.Field9; }
            set { this.Field9 = value; }
        }

        //Geschwindigkeit in den Platten
        public double vEA
        {
            // Add fills vEA and vSA from the velocities returned by
            // BerechneAnströmgeschwindigkeiten, not from a property of the exchanger.
            get { return this.Field10; }
            set { this.Field10 = value; }
        }

        //Druckverlust
        public double pVEA
        {
            get { return this.Field11; }
            set { this.Field11 = value; }
        }

        //Temperatur am Eintritt (Fortluft)
        public double TEAIn
        {
            get { return this.Field12; }
            set { this.Field12 = value; }
        }
        //Temperatur am Austritt
        public double TEAOut
        {
            get { return this.Field13; }
            set { this.Field13 = value; }
        }

        //Relative Luftfeuchte am Eintritt (Fortluft)
        public double rHEAIn
        {
            get { return this.Field14; }
            set { this.Field14 = value; }
        }

        //Relative Luftfeuchte am Ausritt
        public double rHEAOut
        {
            get { return this.Field15; }
            set { this.Field15 = value; }
        }

        //Wassergehalt am Eintritt
        public double aHEAIn
        {
            get { return this.Field16; }
            set { this.Field16 = value; }
        }

        //Wassergehalt am Ausritt
        public double aHEAOut
        {
            get { return this.Field17; }
            set { this.Field17 = value; }
        }

        //Rückwärmezahl bei x1,ungesättigt,bzw.80% RF
        public double HRFEADry
        {
            // Add copies this value unscaled, unlike HRFSAdry and HRFSAwet, which it divides by
            // 100.
            get { return this.Field18; }
            set { this.Field18 = value; }
        }

        //Kondensatmenge
        public double Cond
        {
            get { return this.Field19; }
            set { this.Field19 = value; }
        }

        //Enthalpie am Eintritt
        public double EntEAIn
        {
            get { return this.Field20; }
            set { this.Field20 = value; }
        }

        //Enthalpie am Austritt
        public double EntEAOut
        {
            get { return this.Field21; }
            set { this.Field21 = value; }
        }

        //Aussenluft
        //Volumenstrom netto in den Plattentauscher
        public double VSAIn
        {
            get { return this.Field22; }
            set { this.Field22 = value; }
        }

        //Dichte am Eintritt
        public double dSAIn
        {
            get { return this.Field23; }
            set { this.Field23 = value; }
        }

        //Massenstrom Aussenluft
        public double mSA
        {
            get { return this.Field24; }
            set { this.Field24 = value; }
        }

        //Geschwindigkeit in den Platten
        public double vSA
        {
            get { return this.Field25; }
            set { this.Field25 = value; }
        }

        //Druckverlust
        public double pVSA
        {
            get { return this.Field26; }
            set { this.Field26 = value; }
        }

        //Temperatur am Eintritt (Aussenluft)
        public double TSAIn
        {
            get { return this.Field27; }
            set { this.Field27 = value; }
        }

        //Temperatur am Austritt
        public double TSAOut
        {
            get { return this.Field28; }
            set { this.Field28 = value; }
        }

        //Ausblastemperatur Minimum, die nur Kühlleistung
        public double TSAOutDry
        {
            get { return this.Field29; }
            set { this.Field29 = value; }
        }

        //Relative Luftfeuchte am Eintritt (Aussenluft)
        public double rHSAIn
        {
            get { return this.Field30; }
            set { this.Field30 = value; }
        }

        //Relative Luftfeuchte am Ausritt
        public double rHSAOut
        {
            get { return this.Field31; }
            set { this.Field31 = value; }
        }

        //Wassergehalt am Eintritt
        public double aHSAIn
        {
            get { return this.Field32; }
            set { this.Field32 = value; }
        }

        //Wassergehalt am Ausritt
        public double aHSAOut
        {
            get { return this.Field33; }
            set { this.Field33 = value; }
        }

        //Aussenluft
        //Rückwärmezahl bei x1,ungesättigt,bzw.80% RF
        public double HRFSAdry
        {
            // Held as a fraction rather than a percentage: Add divides the exchanger's value by
            // 100, so 78.5 becomes 0.785. HRFSAwet and RFZ are scaled the same way.
            get { return this.Field34; }
            set { this.Field34 = value; }
        }

        //Rückwärmezahl bei x1, gesättigt
        public double HRFSAwet
        {
            get { return this.Field35; }
            set { this.Field35 = value; }
        }

        //Enthalpie am Eintritt
        public double EntSAIn
        {
            get { return this.Field36; }
            set { this.Field36 = value; }
        }

        //Enthalpie am Austritt
        public double EntSAOut
        {
            get { return this.Field37; }
            set { this.Field37 = value; }
        }

        //Rückgewonnene Leistung
        //uebertragene Gesamtleistung
        public double Power
        {
            get { return this.Field38; }
            set { this.Field38 = value; }
        }

        //trocken uebertragene Leistung
        public double PowerDry
        {
            get { return this.Field39; }
            set { this.Field39 = value; }
        }

        //Wärmeübertragungsfläche
        //Luftkontaktfläche FOL
        public double A1
        {
            get { return this.Field40; }
            set { this.Field40 = value; }
        }

        public double A2
        {
            get { return this.Field41; }
            set { this.Field41 = value; }
        }

        //Diagonale
        public double Diagonal
        {
            get { return this.Field42; }
            set { this.Field42 = value; }
        }

        //Flächenbaulänge
        public double ConstrWidth
        {
            get { return this.Field43; }
            set { this.Field43 = value; }
        }

        //Übertragungsoberfläche
        public double Surface
        {
            get { return this.Field44; }
            set { this.Field44 = value; }
        }

        //auf einen Meter Breite
        public double HeatingArea
        {
            get { return this.Field45; }
            set { this.Field45 = value; }
        }

        //Tauscherbreite als Referenz-Wert
        public double Width
        {
            get { return this.Field46; }
            set { this.Field46 = value; }
        }

        //Bypass-Breite
        public double BypassLength
        {
            // Add writes the exchanger's bypass width only when a bypass exists and 0 otherwise,
            // so 0 here goes together with Bypass = 0.
            get { return this.Field47; }
            set { this.Field47 = value; }
        }

        //Kanalabstand
        public double Plattenabstand
        {
            get { return this.Field48; }
            set { this.Field48 = value; }
        }

        public bool BypassMitte
        {
            // Each bool flag maps to an int field. The setter writes 1 or 0, and the getter treats
            // any non-zero value as true, so a raw field value of 2 also reads as true.
            get { return this.Field49 != 0; }
            set
            {
                if (value)
                    this.Field49 = 1;
                else
                    this.Field49 = 0;
            }
        }

        public bool BypassOhneKlappe
        {
            // Same 0/1 mapping on Field50; Add assigns this flag only when the exchanger has a
            // bypass, so otherwise it stays false.
            get { return this.Field50 != 0; }
            set
            {
                if (value)
                    this.Field50 = 1;
                else
                    this.Field50 = 0;
            }
        }

        public bool BypassOhneBlech
        {
            get { return this.Field51 != 0; }
            set
            {
                if (value)
                    this.Field51 = 1;
                else
                    this.Field51 = 0;
            }
        }

        /// <summary>
        /// Same mapping on Field52; Add sets it from whether two exchangers run in opposite
        /// directions, not from any bypass setting.
        /// </summary>
        public bool Gegenstrom
        {
            get { return this.Field52 != 0; }
            set
            {
                if (value)
                    this.Field52 = 1;
                else
                    this.Field52 = 0;
            }
        }

        [NonSerialized]
        public double rt;
        [NonSerialized]
        public double rx;
        /// <summary>
        /// Price and weight are plain doubles, and the currency text is kept separately in Field55
        /// through Waehrung.
        /// </summary>
        public double Preis
        {
            get { return this.Field53; }
            set { this.Field53 = value; }
        }

        public double Gewicht
        {
            get { return this.Field54; }
            set { this.Field54 = value; }
        }

        public string Waehrung
        {
            get { return this.Field55; }
            set { this.Field55 = value; }
        }

        [NonSerialized]
        public double mx;
        /// <summary>
        /// Filled by Add with int casts of the exchanger's kanteFOL and kanteAUL.
        /// </summary>
        [NonSerialized]
        public int folkl;
        [NonSerialized]
        public int aulkl;
        [NonSerialized]
        public double AktiveBreite;
        /// <summary>
        /// The EN 13053 and ErP 2018 class and efficiency figures are copied as is from the
        /// exchanger; nothing in this class computes them.
        /// </summary>
        [NonSerialized]
        public int HKlasse13053;
        [NonSerialized]
        public double LeistungsEffizienzEN13053;
        [NonSerialized]
        public int AnzahlBypassKlappenStellmotoren;
        [NonSerialized]
        public bool IstErp2018Erfüllt;
        [NonSerialized]
        public double ThermischeEffizienzErp2018;
        [NonSerialized]
        public bool IstAhriZertifiziert;
        [NonSerialized]
        public double TotalEffektivität;
        [NonSerialized]
        public double SensibleEffektivitätFeucht;
        [NonSerialized]
        public double SensibleEffektivitätTrocken;


        /// <summary>
        /// Numbered storage behind the properties above, in property order. Field1 to Field4 are
        /// ints behind Bypass, Methode and the two material enums. Field5 to Field48 are doubles.
        /// Field49 to Field52 hold the 0/1 flags, and Field53 and Field54 hold price and weight.
        /// Renumbering or retyping one of them changes which property it serves.
        /// </summary>
        public int Field1;
        public int Field2;
        public int Field3;
        public int Field4;
        public double Field5;
        public double Field6;
        public double Field7;
        public double Field8;
        public double Field9;
        public double Field10;
        public double Field11;
        public double Field12;
        public double Field13;
        public double Field14;
        public double Field15;
        public double Field16;
        public double Field17;
        public double Field18;
        public double Field19;
        public double Field20;
        public double Field21;
        public double Field22;
        public double Field23;
        public double Field24;
        public double Field25;
        public double Field26;
        public double Field27;
        public double Field28;
        public double Field29;
        public double Field30;
        public double Field31;
        public double Field32;
        public double Field33;
        public double Field34;
        public double Field35;
        public double Field36;
        public double Field37;
        public double Field38;
        public double Field39;
        public double Field40;
        public double Field41;
        public double Field42;
        public double Field43;
        public double Field44;
        public double Field45;
        public double Field46;
        public double Field47;
        public double Field48;
        /// <summary>
        /// Only 0 or 1 are written through the bool setters, although a direct write to these
        /// fields can store any int.
        /// </summary>
        public int Field49;
        public int Field50;
        public int Field51;
        public int Field52;
        public double Field53;
        public double Field54;

        /// <summary>
        /// Product series of the exchanger, set by Add; it is tagged NonSerialized like the other
        /// extra results.
        /// </summary>
        [NonSerialized]
        internal PlattentauscherTypen.Baureihe Baureihe;

        /// <summary>
        /// The outlet densities and volumes complement the inlet values held in the numbered
        /// fields; Add copies them from the exchanger's outlet properties.
        /// </summary>
        [NonSerialized]
        public double dEAOut;
        [NonSerialized]
        public double dSAOut;
        [NonSerialized]
        public double VEAOut;
        [NonSerialized]
        public double VSAOut;
        [NonSerialized]
        public double RFZ;

        /// <summary>
        /// Standard pressure losses copied from the exchanger; they are kept alongside pVEA and
        /// pVSA, not in place of them.
        /// </summary>
        [NonSerialized]
        public double StandardDruckverlustAbluft;
        [NonSerialized]
        public double StandardDruckverlustAussenluft;
    }
}
