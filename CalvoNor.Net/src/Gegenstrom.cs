/*
 * Holds the inputs, results and product options of one counterflow plate heat exchanger selection,
 * and derives a few values from them. A new instance starts with an aluminium block and casing,
 * standing plates, nominal volume flow, zero differential pressure, and a bypass description built
 * without a type and with no bypass selected. The caller sets the inlet conditions and the chosen
 * type. Pricing passes the whole object to GegenstromBerechnungen.BerechneTauscher and then reads
 * the price back from it. The product code, price tag and delivery time are computed on each read
 * from the current property values, so they follow any change to those properties.
 */
using System;
using System.Collections.Generic;
using System.Globalization;


namespace CalvoNor.Net
{
	class Gegenstrom : IProduktDatenObjekt
	{
        /// <summary>
        /// Message codes for the warning and hint lists. Each member has an explicit number, so
        /// reordering or adding members does not shift existing values. The numbers are not
        /// contiguous: they fall in ranges such as 16 to 22 and 101 to 106, plus 200.
        /// </summary>
        public enum MeldungsId {
            Kondensation = 101,
            AussenluftTemperaturAusserhalbDesErlaubtenBereichs = 103,
            AbluftTemperaturAusserhalbDesErlaubtenBereichs = 104,
            DruckverlustGrösser400Pa = 105,
            ManuellerBypassZuklein = 106,
            ManuellerBypassDruckverlustBeachten = 16,
            Einfriergrenze = 17,
            BreiteNichtInDerMitteGeteilt = 19,
            SpeziellerKundenTyp = 200,
            MaximalenDifferenzdruckBeachten = 20,
            AusserhalbAhriAnwendungsbereich = 21,
            AhriZertifiziert = 22
        }

		#region Fields

		/// <summary>
		/// Bypass is built with a null type, so its allowed options come from GegenstromUtilities
		/// without type information. Nothing in this class rebuilds Bypass when GegenstromTyp is
		/// set later; type-specific options need a fresh call to ErzeugeBypassBeschreibung with
		/// that type.
		/// </summary>
		public Gegenstrom()
		{
            this.Blockmaterial = PlattentauscherTypen.Blockmaterial.Aluminium;
            this.Gehäusematerial = PlattentauscherTypen.Gehäusematerial.Aluminium;
            this.Plattenanordnung = PlattentauscherTypen.Plattenanordnung.Stehend;
			this.StromTyp = AllgemeineTypen.VolumenstromTyp.NennVolumen;
			this.DifferenzDruck = 0.0;
            this.Bypass = ErzeugeBypassBeschreibung(null);
		}

        /// <summary>
        /// Builds a bypass description whose permitted options depend on typ, which may be null,
        /// and preselects no bypass. The offered flap materials are all known materials except
        /// stainless steel and compressed aluminium-silicone.
        /// </summary>
        public static BypassBeschreibung ErzeugeBypassBeschreibung(GegenstromTypBeschreibung? typ)
        {
            // The shared list is copied before entries are removed, so
            // BypassMöglichkeiten.AlleKlappenmaterialien itself stays unchanged.
            List<BypassTypen.BypassKlappenmaterial> klappenmaterialien = new List<BypassTypen.BypassKlappenmaterial>(BypassMöglichkeiten.AlleKlappenmaterialien);
            klappenmaterialien.Remove(BypassTypen.BypassKlappenmaterial.Edelstahl);
            klappenmaterialien.Remove(BypassTypen.BypassKlappenmaterial.AluSilikonVerdichtet);

            BypassBeschreibung b = new BypassBeschreibung(true, GegenstromUtilities.IstBypassMitBlechErlaubt(typ), true, GegenstromUtilities.HoleKlappenMöglichkeiten(typ), false, true, true, klappenmaterialien);

            // When the type allows only bypasses without a flap, this flag is passed to
            // SetzeBypass so the preselection matches that restriction.
            bool nurOhneKlappe = b.BypassMöglichkeiten.KlappenMöglichkeiten == BypassMöglichkeiten.KlappenMöglichkeitenTyp.NurOhneKlappe;
            // The first remaining material becomes the default flap material. At least one
            // material must survive the two removals, because indexing an empty list throws
            // ArgumentOutOfRangeException.
            b.SetzeBypass(BypassTypen.BypassTyp.OhneBypass, false, nurOhneKlappe, false, klappenmaterialien[0],
                BypassTypen.BypassAntriebsposition.AussenliegendeAntriebswelleTauscherseiteOderVorne, BypassTypen.BypassAntriebswelle.Durchmesser16mmLength100mm, BypassTypen.BypassPosition.A, null, 1, null);

            return b;
        }

