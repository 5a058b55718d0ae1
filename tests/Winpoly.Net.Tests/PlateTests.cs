using System.Globalization;
using System.Linq;
using System.Threading;
using CalvoNor.Net;
using Xunit;

namespace Winpoly.Net.Tests
{
	/// <summary>
	/// The plate heat exchanger calculation (PlattentauscherBerechnungen.Berechnen) for CA, AN, Vapobloc and
	/// Softcool on the shipped sample data, with the inputs set as the plate heat exchanger service sets them.
	/// </summary>
	public class PlateTests
	{
		public PlateTests()
		{
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			if (AllgemeineParameter.Einstellungen == null)
			{
				AllgemeineParameter.Load(false, true);
			}
		}

		/// <summary>One exchanger of the given type ("2020.06": gaps 20/20, edge 6), 600 mm wide.</summary>
		static HE ErzeugeTauscher(PlattentauscherTypen.PlattentauscherUnterTyp unterTyp, PlattentauscherTypen.Baureihe baureihe,
			PlattentauscherTypen.Blockmaterial blockmaterial, string typ, double volumen, double t11, double rlf11, double t21, double rlf21)
		{
			var tauscher = new HE(unterTyp);
			tauscher.Baureihe = baureihe;
			tauscher.Blockmaterial = blockmaterial;
			tauscher.Gehäusematerial = PlattentauscherTypen.Gehäusematerial.StahlVerzinkt;
			tauscher.Gehäusetyp = PlattentauscherTypen.Gehäusetyp.Einbautyp;
			tauscher.Plattenanordnung = PlattentauscherTypen.Plattenanordnung.Stehend;
			tauscher.Dichtstoff = PlattentauscherTypen.IstMetallischerBlock(blockmaterial) ? PlattentauscherTypen.Dichtstoff.PUDichtstoff : PlattentauscherTypen.Dichtstoff.undef;
			tauscher.Methode = AllgemeineTypen.VolumenstromTyp.StandardVolumen;
			tauscher.VolumenFortluftEintritt = volumen;
			tauscher.VolumenAussenluftEintritt = volumen;
			tauscher.t11 = t11;
			tauscher.RLF11 = rlf11;
			tauscher.t21 = t21;
			tauscher.RLF21 = rlf21;
			tauscher.Evbetotyp = typ;
			tauscher.Width = 600;
			return tauscher;
		}

		static HE BerechneWintertauscher(string baureihe, double volumen)
		{
			var tauscher = ErzeugeTauscher(PlattentauscherTypen.PlattentauscherUnterTyp.Standard,
				(PlattentauscherTypen.Baureihe)System.Enum.Parse(typeof(PlattentauscherTypen.Baureihe), baureihe),
				PlattentauscherTypen.Blockmaterial.Aluminium, "2020.06", volumen, 22, 40, -5, 80);
			PlattentauscherBerechnungen.Berechnen(tauscher, EnvironmentMode.Standard);
			return tauscher;
		}

		[Theory]
		[InlineData("CA")]
		[InlineData("AN")]
		public void RatesAPlateExchangerFromItsTypeConstants(string baureihe)
		{
			HE tauscher = BerechneWintertauscher(baureihe, 2000);

			// The sample constants give a dry efficiency of about 0.63 at 3.4 m/s gap velocity.
			Assert.InRange(tauscher.rueckw1, 0.55, 0.7);
			Assert.InRange(tauscher.t22, -5, 22);
			Assert.InRange(tauscher.t12, -5, 22);
			// Outdoor air heated by the exchanger: m·cp·ΔT with 2000 m³/h at standard density.
			double leistung = 2000 * 1.2 / 3600 * 1.004 * (tauscher.t22 - tauscher.t21);
			Assert.InRange(tauscher.Leistung, 0.95 * leistung, 1.05 * leistung);

			// More air: lower efficiency, higher pressure loss.
			HE mehrLuft = BerechneWintertauscher(baureihe, 3000);
			Assert.True(mehrLuft.DruckverlustAbluft > tauscher.DruckverlustAbluft);
			Assert.True(mehrLuft.DruckverlustAussenluft > tauscher.DruckverlustAussenluft);
			Assert.True(mehrLuft.rueckw1 < tauscher.rueckw1);
		}

