/*
 * Builds the printed report for a GD exchanger. The base printer lays out the page and calls these
 * overrides for the title and price, dimensions, picture, fixed notes and construction properties.
 * Every value comes from one GD, picked in the constructor, and is formatted through GDUtilities,
 * TextService and the unit system manager. Eurovent certification and tightness data are reported
 * as not supported.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using System.Drawing;
using static CalvoNor.Net.AllgemeineTypen;
using System.Security.Permissions;
using System.Drawing.Imaging;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Layout;
using System.Security;
using System.Security.Policy;

namespace CalvoNor.Net
{
	internal sealed class GDDrucker : TauscherDrucker
	{
		/// <summary>
		/// Set once in the constructor; every override reads its printed values from this
		/// exchanger.
		/// </summary>
		private readonly GD m_Tauscher;

		public GDDrucker(
			IProdukt produkt, GD fall1Tauscher, GD fall2Tauscher, 				
			TauscherParameter fall1Parameter, TauscherParameter fall2Parameter,
			ProjektDaten projektDaten,
			AustrittsAngabeTyp austrittsAngabeTyp,
			System.Collections.Generic.List<Meldung> meldungen,
			IEnumerable<ErgebnisZeilenBeschreibung> unterstützteErgebnisZeilen,
            EnvironmentMode mode,
            string datenbankKennung,
            UnitSystemManager unitSystemManager)
			: base(produkt, projektDaten, fall1Parameter, fall2Parameter, austrittsAngabeTyp, meldungen, unterstützteErgebnisZeilen, mode, datenbankKennung, unitSystemManager, null)
		{					
			// Uses the case-1 exchanger when one is given, otherwise the case-2 one. GDProdukt
			// passes a case only when its calculation succeeded, so the report shows case 1 when
			// it worked and falls back to case 2.
			if (fall1Tauscher != null)
				m_Tauscher = fall1Tauscher;			
			else			
				m_Tauscher = fall2Tauscher;			
		}

		protected override LieferzeitInWochen StandardLieferzeit
		{
			get 
			{
				return m_Tauscher.StandardLieferzeitInWochen;
			}
		}

		protected override bool HoleIstEuroventZertifiziert()
		{
			return false;
		}

		protected override void HoleAllgemeineDaten(out string produkt, out string typ, 					
			out string preisMitWährung, out string totalPreis)
		{
			// In a series connection a suffix is added to the product title and the type is
			// printed doubled, e.g. type X becomes "2 x X".
			if (!m_Tauscher.InSerieGeschaltet)
			{
				produkt = TextService.Get("Produkt.GD");
				typ = m_Tauscher.ProduktTyp;
			}
			else
			{
				produkt = TextService.Get("Produkt.GD") + " " +
					TextService.Get("Allgemein.Ausdruck.InSerieGeschaltetImTitel");
				typ = "2 x " + m_Tauscher.ProduktTyp;
			}
			// Both price strings come from GDUtilities, which also receives the price-on-request
			// text.
			GDUtilities.HolePreis(m_Tauscher,
				TextService.Get("Allgemein.Ausdruck.PreisAnfragen"),
				out preisMitWährung, out totalPreis);
		}

		protected override void SchreibeAbmessungen()
		{
			// Decimals in the left column: plate square, height and length use 0; flange and both
			// plate spacings use 1; the two layer thicknesses use 2. Each length is converted
			// through the current unit system, and the 0.5f rows separate the groups.
			SchreibeZeile(Beschriftungsspalte1, TextTyp.Überschrift,
				TextService.Get("Allgemein.Ausdruck.Abmessungen"));
			SchreibeSpalte1(TextService.Get("frmMain.lblGDPlattenquadrat.Text"),
				ConvertLengthToDisplayText(GDUtilities.HolePlattenquadrat(m_Tauscher), 0), true);
			SchreibeSpalte1(TextService.Get("frmMain.lblGDHöhe.Text"),
				ConvertLengthToDisplayText(GDUtilities.HoleHöhe(m_Tauscher), 0), true);
			SchreibeSpalte1(TextService.Get("frmMain.lblGDLänge.Text"),
				ConvertLengthToDisplayText(GDUtilities.HoleLänge(m_Tauscher), 0), true);
			SchreibeSpalte1(TextService.Get("frmMain.lblGDFlansch.Text"),
				ConvertLengthToDisplayText(GDUtilities.HoleFlansch(m_Tauscher), 1), true);
			SchreibeSpalte1(TextService.Get("frmMain.lblGDPlattenabstand1.Text"),
				ConvertLengthToDisplayText(GDUtilities.HolePlattenabstand1(m_Tauscher), 1), true);
			SchreibeSpalte1(TextService.Get("frmMain.lblGDPlattenabstand2.Text"),
				ConvertLengthToDisplayText(GDUtilities.HolePlattenabstand2(m_Tauscher), 1), true);
			SchreibeZeile(0.5f);
			SchreibeSpalte1(TextService.Get("GD.Ausdruck.TrennlagenDicke"),
				ConvertLengthToDisplayText(GDUtilities.HoleMaterialDicke(m_Tauscher), 2), true);
			SchreibeSpalte1(TextService.Get("GD.Ausdruck.WelllagenDicke"),
				ConvertLengthToDisplayText(GDUtilities.HoleWelldicke(m_Tauscher), 2), true);
			SchreibeZeile(0.5f);
			SchreibeSpalte1(TextService.Get("frmMain.lblGewicht.Text"),
				GDUtilities.HoleGewicht(this.UnitSystemManager, m_Tauscher, "---"), true);
			SchreibeZeile(0.5f);
		}

		protected override Image HoleBild()
		{
			return GDUtilities.HoleTauscherBild(m_Tauscher);
		}

		/// <summary>
		/// The maximum differential pressure text is the only fixed note this product prints.
		/// </summary>
		protected override string HoleFixeHinweise()
		{
			return GDUtilities.HoleMaximalenDifferenzDruck(
				this.UnitSystemManager, m_Tauscher);
		}

		protected override bool SindDichtigkeitsDatenUnterstützt()
		{
			return false;
		}

		protected override void SchreibeEigenschaften()
		{
			// Properties go in the right column. x starts at the middle line plus the text gap,
			// and each row gets the fixed spacing 36 and the right margin.
			float abstand = HoleMittelLinieX() + HoleAbstandVonText();
			float rechtenRand = HoleRechtenRand();
			float standardAbstand = 36;
			SchreibeZeile(abstand, TextTyp.Überschrift,
				TextService.Get("GD.Ausdruck.Aufbau"));
			SchreibeSpalte(abstand, TextService.Get("GD.Ausdruck.Anordnung"),
				HoleAnordnung(m_Tauscher), true, standardAbstand, rechtenRand);
			SchreibeSpalte(abstand, TextService.Get("Plattentauscher.Ausdruck.Plattenanordnung"),
				GDUtilities.HolePlattenanordnung(m_Tauscher), true, standardAbstand, rechtenRand);
			SchreibeSpalte(abstand, TextService.Get("GD.Ausdruck.Konstruktion"),
				GDUtilities.HoleKonstruktion(m_Tauscher), true, standardAbstand, rechtenRand);
			SchreibeSpalte(abstand, TextService.Get("GD.Ausdruck.Material"),
				m_Tauscher.Material, true, standardAbstand, rechtenRand);
			// Conductivity is converted through the unit system with 0 decimals.
			SchreibeSpalte(abstand, TextService.Get("GD.Ausdruck.Leitfähigkeit"),
                this.UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Conductibility, m_Tauscher.lambda_mat, true, 0),
				true, standardAbstand, rechtenRand);
			SchreibeZeile(0.5f);
			// Environment and calculation method come from the left-hand case parameters, not from
			// m_Tauscher.
			SchreibeUmgebungUndBerechnungsmethode(abstand, rechtenRand,
				LinkerTauscherParameter.Umgebung.Level,
				LinkerTauscherParameter.Umgebung.Umgebungsdruck,
				LinkerTauscherParameter.Umgebung.DifferenzDruck,
				LinkerTauscherParameter.StromTyp);
		}

		/// <summary>
		/// Static and needs only the given GD: it returns the series text when InSerieGeschaltet is
		/// set and the single text otherwise.
		/// </summary>
		public static string HoleAnordnung(GD tauscher)
		{
			if (tauscher.InSerieGeschaltet)
				return TextService.Get("GD.Ausdruck.InSerieGeschaltet");
			return TextService.Get("GD.Ausdruck.Einzeln");
		}
	}
}
