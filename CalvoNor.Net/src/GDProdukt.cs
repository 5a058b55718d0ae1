/*
 * Connects the GD calculation object to the product framework. Two GD instances hold case 1 and
 * case 2; Initialize or Laden must run first, because they create both instances through
 * ErzeugeTauscherObjekte. TauscherParameter values are copied into a GD (inputs) and back out
 * (inlet data and results). A file stores only the case-1 GD, with the case-2 inlet values carried
 * in its Fall2_* fields and restored on load. The control is created lazily and kept pointing at
 * the current instances, and printers are built from the cases whose calculation succeeded.
 */
using System;
using System.Collections.Generic;
using static CalvoNor.Net.AllgemeineTypen;
using System.Windows.Forms;

namespace CalvoNor.Net
{
	internal sealed class GDProdukt : IProdukt, IProduktEintrittMinMaxWerte
	{
		/// <summary>
		/// Created on first HoleProduktControl call; null until then.
		/// </summary>
		private IProduktControl m_ProduktControl;
		/// <summary>
		/// Case-1 exchanger. It is the one saved, returned as data object and asked for the file
		/// path.
		/// </summary>
		private GD m_Fall1Tauscher;
		/// <summary>
		/// Case-2 exchanger; on save only its inlet values survive, copied into case 1.
		/// </summary>
		private GD m_Fall2Tauscher;
		private ProjektDaten m_ProjektDaten;
		private IProduktContext m_Context;
		private EnvironmentMode m_EnvironmentMode;
		
		private readonly GDEintrittMinMaxWerte m_EintrittMinMaxWerte;

		/// <summary>
		/// Accessors store no handler, so subscribers are never notified.
		/// </summary>
		event EventHandler IProdukt.ErgebnisZeilenChanged
		{
			add { }
			remove { }
		}

		event EventHandler IProdukt.AustrittsAngabeTypChanged
		{
			add { }
			remove { }
		}

		public GDProdukt()
		{			
			m_EintrittMinMaxWerte = new GDEintrittMinMaxWerte();
		}

		/// <summary>
		/// Inlet limits come from GDEintrittMinMaxWerte, whose maximum temperature depends on the
		/// user type.
		/// </summary>
		public IEintrittMinMaxWerte HoleEintrittMinMaxWerte(Fall fall, LuftTyp luftTyp)
		{
			return m_EintrittMinMaxWerte.HoleEintrittMinMaxWerte(fall, luftTyp);
		}
		
		public IProduktbeschreibung ProduktBeschreibung
		{
			get { return GDProduktBeschreibung.Instance; }
		}		

		/// <summary>
		/// Records the context and shared project data, then builds default exchangers for both
		/// cases; it always returns false.
		/// </summary>
		public bool Initialize(EnvironmentMode environmentMode, IProduktContext context, ProjektDaten projektDaten)
		{
			m_EnvironmentMode = environmentMode;
			m_Context = context;
			m_ProjektDaten = projektDaten;
			ErzeugeTauscherObjekte(null, false);
			return false;
		}

		public void SchreibeTauscherParameter(Fall fall, TauscherParameter parameter)
		{
			// Any value other than Fall1 writes into the case-2 exchanger.
			if (fall == Fall.Fall1)
				SchreibeTauscherParameter(parameter, m_Fall1Tauscher);
			else
				SchreibeTauscherParameter(parameter, m_Fall2Tauscher);
		}
		
		public void LeseTauscherParameter(Fall fall, TauscherParameter parameter,
			bool eintrittsParameterEinschliessen)
		{
			GD tauscher;
			// Results are read from case 2 only for Fall2 and from case 1 otherwise. Inlet values
			// are copied only for exactly Fall1 or Fall2, so any other case gets results without
			// inlet data.
			if (fall == Fall.Fall2)			
				tauscher = m_Fall2Tauscher;			
			else			
				tauscher = m_Fall1Tauscher;
			if (eintrittsParameterEinschliessen)
			{
				if (fall == Fall.Fall2)
					LeseTauscherEintrittsParameter(parameter, m_Fall2Tauscher);
				if (fall == Fall.Fall1)
					LeseTauscherEintrittsParameter(parameter, m_Fall1Tauscher);
			}
			LeseTauscherParameter(parameter, tauscher);
		}