		[Fact]
		public void TypeSearchListsTheTypesWithinThePressureDropAndEfficiencyLimits()
		{
			var tauscher = ErzeugeTauscher(PlattentauscherTypen.PlattentauscherUnterTyp.Standard, PlattentauscherTypen.Baureihe.CA,
				PlattentauscherTypen.Blockmaterial.Aluminium, "", 2000, 22, 40, -5, 80);
			tauscher.maxPrLossEA = 150;
			tauscher.minEff = 50;
			tauscher.maxEff = 90;
			PlattentauscherBerechnungen.Berechnen(tauscher, EnvironmentMode.Standard);

			var lösungen = tauscher.Lösungen.ToList();
			// Types of several gaps of the sample constants fit these limits.
			Assert.True(lösungen.Select(l => l.Typ.Substring(0, 4)).Distinct().Count() > 1);
			Assert.All(lösungen, l => Assert.EndsWith("-CA", l.Type));
			Assert.All(lösungen, l => Assert.InRange(l.pVEA, 0, 1.1 * 150));
			Assert.All(lösungen, l => Assert.InRange(l.HRFSAdry, 0, 0.9));
		}

		[Fact]
		public void TypeSearchListsOnlyTypesThatCanBeBuiltAtTheGivenWidth()
		{
			// 6000 mm: the types of the shortest edges would need a third partition, which no unit has.
			var tauscher = ErzeugeTauscher(PlattentauscherTypen.PlattentauscherUnterTyp.Standard, PlattentauscherTypen.Baureihe.CA,
				PlattentauscherTypen.Blockmaterial.Aluminium, "", 20000, 22, 40, -5, 80);
			tauscher.Width = 6000;
			tauscher.maxPrLossEA = 300;
			tauscher.minEff = 10;
			tauscher.maxEff = 95;
			PlattentauscherBerechnungen.Berechnen(tauscher, EnvironmentMode.Standard);

			Assert.NotEmpty(tauscher.Lösungen);
			Assert.All(tauscher.Lösungen, l =>
			{
				var typ = ErzeugeTauscher(PlattentauscherTypen.PlattentauscherUnterTyp.Standard, PlattentauscherTypen.Baureihe.CA,
					PlattentauscherTypen.Blockmaterial.Aluminium, l.Typ, 20000, 22, 40, -5, 80);
				typ.Width = 6000;
				PlattentauscherBerechnungen.Berechnen(typ, EnvironmentMode.Standard);
				Assert.InRange(typ.mx, 1, 2);
			});
		}

		[Theory]
		// 800 m³/h lies below the first measured point of the sample Rfz curve (KL 6 / P 2.5): the parabola
		// through Rfz 0.95 at zero flow and the first two points gives 0.74. 2000 m³/h lies on the main
		// parabola through the three points (0.66, 0.58, 0.51 at winter): 0.59.
		[InlineData(800, 0.73, 0.75)]
		[InlineData(2000, 0.585, 0.60)]
		public void VapoblocRecoversMoistureFromTheExhaustAir(double volumen, double minRfz, double maxRfz)
		{
			var tauscher = ErzeugeTauscher(PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc, PlattentauscherTypen.Baureihe.AN,
				PlattentauscherTypen.Blockmaterial.PolymerAlu, "1010.06", volumen, 22, 40, -5, 80);
			PlattentauscherBerechnungen.Berechnen(tauscher, EnvironmentMode.Standard);

			Assert.InRange(tauscher.RFZ, minRfz, maxRfz);
			Assert.Equal(tauscher.Feuchte21 + tauscher.RFZ * (tauscher.Feuchte11 - tauscher.Feuchte21), tauscher.Feuchte22, 6);
			Assert.InRange(tauscher.t22, -5, 22);
		}

