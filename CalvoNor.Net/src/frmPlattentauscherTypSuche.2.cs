/*
 * Dialog that searches plate exchanger types for one HE object and lists the solutions found. The
 * constructor keeps the exchanger, an optional cooling unit exchanger and the bypass length
 * entered at that moment. The overridden properties give the base form its defaults and say which
 * options are offered, judged from block material and product flags. A search validates the
 * settings, writes them into the shared HE, clamps the bypass and runs the calculation for one or
 * two series. ErgebnisseAnzeigen then turns each solution into a row. GewählterEvbetoTyp and
 * GewählteBaureihe read the selected row back.
 */
namespace CalvoNor.Net
{
	using System;
	using System.Globalization;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using rekplus;
	using System.IO;

	internal class frmPlattentauscherTypSuche : frmTypSuche
	{
		private readonly HE m_Tauscher;
		private readonly HE m_KühlgerätTauscher;
		private readonly double m_UrsprünglicheBypassLänge;
		private readonly IProduktContext m_Context;

		public string GewählterEvbetoTyp
		{
			get
			{
				// Returns the row's type without its prefix. "WBY123" becomes "123" and "N45"
				// becomes "45". A type with any other first letter throws, and null is returned
				// when no row is selected.
				if (this.Resultate.SelectedIndices.Count > 0)
				{
					// Typ
					ListViewItem li = this.Resultate.SelectedItems[0];
					string typ = li.Text;
					// The three-letter prefixes are checked first because they also start with W
					// or N; otherwise "WBY123" would become "BY123".
					if (typ.StartsWith("WBY") || typ.StartsWith("NBY"))
					{
						return typ.Substring(3);
					}
					else if (typ.StartsWith("W") || typ.StartsWith("N"))
					{
						return typ.Substring(1);
					}
					else
					{
						throw new NotSupportedException("Typ nicht bekannt");
					}
				}
				else
				{
					return null;
				}
			}
		}

		public double ErfassteBypassLänge
		{
			get
			{
				// After a search this is the clamped value written by KorrigiereBypass, not
				// necessarily the value entered.
				return m_Tauscher.ErfassteBypasslänge;
			}
		}

		public PlattentauscherTypen.Baureihe GewählteBaureihe
		{
			get
			{
				if (this.Resultate.SelectedIndices.Count > 0)
				{
					// Baureihe
					ListViewItem li = this.Resultate.SelectedItems[0];
					// Relies on ErgebnisseAnzeigen storing the Lösung in each row's Tag.
					Lösung lösung = (Lösung)li.Tag;
					return lösung.Baureihe;
				}
				else
				{
					return PlattentauscherTypen.Baureihe.undef;
				}
			}
		}

		public frmPlattentauscherTypSuche(HE tauscher, IProduktContext context, string verwendeterFall, UnitSystemManager unitSystemManager, HE kühlgerätTauscher = null)
			: base(context, verwendeterFall, unitSystemManager)
		{
			m_Context = context;
			this.m_Tauscher = tauscher;
			// Kept so that every search clamps from the user's value rather than from the previous
			// search's clamped result.
			m_UrsprünglicheBypassLänge = m_Tauscher.ErfassteBypasslänge;
			m_KühlgerätTauscher = kühlgerätTauscher;
			// Product-specific headers are only set for columns 4, 5, 6 and 9. Column 9 only
			// gets a value in the rows when a cooling unit exchanger was passed in.
			if (tauscher.IstDatacenterSoftcoolProdukt)
			{
				Resultate.Columns[4].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.ULAustrittTemperatur", PhysicalQuantityType.Temperature);
				Resultate.Columns[5].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.DruckverlustAussenluft", PhysicalQuantityType.PressureLoss);
				Resultate.Columns[6].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.ULDruckverlust", PhysicalQuantityType.PressureLoss);
				// Column 9 exists only when the base form adds the cooling column.
				if (Resultate.Columns.Count > 9)
				{
					Resultate.Columns[9].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.ULAbkühlung", PhysicalQuantityType.Temperature);
				}
			}
		}

		#region Überschriebene Eigenschaften

		protected override bool IstBaureihenAuswahlMöglich
		{
			get { return m_Tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.Aluminium || m_Tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumEpoxy; }
		}