		public IProduktControl HoleProduktControl()
		{
			// Built once with the current exchangers; later loads swap them in via SetzeTauscher
			// in ErzeugeTauscherObjekte.
			if (m_ProduktControl == null)
			{
				m_ProduktControl = new GDControl(m_Context,m_Fall1Tauscher, m_Fall2Tauscher);
				
			}

			return m_ProduktControl;
		}
		
		public IEnumerable<ErgebnisZeilenBeschreibung> ErgebnisZeilen
		{
			get 
			{
				// Starts from every ErgebnisZeile value and removes the rows GD does not report;
				// each remaining row applies to both cases.
				ErgebnisZeile[] werte = 
					(ErgebnisZeile[])Enum.GetValues(typeof(ErgebnisZeile));
						List<ErgebnisZeile> liste = new List<ErgebnisZeile>(werte);
				liste.Remove(ErgebnisZeile.SensibleEffektivitätFeucht);
				liste.Remove(ErgebnisZeile.RückwärmezahlFeucht);
				liste.Remove(ErgebnisZeile.Kondensation);
				liste.Remove(ErgebnisZeile.LeistungsEffizienz);
				liste.Remove(ErgebnisZeile.LatenteEffektivität);
				liste.Remove(ErgebnisZeile.Rückfeuchtzahl);
				liste.Remove(ErgebnisZeile.Rückwärmezahl);
				liste.Remove(ErgebnisZeile.SensibleEffektivität);
				liste.Remove(ErgebnisZeile.AussenluftAbkühlung);
				liste.Remove(ErgebnisZeile.UmluftAbkühlung);
				liste.Remove(ErgebnisZeile.Wasserbedarf);
				liste.Remove(ErgebnisZeile.TempWirkungsgradTrocken);
				liste.Remove(ErgebnisZeile.TempWirkungsgradFeucht);
				liste.Remove(ErgebnisZeile.Druckverlusterhöhung);
				liste.Remove(ErgebnisZeile.DichtigkeitOACFUndEATR);
				liste.Remove(ErgebnisZeile.StandardDruckverlust);
				liste.Remove(ErgebnisZeile.TotalEffektivität);
				liste.Remove(ErgebnisZeile.NettoZuluftVolumen);

				List<ErgebnisZeilenBeschreibung> beschreibungen =
					new List<ErgebnisZeilenBeschreibung>();
				foreach (ErgebnisZeile zeile in liste)
					beschreibungen.Add(new ErgebnisZeilenBeschreibung(zeile, Fall.Beide));
				return beschreibungen;
			}
		}

		public IEnumerable<VolumenstromTyp> HoleUnterstützteLuftströme()
		{
			// Only mass flow and effective volume can be entered for this product.
			List<VolumenstromTyp> liste = new List<VolumenstromTyp>();
			liste.Add(VolumenstromTyp.Massenstrom);
			liste.Add(VolumenstromTyp.EffektivesVolumen);
			return liste;
		}

		public void LöscheDateipfad()
		{
			// Clears the path on both exchangers, since Dateipfad reads case 1 and case 2 also
			// carries a copy.
			m_Fall1Tauscher.Dateipfad = null;
			m_Fall2Tauscher.Dateipfad = null;
		}

