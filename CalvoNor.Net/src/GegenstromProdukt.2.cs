/*
 * Adapts the counterflow exchanger data model to the product interface. It keeps two Gegenstrom
 * objects, one per calculation case, and copies values between them and TauscherParameter objects.
 * ErzeugeTauscherObjekte builds or rebuilds both objects from defaults, a file path or a data
 * object, and hands them to the lazily created control if that control exists. Only Fall1 is
 * serialized, and Fall2's inputs travel in Fall1's Alternativ* fields: KopierePartnerEingaben
 * writes them before saving, and they are read back into Fall2 on loading. When the control
 * reports a moisture-transfer change, ErgebnisZeilenChanged and AustrittsAngabeTypChanged are
 * raised so listeners re-query the rows and the outlet type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using CalvoNor.Net.GegenstromTypen;
using System.Globalization;
using rekplus;

namespace CalvoNor.Net
{
	/// <summary>
	/// Initialize must run before any member that reads m_Fall1Tauscher or m_Context, because both
	/// are null until then.
	/// </summary>
	internal class GegenstromProdukt : IProdukt
	{
		public event EventHandler ErgebnisZeilenChanged;
		public event EventHandler AustrittsAngabeTypChanged;
		
		private GegenstromControl m_ProduktControl;
		/// <summary>
		/// Holds the winter inputs in the defaults; it is the object written to and read from
		/// files, and its Dateipfad is the one the product reports.
		/// </summary>
		private Gegenstrom m_Fall1Tauscher;
		/// <summary>
		/// Rebuilt on each load as a clone of Fall1 whose inputs come from Fall1's Alternativ*
		/// fields; it is never serialized itself.
		/// </summary>
		private Gegenstrom m_Fall2Tauscher;
		/// <summary>
		/// After each ErzeugeTauscherObjekte call, both exchangers point to this instance, and
		/// loaded project data is copied into it rather than replacing it.
		/// </summary>
		private ProjektDaten m_ProjektDaten;
		private IProduktContext m_Context;
		private readonly bool m_BenutzeRekPlusDll;
		
		public GegenstromProdukt(bool benutzeRekPlusDll)
		{
			m_BenutzeRekPlusDll = benutzeRekPlusDll;
		}
		
		#region IServiceProvider Members

		/// <summary>
		/// Returns a fresh GegenstromMinMaxWerte on every request for the min/max service, and this
		/// object for any type it is an instance of, for example IProdukt; every other type yields
		/// null.
		/// </summary>
		public object GetService(Type serviceType)
		{
			if (serviceType == typeof(IProduktEintrittMinMaxWerte))
			{
				return new GegenstromMinMaxWerte();
			}
			else if (serviceType.IsInstanceOfType(this))
			{
				return this;
			}
			return null;
		}

		#endregion

		/// <summary>
		/// Picks one of the two shared descriptions, so all products with the same flag report the
		/// same description object.
		/// </summary>
		public IProduktbeschreibung ProduktBeschreibung
		{
			get
			{
				if (m_BenutzeRekPlusDll)
				{
					return GegenstromProduktBeschreibung.RekPlusDllInstance;
				}
				else
				{
					return GegenstromProduktBeschreibung.Instance;
				}
			}
		}

		/// <summary>
		/// Context and project data are stored first because ErzeugeTauscherObjekte writes into
		/// m_ProjektDaten; with a null source it builds the default winter and summer inputs.
		/// </summary>
		public bool Initialize(IProduktContext context, ProjektDaten projektDaten)
		{
			m_Context = context;
			m_ProjektDaten = projektDaten;
			ErzeugeTauscherObjekte(null, false);
			return false;
		}
		
		/// <summary>
		/// Starts from every ErgebnisZeile value and removes rows; List.Remove ignores values that
		/// are already absent, so overlapping removals are harmless. Example: with
		/// MitFeuchteÜbertragung set and no RekPlus DLL, the four sensible-effectiveness and
		/// Rückwärmezahl rows go, the six rows listed after the if/else always go, and with
		/// NennVolumen the Druckverlust row goes while StandardDruckverlust stays.
		/// </summary>
		public IEnumerable<ErgebnisZeilenBeschreibung> ErgebnisZeilen
		{
			get
			{
				bool istTrocken = m_Fall1Tauscher.MitFeuchteÜbertragung && !m_BenutzeRekPlusDll;
				
				ErgebnisZeile[] alle           = (ErgebnisZeile[])Enum.GetValues(typeof(ErgebnisZeile));
				List<ErgebnisZeile> verbleibende = new List<ErgebnisZeile>(alle);
				
				if (istTrocken)
				{
					verbleibende.Remove(ErgebnisZeile.SensibleEffektivitätFeucht);
					verbleibende.Remove(ErgebnisZeile.SensibleEffektivitätTrocken);
					verbleibende.Remove(ErgebnisZeile.RückwärmezahlFeucht);
					verbleibende.Remove(ErgebnisZeile.Rückwärmezahl);
				}
				else
				{
					verbleibende.Remove(ErgebnisZeile.LatenteEffektivität);
					verbleibende.Remove(ErgebnisZeile.Rückfeuchtzahl);
					verbleibende.Remove(ErgebnisZeile.Rückwärmezahl);
					verbleibende.Remove(ErgebnisZeile.SensibleEffektivität);
				}
				verbleibende.Remove(ErgebnisZeile.AussenluftAbkühlung);
				verbleibende.Remove(ErgebnisZeile.UmluftAbkühlung);
				verbleibende.Remove(ErgebnisZeile.Wasserbedarf);
				verbleibende.Remove(ErgebnisZeile.LeistungsEffizienz);
				verbleibende.Remove(ErgebnisZeile.TempWirkungsgradTrocken);
				verbleibende.Remove(ErgebnisZeile.TempWirkungsgradFeucht);

				// Only one of the two pressure-loss rows is kept, chosen by the context's current
				// flow type.
				if (m_Context.VolumenstromTyp == AllgemeineTypen.VolumenstromTyp.NennVolumen)
				{
					verbleibende.Remove(ErgebnisZeile.Druckverlust);
				}
				else
				{
					verbleibende.Remove(ErgebnisZeile.StandardDruckverlust);
				}
				
				List<ErgebnisZeilenBeschreibung> result = new List<ErgebnisZeilenBeschreibung>();
				foreach (ErgebnisZeile z in verbleibende)
				{
					// Every row applies to both cases, in the order Enum.GetValues returns them.
					result.Add(new ErgebnisZeilenBeschreibung(z, Fall.Beide));
				}
				return result;
			}
		}

		/// <summary>
		/// A new list is built on each call, so callers may change it without affecting later
		/// calls.
		/// </summary>
		public IEnumerable<AllgemeineTypen.VolumenstromTyp> HoleUnterstützteLuftströme()
		{
			List<AllgemeineTypen.VolumenstromTyp> result = new List<AllgemeineTypen.VolumenstromTyp>();
			result.Add(AllgemeineTypen.VolumenstromTyp.StandardVolumen);
			result.Add(AllgemeineTypen.VolumenstromTyp.EffektivesVolumen);
			result.Add(AllgemeineTypen.VolumenstromTyp.Massenstrom);
			result.Add(AllgemeineTypen.VolumenstromTyp.NennVolumen);
			return result;
		}

		/// <summary>
		/// Any case other than Fall1, including Beide, is written to the Fall2 exchanger.
		/// </summary>
		public void SchreibeTauscherParameter(Fall fall, TauscherParameter parameter)
		{
			if (fall == Fall.Fall1)
			{
				SchreibeTauscherParameter(parameter, m_Fall1Tauscher);
			}
			else
			{
				SchreibeTauscherParameter(parameter, m_Fall2Tauscher);
			}
		}
		
		/// <summary>
		/// Fall2 selects the second exchanger and every other case selects the first. Entry values
		/// are refreshed only for exactly Fall1 or Fall2, so Beide reads only Fall1's calculated
		/// values. Entry values are read first, then outlet and result values.
		/// </summary>
		public void LeseTauscherParameter(Fall fall, TauscherParameter parameter, bool eintrittsParameterEinschliessen)
		{
			Gegenstrom tauscher;
			if (fall == Fall.Fall2)
			{
				tauscher = m_Fall2Tauscher;
			}
			else
			{
				tauscher = m_Fall1Tauscher;
			}

			if (eintrittsParameterEinschliessen)
			{
				if (fall == Fall.Fall2)
				{
					LeseTauscherEintrittsParameter(parameter, m_Fall2Tauscher);
				}
				if (fall == Fall.Fall1)
				{
					LeseTauscherEintrittsParameter(parameter, m_Fall1Tauscher);
				}
			}
			LeseTauscherParameter(parameter, tauscher);
		}
		
		/// <summary>
		/// Created once on first use and subscribed once to the moisture-transfer change event;
		/// later exchanger replacements reach it through SetzeTauscher in ErzeugeTauscherObjekte.
		/// </summary>
		public IProduktControl HoleProduktControl()
		{
			if (m_ProduktControl == null)
			{
				m_ProduktControl = new GegenstromControl(m_Context, m_Fall1Tauscher, m_Fall2Tauscher, m_BenutzeRekPlusDll);
				m_ProduktControl.MitFeuchteÜbertragungGeändert += m_ProduktControl_MitFeuchteÜbertragungGeändert;
			}
			return m_ProduktControl;
		}

		/// <summary>
		/// Summer inputs are copied into Fall1's Alternativ* fields before serializing, because
		/// only Fall1 is written to the file. Only CalvonorException is caught and shown; other
		/// exceptions pass through.
		/// </summary>
		public void Speichern(string dateipfad)
		{
			try
			{
				// Must come before serialization, because ErzeugeTauscherObjekte copies these
				// Alternativ* values back into Fall2 when the file is loaded.
				KopierePartnerEingaben(m_Fall1Tauscher, m_Fall2Tauscher);
				m_Fall1Tauscher.Dateipfad = dateipfad;
				// The embedded document and the application version are refreshed on every save.
				m_Fall1Tauscher.EingebettetesDokument = m_Context.ErzeugeEingebettetesDokument();
				m_Fall1Tauscher.ApplikationsVersion = AppUpdaterUtilities.GetApplicationVersion().ToString();
				GegenstromSerializer.Serialize(m_Fall1Tauscher, dateipfad);
			}
			catch (CalvonorException ex)
			{
				MessageBox.Show(ex.GetSpecificMessage(m_Context.UnitSystemManager), "Calvonor.Net", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Clears both cases, so the Dateipfad property, which reads only Fall1, reports no path
		/// afterwards.
		/// </summary>
		public void LöscheDateipfad()
		{
			m_Fall1Tauscher.Dateipfad = null;
			m_Fall2Tauscher.Dateipfad = null;
		}
		
		public string Dateipfad
		{
			get
			{
				return m_Fall1Tauscher.Dateipfad;
			}
		}

		/// <summary>
		/// Derived from Fall1 alone; it changes when moisture transfer is toggled, which is why the
		/// control's change event also raises AustrittsAngabeTypChanged.
		/// </summary>
		public AustrittsAngabeTyp AustrittsAngabeTyp
		{
			get
			{
				if (m_Fall1Tauscher.MitFeuchteÜbertragung)
				{
					return AustrittsAngabeTyp.Trocken;
				}
				else
				{
					return AustrittsAngabeTyp.Normal;
				}
			}
		}

		/// <summary>
		/// Without cloning, the live Fall1 object is returned and its Alternativ* fields are
		/// overwritten with Fall2's inputs; with cloning, Fall1 is left untouched. Any exception,
		/// including one from the clone, yields null instead of propagating.
		/// </summary>
		public IProduktDatenObjekt HoleDatenObjekt(bool klonen)
		{
			try
			{
				Gegenstrom result = (klonen ? GegenstromSerializer.CloneGegenstrom(m_Fall1Tauscher, false, true) : m_Fall1Tauscher);
				KopierePartnerEingaben(result, m_Fall2Tauscher);
				
				// Stamping happens only on clones with a context, so returning the live object
				// never changes it beyond the Alternativ* copy.
				if (klonen && m_Context != null)
				{
					// damit bei einer erneuten Berechnung nicht die alte Version verwendet wird
					if (HoleProduktControl().IstFall2Erfolgreich || HoleProduktControl().IstFall1Erfolgreich)
					{
						result.EingebettetesDokument = m_Context.ErzeugeEingebettetesDokument();
					}
					result.ApplikationsVersion = AppUpdaterUtilities.GetApplicationVersion().ToString();
				}

				return result;
			}
			catch (Exception)
			{
				return null;
			}
		}
		
		/// <summary>
		/// Both overloads rebuild both exchangers; the debugging preset takes effect only when
		/// dateiPfad is null.
		/// </summary>
		public void Laden(string dateiPfad, bool vorbelegenFürDebugging)
		{
			ErzeugeTauscherObjekte(dateiPfad, vorbelegenFürDebugging);
		}

		public void Laden(IProduktDatenObjekt datenObjekt)
		{
			ErzeugeTauscherObjekte(datenObjekt, false);
		}
		
		/// <summary>
		/// Only successfully calculated cases are passed to the printer; failed cases are null.
		/// </summary>
		public TauscherDrucker ErzeugeTauscherDrucker()
		{
			TauscherParameter fall1 = HoleProduktControl().IstFall1Erfolgreich ? m_Context.Fall1Tauscher : null;
			TauscherParameter fall2 = HoleProduktControl().IstFall2Erfolgreich ? m_Context.Fall2Tauscher : null;
			
			Gegenstrom g1 = HoleProduktControl().IstFall1Erfolgreich ? m_Fall1Tauscher : null;
			Gegenstrom g2 = HoleProduktControl().IstFall2Erfolgreich ? m_Fall2Tauscher : null;
			
			// Builds the identifier printed on the report. Example: with an empty DatenbankKennung
			// and Fall1 successful, kennung becomes Fall1's PreisFaktorenKennung, a space, and
			// "CX000-" plus the price version. The constants tag is then prepended, giving
			// "TK-<constants> <price factors> CX000-<version>". A non-empty DatenbankKennung is
			// kept and only gets the TK prefix.
			string kennung = m_Context.DatenbankKennung;
			Gegenstrom relevanterTauscher = g1 ?? g2;	// für beide Fälle ist der Typ gleich
			if (string.IsNullOrEmpty(kennung) && (relevanterTauscher != null))
			{
				string preisVersion = "CX000-" + GegenstromPreise.Version.ToString(CultureInfo.InvariantCulture);
				kennung = relevanterTauscher.PreisFaktorenKennung + " " + preisVersion;
			}
			
			string kst = "TK-" + GegenstromUtilities.HoleKonstantenVersion(relevanterTauscher.GegenstromTyp, relevanterTauscher.IstVonRekPlusDllBerechnet);
			if (string.IsNullOrEmpty(kennung))
			{
				kennung = kst;
			}
			else
			{
				kennung = kst + " " + kennung;
			}
			
			GegenstromDrucker result = new GegenstromDrucker(this, g1, g2, fall1, fall2, m_ProjektDaten,
			                                                 AustrittsAngabeTyp, UIUtilities.HoleAlleMeldungen(HoleProduktControl()),
			                                                 ErgebnisZeilen, kennung, m_Context.UnitSystemManager);
			return result;
		}
		
		#region private Methoden

		/// <summary>
		/// Replaces both exchanger objects. A non-empty string source is deserialized from that
		/// path, any other non-null source is cast to Gegenstrom and cloned, and null yields
		/// defaults from AllgemeineParameter. The final steps relink both objects to m_ProjektDaten
		/// and push them to an existing control, which would otherwise keep the old instances.
		/// </summary>
		private void ErzeugeTauscherObjekte(object quelle, bool vorbelegen)
		{
			if (quelle != null)
			{
				string quelldateiPfad = quelle as String;
				if (!String.IsNullOrEmpty(quelldateiPfad))
				{
					m_Fall1Tauscher = GegenstromSerializer.Deserialize(quelldateiPfad);
					m_Fall1Tauscher.Dateipfad = quelldateiPfad;
				}
				else
				{
					// das dürfte jetzt eigentlich nur beim Laden nach Beenden des Vergleichs oder bei einer fehlgeschlagenen Berechnung vorkommen
					m_Fall1Tauscher = GegenstromSerializer.CloneGegenstrom((Gegenstrom)quelle, false, true);
				}
				// Fall2 starts as a copy of Fall1 so it shares type and settings; its six inlet
				// values are then replaced by the Alternativ* values saved with Fall1, and its
				// path mirrors Fall1's.
				m_Fall2Tauscher = GegenstromSerializer.CloneGegenstrom(m_Fall1Tauscher, false, true);
				m_Fall2Tauscher.Dateipfad = m_Fall1Tauscher.Dateipfad;
				m_Fall2Tauscher.Menge11 = m_Fall2Tauscher.AlternativMenge11;
				m_Fall2Tauscher.T11 = m_Fall2Tauscher.AlternativT11;
				m_Fall2Tauscher.Phi11 = m_Fall2Tauscher.AlternativPhi11;
				m_Fall2Tauscher.Menge21 = m_Fall2Tauscher.AlternativMenge21;
				m_Fall2Tauscher.T21 = m_Fall2Tauscher.AlternativT21;
				m_Fall2Tauscher.Phi21 = m_Fall2Tauscher.AlternativPhi21;

				// The copy must happen before both exchangers are pointed at m_ProjektDaten below;
				// otherwise the loaded project data would be discarded.
				if (m_Fall1Tauscher.ProjektDaten != null)
				{
					m_Fall1Tauscher.ProjektDaten.CopyTo(m_ProjektDaten);
				}
			}
			else
			{	// Default Werte
				// Both cases get the same type, Fall1 gets the winter inlet values and Fall2 the
				// summer ones, while flow amounts keep Gegenstrom's defaults.
				m_Fall1Tauscher = new Gegenstrom();
				m_Fall2Tauscher = new Gegenstrom();

				m_Fall1Tauscher.GegenstromTyp = new GegenstromTypBeschreibung(GegenstromTypen.Baureihe.CR, 31, 22);
				m_Fall2Tauscher.GegenstromTyp = m_Fall1Tauscher.GegenstromTyp;
				
				m_Fall1Tauscher.T11 = AllgemeineParameter.Einstellungen.WinterAbluftTemperatur;
				m_Fall1Tauscher.Phi11 = AllgemeineParameter.Einstellungen.WinterAbluftRelativeFeuchte;
				m_Fall1Tauscher.T21 = AllgemeineParameter.Einstellungen.WinterAussenluftTemperatur;
				m_Fall1Tauscher.Phi21 = AllgemeineParameter.Einstellungen.WinterAussenluftRelativeFeuchte;

				m_Fall2Tauscher.T11 = AllgemeineParameter.Einstellungen.SommerAbluftTemperatur;
				m_Fall2Tauscher.Phi11 = AllgemeineParameter.Einstellungen.SommerAbluftRelativeFeuchte;
				m_Fall2Tauscher.T21 = AllgemeineParameter.Einstellungen.SommerAussenluftTemperatur;
				m_Fall2Tauscher.Phi21 = AllgemeineParameter.Einstellungen.SommerAussenluftRelativeFeuchte;
			}
			
			// The preset applies only to freshly created defaults and sets flows, width and type
			// identically in both cases.
			if (quelle == null & vorbelegen)
			{
				m_Fall1Tauscher.Menge11 = 2250;
				m_Fall2Tauscher.Menge11 = m_Fall1Tauscher.Menge11;			
				m_Fall1Tauscher.Menge21 = 2250;
				m_Fall2Tauscher.Menge21 = m_Fall1Tauscher.Menge21;
				m_Fall1Tauscher.Breite = 900;
				m_Fall2Tauscher.Breite = m_Fall1Tauscher.Breite;
				
				m_Fall1Tauscher.GegenstromTyp = new GegenstromTypBeschreibung(GegenstromTypen.Baureihe.CR, 53, 24);
				m_Fall2Tauscher.GegenstromTyp = m_Fall1Tauscher.GegenstromTyp;
			}
			
			m_Fall1Tauscher.ProjektDaten = m_ProjektDaten;
			m_Fall2Tauscher.ProjektDaten = m_ProjektDaten;
			
			if (m_ProduktControl != null)
			{
				m_ProduktControl.SetzeTauscher(m_Fall1Tauscher, m_Fall2Tauscher);
			}
		}
		
		/// <summary>
		/// Copies the inlet side of a parameter set into an exchanger, including the absolute
		/// humidities as given; Abluft maps to the 11 fields and Aussenluft to the 21 fields.
		/// </summary>
		private static void SchreibeTauscherParameter(TauscherParameter parameter, Gegenstrom tauscher)
		{
			tauscher.StromTyp   = parameter.StromTyp;
			tauscher.Menge11    = parameter.Abluft.Eintritt.Menge;
			tauscher.Menge21    = parameter.Aussenluft.Eintritt.Menge;
			tauscher.T11        = parameter.Abluft.Eintritt.Temperatur;
			tauscher.T21        = parameter.Aussenluft.Eintritt.Temperatur;
			tauscher.Phi11      = parameter.Abluft.Eintritt.RelativeFeuchte;
			tauscher.Phi21      = parameter.Aussenluft.Eintritt.RelativeFeuchte;
			tauscher.EintrittAbluftAbsoluteFeuchte = parameter.Abluft.Eintritt.AbsoluteFeuchte;
			tauscher.EintrittAussenluftAbsoluteFeuchte = parameter.Aussenluft.Eintritt.AbsoluteFeuchte;
			tauscher.Level      = parameter.Umgebung.Level;
			tauscher.DifferenzDruck = parameter.Umgebung.DifferenzDruck;
		}

		/// <summary>
		/// Reverses SchreibeTauscherParameter for inputs, except that absolute humidity is
		/// recomputed from temperature and relative humidity, using an HX built on the exchanger's
		/// Level, rather than read from the stored absolute-humidity fields.
		/// </summary>
		private void LeseTauscherEintrittsParameter(TauscherParameter parameter, Gegenstrom tauscher)
		{
			HX hx = new HX(tauscher.Level);
			
			parameter.StromTyp          = tauscher.StromTyp;
			parameter.Abluft.Eintritt.Menge     = tauscher.Menge11;
			parameter.Aussenluft.Eintritt.Menge = tauscher.Menge21;
			parameter.Abluft.Eintritt.Temperatur     = tauscher.T11;
			parameter.Aussenluft.Eintritt.Temperatur = tauscher.T21;
			parameter.Abluft.Eintritt.RelativeFeuchte     = tauscher.Phi11;
			parameter.Aussenluft.Eintritt.RelativeFeuchte = tauscher.Phi21;
			parameter.Abluft.Eintritt.AbsoluteFeuchte     = hx.FeuchteBerechnenAusTempUndRLF(tauscher.T11, tauscher.Phi11);
			parameter.Aussenluft.Eintritt.AbsoluteFeuchte = hx.FeuchteBerechnenAusTempUndRLF(tauscher.T21, tauscher.Phi21);
			parameter.Umgebung.Init(tauscher.Level, hx.P0);
			
			// Runs after temperature and both humidities have been set on each Eintritt.
			parameter.Abluft.Eintritt.BerechneEnthalpie();
			parameter.Aussenluft.Eintritt.BerechneEnthalpie();
			
			// Assigned after Umgebung.Init, so the stored differential pressure wins over whatever
			// Init set.
			parameter.Umgebung.DifferenzDruck = tauscher.DifferenzDruck;
		}

		/// <summary>
		/// Copies calculated densities, flows, outlet states and results into the parameter set.
		/// Ratios stored as fractions are scaled to percent, for example a Rückwärmezahl of 0.78
		/// becomes 78.0; pressure losses, velocities and leakage values pass through unchanged.
		/// </summary>
		private void LeseTauscherParameter(TauscherParameter parameter, Gegenstrom tauscher)
		{
			// Abluft Eintritt
			parameter.Abluft.Eintritt.Dichte              = tauscher.EintrittAbluftDichte;
			parameter.Abluft.Eintritt.Volumenstrom        = tauscher.EintrittAbluftVolumenstrom;
			parameter.Abluft.Eintritt.Massenstrom         = tauscher.EintrittAbluftMassenstrom;
			
			// Aussenluft Eintritt
			parameter.Aussenluft.Eintritt.Dichte              = tauscher.EintrittAussenluftDichte;
			parameter.Aussenluft.Eintritt.Volumenstrom        = tauscher.EintrittAussenluftVolumenstrom;
			parameter.Aussenluft.Eintritt.Massenstrom         = tauscher.EintrittAussenluftMassenstrom;
			
			//Abluft Austritt
			parameter.Abluft.Austritt.Volumenstrom           = tauscher.AustrittAbluftVolumen;
			parameter.Abluft.Austritt.Dichte                 = tauscher.AustrittAbluftDichte;
			parameter.Abluft.Austritt.Massenstrom            = tauscher.AustrittAbluftMassenstrom;
			parameter.Abluft.Austritt.Temperatur             = tauscher.AustrittAbluftTemperatur;
			parameter.Abluft.Austritt.RelativeFeuchte        = tauscher.AustrittAbluftRelativeFeuchte;
			parameter.Abluft.Austritt.AbsoluteFeuchte        = tauscher.AustrittAbluftAbsoluteFeuchte;
			parameter.Abluft.Austritt.Enthalpie              = tauscher.AustrittAbluftEnthalpie;
			parameter.Abluft.Austritt.FeuchtTemperatur       = tauscher.AustrittAbluftFeuchtTemperatur;
			
			//Aussenluft Austritt
			parameter.Aussenluft.Austritt.Volumenstrom       = tauscher.AustrittAussenluftVolumen;
			parameter.Aussenluft.Austritt.Dichte             = tauscher.AustrittAussenluftDichte;
			parameter.Aussenluft.Austritt.Massenstrom        = tauscher.AustrittAussenluftMassenstrom;
			parameter.Aussenluft.Austritt.Temperatur         = tauscher.AustrittAussenluftTemperatur;
			parameter.Aussenluft.Austritt.RelativeFeuchte    = tauscher.AustrittAussenluftRelativeFeuchte;
			parameter.Aussenluft.Austritt.AbsoluteFeuchte    = tauscher.AustrittAussenluftAbsoluteFeuchte;
			parameter.Aussenluft.Austritt.Enthalpie          = tauscher.AustrittAussenluftEnthalpie;
			parameter.Aussenluft.Austritt.FeuchtTemperatur   = tauscher.AustrittAussenluftFeuchtTemperatur;
				
			// Abluft Ergebnis
			parameter.Abluft.Ergebnis.RückwärmezahlFeucht  = -1.0;	// gibt's für die Abluft beim Gegenstrom nicht
			parameter.Abluft.Ergebnis.Rückfeuchtzahl       = -1.0;	// gibt's für die Abluft beim Gegenstrom nicht
			parameter.Abluft.Ergebnis.RückwärmezahlTrocken = -1.0;	// gibt's für die Abluft beim Gegenstrom nicht
			parameter.Abluft.Ergebnis.Druckverlust         = tauscher.ErgebnisAbluftDruckverlust;
			parameter.Abluft.Ergebnis.StandardDruckverlust = tauscher.ErgebnisAbluftStandardDruckverlust;
			parameter.Abluft.Ergebnis.Geschwindigkeit      = tauscher.ErgebnisAbluftGeschwindigkeit;
			parameter.Abluft.Ergebnis.Kondensation         = tauscher.ErgebnisAbluftKondensation;
			
			// Aussenluft Ergebnis
			parameter.Aussenluft.Ergebnis.RückwärmezahlFeucht            = tauscher.ErgebnisAussenluftRückwärmezahlFeucht*100.0;
			parameter.Aussenluft.Ergebnis.RückwärmezahlTrocken           = tauscher.ErgebnisAussenluftRückwärmezahlTrocken*100.0;
			parameter.Aussenluft.Ergebnis.Rückfeuchtzahl                 = tauscher.ErgebnisAussenluftRückfeuchtezahl*100.0;
			parameter.Aussenluft.Ergebnis.Druckverlust                   = tauscher.ErgebnisAussenluftDruckverlust;
			parameter.Aussenluft.Ergebnis.StandardDruckverlust           = tauscher.ErgebnisAussenluftStandardDruckverlust;
			parameter.Aussenluft.Ergebnis.Geschwindigkeit                = tauscher.ErgebnisAussenluftGeschwindigkeit;
			parameter.Aussenluft.Ergebnis.Kondensation                   = tauscher.ErgebnisAussenluftKondensation;
			parameter.Aussenluft.Ergebnis.Leistung                       = tauscher.ErgebnisAussenluftLeistung;
			parameter.Aussenluft.Ergebnis.SensibleEffektivitätTrocken    = tauscher.ErgebnisAussenluftSensibleEffektivitätTrocken*100.0;
			parameter.Aussenluft.Ergebnis.SensibleEffektivitätFeucht     = tauscher.ErgebnisAussenluftSensibleEffektivitätFeucht*100.0;
			parameter.Aussenluft.Ergebnis.LatenteEffektivität            = tauscher.ErgebnisAussenluftLatenteEffektivität*100.0;
			parameter.Aussenluft.Ergebnis.HKlasse                        = tauscher.ErgebnisAussenluftHKlasse;
			parameter.Aussenluft.Ergebnis.LeistungsEffizienz             = tauscher.ErgebnisAussenluftLeistungsEffizienz;
			parameter.Aussenluft.Ergebnis.IstErp2018Erfüllt              = tauscher.ErgebnisAussenluftIstErp2018Erfüllt; // Ökodesign v2018
			parameter.Aussenluft.Ergebnis.ThermischeEffizienzErp2018     = tauscher.ErgebnisAussenluftThermischeEffizienzErp2018;  // Ökodesign v2018
			parameter.Aussenluft.Ergebnis.DruckverlusterhöhungAbsolut    = tauscher.DruckverlustErhöhungAbsolut;
			parameter.Aussenluft.Ergebnis.DruckverlusterhöhungProzent    = tauscher.DruckverlustErhöhungProzent;
			parameter.Aussenluft.Ergebnis.DichtigkeitEATR                = tauscher.DichtigkeitEATR;
			parameter.Aussenluft.Ergebnis.DichtigkeitOACF                = tauscher.DichtigkeitOACF;
		}
		
		/// <summary>
		/// Stores the partner case's six inlet values in the target's Alternativ* fields; the
		/// target's own inlet values are not touched.
		/// </summary>
		private static void KopierePartnerEingaben(Gegenstrom zielTauscher, Gegenstrom quellTauscher)
		{
			zielTauscher.AlternativMenge11 = quellTauscher.Menge11;
			zielTauscher.AlternativT11 = quellTauscher.T11;
			zielTauscher.AlternativPhi11 = quellTauscher.Phi11;
			zielTauscher.AlternativMenge21 = quellTauscher.Menge21;
			zielTauscher.AlternativT21 = quellTauscher.T21;
			zielTauscher.AlternativPhi21 = quellTauscher.Phi21;
		}

		/// <summary>
		/// The control raises this when moisture transfer is toggled, which changes both the rows
		/// from ErgebnisZeilen and AustrittsAngabeTyp.
		/// </summary>
		private void m_ProduktControl_MitFeuchteÜbertragungGeändert(object sender, EventArgs e)
		{
			AusgabeAnpassen();
		}
		
		/// <summary>
		/// Raises the row event before the outlet-type event; each event is skipped when it has no
		/// subscribers.
		/// </summary>
		private void AusgabeAnpassen()
		{
			if (ErgebnisZeilenChanged != null)
			{
				ErgebnisZeilenChanged(this, EventArgs.Empty);
			}

			if (AustrittsAngabeTypChanged != null)
			{
				AustrittsAngabeTypChanged(this, EventArgs.Empty);
			}
		}
		#endregion
	}
}