		[Fact]
		public void SoftcoolCoolsTheOutdoorAirByEvaporation()
		{
			var tauscher = ErzeugeTauscher(PlattentauscherTypen.PlattentauscherUnterTyp.SoftcoolKühlBetrieb, PlattentauscherTypen.Baureihe.AN,
				PlattentauscherTypen.Blockmaterial.AluminiumHydrophil, "2020.12", 3000, 26, 40, 32, 40);
			tauscher.Gehäusematerial = PlattentauscherTypen.Gehäusematerial.StahlLackiert;
			tauscher.ZusätzlichAbgedichtet = true;
			PlattentauscherBerechnungen.Berechnen(tauscher, EnvironmentMode.Standard);

			// Cooled towards the wet-bulb temperature of the wetted exhaust air (about 17 °C), not below it.
			Assert.InRange(tauscher.t22, 17, 26);
			Assert.Equal(tauscher.t21 - tauscher.t22, tauscher.AussenluftAbkühlung, 6);
			Assert.Equal(tauscher.Feuchte21, tauscher.Feuchte22);
			double kühlleistung = 3000 * 1.2 / 3600 * 1.004 * tauscher.AussenluftAbkühlung;
			Assert.InRange(-tauscher.Leistung, 0.9 * kühlleistung, 1.1 * kühlleistung);
			Assert.True(tauscher.Wasserbedarf > 0);
		}

		[Theory]
		[InlineData(95, 2, -5, PlattentauscherUtilities.WarnungTyp.DichtstoffTemperaturEintrittAbluftZuGross)]
		[InlineData(22, 40, -30, PlattentauscherUtilities.WarnungTyp.EinfrierGefahr)]
		public void WarnsAboutInletTemperaturesPastTheLimits(double t11, double rlf11, double t21, object warnung)
		{
			var tauscher = ErzeugeTauscher(PlattentauscherTypen.PlattentauscherUnterTyp.Standard, PlattentauscherTypen.Baureihe.CA,
				PlattentauscherTypen.Blockmaterial.Aluminium, "2020.06", 2000, t11, rlf11, t21, 80);
			PlattentauscherBerechnungen.Berechnen(tauscher, EnvironmentMode.Standard);

			var warnungen = PlattentauscherUtilities.HoleAktuelleMeldungen(null, tauscher, MeldungsTyp.Warnung, EnvironmentMode.Standard, true);
			Assert.Equal(new[] { (int)warnung }, warnungen.Select(m => m.MeldungsId));
		}

		[Theory]
		[InlineData(20000, EnvironmentMode.Standard, WinpolyExceptionType.AnströmgeschwindikeitZuGross)]
		[InlineData(2000, EnvironmentMode.AHRI, WinpolyExceptionType.BlockmaterialUngültig)]
		public void RejectsAnInputPastTheCalculationLimits(double volumen, EnvironmentMode mode, WinpolyExceptionType fehler)
		{
			var tauscher = ErzeugeTauscher(PlattentauscherTypen.PlattentauscherUnterTyp.Standard, PlattentauscherTypen.Baureihe.CA,
				PlattentauscherTypen.Blockmaterial.Aluminium, "2020.06", volumen, 22, 40, -5, 80);

			var ex = Assert.Throws<WinpolyException>(() => PlattentauscherBerechnungen.Berechnen(tauscher, mode));
			Assert.Equal(fehler, ex.ExceptionType);
		}

		[Fact]
		public void SaturationPressurePastTheTableFollowsItsLastEntries()
		{
			// The table ends at 180 °C (10027 mbar) and 190 °C (12551 mbar); hot exhaust air may lie there and beyond.
			Assert.InRange(HX.Sättigungsdruck(185), 10027, 12551);
		}
	}
}