		protected override bool IstBaureihenAuswahlSichtbar
		{
			get { return !m_Tauscher.IstSoftcoolProdukt && !m_Tauscher.IstVapoblocProdukt; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			#region Columns Umbenennung

			if (m_Tauscher.IstVapoblocProdukt)
			{
				Resultate.Columns[2].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.Rückfeuchtzahl", "%");
			}

			#endregion
			#region Was dann passiert ist, wenn wir eine neue CSV als Kundentyp öffnen

			bool baureihenAuswahlMöglich = IstBaureihenAuswahlSichtbar && IstBaureihenAuswahlMöglich;
			// The special handler is attached only when series selection is both visible and
			// possible, and the customer types file name starts with "SEVLUZ", ignoring case.
			if (baureihenAuswahlMöglich && !String.IsNullOrEmpty(AllgemeineParameter.KundentypenFilename))
			{
				String AuswahlDateiname;
				try
				{
					AuswahlDateiname = Path.GetFileName(AllgemeineParameter.KundentypenFilename);
				}
				catch (Exception)
				{
					// If GetFileName throws, the empty name means the handler is simply not
					// attached.
					AuswahlDateiname = "";
				}

				if (!String.IsNullOrEmpty(AuswahlDateiname) && AuswahlDateiname.StartsWith("SEVLUZ", StringComparison.InvariantCultureIgnoreCase))
				{
					// Spezielle Logik für diese Kundentypen-Datei
					KundengerätRadioButton.CheckedChanged += KundengerätRadioButton_CheckedChanged;
				}
			}

			#endregion
		}

		private void KundengerätRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			// Bei Anklicken des Radiobox "Kunde", auch das Radiobox "Aluminium" aktivieren
			ANRadioButton.Checked = true;
		}

		protected override void ErgebnisseBerechnenUndAnzeigen(SuchEinstellungen suchEinstellungen)
		{
			// Only CalvonorException is caught. It shows a warning and skips ErgebnisseAnzeigen,
			// so the rows already shown stay in the list; any other exception propagates.
			try
			{
				SucheLösungen(suchEinstellungen);
			}
			catch (CalvonorException ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.GetSpecificMessage(m_Context.UnitSystemManager), "Calvonor.Net", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}
			ErgebnisseAnzeigen(suchEinstellungen);
		}

		protected override string HoleSuchContextId()
		{
			// For example, form id 3 with a plastic block gives "3_Produkt.PlattentauscherTrue",
			// so plastic and non-plastic blocks get distinct context ids.
			return m_Context.FormularId.ToString(CultureInfo.InvariantCulture) + "_" + m_Context.Produkt.ProduktBeschreibung.NameId + PlattentauscherTypen.IstKunststoffBlock(m_Tauscher.Blockmaterial).ToString(CultureInfo.InvariantCulture);
		}

		protected override double? InitBreite
		{
			// A width of zero or less is treated as having no initial width.
			get { return (m_Tauscher.Width <= 0) ? null : (double?)m_Tauscher.Width; }
		}

		protected override bool IstInSerieGeschaltetMöglich
		{
			get { return !m_Tauscher.IstSoftcoolProdukt; }
		}

		protected override bool InitInSerieGeschaltet
		{
			get { return m_Tauscher.ZweiTauscherImGegensinn; }
		}

		protected override bool MitAULAbkühlungsSpalte
		{
			// Falls ein Kühlgerät konfiguriert ist, dann Spalte "Abkühlung zusätzlich anzeigen"
			get { return m_KühlgerätTauscher != null; }
		}

		protected override bool IstAnordnungNebeneinanderMöglich
		{
			get { return !m_Tauscher.IstVapoblocProdukt && !PlattentauscherTypen.IstKunststoffBlock(m_Tauscher.Blockmaterial) && !m_Tauscher.IstSoftcoolProdukt; }
		}

		protected override bool IstWirkungsgradFeuchtMöglich
		{
			get { return !m_Tauscher.IstVapoblocProdukt; }
		}

		protected override string AlternativBezeichnungFürMaxDiagonale
		{
			get { return m_Tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp ? TextService.Get("frmTypSuche.lblMaxA1A2.Text") : TextService.Get("frmTypSuche.lblMaxDiagonale.Text"); }
		}

		protected override void HoleStandardWirkungsgradBereich(out double von, out double bis)
		{
			// The series case is checked first, so a series-connected plastic block gets 60 to
			// 100, not 40 to 80.
			if (m_Tauscher.ZweiTauscherImGegensinn)
			{
				von = 60;
				bis = 100;
			}
			else if (PlattentauscherTypen.IstKunststoffBlock(m_Tauscher.Blockmaterial))
			{
				von = 40;
				bis = 80;
			}
			else if (m_Tauscher.IstVapoblocProdukt)
			{
				von = 50;
				bis = 80;
			}
			else
			{
				von = 55;
				bis = 75;
			}
		}

		#endregion

