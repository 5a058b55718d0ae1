/*
 * Runs a type search for a plate heat exchanger. Search settings from the base form are written
 * into the shared exchanger object, and the calculation then runs once per permitted series, first
 * CA and then AN. The solutions it collects on that exchanger are filtered and shown as list rows,
 * each tagged with its Lösung, and the selection properties read the chosen row back. An optional
 * second exchanger is recalculated for each solution to fill a cooling column. Product flags and
 * block material switch columns, default ranges and series choices in the base form through the
 * overrides.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CalvoNor.Net
{
	//===========================================================================================================================<<  
	/// <summary>
	/// Typsuche für Plattentauscher.
	/// </summary>
	internal class frmPlattentauscherTypSuche : frmTypSuche
	{
		#region Member

		/// <summary>
		/// Exchanger being searched. Each search overwrites its inputs, and its Lösungen list
		/// collects the results of every calculation run.
		/// </summary>
		private readonly HE m_Tauscher;
		private readonly HE m_KühlgerätTauscher;
		/// <summary>
		/// Bypass length as captured at construction. It is restored before each search so that the
		/// clamping in KorrigiereBypass always starts from the captured value, not from a value
		/// already clamped for an earlier width.
		/// </summary>
		private readonly double m_UrsprünglicheBypassLänge;
		private readonly IProduktContext m_Context;

		#endregion

		/// <summary>
		/// Liefert den ausgewählten Typ zurück.
		/// (ohne Kürzel 'W' oder 'N').
		/// </summary>
		public string GewählterEvbetoTyp
		{
			get
			{
				// Stays null when no row is selected.
				string type = null;
				if (Resultate.SelectedIndices.Count > 0)
				{
					ListViewItem item = Resultate.SelectedItems[0];
					string text = item.Text;
					// The three-letter prefixes are checked first because "WBY…" also starts with
					// "W". For example, "WBY12" gives "12" and "N300" gives "300". Any text not
					// starting with W or N throws.
					if (text.StartsWith("WBY") || text.StartsWith("NBY"))
					{
						type = text.Substring(3);
					}
					else if (text.StartsWith("W") || text.StartsWith("N"))
					{
						type = text.Substring(1);
					}
					else
					{
						throw new NotSupportedException("Typ nicht bekannt");
					}
				}
				return type;
			}
		}

		public double ErfassteBypassLänge
		{
			get
			{
				// After a search this is the clamped value, because KorrigiereBypass writes it
				// back to the exchanger.
				return m_Tauscher.ErfassteBypasslänge;
			}
		}
		/// <summary>
		/// Liefert die ausgewählte Baureihe zurück.
		/// </summary>
		public PlattentauscherTypen.Baureihe GewählteBaureihe
		{
			get
			{
				if (Resultate.SelectedIndices.Count > 0)
				{
					var item = Resultate.SelectedItems[0];
					// ErgebnisseAnzeigen stores the Lösung in the row's Tag.
					Lösung lösung = (Lösung)item.Tag;
					return lösung.Baureihe;
				}
				return PlattentauscherTypen.Baureihe.undef;
			}
		}

		/// <summary>
		/// Erzeugt eine neue Instanz.
		/// </summary>
		public frmPlattentauscherTypSuche(HE tauscher, EnvironmentMode environmentMode,
			IProduktContext context, string verwendeterFall, UnitSystemManager unitSystemManager, HE kühlgerätTauscher = null)
			: base(environmentMode, context, verwendeterFall, unitSystemManager, tauscher.Blockmaterial)
		{
			m_Context = context;
			m_Tauscher = tauscher;
			// Captured before any search can change it.
			m_UrsprünglicheBypassLänge = m_Tauscher.ErfassteBypasslänge;
			m_KühlgerätTauscher = kühlgerätTauscher;
		}

		protected override bool IstBaureihenAuswahlMöglich
		{
			get 
			{
				// Only aluminium and aluminium-epoxy blocks let the user choose the series.
				if (m_Tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.Aluminium || 
					m_Tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumEpoxy)
				{
					return true;
				}
				return false;
			}
		}

		protected override bool IstBaureihenAuswahlSichtbar
		{
			get 
			{
				if (m_Tauscher.IstSoftcoolProdukt || m_Tauscher.IstVapoblocProdukt)
				{
					return false;
				}
				return true;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (m_Tauscher.IstVapoblocProdukt)
			{
				// Column 2 is where ErgebnisseAnzeigen puts RFZ for these products, so its header
				// is replaced.
				Resultate.Columns[2].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.Rückfeuchtzahl", "%");
			}

			bool baureihenAuswahlMöglich = this.IstBaureihenAuswahlSichtbar && this.IstBaureihenAuswahlMöglich;
			// The special handling applies only when series choice is possible and a customer
			// types file is set.
			if (baureihenAuswahlMöglich && !string.IsNullOrEmpty(AllgemeineParameter.KundentypenFilename))
			{
				string dateityp;
				try
				{
					// GetFileName can throw on invalid path characters, so the file then counts as
					// not matching.
					dateityp = Path.GetFileName(AllgemeineParameter.KundentypenFilename);
				}
				catch (Exception)
				{
					dateityp = "";
				}
				if (!string.IsNullOrEmpty(dateityp) && dateityp.StartsWith("SEVLUZ", StringComparison.InvariantCultureIgnoreCase))
				{
					// For a file name starting with "SEVLUZ" in any case, each change of the
					// customer-device radio button forces the AN radio button on.
					this.KundengerätRadioButton.CheckedChanged += KundengerätRadioButton_CheckedChanged;
				}
			}
		}

		void KundengerätRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			ANRadioButton.Checked = true;
		}

		#region Ergebnisse berechnen

		/// <summary>
		/// Berechnet die Ergebnisse und zeigt sie an.
		/// </summary>
		protected override void ErgebnisseBerechnenUndAnzeigen(SuchEinstellungen suchEinstellungen)
		{
			// Clears any earlier message before the new search.
			this.MeldungAusgeben(null);

			List<Lösung> lösungen;
			try
			{
				lösungen = SucheLösungen(suchEinstellungen);
				if (lösungen.Count == 0)
				{
					// An empty result is reported like any other search error. On an error the
					// method returns early, so the list is not rebuilt.
					throw new WinpolyException(WinpolyExceptionType.keineLösung);
				}
			}
			catch (WinpolyException exc)
			{
				this.MeldungAusgeben(exc.GetSpecificMessage(m_Context.UnitSystemManager));
				return;
			}
			ErgebnisseAnzeigen(suchEinstellungen, lösungen);
		}

		protected override string HoleSuchContextId()
		{
			// Joins the form id, the product name id and the bool text of the plastic-block test.
			// For example, form id 5 gives "5_" + name id + "True".
			return this.m_Context.FormularId.ToString(CultureInfo.InvariantCulture) + "_" +
				this.m_Context.Produkt.ProduktBeschreibung.NameId + PlattentauscherTypen.IstKunststoffBlock(m_Tauscher.Blockmaterial);
		}

		protected override double? InitBreite
		{
			get
			{
				// A width of zero or less falls back to 1000.
				if (m_Tauscher.Width <= 0)
				{
					return 1000.0;
				}
				else
				{
					return m_Tauscher.Width;
				}
			}
		}

		protected override bool IstInSerieGeschaltetMöglich
		{
			get
			{
				if (m_Tauscher.IstSoftcoolProdukt)
				{
					return false;
				}
				return true;
			}
		}

		protected override bool InitInSerieGeschaltet
		{
			get
			{
				return m_Tauscher.ZweiTauscherImGegensinn;
			}
		}

		protected override bool MitAULAbkühlungsSpalte
		{
			get
			{
				return m_KühlgerätTauscher != null;
			}
		}

		protected override bool IstAnordnungNebeneinanderMöglich
		{
			get
			{
				return !m_Tauscher.IstVapoblocProdukt && !PlattentauscherTypen.IstKunststoffBlock(m_Tauscher.Blockmaterial) && !m_Tauscher.IstSoftcoolProdukt;
			}
		}

		protected override bool IstWirkungsgradFeuchtMöglich
		{
			get { return !m_Tauscher.IstVapoblocProdukt; }
		}

		protected override string AlternativBezeichnungFürMaxDiagonale
		{
			get
			{
				if (this.m_Tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
				{
					return TextService.Get("frmTypSuche.lblMaxA1A2.Text");
				}
				else
				{
					return TextService.Get("frmTypSuche.lblMaxDiagonale.Text");
				}
			}
		}

		protected override void HoleStandardWirkungsgradBereich(out double von, out double bis)
		{
			// Series connection is checked first, so it wins over block material. The Vapobloc
			// case and the default both give 50 to 80.
			if (m_Tauscher.ZweiTauscherImGegensinn)
			{
				von = 60.0;
				bis = 100.0;
			}
			else if (PlattentauscherTypen.IstKunststoffBlock(m_Tauscher.Blockmaterial))
			{
				von = 40.0;
				bis = 80.0;
			}
			else if (m_Tauscher.IstVapoblocProdukt)
			{
				von = 50.0;
				bis = 80.0;
			}
			else
			{
				von = 50.0;
				bis = 80.0;
			}
		}

		/// <summary>
		/// Bestimme Lösungen anhand der Vorgaben.
		/// </summary>
		private List<Lösung> SucheLösungen(SuchEinstellungen einstellungen)
		{
			// zuerst prüfen, ob alle erforderlichen Vorgaben erfolgt sind
			if (!einstellungen.Breite.HasValue)
			{
				// Width, both maximum pressure losses and both efficiency bounds are required.
				// Only the maximum diagonal is optional.
				throw new WinpolyException(WinpolyExceptionType.BreiteUngültig);
			}
			if (!einstellungen.MaxDruckverlustEA.HasValue || !einstellungen.MaxDruckverlustSA.HasValue)
			{
				throw new WinpolyException(WinpolyExceptionType.MaximalerDruckverlustNichtDefiniert);
			}
			if (!einstellungen.VonWirkungsgrad.HasValue || !einstellungen.BisWirkungsgrad.HasValue)
			{
				throw new WinpolyException(WinpolyExceptionType.VorgabeWirkungsgradUngültig);
			}

			// die Vorgaben im Tauscherobjekt entsprechend eintragen
			m_Tauscher.Lösungen.Clear();
			m_Tauscher.kanteAUL = 0.0;
			m_Tauscher.kanteFOL = 0.0;
			m_Tauscher.Evbetotyp = null;
			m_Tauscher.Field2 = null;
			m_Tauscher.Width = einstellungen.Breite.Value;
			m_Tauscher.ZweiTauscherImGegensinn = einstellungen.InSerieGeschaltet;
			m_Tauscher.maxDiagonal = einstellungen.MaxDiagonale.HasValue ? einstellungen.MaxDiagonale.Value : 0.0;
			// A maximum diagonal of zero means none is defined.
			m_Tauscher.maximaleDiagonaleDefiniert = (m_Tauscher.maxDiagonal != 0.0);
			m_Tauscher.maxPrLossEA = einstellungen.MaxDruckverlustEA.Value;
			m_Tauscher.maxPrLossSA = einstellungen.MaxDruckverlustSA.Value;
			// Min and Max keep the range ordered even if the bounds were entered swapped, for
			// example 80 and 50 give 50 to 80.
			m_Tauscher.minEff = Math.Min(einstellungen.VonWirkungsgrad.Value, einstellungen.BisWirkungsgrad.Value);
			m_Tauscher.maxEff = Math.Max(einstellungen.VonWirkungsgrad.Value, einstellungen.BisWirkungsgrad.Value);
			m_Tauscher.sucheErp2018Notwendig = false;
			m_Tauscher.WirkungsgradTrocken = einstellungen.WirkungsgradTrocken;
			// Restores the captured bypass, then clamps it to the new width.
			m_Tauscher.ErfassteBypasslänge = m_UrsprünglicheBypassLänge;
			KorrigiereBypass();

			// Die Suche nach CA- und AN-Produkten, gefiltert nach der Vorgabe
			bool baureihenAuswahlMöglich = this.IstBaureihenAuswahlSichtbar && this.IstBaureihenAuswahlMöglich;
			// When series choice is not possible, both series are searched whatever the filter
			// says.
			bool auswahlAN = (einstellungen.BaureihenFilter == BaureihenFilter.AN || 
				einstellungen.BaureihenFilter == BaureihenFilter.Alle || !baureihenAuswahlMöglich);
			bool auswahlCA = (einstellungen.BaureihenFilter == BaureihenFilter.CA ||
				einstellungen.BaureihenFilter == BaureihenFilter.Alle || !baureihenAuswahlMöglich);

			// 1. Suche der CA
			if (!PlattentauscherTypen.IstKunststoffBlock(m_Tauscher.Blockmaterial) && !m_Tauscher.IstSoftcoolProdukt && auswahlCA)
			{
				m_Tauscher.Baureihe = PlattentauscherTypen.Baureihe.CA;
				try
				{
					// A failing run is ignored so the other series can still be searched.
					// Solutions it added before failing stay in the list.
					PlattentauscherBerechnungen.Berechnen(m_Tauscher, this.EnvironmentMode, null);
				}
				catch (Exception)
				{
					;
				}
			}

			// 2. Suche der AN
			if ((PlattentauscherTypen.IstAluminiumBlock(m_Tauscher.Blockmaterial) || PlattentauscherTypen.IstKunststoffBlock(m_Tauscher.Blockmaterial)) && auswahlAN)
			{
				if (PlattentauscherTypen.IstAluminiumBlock(m_Tauscher.Blockmaterial))
				{
					m_Tauscher.Baureihe = PlattentauscherTypen.Baureihe.AN;
				}
				try
				{
					PlattentauscherBerechnungen.Berechnen(m_Tauscher, this.EnvironmentMode, null);
				}
				catch (Exception)
				{
					;
				}
			}

			// 3. Filter
			var lösungen = m_Tauscher.Lösungen.ToList();
			if (einstellungen.ErPFilter)
			{
				lösungen = lösungen.Where(a => a.IstErp2018Erfüllt).ToList();
			}
			return lösungen;
		}

		private void KorrigiereBypass()
		{
			if (m_Tauscher.BypasslängeErfasst)
			{
				// Clamps the bypass to 0.010 up to width minus 130. For example, width 600 allows
				// at most 470, so 500 becomes 470 and 0.005 becomes 0.010. The upper limit is
				// applied last.
				const double KleinsterBypass = 0.010;
				double größterBypass = m_Tauscher.Width - 130.0;

				double bypass = m_Tauscher.ErfassteBypasslänge;
				if (bypass < KleinsterBypass) { bypass = KleinsterBypass; }
				if (bypass > größterBypass) { bypass = größterBypass; }

				m_Tauscher.ErfassteBypasslänge = bypass;
			}
		}

		/// <summary>
		/// Zeigt die im HE gebildeten Resultate in der ListView an.
		/// </summary>
		public void ErgebnisseAnzeigen(SuchEinstellungen einstellungen, List<Lösung> lösungen)
		{
			// Rows are rebuilt from scratch, one for each solution in the given order.
			Resultate.Items.Clear();

			foreach (Lösung lösung in lösungen)
			{
				List<string> eintraege = new List<string>();
				eintraege.Add(lösung.Type);

				string bypassPos = "";
				// A nonzero Bypass shows its length in display units; otherwise the localized "no"
				// text is shown.
				if (lösung.Bypass != 0)
				{
					bypassPos = this.UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Length, lösung.BypassLength, true, 0, null);
				}
				else
				{
					bypassPos = TextService.Get("Plattentauscher.Ausdruck.Nein");
				}

				eintraege.Add(bypassPos);

				// Vapobloc products show RFZ, others the wet return factor. Fractions become
				// percent with one decimal, for example 0.653 gives "65.3".
				string rueckfeuchtezahl = m_Tauscher.IstVapoblocProdukt ? (lösung.RFZ * 100.0).ToString("###0.0") : (lösung.HRFSAwet * 100.0).ToString("###0.0");
				string rueckwaermezahlTrocken = (lösung.HRFSAdry * 100.0).ToString("###0.0");

				string temperatur = this.UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Temperature, lösung.TSAOut, false);

				var nennVolumen = m_Tauscher.Methode == AllgemeineTypen.VolumenstromTyp.NennVolumen;
				// With the nominal-volume method the standard pressure losses are shown instead of
				// the calculated ones.
				string druckV = this.UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureLoss, (nennVolumen) ? lösung.StandardDruckverlustAbluft : lösung.pVEA, false);
				string druckA = this.UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureLoss, (nennVolumen) ? lösung.StandardDruckverlustAussenluft : lösung.pVSA, false);

				string leistung = this.UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Power, lösung.Power, false);

				string preis = "";
				// A price of zero shows "---". With two exchangers in series the price is marked
				// as per piece.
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

				eintraege.AddRange(new string[] { rueckfeuchtezahl, rueckwaermezahlTrocken, temperatur, druckV, druckA, leistung, preis });

				// This extra column is added only when a cooling exchanger exists, matching
				// MitAULAbkühlungsSpalte.
				if (m_KühlgerätTauscher != null)
				{
					double? abkühlung = BerechneAbkühlung(lösung, einstellungen);
					string abkühlungAsText = "---";
					if (abkühlung.HasValue)
					{
						abkühlungAsText = this.UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Temperature, abkühlung.Value, false);
					}
					eintraege.Add(abkühlungAsText);
				}

				// Standard mode shows the ErP and H-class columns; other modes show total
				// effectiveness instead.
				if (this.EnvironmentMode == EnvironmentMode.Standard)
				{
					string erp2018 = HoleFormatierteErPEffizienz(lösung.ThermischeEffizienzErp2018, lösung.IstErp2018Erfüllt);
					eintraege.Add(erp2018);

					string hKlasse = HoleFormatierteHKlasseEffizienz(lösung.LeistungsEffizienzEN13053, lösung.HKlasse13053);
					eintraege.Add(hKlasse);
				}
				else
				{
					string effektivität = (lösung.TotalEffektivität * 100.0).ToString("###0.0");
					eintraege.Add(effektivität);
				}

				ListViewItem zeile = new ListViewItem(eintraege.ToArray());
				// GewählteBaureihe reads the Lösung back from this Tag.
				zeile.Tag = lösung;

				Resultate.Items.Add(zeile);
			}
		}

		private double? BerechneAbkühlung(Lösung lösung, SuchEinstellungen einstellungen)
		{
			try
			{
				// The one cooling exchanger is reused for every solution, so its type, its result
				// list and its width are reset on each call.
				m_KühlgerätTauscher.Evbetotyp = lösung.Typ;
				m_KühlgerätTauscher.Lösungen.Clear();
				m_KühlgerätTauscher.Width = einstellungen.Breite.Value;
				PlattentauscherBerechnungen.Berechnen(m_KühlgerätTauscher, this.EnvironmentMode, null);
			}
			catch (Exception)
			{
				// Any calculation error, or no solution found, gives null, which the list shows as
				// "---".
				return null;
			}
			if (m_KühlgerätTauscher.HatLösung)
			{
				return m_KühlgerätTauscher.AussenluftAbkühlung;
			}
			else
			{
				return null;
			}
		}

		#endregion
	}
}