		#endregion

		#region Tabdata Fields

		public ProjektDaten ProjektDaten { get; set; }
		public string PreisKundenID { get; set; }
		public string PreisDatenpfad { get; set; }


        /// <summary>Pfad auf die Datei, wenn der RecoPlate Tauscher das selbst aber nicht weiss.</summary>
        public string Dateipfad   { get; set; }


        public double Level { get; set; }
        public double DifferenzDruck { get; set; }
		public AllgemeineTypen.VolumenstromTyp StromTyp { get; set; }


		public double Breite { get; set; }
		public bool BreiteGeteilt { get; set; }

        public BypassBeschreibung Bypass { get; set; }
        public PlattentauscherTypen.Blockmaterial Blockmaterial { get; set; }
        public PlattentauscherTypen.Gehäusematerial Gehäusematerial { get; set; }
        public PlattentauscherTypen.Plattenanordnung Plattenanordnung { get; set; }

		public GegenstromTypBeschreibung GegenstromTyp { get; set; }



		public double Menge11 { get; set; }
		public double T11 { get; set; }
		public double Phi11 { get; set; }
		public double Menge21 { get; set; }
		public double T21 { get; set; }
		public double Phi21 { get; set; }

		/// <summary>Zustandsänderung kann auch umgedreht werden (bei Winter-Sommer-Locher-Winter-Sommer-Schaltung), der Wirkungsgrad ist dann anders</summary>
		public double AlternativMenge11 { get; set; }

		/// <summary>Zustandsänderung kann auch umgedreht werden (bei Winter-Sommer-Locher-Winter-Sommer-Schaltung), der Wirkungsgrad ist dann anders</summary>
		public double AlternativT11 { get; set; }

		/// <summary>Zustandsänderung kann auch umgedreht werden (bei Winter-Sommer-Locher-Winter-Sommer-Schaltung), der Wirkungsgrad ist dann anders</summary>
		public double AlternativPhi11 { get; set; }

		/// <summary>Zustandsänderung kann auch umgedreht werden (bei Winter-Sommer-Locher-Winter-Sommer-Schaltung), der Wirkungsgrad ist dann anders</summary>
		public double AlternativMenge21 { get; set; }

		/// <summary>Zustandsänderung kann auch umgedreht werden (bei Winter-Sommer-Locher-Winter-Sommer-Schaltung), der Wirkungsgrad ist dann anders</summary>
		public double AlternativT21 { get; set; }

		/// <summary>Zustandsänderung kann auch umgedreht werden (bei Winter-Sommer-Locher-Winter-Sommer-Schaltung), der Wirkungsgrad ist dann anders</summary>
		public double AlternativPhi21 { get; set; }


		public double MaxDifferenzDruck { get; set; }
		public bool IstBypassbreiteÜbernommenVonFall1 { get; set; }
		public bool Berechnet { get; set; }
		public bool IstVonRekPlusDllBerechnet { get; set; }

		/// <summary>
		/// The constructor does not create these lists, so they are null until something assigns
		/// them.
		/// </summary>
		public List<MeldungsId> Warnungen { get; set; }
		public List<MeldungsId> Hinweise { get; set; }
		/// <summary>
		/// Both values are nullable; BerechnePreis treats a null Preis as having no price and
		/// returns null.
		/// </summary>
		public double? Gewicht { get; set; }
		public double? Preis { get; set; }
		public string Währung { get; set; }
		public DateTime? PreisFaktorenZuletztGeändert { get; set; }
		public string PreisFaktorenKundenID { get; set; }
		public string DimensionenVomGerätetyp { get; set; }
		/// <summary>
		/// Combines the price customer ID and the last change date of the price factors into one
		/// tag. For example, ID K7 with a change date gives "K7 " followed by six digits: two-digit
		/// year, month and day. A null or empty ID is returned unchanged and the date is ignored; a
		/// missing date leaves just the ID. Invariant culture keeps the digits independent of the
		/// machine locale.
		/// </summary>
		public string  PreisFaktorenKennung
		{
			get
			{
				string r = PreisFaktorenKundenID;
				if (!string.IsNullOrEmpty(r))
				{
					if (this.PreisFaktorenZuletztGeändert.HasValue)
					{
						r = r + " " + this.PreisFaktorenZuletztGeändert.Value.ToString("yyMMdd", CultureInfo.InvariantCulture);
					}
				}
				return r;
			}
		}
 
