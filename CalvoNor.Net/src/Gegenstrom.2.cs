/*
 * Holds the inputs, intermediate values and results of one counterflow plate exchanger selection
 * as a mutable data object implementing IProduktDatenObjekt. The constructor sets default
 * materials, plate arrangement, flow type and a bypass description from ErzeugeBypassBeschreibung,
 * so a new instance already carries a bypass set to no bypass. Nearly every member is an
 * auto-property with no validation. ProduktTyp, ProduktTypOhneBypass, PreisFaktorenKennung,
 * StandardLieferzeitInWochen and MitFeuchteÜbertragung are computed on each read from
 * GegenstromTyp, Bypass and the width fields. Clone hands copying to GegenstromSerializer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using Rekuperator.Typen;
 
namespace CalvoNor.Net
{
	class Gegenstrom : IProduktDatenObjekt
	{
		#region - - - - - Eigenschaften - - - - -
		/// <summary>
		/// GegenstromTyp is not set here, so the type-dependent members read its default value
		/// until a caller assigns one. The bypass is built with no type argument, so its flap
		/// options come from HoleKlappenMöglichkeiten(null).
		/// </summary>
		public Gegenstrom()
		{
			Blockmaterial    = PlattentauscherTypen.Blockmaterial.Aluminium;
			Gehäusematerial  = PlattentauscherTypen.Gehäusematerial.Aluminium;
			Plattenanordnung = PlattentauscherTypen.Plattenanordnung.Stehend;
			StromTyp         = AllgemeineTypen.VolumenstromTyp.NennVolumen;
			DifferenzDruck   = 0;
			Bypass           = ErzeugeBypassBeschreibung();
		}
		
		/// <summary>
		/// Builds a bypass description whose flap options depend on the given type, then applies an
		/// initial setting without a bypass.
		/// </summary>
		public static BypassBeschreibung ErzeugeBypassBeschreibung(GegenstromTypBeschreibung? typ = null)
		{
			// Removing from a copy leaves the shared AlleKlappenmaterialien sequence untouched.
			var klappenMaterialien = new List<BypassTypen.BypassKlappenmaterial>(BypassMöglichkeiten.AlleKlappenmaterialien);
			// List.Remove returns false instead of throwing when a material is absent, so these
			// two calls are harmless if the source lacks either entry.
			klappenMaterialien.Remove(BypassTypen.BypassKlappenmaterial.Edelstahl);
			klappenMaterialien.Remove(BypassTypen.BypassKlappenmaterial.AluSilikonVerdichtet);
			var bypass = new BypassBeschreibung(
				istMitBlech: true,
				istMitKlappenRandprofil: true,
				klappenMöglichkeiten: GegenstromUtilities.HoleKlappenMöglichkeiten(typ),
				istMitPositionsWechsel: false,
				istMitLauflängenfestlegung: true,
				istMitMotortypFestlegung: true,
				klappenMaterialien: klappenMaterialien);

			// When the type only allows a bypass without a flap, the initial setting marks it
			// flapless so it agrees with the allowed options.
			bool nurOhneKlappe = bypass.BypassMöglichkeiten.KlappenMöglichkeiten == BypassMöglichkeiten.KlappenMöglichkeitenTyp.NurOhneKlappe;
			// klappenMaterialien.First() throws InvalidOperationException if nothing is left after
			// the two removals. The defaults are no bypass, no insert, position A and one manual
			// flap.
			bypass.SetzeBypass(
				bypassTyp:                   BypassTypen.BypassTyp.OhneBypass,
				bypassMitEinlage:            false,
				bypassOhneKlappe:            nurOhneKlappe,
				bypassMitKlappenRandprofil:  false,
				bypassKlappenmaterial:       klappenMaterialien.First(),
				bypassAntriebspos:           BypassTypen.BypassAntriebsposition.AussenliegendeAntriebswelleTauscherseiteOderVorne,
				bypassAntriebswelle:         BypassTypen.BypassAntriebswelle.Durchmesser16mmLength100mm,
				bypassPosition:              BypassTypen.BypassPosition.A,
				bypassPositionsDruckverlust: null,
				bypassAnzahlManuelleKlappen: 1);
			return bypass;
		}

		#region - - - Allgemeine Daten - - -
		public ProjektDaten ProjektDaten { get; set; }
		public string PreisKundenID { get; set; }
		public string PreisDatenpfad { get; set; }
		public string Dateipfad { get; set; }
		public double Level { get; set; }
		public double DifferenzDruck { get; set; }
		public AllgemeineTypen.VolumenstromTyp StromTyp { get; set; }
		#endregion

		#region - - - Vorgabe Benutzer - - -
		public double Breite { get; set; }
		public bool BreiteGeteilt { get; set; }
		/// <summary>
		/// The constructor always fills this, but the setter accepts null. BreiteInProduktTyp and
		/// ProduktTyp dereference it, so assigning null makes both throw NullReferenceException.
		/// </summary>
		public BypassBeschreibung Bypass { get; set; }
		public PlattentauscherTypen.Blockmaterial Blockmaterial { get; set; }
		public PlattentauscherTypen.Gehäusematerial Gehäusematerial { get; set; }
		public PlattentauscherTypen.Plattenanordnung Plattenanordnung { get; set; }
		#endregion

		#region - - - Berechnung Teil 1 - - -
		/// <summary>
		/// Baureihe of this value selects the delivery time and whether humidity is transferred.
		/// </summary>
		public GegenstromTypBeschreibung GegenstromTyp { get; set; }
		public double Menge11 { get; set; }
		public double T11 { get; set; }
		public double Phi11 { get; set; }
		public double Menge21 { get; set; }
		public double T21 { get; set; }
		public double Phi21 { get; set; }
		public double AlternativMenge11 { get; set; }
		public double AlternativT11 { get; set; }
		public double AlternativPhi11 { get; set; }
		public double AlternativMenge21 { get; set; }
		public double AlternativT21 { get; set; }
		public double AlternativPhi21 { get; set; }
		public double MaxDifferenzDruck { get; set; }
		public bool IstBypassbreiteÜbernommenVonFall1 { get; set; }
		public bool Berechnet { get; set; }
		public bool IstVonRekPlusDllBerechnet { get; set; }
		#endregion

		#region - - - Berechnung Teil 2 - - -
		/// <summary>
		/// Neither list is created by the constructor, so both stay null until assigned.
		/// </summary>
		public List<MeldungsId> Warnungen { get; set; } 
		public List<MeldungsId> Hinweise { get; set; }
		public double? Gewicht { get; set; }
		public double? Preis { get; set; }
		public string Währung { get; set; }
		public DateTime? PreisFaktorenZuletztGeändert { get; set; }
		public string PreisFaktorenKundenID { get; set; }
		public string DimensionenVomGerätetyp { get; set; }
		#endregion

		#region - - - Ergebnisse - - -
		/// <summary>
		/// Appends the price-factor change date as yyMMdd in invariant culture when both an ID and
		/// a date exist. Without a date, or with an empty ID, the ID is returned as is, possibly
		/// null or empty. For example, ID "ABC" with no timestamp yields "ABC".
		/// </summary>
		public string PreisFaktorenKennung => !string.IsNullOrEmpty(PreisFaktorenKundenID) && PreisFaktorenZuletztGeändert.HasValue ? PreisFaktorenKundenID + " " + PreisFaktorenZuletztGeändert.Value.ToString("yyMMdd", CultureInfo.InvariantCulture) : PreisFaktorenKundenID;

		#region Eintritte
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
		#endregion

		#region Austritte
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
		#endregion

		#region Ergebnisse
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
		public double ErgebnisAussenluftSensibleEffektivitätTrocken { get; set; }
		public double ErgebnisAussenluftSensibleEffektivitätFeucht { get; set; }
		public double ErgebnisAussenluftLatenteEffektivität { get; set; }
		public int ErgebnisAussenluftHKlasse { get; set; }
		public double ErgebnisAussenluftLeistungsEffizienz { get; set; }
		public bool ErgebnisAussenluftIstErp2018Erfüllt { get; set; }
		public double ErgebnisAussenluftThermischeEffizienzErp2018 { get; set; }
		#endregion

		#region Abmessungen
		public double AbmessungA { get; set; }
		public double AbmessungB { get; set; }
		public double? AbmessungC { get; set; }
		public double AbmessungH { get; set; }
		public double AbmessungD { get; set; }
		public double? AbmessungE { get; set; }
		public double? AbmessungL { get; set; }
		public double Plattenabstand { get; set; }
		/// <summary>
		/// ProduktTyp and ProduktTypOhneBypass only test whether this is above zero, so any
		/// positive count counts as a divided exchanger.
		/// </summary>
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
		#endregion

		#region Zertifikate
		public bool IstEuroventZertifiziert { get; set; }

		public bool IstTüvZertifiziert { get; set; }

		public bool IstHygZertifiziert { get; set; }
		#endregion Zertifikate

		#region Toleranzen
		public double DruckverlustErhöhungProzent { get; set; }
		public double DruckverlustErhöhungAbsolut { get; set; }
		public double DichtigkeitOACF { get; set; }
		public double DichtigkeitEATR { get; set; }
		public double? Einfriergrenze { get; set; }
		#endregion

		/// <summary>
		/// With a bypass and no sheet, the net width goes into the type string. For example, Breite
		/// 1000 and NettoBreite 800 give 800. In every other case Breite is used, even when a
		/// bypass exists.
		/// </summary>
		private double BreiteInProduktTyp => Bypass.MitBypass && Bypass.OhneBlech ? NettoBreite : Breite;

		/// <summary>
		/// Recomputed on every read, so changing Bypass, BypassBreite, the widths or
		/// Plattenanordnung changes the returned string.
		/// </summary>
		public string ProduktTyp => GegenstromUtilities.HoleProduktTyp(GegenstromTyp, BreiteInProduktTyp, AnzahlTeilungen > 0, Bypass, BypassBreite, Plattenanordnung, IstVonRekPlusDllBerechnet);

		/// <summary>
		/// Passing null bypass data and an undefined arrangement makes the string independent of
		/// the bypass and the plate arrangement, while width, division and the calculation flag
		/// still apply.
		/// </summary>
		public string ProduktTypOhneBypass => GegenstromUtilities.HoleProduktTyp(GegenstromTyp, BreiteInProduktTyp, AnzahlTeilungen > 0, null, null, PlattentauscherTypen.Plattenanordnung.undef, IstVonRekPlusDllBerechnet);

		#region XML Daten
		public EingebettetesDokument EingebettetesDokument { get; set; }
		public string ApplikationsVersion { get; set; }
		#endregion XML Daten
		#endregion
		#endregion

		#region - - - - - Methoden - - - - -
		public LieferzeitInWochen StandardLieferzeitInWochen
		{
			get
			{
                // CR has no standard delivery time, so both bounds are null. CV and CK both give 3
                // to 5 weeks.
                switch (GegenstromTyp.Baureihe)
                {
                    case GegenstromTypen.Baureihe.CR:
                        return new LieferzeitInWochen(null, null);
                    case GegenstromTypen.Baureihe.CV:
                        return new LieferzeitInWochen(3, 5);
                    case GegenstromTypen.Baureihe.CK:
                        return new LieferzeitInWochen(3, 5);
                    default:
                        // Any other series value throws, so reading this property for a series
                        // without a case here fails at runtime.
                        throw new NotSupportedException();
                }
            }
		}

		// Warnungen und Hinweise
		public enum MeldungsId
		{
			/// <summary>
			/// Explicit numbers keep each ID's value fixed when members are added or reordered.
			/// Warnings, legacy warnings and hints occupy separate number ranges.
			/// </summary>
			Kondensation = 101,
			AussenluftTemperaturAusserhalbEmpfohlenerBereich = 103,
			AbluftTemperaturAusserhalbEmpfohlenerBereich = 104,
			DruckverlustGrösser400Pa = 105,
			ManuellerBypassZuklein = 106,
			// Die Nachfolgenden sind die alten WarnungsIds
			ManuellerBypassDruckverlustBeachten = 16,
			Einfriergrenze = 17,
			BreiteNichtInDerMitteGeteilt = 19,
			// Nachfolgend Hinweise
			SpeziellerKundenTyp = 200
		}

		/// <summary>
		/// The two boolean flags are passed through unchanged, and what they control is decided by
		/// CloneGegenstrom.
		/// </summary>
		public Gegenstrom Clone()
		{
			return GegenstromSerializer.CloneGegenstrom(this, false, true);
		}

        /// <summary>
        /// Only the CV series counts as transferring humidity. CR, CK and every other value give
        /// false.
        /// </summary>
        public bool MitFeuchteÜbertragung => GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CV;
		#endregion
	}
}