		private void SucheLösungen(SuchEinstellungen einstellungen)
		{
			// All required settings are checked before the HE is changed, so an invalid input
			// leaves the previous solutions untouched.
			if (einstellungen.Breite == null)
			{
				throw new CalvonorException(CalvonorExceptionType.BreiteUngültig);
			}
			if (einstellungen.MaxDruckverlustEA == null || einstellungen.MaxDruckverlustSA == null)
			{
				throw new CalvonorException(CalvonorExceptionType.MaximalerDruckverlustNichtDefiniert);
			}
			if (einstellungen.VonWirkungsgrad == null)
			{
				throw new CalvonorException(CalvonorExceptionType.VorgabeWirkungsgradUngültig);
			}
			if (einstellungen.BisWirkungsgrad == null)
			{
				throw new CalvonorException(CalvonorExceptionType.VorgabeWirkungsgradUngültig);
			}
			// Old results and the previously chosen type are reset. Lösungen is cleared only here,
			// not between the two calculation runs below.
			m_Tauscher.Lösungen.Clear();
			m_Tauscher.kanteAUL = 0;
			m_Tauscher.kanteFOL = 0;

			m_Tauscher.Evbetotyp = null;
			m_Tauscher.Field2 = null;

			m_Tauscher.Width = einstellungen.Breite.Value;
			m_Tauscher.ZweiTauscherImGegensinn = einstellungen.InSerieGeschaltet;
			m_Tauscher.maxDiagonal = (einstellungen.MaxDiagonale ?? 0);
			// A missing diagonal becomes 0, and 0 also means no limit is defined.
			m_Tauscher.maximaleDiagonaleDefiniert = (m_Tauscher.maxDiagonal != 0);
			m_Tauscher.maxPrLossEA = einstellungen.MaxDruckverlustEA.Value;
			m_Tauscher.maxPrLossSA = einstellungen.MaxDruckverlustSA.Value;
			// Min and Max accept a reversed range: from 75 and to 55 give minEff 55 and maxEff 75.
			m_Tauscher.minEff = Math.Min(einstellungen.VonWirkungsgrad.Value, einstellungen.BisWirkungsgrad.Value);
			m_Tauscher.maxEff = Math.Max(einstellungen.VonWirkungsgrad.Value, einstellungen.BisWirkungsgrad.Value);
			m_Tauscher.WirkungsgradTrocken = einstellungen.WirkungsgradTrocken;
			// The original length is restored before clamping, so a narrower width in an earlier
			// search does not shrink the bypass permanently.
			m_Tauscher.ErfassteBypasslänge = m_UrsprünglicheBypassLänge;
			KorrigiereBypass();

			bool baureihenAuswahlMöglich = IstBaureihenAuswahlSichtbar && IstBaureihenAuswahlMöglich;
			// When series selection is not possible, or no filter is set, both searches are
			// enabled; filter AN enables only the AN search, and filter CA only the CA search.
			bool aluminiumExcelldSuche = einstellungen.BaureihenFilter == BaureihenFilter.AN || einstellungen.BaureihenFilter == BaureihenFilter.None || !baureihenAuswahlMöglich;
			bool aluminiumCompactSuche = einstellungen.BaureihenFilter == BaureihenFilter.CA || einstellungen.BaureihenFilter == BaureihenFilter.None || !baureihenAuswahlMöglich;

			// The CA run is done only for non-plastic blocks outside the Softcool product.
			if (!PlattentauscherTypen.IstKunststoffBlock(m_Tauscher.Blockmaterial) && !m_Tauscher.IstSoftcoolProdukt && aluminiumCompactSuche)
			{
				// Aluminiumtauscher:
				m_Tauscher.Baureihe = PlattentauscherTypen.Baureihe.CA;
				PlattentauscherBerechnungen.Berechnen(m_Tauscher);
			}

			if ((PlattentauscherTypen.IstAluminiumBlock(m_Tauscher.Blockmaterial) || PlattentauscherTypen.IstKunststoffBlock(m_Tauscher.Blockmaterial)) && aluminiumExcelldSuche)
			{
				// Alu/Kunststofftauscher
				if (PlattentauscherTypen.IstAluminiumBlock(m_Tauscher.Blockmaterial))
				{
					m_Tauscher.Baureihe = PlattentauscherTypen.Baureihe.AN;
				}
				PlattentauscherBerechnungen.Berechnen(m_Tauscher);
			}
		}