		public double EintrittAbluftBetriebsvolumenstrom { get; set; }
		public double EintrittAbluftVolumenstrom { get; set; }
		public double EintrittAbluftDichte { get; set; }
		public double EintrittAbluftMassenstrom { get; set; }
		public double EintrittAbluftAbsoluteFeuchte { get; set; }
		public double EintrittAbluftEnthalpie { get; set; }
		public double EintrittAussenluftBetriebsvolumenstrom { get; set; }
		public double EintrittAussenluftVolumenstrom { get; set; }
		public double EintrittAussenluftDichte { get; set; }
		public double EintrittAussenluftMassenstrom { get; set; }
		public double EintrittAussenluftAbsoluteFeuchte { get; set; }
		public double EintrittAussenluftEnthalpie { get; set; }


		public double AustrittAbluftVolumen { get; set; }
		public double AustrittAbluftDichte { get; set; }
		public double AustrittAbluftMassenstrom { get; set; }
		public double AustrittAbluftTemperatur { get; set; }
		public double AustrittAbluftRelativeFeuchte { get; set; }
		public double AustrittAbluftAbsoluteFeuchte { get; set; }
		public double AustrittAbluftEnthalpie { get; set; }
		public double AustrittAbluftFeuchtTemperatur { get; set; }
		public double AustrittAussenluftVolumen { get; set; }
		public double AustrittAussenluftDichte { get; set; }
		public double AustrittAussenluftMassenstrom { get; set; }
		public double AustrittAussenluftTemperatur { get; set; }
		public double AustrittAussenluftRelativeFeuchte { get; set; }
		public double AustrittAussenluftAbsoluteFeuchte { get; set; }
		public double AustrittAussenluftEnthalpie { get; set; }
		public double AustrittAussenluftFeuchtTemperatur { get; set; }


		public double ErgebnisAbluftDruckverlust { get; set; }
		public double ErgebnisAbluftStandardDruckverlust { get; set; }
		public double ErgebnisAbluftGeschwindigkeit { get; set; }
		public double ErgebnisAbluftKondensation { get; set; }
		public double ErgebnisAussenluftDruckverlust { get; set; }
		public double ErgebnisAussenluftStandardDruckverlust { get; set; }
		public double ErgebnisAussenluftGeschwindigkeit { get; set; }
		public double ErgebnisAussenluftKondensation { get; set; }
		public double ErgebnisAussenluftRückwärmezahlFeucht { get; set; }
		public double ErgebnisAussenluftRückwärmezahlTrocken { get; set; }
		public double ErgebnisAussenluftLeistung { get; set; }
		public double ErgebnisAussenluftLeistungTrocken { get; set; }
		public double ErgebnisAussenluftRückfeuchtezahl { get; set; }
		public double ErgebnisAussenluftTotalEffektivität { get; set; }
		public double ErgebnisAussenluftSensibleEffektivitätTrocken { get; set; }
		public double ErgebnisAussenluftSensibleEffektivitätFeucht { get; set; }
		public double ErgebnisAussenluftLatenteEffektivität { get; set; }
        public int ErgebnisAussenluftHKlasse { get; set; }
        public double ErgebnisAussenluftLeistungsEffizienz { get; set; }
        public bool ErgebnisAussenluftIstErp2018Erfüllt { get; set; }
        public double ErgebnisAussenluftThermischeEffizienzErp2018 { get; set; }


		/// <summary>
		/// Derived on each read from the outlet outdoor air volume and the EATR leakage value; it
		/// is never stored.
		/// </summary>
		public double NettoZuluftVolumen { get { return UIUtilities.NettoZuluftVolumen(this.AustrittAussenluftVolumen, this.DichtigkeitEATR); } }

		public double AbmessungA { get; set; }
		public double AbmessungB { get; set; }
		/// <summary>
		/// Null ist der Bypass an der Rückseite liegt
		/// </summary>
		public double? AbmessungC { get; set; }
        public double? AbmessungT { get; set; }
        public double AbmessungH { get; set; }
		public double AbmessungD { get; set; }
		public double? AbmessungF { get; set; }
		public double? AbmessungE { get; set; }
		public double? AbmessungL { get; set; }

		/// <summary>
		/// Abstand zwischen zwei Platten in mm
		/// </summary>
		public double Plattenabstand { get; set; }

		public int AnzahlTeilungen { get; set; }
		public string TeilProduktTyp { get; set; }
		public int AnzahlTeilProdukte { get; set; }
		public double TeilBreite { get; set; }
		public double TeilAktiveBreite { get; set; }
		public bool TeilungNotwendig { get; set; }