		public void Speichern(string dateipfad)
		{
			try
			{
				// Only case 1 is serialized, so the case-2 inlet values are first copied into its
				// Fall2_* fields; ErzeugeTauscherObjekte reads them back on load.
				KopierePartnerEingaben(m_Fall1Tauscher, m_Fall2Tauscher);

				m_Fall1Tauscher.Dateipfad = dateipfad;

				m_Fall1Tauscher.m_EingebettetesDokument = m_Context.ErzeugeEingebettetesDokument();
				m_Fall1Tauscher.m_ApplikationsVersion =
					AppUpdaterUtilities.GetApplicationVersion().ToString();
				
				// If case 1 has no product type, the case-2 type is saved instead.
				m_Fall1Tauscher.m_ProduktTyp = string.IsNullOrEmpty(m_Fall1Tauscher.m_ProduktTyp) ?
					m_Fall2Tauscher.m_ProduktTyp : m_Fall1Tauscher.m_ProduktTyp;
				GD.Serialize(m_Fall1Tauscher, dateipfad);
			}
			catch (WinpolyException ex)
			{
				// A WinpolyException is shown as a warning and the save is abandoned; other
				// exceptions propagate to the caller.
				MessageBox.Show(ex.GetSpecificMessage(m_Context.UnitSystemManager), "Winpoly.Net",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}
		}
		
		public void Laden(string dateiPfad, bool vorbelegenFürDebugging)
		{
			ErzeugeTauscherObjekte(dateiPfad, vorbelegenFürDebugging);
		}

		public void Laden(IProduktDatenObjekt datenObjekt)
		{
			ErzeugeTauscherObjekte(datenObjekt, false);
		}

		public string Dateipfad
		{
			get
			{
				return m_Fall1Tauscher.Dateipfad;
			}
		}

		public AustrittsAngabeTyp AustrittsAngabeTyp
		{
			get 
			{
				return AustrittsAngabeTyp.Normal;
			}
		}
		
		/// <summary>
		/// Without cloning, the live case-1 exchanger is returned, and the partner copy below
		/// writes into it.
		/// </summary>
		public IProduktDatenObjekt HoleDatenObjekt(bool klonen)
		{
			GD tauscher = klonen ? m_Fall1Tauscher.Clone() : m_Fall1Tauscher;

			
			KopierePartnerEingaben(tauscher, m_Fall2Tauscher);
			// The embedded document is attached only when at least one case computed successfully.
			// Both it and the version are set only on a clone with a context.
			if (klonen && m_Context != null)
			{
				if (HoleProduktControl().IstFall2Erfolgreich
					|| HoleProduktControl().IstFall1Erfolgreich)
				{
					tauscher.m_EingebettetesDokument =
						m_Context.ErzeugeEingebettetesDokument();
				}
				tauscher.m_ApplikationsVersion =
					AppUpdaterUtilities.GetApplicationVersion().ToString();
			}
			return tauscher;
		}
		
		public TauscherDrucker ErzeugeTauscherDrucker()
		{
			// A case contributes its parameters and exchanger only when its calculation succeeded;
			// otherwise null goes to the printer, which picks the first non-null exchanger.
			TauscherParameter parameterFall1 = HoleProduktControl().IstFall1Erfolgreich ?
				m_Context.Fall1Tauscher : null;
			TauscherParameter parameterFall2 = HoleProduktControl().IstFall2Erfolgreich ?
				m_Context.Fall2Tauscher : null;
			GD tauscherFall1 = HoleProduktControl().IstFall1Erfolgreich ?
				m_Fall1Tauscher : null;
			GD tauscherFall2 = HoleProduktControl().IstFall2Erfolgreich ?
				m_Fall2Tauscher : null;
            GDDrucker drucker = new GDDrucker(
                    this, tauscherFall1, tauscherFall2,
                    parameterFall1, parameterFall2, m_ProjektDaten, this.AustrittsAngabeTyp,
                    UIUtilities.HoleAlleMeldungen(HoleProduktControl()),
                    ErgebnisZeilen, m_EnvironmentMode, m_Context.DatenbankKennung, m_Context.UnitSystemManager);
			return drucker;
		}

		/// <summary>
		/// quelle is either a file path or a GD data object; null means new default exchangers.
		/// </summary>
		private void ErzeugeTauscherObjekte(object quelle, bool vorbelegen)
		{
			bool tauscherGelesen = false;
			if (quelle != null)
			{
				string dateiPfad = quelle as string;
				if (!string.IsNullOrEmpty(dateiPfad))
				{
					// A non-empty string is read as a file and keeps its path; anything else is
					// cast to GD and cloned, so the caller's object is not shared.
					m_Fall1Tauscher = GD.Deserialize(dateiPfad);
					m_Fall1Tauscher.Dateipfad = dateiPfad;
				}
				else
				{
					m_Fall1Tauscher = ((GD)quelle).Clone();
				}
				// Case 2 starts as a copy of case 1, then takes back its own inlet flow,
				// temperature, humidity and pressure from the Fall2_* fields written by
				// KopierePartnerEingaben.
				m_Fall2Tauscher = m_Fall1Tauscher.Clone();
				m_Fall2Tauscher.Dateipfad = m_Fall1Tauscher.Dateipfad;

				m_Fall2Tauscher.temp11 = m_Fall2Tauscher.Fall2_temp11;
				m_Fall2Tauscher.Menge1 = m_Fall2Tauscher.Fall2_Menge1;
				m_Fall2Tauscher.nX1 = m_Fall2Tauscher.Fall2_nX1;
				m_Fall2Tauscher.nP1 = m_Fall2Tauscher.Fall2_nP1;

				m_Fall2Tauscher.temp21 = m_Fall2Tauscher.Fall2_temp21;
				m_Fall2Tauscher.Menge2 = m_Fall2Tauscher.Fall2_Menge2;
				m_Fall2Tauscher.nX2 = m_Fall2Tauscher.Fall2_nX2;
				m_Fall2Tauscher.nP2 = m_Fall2Tauscher.Fall2_nP2;
				
				// Loaded project data is copied into the shared ProjektDaten instance rather than
				// replacing it, so holders of m_ProjektDaten see the loaded values.
				if(m_Fall1Tauscher.m_ProjektDaten != null)
					m_Fall1Tauscher.m_ProjektDaten.CopyTo(m_ProjektDaten);

				tauscherGelesen = true;
			}
			// This branch runs only for a null source, because any non-null source sets
			// tauscherGelesen.
			if (!tauscherGelesen || quelle == null)
			{
				m_Fall1Tauscher = new GD();
				m_Fall2Tauscher = new GD();
				// Case 1 takes the winter temperatures and case 2 the summer ones from the
				// settings. Pressure 1.013 is stored as ambient pressure divided by 1000, and
				// humidity 0.
				m_Fall1Tauscher.temp11 = AllgemeineParameter.Einstellungen.WinterAbluftTemperatur;
				m_Fall1Tauscher.temp21 = AllgemeineParameter.Einstellungen.WinterAussenluftTemperatur;
				m_Fall1Tauscher.nP1 = 1.013;
				m_Fall2Tauscher.nP1 = m_Fall1Tauscher.nP1;

				m_Fall1Tauscher.nX1 = 0;
				m_Fall2Tauscher.nX1 = m_Fall1Tauscher.nX1;

				m_Fall2Tauscher.temp11 = AllgemeineParameter.Einstellungen.SommerAbluftTemperatur;
				m_Fall2Tauscher.temp21 = AllgemeineParameter.Einstellungen.SommerAussenluftTemperatur;

				m_Fall1Tauscher.nP1 = 1.013;
				m_Fall2Tauscher.nP1 = m_Fall1Tauscher.nP1;

				m_Fall1Tauscher.nX1 = 0;
				m_Fall2Tauscher.nX1 = m_Fall1Tauscher.nX1;

				m_Fall1Tauscher.nP2 = 1.013;
				m_Fall2Tauscher.nP2 = m_Fall1Tauscher.nP2;

				m_Fall1Tauscher.nX2 = 0;
				m_Fall2Tauscher.nX2 = m_Fall1Tauscher.nX2;

				// Default layer thicknesses, material and conductivity are the same for both
				// cases.
				m_Fall1Tauscher.welldicke = 0.1;
				m_Fall2Tauscher.welldicke = m_Fall1Tauscher.welldicke;

				m_Fall1Tauscher.mat_dicke = 0.5;
				m_Fall2Tauscher.mat_dicke = m_Fall1Tauscher.mat_dicke;

				m_Fall1Tauscher.Material = "Edelstahl 1.4301";
				m_Fall2Tauscher.Material = m_Fall1Tauscher.Material;

				m_Fall1Tauscher.lambda_mat = GDUtilities.StandardLeitfähigkeit;
				m_Fall2Tauscher.lambda_mat = m_Fall1Tauscher.lambda_mat;
			}

			// Debug presets apply only to new exchangers: both cases get mass flow 2 on each side,
			// 500 and 20 as inlet temperatures, and a fixed base type.
			if (quelle == null & vorbelegen)
			{
				m_Fall1Tauscher.DichteDefiniert = true;
				m_Fall1Tauscher.m_StromTyp = VolumenstromTyp.Massenstrom;
				m_Fall2Tauscher.m_StromTyp = m_Fall1Tauscher.m_StromTyp;

				m_Fall1Tauscher.Menge1 = 2;
				m_Fall2Tauscher.Menge1 = m_Fall1Tauscher.Menge1;

				m_Fall1Tauscher.temp11 = 500;
				m_Fall2Tauscher.temp11 = m_Fall1Tauscher.temp11;

				m_Fall1Tauscher.nP1 = 1.013;
				m_Fall2Tauscher.nP1 = m_Fall1Tauscher.nP1;

				m_Fall1Tauscher.nX1 = 0;
				m_Fall2Tauscher.nX1 = m_Fall1Tauscher.nX1;

				m_Fall1Tauscher.Menge2 = 2;
				m_Fall2Tauscher.Menge2 = m_Fall1Tauscher.Menge2;

				m_Fall1Tauscher.temp21 = 20;
				m_Fall2Tauscher.temp21 = m_Fall1Tauscher.temp21;

				m_Fall1Tauscher.nP2 = 1.013;
				m_Fall2Tauscher.nP2 = m_Fall1Tauscher.nP2;

				m_Fall1Tauscher.nX2 = 0;
				m_Fall2Tauscher.nX2 = m_Fall1Tauscher.nX2;

				m_Fall1Tauscher.welldicke = 0.1;
				m_Fall2Tauscher.welldicke = m_Fall1Tauscher.welldicke;

				m_Fall1Tauscher.mat_dicke = 0.5;
				m_Fall2Tauscher.mat_dicke = m_Fall1Tauscher.mat_dicke;

				m_Fall1Tauscher.BasisTyp = "4545.960962.05";
				m_Fall2Tauscher.BasisTyp = m_Fall1Tauscher.BasisTyp;

				m_Fall1Tauscher.DichteDefiniert = true;
				m_Fall2Tauscher.DichteDefiniert = m_Fall1Tauscher.DichteDefiniert;


				m_Fall1Tauscher.Material = "Edelstahl 1.4301";
				m_Fall2Tauscher.Material = m_Fall1Tauscher.Material;

				m_Fall1Tauscher.lambda_mat = GDUtilities.StandardLeitfähigkeit;
				m_Fall2Tauscher.lambda_mat = m_Fall1Tauscher.lambda_mat;
			}

			// Both exchangers always share the product's ProjektDaten instance, whatever the
			// source.
			m_Fall1Tauscher.m_ProjektDaten = m_ProjektDaten;
			m_Fall2Tauscher.m_ProjektDaten = m_ProjektDaten;
			// A control that already exists is pointed at the new instances so it does not keep
			// editing the replaced ones.
			if (m_ProduktControl != null)
				((GDControl)m_ProduktControl).SetzeTauscher(m_Fall1Tauscher, m_Fall2Tauscher);
		}

		/// <summary>
		/// Copies the inlet inputs of quellTauscher into the Fall2_* fields of zielTauscher; it is
		/// the only way case-2 inputs get into a saved or returned data object.
		/// </summary>
		private static void KopierePartnerEingaben(GD zielTauscher, GD quellTauscher)
		{
			zielTauscher.Fall2_Menge1 = quellTauscher.Menge1;
			zielTauscher.Fall2_temp11 = quellTauscher.temp11;
			zielTauscher.Fall2_nP1 = quellTauscher.nP1;
			zielTauscher.Fall2_nX1 = quellTauscher.nX1;
			zielTauscher.Fall2_Menge2 = quellTauscher.Menge2;
			zielTauscher.Fall2_temp21 = quellTauscher.temp21;
			zielTauscher.Fall2_nP2 = quellTauscher.nP2;
			zielTauscher.Fall2_nX2 = quellTauscher.nX2;
		}
		
		/// <summary>
		/// Fills the inlet side of the parameter from a GD; the stream type also comes from the GD.
		/// </summary>
		private void LeseTauscherEintrittsParameter(TauscherParameter parameter, GD tauscher)
		{
			parameter.StromTyp = tauscher.m_StromTyp;
			parameter.Abluft.Eintritt.Menge = tauscher.Menge1;
			parameter.Aussenluft.Eintritt.Menge = tauscher.Menge2;
			parameter.Abluft.Eintritt.Temperatur = tauscher.temp11;
			parameter.Aussenluft.Eintritt.Temperatur = tauscher.temp21;			
			// GD stores absolute humidity only; the inlet relative humidity is derived from it, as
			// the inlet boxes show the humidity from the relative one. Enthalpy is set to 0.
			parameter.Abluft.Eintritt.AbsoluteFeuchte = tauscher.nX1;
			parameter.Aussenluft.Eintritt.AbsoluteFeuchte = tauscher.nX2;
			parameter.Abluft.Eintritt.Enthalpie = 0;
			parameter.Aussenluft.Eintritt.Enthalpie = 0;
			// The psychrometric helper works with nP1 times 1000, e.g. 1.013 becomes 1013. That
			// value is used for both streams and also given to Umgebung.Init with the level.
			HX hx = new HX(0);
			hx.P0 = tauscher.nP1 * 1000;
			parameter.Abluft.Eintritt.RelativeFeuchte = hx.RLFAusTempUndFeuchte(tauscher.temp11, tauscher.nX1, false);
			parameter.Aussenluft.Eintritt.RelativeFeuchte = hx.RLFAusTempUndFeuchte(tauscher.temp21, tauscher.nX2, false);
			parameter.Umgebung.Init(tauscher.level, hx.P0);
			parameter.Umgebung.DifferenzDruck = tauscher.DifferenzDruck;			
		}

		/// <summary>
		/// Copies calculated flows, outlet states and results from a GD into the parameter.
		/// </summary>
		private void LeseTauscherParameter(TauscherParameter parameter, GD tauscher)
		{
			HX hx = new HX(0);
			hx.P0 = tauscher.nP1 * 1000;

			parameter.Abluft.Eintritt.Volumenstrom = tauscher.Volumen1Eintritt;
			parameter.Abluft.Eintritt.Dichte = tauscher.Rho11;
			parameter.Abluft.Eintritt.Massenstrom = tauscher.masse1;

			parameter.Aussenluft.Eintritt.Volumenstrom = tauscher.Volumen2Eintritt;
			parameter.Aussenluft.Eintritt.Dichte = tauscher.Rho21;
			parameter.Aussenluft.Eintritt.Massenstrom = tauscher.masse2;

			parameter.Abluft.Austritt.Volumenstrom = tauscher.Volumen1Austritt;
			parameter.Abluft.Austritt.Dichte = tauscher.Rho12;
			parameter.Abluft.Austritt.Massenstrom = tauscher.masse1;
			
			parameter.Abluft.Austritt.Temperatur = tauscher.temp12;
			// Outlet relative humidity and enthalpy are recomputed from the outlet temperature
			// with the inlet absolute humidity, which is reused unchanged at the outlet. Mass flow
			// is also the same at inlet and outlet.
			parameter.Abluft.Austritt.RelativeFeuchte = hx.RLFAusTempUndFeuchte(tauscher.temp12, tauscher.nX1, false);
			parameter.Abluft.Austritt.AbsoluteFeuchte = tauscher.nX1;
			parameter.Abluft.Austritt.Enthalpie = hx.EnthalpieAusTempUndFeuchte(tauscher.temp12, tauscher.nX1);
			parameter.Abluft.Austritt.FeuchtTemperatur = tauscher.FeuchtTemperatur12;
			parameter.Aussenluft.Austritt.Volumenstrom = tauscher.Volumen2Austritt;
			parameter.Aussenluft.Austritt.Dichte = tauscher.Rho22;
			parameter.Aussenluft.Austritt.Massenstrom = tauscher.masse2;
			
			parameter.Aussenluft.Austritt.Temperatur = tauscher.temp22;
			parameter.Aussenluft.Austritt.RelativeFeuchte = hx.RLFAusTempUndFeuchte(tauscher.temp22, tauscher.nX2, false);
			parameter.Aussenluft.Austritt.AbsoluteFeuchte = tauscher.nX2;
			parameter.Aussenluft.Austritt.Enthalpie = hx.EnthalpieAusTempUndFeuchte(tauscher.temp22, tauscher.nX2);
			parameter.Aussenluft.Austritt.FeuchtTemperatur = tauscher.FeuchtTemperatur22;

			// -1 is written for the moist-heat recovery, moisture recovery and condensation
			// values; these rows are also removed from ErgebnisZeilen.
			parameter.Abluft.Ergebnis.RückwärmezahlFeucht = -1;
			parameter.Abluft.Ergebnis.Rückfeuchtzahl = -1;
			// Ratios from the GD are scaled by 100, e.g. p1 = 0.65 is stored as 65.
			parameter.Abluft.Ergebnis.RückwärmezahlTrocken = tauscher.p1 * 100;
			parameter.Abluft.Ergebnis.Druckverlust = tauscher.druckv1;
			parameter.Abluft.Ergebnis.Leistung = tauscher.Mleistg;
			parameter.Abluft.Ergebnis.Geschwindigkeit = tauscher.Geschwindigkeit1;
			parameter.Abluft.Ergebnis.Kondensation = -1;

			parameter.Aussenluft.Ergebnis.RückwärmezahlFeucht = -1;
			parameter.Aussenluft.Ergebnis.Rückfeuchtzahl = -1;
			parameter.Aussenluft.Ergebnis.RückwärmezahlTrocken = tauscher.p2 * 100;
			parameter.Aussenluft.Ergebnis.Druckverlust = tauscher.druckv2;
			// Both streams report the same power value Mleistg.
			parameter.Aussenluft.Ergebnis.Leistung = tauscher.Mleistg;
			parameter.Aussenluft.Ergebnis.Geschwindigkeit = tauscher.Geschwindigkeit2;
			parameter.Aussenluft.Ergebnis.Kondensation = -1;
			parameter.Aussenluft.Ergebnis.SensibleEffektivitätTrocken = tauscher.SensibleEffektivitätTrocken * 100;
			parameter.Aussenluft.Ergebnis.LatenteEffektivität = tauscher.LatenteEffektivität * 100;
			parameter.Aussenluft.Ergebnis.HKlasse = tauscher.HKlasse;
			parameter.Aussenluft.Ergebnis.LeistungsEffizienz = tauscher.LeistungsEffizienz;
			// The ErP 2018 values are left null for this product.
			parameter.Aussenluft.Ergebnis.IstErp2018Erfüllt = null;
			parameter.Aussenluft.Ergebnis.ThermischeEffizienzErp2018 = null;
		}

		/// <summary>
		/// Writes only inputs: stream type, flows, inlet temperatures and absolute humidities,
		/// pressure and differential pressure. Relative humidity and enthalpy are not taken over.
		/// </summary>
		private static void SchreibeTauscherParameter(TauscherParameter parameter, GD tauscher)
		{
			tauscher.m_StromTyp = parameter.StromTyp;

			tauscher.Menge1 = parameter.Abluft.Eintritt.Menge;
			tauscher.Menge2 = parameter.Aussenluft.Eintritt.Menge;

			tauscher.temp11 = parameter.Abluft.Eintritt.Temperatur;
			tauscher.temp21 = parameter.Aussenluft.Eintritt.Temperatur;
			
			tauscher.nX1 = parameter.Abluft.Eintritt.AbsoluteFeuchte;
			tauscher.nX2 = parameter.Aussenluft.Eintritt.AbsoluteFeuchte;

			// Both pressures come from the one ambient pressure divided by 1000, e.g. 1013 becomes
			// 1.013, matching the *1000 used on reading.
			tauscher.nP1 = parameter.Umgebung.Umgebungsdruck / 1000;
			tauscher.nP2 = parameter.Umgebung.Umgebungsdruck / 1000;

			tauscher.DifferenzDruck = parameter.Umgebung.DifferenzDruck;
		}
	}
}