		private void KorrigiereBypass()
		{
			// Clamps the entered bypass to between 0.01 and Width - 130. With width 1000, 950
			// becomes 870 and 0 becomes 0.01. The upper bound is applied last, so it wins when
			// Width - 130 is below 0.01.
			if (m_Tauscher.BypasslängeErfasst)
			{
				const double kleinsterWertInMeter = 0.01;

				double maxWertInMeter = m_Tauscher.Width - 130;
				double erfassterWertInMeter = m_Tauscher.ErfassteBypasslänge;
				if (erfassterWertInMeter < kleinsterWertInMeter)
				{
					erfassterWertInMeter = kleinsterWertInMeter;
				}
				if (erfassterWertInMeter > maxWertInMeter)
				{
					erfassterWertInMeter = maxWertInMeter;
				}

				m_Tauscher.ErfassteBypasslänge = erfassterWertInMeter;
			}
		}


		public void ErgebnisseAnzeigen(SuchEinstellungen einstellungen)
		{
			// Builds one row per solution from the HE's current Lösungen, and the Tag links each
			// row back to its solution.
			Resultate.Items.Clear();
			foreach (Lösung lösung in m_Tauscher.Lösungen)
			{
				string typ = lösung.Type;
				string bypass = null;
				// A nonzero Bypass flag shows the bypass length; otherwise the localized "no" text
				// is shown.
				if (lösung.Bypass != 0)
				{
					bypass = UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Length, lösung.BypassLength, true);
				}
				else
				{
					bypass = TextService.Get("Plattentauscher.Ausdruck.Nein");
				}

				// Vapobloc rows show the rate that the renamed column 2 in OnLoad expects, instead
				// of the wet efficiency. Fractions are scaled to percent: 0.634 becomes "63.4".
				string hr = m_Tauscher.IstVapoblocProdukt ? (lösung.RFZ * 100).ToString("###0.0") : (lösung.HRFSAwet * 100).ToString("###0.0");
				string hrTrocken = (lösung.HRFSAdry * 100).ToString("###0.0");

				string tau = UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Temperature, lösung.TSAOut, false);

				// With the nominal volume method, the standard pressure losses are shown instead
				// of the calculated ones.
				bool standardMethode = (m_Tauscher.Methode == AllgemeineTypen.VolumenstromTyp.NennVolumen);
				string dppEA = UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureLoss, standardMethode ? lösung.StandardDruckverlustAbluft : lösung.pVEA, false);
				string dppSA = UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureLoss, standardMethode ? lösung.StandardDruckverlustAussenluft : lösung.pVSA, false);

				string pow = UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Power, lösung.Power, false);
				string preis = "";
				// A price of 0 is shown as "---". Two exchangers in series get a per-piece suffix
				// because the price covers one unit.
				if (lösung.Preis == 0)
				{
					preis = "---";
				}
				else
				{
					preis = lösung.Waehrung + " " + lösung.Preis.ToString("####0");
					if (m_Tauscher.ZweiTauscherImGegensinn)
					{
						preis = preis + " " + TextService.Get("Allgemein.Ausdruck.ProStück");
					}
				}

				// The order of these nine texts must match the column indices used for the
				// headers, such as 4, 5 and 6.
				List<string> zeilenText = new List<string> { typ, bypass, hr, hrTrocken, tau, dppEA, dppSA, pow, preis };

				#region AUL Abkühlung

				if (m_KühlgerätTauscher != null)
				{
					double? abkühlung = BerechneAbkühlung(lösung, einstellungen);
					string aulAbkühlung = "---";
					if (abkühlung != null)
					{
						aulAbkühlung = abkühlung.Value.ToString("###0.0");
					}
					// This tenth text fills column 9, whose header the constructor sets for
					// Datacenter Softcool.
					zeilenText.Add(aulAbkühlung);
				}

				#endregion

				ListViewItem li = new ListViewItem(zeilenText.ToArray()) { Tag = lösung };
				Resultate.Items.Add(li);
			}
		}

		private double? BerechneAbkühlung(Lösung lösung, SuchEinstellungen einstellungen)
		{
			// The single cooling unit exchanger is reused for every row, so its type, solutions
			// and width are overwritten on each call.
			try
			{
				m_KühlgerätTauscher.Evbetotyp = lösung.Typ;
				m_KühlgerätTauscher.Lösungen.Clear();
				m_KühlgerätTauscher.Width = einstellungen.Breite.Value;

				PlattentauscherBerechnungen.Berechnen(m_KühlgerätTauscher);
			}
			catch (Exception)
			{
				// Any calculation failure yields null, which the row shows as "---".
				return null;
			}

			if (m_KühlgerätTauscher.HatLösung)
			{
				return m_KühlgerätTauscher.AussenluftAbkühlung;
			}

			return null;
		}
	}
}