		public double NettoBreite { get; set; }

        public double? BypassBreite { get; set; }
        public double? BypassGeschwindigkeit { get; set; }
        public double? BypassDruckverlust { get; set; }

        public bool IstEuroventZertifiziert { get; set; }
        public bool IstTüvZertifiziert { get; set; }
        public bool IstHygZertifiziert { get; set; }
        public bool IstAhriZertifiziert { get; set; }
        
        public double DruckverlustErhöhungProzent { get; set; }
        public double DruckverlustErhöhungAbsolut { get; set; }

		public double DichtigkeitOACF { get; set; }
		public double DichtigkeitEATR { get; set; }

        public double? Einfriergrenze { get; set; }

        /// <summary>
        /// Width used in the product code: the net width when a bypass without sheet is fitted,
        /// otherwise the full width. Reading this with Bypass set to null throws
        /// NullReferenceException, so Bypass must stay assigned.
        /// </summary>
        private double BreiteInProduktTyp
        {
            get
            {
                if (this.Bypass.MitBypass && this.Bypass.OhneBlech)
                    return this.NettoBreite;
                else
                    return this.Breite;
            }
        }

        public string ProduktTyp
        {
            // Any division (AnzahlTeilungen above zero) is passed as a single yes/no flag, so two
            // divisions and five divisions give the same input here.
            get { return GegenstromUtilities.HoleProduktTyp(this.GegenstromTyp, this.BreiteInProduktTyp, this.AnzahlTeilungen > 0, this.Bypass, this.BypassBreite, this.Plattenanordnung, this.IstVonRekPlusDllBerechnet, this.Blockmaterial, this.Gehäusematerial); }
        }

        public string ProduktTypOhneBypass
        {
            // Same call as ProduktTyp, but bypass, bypass width and plate arrangement are replaced
            // by null, null and undef, so the result describes the exchanger without its bypass.
            get { return GegenstromUtilities.HoleProduktTyp(this.GegenstromTyp, this.BreiteInProduktTyp, this.AnzahlTeilungen > 0, null, null, PlattentauscherTypen.Plattenanordnung.undef, this.IstVonRekPlusDllBerechnet, this.Blockmaterial, this.Gehäusematerial); }
        }

        public EingebettetesDokument EingebettetesDokument { get; set; }

        public string ApplikationsVersion { get; set; }

        /// <summary>gilt für Eingang 1 ; Eingang 2 ist immer +1</summary>
		public LieferzeitInWochen StandardLieferzeitInWochen
		{
			get
			{
				// CR has no standard delivery time (both values null), CV and CK get 3 and 5
				// weeks, and any other series throws NotSupportedException. A new series therefore
				// needs its own case here before this property is read.
				switch (this.GegenstromTyp.Baureihe)
				{
					case GegenstromTypen.Baureihe.CR:
						return new LieferzeitInWochen(null, null);
					case GegenstromTypen.Baureihe.CV:
						return new LieferzeitInWochen(3, 5);
					case GegenstromTypen.Baureihe.CK:
						return new LieferzeitInWochen(3, 5);
					default:
						throw new NotSupportedException();
				}
			}
		}

		#endregion

		#region Methods

		public Gegenstrom Clone()
		{
			// Cloning is delegated to GegenstromSerializer with fixed flags, so what the copy
			// contains is decided there, not in this class.
			return GegenstromSerializer.CloneGegenstrom(this, false, true);
		}

		public bool MitFeuchteÜbertragung
		{
			// Only the CV series counts as transferring moisture; CR and CK both return false.
			get { return this.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CV; }
		}

        /// <summary>
        /// Runs the full exchanger calculation on this object itself, not on a copy, and then reads
        /// Preis and Währung from it. Calculated properties are therefore left as the calculation
        /// set them, even when only a price was wanted.
        /// </summary>
        public ProduktPreis BerechnePreis()
        {
            try
            {
                GegenstromBerechnungen.BerechneTauscher(this, EnvironmentMode.Standard, true);
                // Null is returned both when no price is set and when anything in the calculation
                // throws, so a caller cannot tell a failed calculation from a missing price.
                if (this.Preis.HasValue)
                    return new ProduktPreis(this.Preis.Value, this.Währung);
                else
                    return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Clears only the embedded document reference; all other properties stay as they are.
        /// </summary>
        public void LöscheEingebettetesDokument()
        {
            this.EingebettetesDokument = null;
        }

		#endregion
	}
}
