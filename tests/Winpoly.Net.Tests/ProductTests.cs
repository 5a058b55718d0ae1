/*
 * Runs the counterflow, Accubloc and GD ratings on the sample data and checks their results and
 * rejections. Each product has a builder that returns an input set that rates without error. A
 * test changes one or two fields of that set, calls the product's static calculation and reads the
 * results back from the same object. For the counterflow, BerechneMöglicheTauscher takes one built
 * exchanger as the template for a type search. Berechnet is asserted true after a rating and false
 * after a rejected one. That makes it the flag that tells whether the result fields hold a rating.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using CalvoNor.Net;
using Xunit;

namespace Winpoly.Net.Tests
{
	/// <summary>
	/// The counterflow (Gegenstrom), Accubloc and GD calculations on the shipped sample data.
	/// </summary>
	public class ProductTests
	{
		public ProductTests()
		{
			// The invariant culture makes number and text formatting independent of the machine
			// the tests run on.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		}

		/// <summary>A CR exchanger, height 53, plate spacing 2.4 (a type of the sample data), 600 mm wide, winter case.</summary>
		static Gegenstrom ErzeugeGegenstrom(double volumen)
		{
			// Both sides carry the same nominal flow. The exhaust enters at 22 °C and 40 %, the
			// outdoor air at -5 °C and 80 %, so every output temperature must fall between those
			// two inlets.
			return new Gegenstrom
			{
				GegenstromTyp = new GegenstromTypBeschreibung(GegenstromTypen.Baureihe.CR, 53, 24),
				Breite = 600,
				StromTyp = AllgemeineTypen.VolumenstromTyp.NennVolumen,
				Menge11 = volumen,
				T11 = 22,
				Phi11 = 40,
				Menge21 = volumen,
				T21 = -5,
				Phi21 = 80,
			};
		}

		[Fact]
		public void CounterflowRatingGivesOutletStatesFromTheMeasuredCurves()
		{
			Gegenstrom tauscher = ErzeugeGegenstrom(1500);
			GegenstromBerechnungen.BerechneTauscher(tauscher, EnvironmentMode.Standard);

			Assert.True(tauscher.Berechnet);
			Assert.Equal("CR-2-53-0600-24", tauscher.ProduktTyp);
			Assert.InRange(tauscher.AustrittAussenluftTemperatur, -5, 22);
			Assert.InRange(tauscher.AustrittAbluftTemperatur, -5, 22);
			// The sample data give a dry efficiency of 0.80 near this face velocity (1.9 m/s).
			Assert.InRange(tauscher.ErgebnisAussenluftRückwärmezahlTrocken, 0.78, 0.82);
			// The wet efficiency is asserted to be no lower than the dry one.
			Assert.InRange(tauscher.ErgebnisAussenluftRückwärmezahlFeucht, tauscher.ErgebnisAussenluftRückwärmezahlTrocken, 0.963);
			Assert.InRange(tauscher.ErgebnisAussenluftDruckverlust, 150, 250);
			// Outdoor air heated by the exchanger: m·cp·ΔT with 1500 m³/h nominal.
			double leistung = 1500 * tauscher.EintrittAussenluftDichte / 3600 * 1.004 * (tauscher.AustrittAussenluftTemperatur - tauscher.T21);
			// The rated output may differ from the hand-computed one by up to 10 %. That range
			// allows for the density and heat capacity the calculation uses itself.
			Assert.InRange(tauscher.ErgebnisAussenluftLeistung, 0.9 * leistung, 1.1 * leistung);

			// More air: lower efficiency, higher pressure loss.
			Gegenstrom mehrLuft = ErzeugeGegenstrom(2000);
			// Only the flow changes from 1500 to 2000, so the two asserts below isolate the effect
			// of the flow on the curves.
			GegenstromBerechnungen.BerechneTauscher(mehrLuft, EnvironmentMode.Standard);
			Assert.True(mehrLuft.ErgebnisAussenluftRückwärmezahlTrocken < tauscher.ErgebnisAussenluftRückwärmezahlTrocken);
			Assert.True(mehrLuft.ErgebnisAussenluftDruckverlust > tauscher.ErgebnisAussenluftDruckverlust);
		}

		[Fact]
		public void CounterflowRatingOfAnEnthalpyTypeRecoversMoisture()
		{
			Gegenstrom tauscher = ErzeugeGegenstrom(1500);
			tauscher.GegenstromTyp = new GegenstromTypBeschreibung(GegenstromTypen.Baureihe.CV, 53, 24);
			// An enthalpy series is paired with a polymer block here. The Rückfeuchtezahl is only
			// expected to be set for this combination.
			tauscher.Blockmaterial = PlattentauscherTypen.Blockmaterial.PolymerPP;
			GegenstromBerechnungen.BerechneTauscher(tauscher, EnvironmentMode.Standard);

			Assert.True(tauscher.Berechnet);
			Assert.InRange(tauscher.ErgebnisAussenluftRückfeuchtezahl, 0.5, 0.9);
			// The recovered moisture must lie between the two inlet humidities, so the outdoor air
			// gains moisture without passing the exhaust air.
			Assert.InRange(tauscher.AustrittAussenluftAbsoluteFeuchte, tauscher.EintrittAussenluftAbsoluteFeuchte, tauscher.EintrittAbluftAbsoluteFeuchte);
		}

		[Theory]
		[InlineData(22, 600, EnvironmentMode.Standard, WinpolyExceptionType.TemperaturenUngültig)]
		[InlineData(-5, 5000, EnvironmentMode.Standard, WinpolyExceptionType.BreiteUngültig)]
		[InlineData(-5, 600, EnvironmentMode.AHRI, WinpolyExceptionType.NichMöglichInAHRIVersion)]
		public void CounterflowRatingRejectsInputsOutsideItsRules(double aussenTemperatur, double breite, EnvironmentMode mode, WinpolyExceptionType fehler)
		{
			// Each row changes exactly one thing from the valid set. Row one sets the outdoor
			// temperature equal to the exhaust's 22 °C, row two sets a width of 5000, and row
			// three uses AHRI mode.
			Gegenstrom tauscher = ErzeugeGegenstrom(1500);
			tauscher.T21 = aussenTemperatur;
			tauscher.Breite = breite;

			var ex = Assert.Throws<WinpolyException>(() => GegenstromBerechnungen.BerechneTauscher(tauscher, mode));
			Assert.Equal(fehler, ex.ExceptionType);
			// A rejected input must leave the object marked as not rated.
			Assert.False(tauscher.Berechnet);
		}

		[Fact]
		public void CounterflowProductTypeCarriesTheMaterialsAndReadsBack()
		{
			Gegenstrom tauscher = ErzeugeGegenstrom(1500);
			tauscher.Blockmaterial = PlattentauscherTypen.Blockmaterial.AluminiumEpoxy;
			tauscher.Gehäusematerial = PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet;

			// The asserted string shows that the block and casing materials change the type
			// string.
			Assert.Equal("CB-3-53-0600-24", tauscher.ProduktTypOhneBypass);
			var gelesen = new GegenstromTypBeschreibung(tauscher.ProduktTypOhneBypass);
			// Reading that string back still yields series CR, height 53 and spacing 24, so the
			// materials do not change the geometry fields.
			Assert.Equal(GegenstromTypen.Baureihe.CR, gelesen.Baureihe);
			Assert.Equal(53, gelesen.HöhenTyp);
			Assert.Equal(24, gelesen.PlattenabstandTyp);
		}

		[Fact]
		public void CounterflowTypeSearchListsTheTypesWithinTheLimits()
		{
			var suche = new SuchEinstellungen { Breite = 600, MaxDruckverlustEA = 250, MaxDruckverlustSA = 250, VonWirkungsgrad = 70, BisWirkungsgrad = 95, WirkungsgradTrocken = true };

			// The type search returns rated exchangers, each with its own GegenstromTyp.
			var gefunden = GegenstromBerechnungen.BerechneMöglicheTauscher(ErzeugeGegenstrom(1500), EnvironmentMode.Standard, suche);

			Assert.Contains(gefunden, t => t.GegenstromTyp.HöhenTyp == 53 && t.GegenstromTyp.PlattenabstandTyp == 24);
			Assert.All(gefunden, t =>
			{
				Assert.True(t.Berechnet);
				Assert.InRange(t.ErgebnisAussenluftRückwärmezahlTrocken, 0.70, 0.95);
				// A standard pressure loss up to 10 % above the 250 limit, so up to 275, is
				// accepted.
				Assert.InRange(t.ErgebnisAbluftStandardDruckverlust, 0, 1.1 * 250);
			});
			// The small CR 17 is past its pressure limit at this flow, the CR 67 within it.
			Assert.DoesNotContain(gefunden, t => t.GegenstromTyp.HöhenTyp == 17);
			// Height 17 must be missing and height 67 present, so the search really filters by
			// pressure loss rather than returning every type.
			Assert.Contains(gefunden, t => t.GegenstromTyp.HöhenTyp == 67);
		}

		[Theory]
		[InlineData(null, 99.0, WinpolyExceptionType.BreiteUngültig)]
		[InlineData(600.0, 99.0, WinpolyExceptionType.keineLösung)]
		public void CounterflowTypeSearchReportsMissingWidthAndNoSolution(double? breite, double vonWirkungsgrad, WinpolyExceptionType fehler)
		{
			// Row one leaves the width null and the search rejects it. Row two asks for at least
			// 99 % efficiency, which no type reaches at 1500, so the search throws keineLösung
			// instead of returning an empty list.
			var suche = new SuchEinstellungen { Breite = breite, MaxDruckverlustEA = 250, MaxDruckverlustSA = 250, VonWirkungsgrad = vonWirkungsgrad, BisWirkungsgrad = 100 };

			var ex = Assert.Throws<WinpolyException>(() => GegenstromBerechnungen.BerechneMöglicheTauscher(ErzeugeGegenstrom(1500), EnvironmentMode.Standard, suche));
			Assert.Equal(fehler, ex.ExceptionType);
		}

		static Accubloc ErzeugeAccubloc(double höhe)
		{
			// Equal flows of 10000 in standard volume, a width of 2000 and a height taken from the
			// test.
			var accubloc = new Accubloc(AllgemeineTypen.VolumenstromTyp.StandardVolumen)
			{
				AccublocTyp = "5C20",
				V11 = 10000,
				t11 = 22,
				phi11 = 40,
				V21 = 10000,
				t21 = -5,
				phi21 = 80,
				Breite = 2000,
				Höhe = höhe,
			};
			var hx = new HX(0);
			// The absolute humidities are derived here from temperature and relative humidity. A
			// test that changes t21 must also set x21 again, as the summer test does.
			accubloc.x11 = hx.FeuchteBerechnenAusTempUndRLF(accubloc.t11, accubloc.phi11);
			accubloc.x21 = hx.FeuchteBerechnenAusTempUndRLF(accubloc.t21, accubloc.phi21);
			return accubloc;
		}

		[Fact]
		public void AccublocRatingGivesOutletStatesFromTheSampleCurves()
		{
			Accubloc accubloc = ErzeugeAccubloc(2000);
			AccublocBerechnungen.Berechnen(accubloc);

			Assert.True(accubloc.Berechnet);
			Assert.Equal(500, accubloc.L);
			Assert.InRange(accubloc.t22, -5, 22);
			Assert.InRange(accubloc.t12, -5, 22);
			Assert.InRange(accubloc.RWZ, 0.75, 0.9);
			Assert.InRange(accubloc.DruckverlustAbluft, 40, 200);
			Assert.True(accubloc.Leistung > 0);
		}

		[Fact]
		public void AccublocSorptionInSummerKeepsTheMoistureBalance()
		{
			Accubloc accubloc = ErzeugeAccubloc(2000);
			accubloc.SpeicherMaterial = AccublocTypen.SpeicherMaterial.AluminiumSorption;
			// The outdoor flow becomes 8000, below the exhaust's 10000. With unequal flows the
			// balance below only holds if it uses mass flows.
			accubloc.V21 = 8000;
			accubloc.t21 = 30;
			accubloc.x21 = new HX(0).FeuchteBerechnenAusTempUndRLF(30, 50);
			AccublocBerechnungen.Berechnen(accubloc);

			// The sorption storage takes moisture out of the warm, humid outdoor air.
			Assert.True(accubloc.x22 < accubloc.x21);
			// The water the outdoor air loses, M21·(x21−x22), must equal the water the exhaust
			// gains, M11·(x12−x11), to six decimal places.
			Assert.Equal(accubloc.M21 * (accubloc.x21 - accubloc.x22), accubloc.M11 * (accubloc.x12 - accubloc.x11), 6);
		}

		[Fact]
		public void AccublocRatingRejectsAHeightBelowItsRange()
		{
			// A height of 900 lies below the permitted range; the 2000 used above is inside it.
			var ex = Assert.Throws<WinpolyException>(() => AccublocBerechnungen.Berechnen(ErzeugeAccubloc(900)));
			Assert.Equal(WinpolyExceptionType.HöheUngültig, ex.ExceptionType);
		}

		static GD ErzeugeGD(string basisTyp)
		{
			// Both sides carry a mass flow of 2. The gas enters at 500 °C and the air at 20 °C, so
			// both outlets must fall between these two values.
			return new GD
			{
				BasisTyp = basisTyp,
				m_StromTyp = AllgemeineTypen.VolumenstromTyp.Massenstrom,
				Menge1 = 2,
				temp11 = 500,
				nP1 = 1.013,
				Menge2 = 2,
				temp21 = 20,
				nP2 = 1.013,
				welldicke = 0.1,
				mat_dicke = 0.5,
				lambda_mat = 20.8,
			};
		}

		[Fact]
		public void GDRatingCoolsTheHotGasAndHeatsTheAir()
		{
			GD tauscher = ErzeugeGD("4545.960962.05");
			GDBerechnungen.Berechnen(tauscher);

			Assert.True(tauscher.Berechnet);
			Assert.StartsWith("GD-4545.96", tauscher.ProduktTyp);
			// Outlet temperatures must stay between the two inlets, 20 and 500.
			Assert.InRange(tauscher.temp12, 20, 500);
			Assert.InRange(tauscher.temp22, 20, 500);
			Assert.InRange(tauscher.p1, 0, 1);
			Assert.InRange(tauscher.p2, 0, 1);
			Assert.True(tauscher.druckv1 > 0 && tauscher.druckv2 > 0);
			// Equal mass flows: the gas cools by about as much as the air warms.
			Assert.InRange(tauscher.temp22 - tauscher.temp21, 0.8 * (tauscher.temp11 - tauscher.temp12), 1.25 * (tauscher.temp11 - tauscher.temp12));
		}

		[Fact]
		public void GDRatingTakesTheConductivityOfAirAsThePlateCalculationDoes()
		{
			GD tauscher = ErzeugeGD("4545.960962.05");
			GDBerechnungen.Berechnen(tauscher);

			// Stoffwerte.Lamda is the air conductivity of the plate calculation (°C).
			Assert.InRange(tauscher.wlf1 / Stoffwerte.Lamda(tauscher.mitt_temp1), 0.98, 1.02);
			// The same check applies to side 2 at its own mean temperature. Both ratios must lie
			// within 2 %.
			Assert.InRange(tauscher.wlf2 / Stoffwerte.Lamda(tauscher.mitt_temp2), 0.98, 1.02);
		}

		[Fact]
		public void GDRatingRejectsAnUnknownProfile()
		{
			GD tauscher = ErzeugeGD("1111.960962.05");
			// The profile is not found in the data, so the rating throws EvbetotypUngültig before
			// it marks the object as rated.
			var ex = Assert.Throws<WinpolyException>(() => GDBerechnungen.Berechnen(tauscher));
			Assert.Equal(WinpolyExceptionType.EvbetotypUngültig, ex.ExceptionType);
			Assert.False(tauscher.Berechnet);
		}
	}
}
