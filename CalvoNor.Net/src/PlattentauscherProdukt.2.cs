/*
 * Implements a plate heat exchanger product that holds two HE calculation objects, one for each
 * case (Fall1 and Fall2), and connects them to the surrounding application. ErzeugeTauscherObjekte
 * is the only place that replaces both objects: it builds them fresh with preset inputs, or from a
 * file path, or from an existing HE. TauscherParameter values go into the objects through
 * SchreibeTauscherParameter and come back out through LeseTauscherParameter. The
 * IstSoftcoolProdukt, IstDatacenterSoftcoolProdukt and IstVapoblocProdukt flags of the Fall1
 * object decide which result rows, labels and defaults apply. Only the Fall1 object is serialized;
 * the Fall2 inputs travel in its Case2Field* properties and are restored on load. Initialize must
 * run first, because it supplies the context and builds the objects that nearly every other member
 * dereferences.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using System.Xml.Serialization;

namespace CalvoNor.Net
{
	internal sealed class PlattentauscherProdukt : IProdukt, IFallDarstellungen, IServiceProvider
	{
        /// <summary>
        /// HoleProduktControl creates this lazily from the current HE pair. When
        /// ErzeugeTauscherObjekte later replaces the pair, it passes the new objects to this
        /// control through SetzeTauscher.
        /// </summary>
        private IProduktControl m_ProduktControl;
        /// <summary>
        /// HE object for the first case. Its IstSoftcool, IstDatacenterSoftcool and IstVapobloc
        /// flags drive most product-wide decisions here, and it is the only object written to disk.
        /// </summary>
        private HE m_Fall1Tauscher;
        /// <summary>
        /// HE object for the second case. It is rebuilt as a clone of the Fall1 object on every
        /// load, so its own inputs persist only through the Case2Field* values stored on the Fall1
        /// object.
        /// </summary>
        private HE m_Fall2Tauscher;
        /// <summary>
        /// Project data shared by both HE objects. Both are pointed at this instance at the end of
        /// ErzeugeTauscherObjekte, and loading a file copies that file's project data into it.
        /// </summary>
        private ProjektDaten m_ProjektDaten;
        /// <summary>
        /// Context set by Initialize. It supplies VolumenstromTyp, the per-case TauscherParameter,
        /// the embedded document and DatenbankKennung. HoleDatenObjekt and ErzeugeTauscherObjekte
        /// check it for null before using it.
        /// </summary>
        private IProduktContext m_Context;

        /// <summary>
        /// The accessors discard every subscription, so handlers attached through IProdukt are
        /// never invoked by this class.
        /// </summary>
        event EventHandler IProdukt.ErgebnisZeilenChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// As with ErgebnisZeilenChanged, the empty accessors ignore the handler.
        /// </summary>
        event EventHandler IProdukt.AustrittsAngabeTypChanged
        {
            add { }
            remove { }
        }

		/// <summary>
		/// Only the description is stored. Both HE objects, the context and the project data stay
		/// null until Initialize or Laden runs. HoleUnterTyp and GetService later test the type of
		/// this description.
		/// </summary>
		public PlattentauscherProdukt(IProduktbeschreibung produktBeschreibung)
		{
			ProduktBeschreibung = produktBeschreibung;
		}

        #region IFallDarstellungen Members

        /// <summary>
        /// For products with IstSoftcoolProdukt, Fall1 gets the WinterBetrieb or WRGBetrieb text
        /// and the flag false. Every other value, including Fall2 and Beide, gets the SommerBetrieb
        /// or KühlBetrieb text and the flag true. Datacenter variants add the two Datacenter texts.
        /// All other products delegate to a new DefaultFallDarstellungen. The method reads
        /// m_Fall1Tauscher, so the objects must already exist.
        /// </summary>
        public IFallDarstellung HoleFallDarstellung(Fall fall)
        {
            if (m_Fall1Tauscher.IstSoftcoolProdukt)
            {
                if (fall == Fall.Fall1)
                {
                    if (m_Fall1Tauscher.IstDatacenterSoftcoolProdukt)
                        return new DefaultFallDarstellungen.DefaultFallDarstellung(TextService.Get("Plattentauscher.Ausdruck.WinterBetrieb"), TextService.Get("Plattentauscher.Ausdruck.DatacenterUmluft"), TextService.Get("Plattentauscher.Ausdruck.DatacenterAussenluft"), false);
                    else
                        return new DefaultFallDarstellungen.DefaultFallDarstellung(TextService.Get("Plattentauscher.Ausdruck.WRGBetrieb"), false);
                }
                else
                {
                    if (m_Fall1Tauscher.IstDatacenterSoftcoolProdukt)
                        return new DefaultFallDarstellungen.DefaultFallDarstellung(TextService.Get("Plattentauscher.Ausdruck.SommerBetrieb"), TextService.Get("Plattentauscher.Ausdruck.DatacenterUmluft"), TextService.Get("Plattentauscher.Ausdruck.DatacenterAussenluft"), true);
                    else
                        return new DefaultFallDarstellungen.DefaultFallDarstellung(TextService.Get("Plattentauscher.Ausdruck.KühlBetrieb"), true);
                }
            }
            else
            {
                return ((IFallDarstellungen)new DefaultFallDarstellungen()).HoleFallDarstellung(fall);
            }
        }

        #endregion

        #region IProdukt Members

        /// <summary>
        /// Beschreibung des Produkts
        /// </summary>
        public IProduktbeschreibung ProduktBeschreibung { get; private set; }

        /// <summary>
        /// Initialisierung ...
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="projektDaten">ProjektDaten</param>
        /// <returns></returns>
        public bool Initialize(IProduktContext context, ProjektDaten projektDaten)
        {
            // Context and project data are stored before ErzeugeTauscherObjekte runs, because it
            // reads m_Context for the Softcool preset and assigns m_ProjektDaten to both objects.
            // A null source creates a new product. The result is true only when a Softcool product
            // was created with a context and that context's Fall2 inputs were preset.
            m_Context = context;
            m_ProjektDaten = projektDaten;
            return this.ErzeugeTauscherObjekte(null, false);
        }

        /// <summary>
        /// Starts from every ErgebnisZeile value in value order and removes the rows that do not
        /// apply. List.Remove ignores values that are absent, so overlapping removals such as
        /// Rückwärmezahl are harmless. Example: a product that is neither Vapobloc nor Softcool,
        /// with NennVolumen, loses LatenteEffektivität, Rückfeuchtzahl, Rückwärmezahl,
        /// SensibleEffektivität, LeistungsEffizienz, the five cooling rows and Druckverlust, and
        /// keeps StandardDruckverlust. Each remaining row is paired with the case returned by
        /// HoleErgebnisZeilenFälle.
        /// </summary>
        public IEnumerable<ErgebnisZeilenBeschreibung> ErgebnisZeilen
        {
            get
            {
                ErgebnisZeile[] zeilen = (ErgebnisZeile[])Enum.GetValues(typeof(ErgebnisZeile));
                List<ErgebnisZeile> zeilenListe = new List<ErgebnisZeile>(zeilen);

                if (m_Fall1Tauscher.IstVapoblocProdukt)
                {
                    zeilenListe.Remove(ErgebnisZeile.SensibleEffektivitätFeucht);
                    zeilenListe.Remove(ErgebnisZeile.SensibleEffektivitätTrocken);
                    zeilenListe.Remove(ErgebnisZeile.RückwärmezahlFeucht);
                    zeilenListe.Remove(ErgebnisZeile.Rückwärmezahl);
                }
                else
                {
                    zeilenListe.Remove(ErgebnisZeile.LatenteEffektivität);
                    zeilenListe.Remove(ErgebnisZeile.Rückfeuchtzahl);
                    zeilenListe.Remove(ErgebnisZeile.Rückwärmezahl);
                    zeilenListe.Remove(ErgebnisZeile.SensibleEffektivität);
                }

                // LeistungsEffizienz is removed for every product type, whatever the flags say.
                zeilenListe.Remove(ErgebnisZeile.LeistungsEffizienz);

                // Products that are not Softcool lose all five cooling-related rows. Datacenter
                // Softcool keeps UmluftAbkühlung, Wasserbedarf and the TempWirkungsgrad rows but
                // drops AussenluftAbkühlung and the dry and wet Rückwärmezahl. Other Softcool
                // products keep AussenluftAbkühlung and Wasserbedarf but drop UmluftAbkühlung and
                // both TempWirkungsgrad rows.
                if (!m_Fall1Tauscher.IstSoftcoolProdukt)
                {
                    zeilenListe.Remove(ErgebnisZeile.AussenluftAbkühlung);
                    zeilenListe.Remove(ErgebnisZeile.UmluftAbkühlung);
                    zeilenListe.Remove(ErgebnisZeile.Wasserbedarf);
                    zeilenListe.Remove(ErgebnisZeile.TempWirkungsgradTrocken);
                    zeilenListe.Remove(ErgebnisZeile.TempWirkungsgradFeucht);
                }
                else
                {
                    if (m_Fall1Tauscher.IstDatacenterSoftcoolProdukt)
                    {
                        zeilenListe.Remove(ErgebnisZeile.AussenluftAbkühlung);
                        zeilenListe.Remove(ErgebnisZeile.RückwärmezahlTrocken);
                        zeilenListe.Remove(ErgebnisZeile.RückwärmezahlFeucht);
                    }
                    else
                    {
                        zeilenListe.Remove(ErgebnisZeile.UmluftAbkühlung);
                        zeilenListe.Remove(ErgebnisZeile.TempWirkungsgradTrocken);
                        zeilenListe.Remove(ErgebnisZeile.TempWirkungsgradFeucht);
                    }
                }

                // With NennVolumen only the StandardDruckverlust row remains; every other volume
                // flow type shows Druckverlust instead. m_Context is read without a null check
                // here, so Initialize must have supplied it.
                if (this.m_Context.VolumenstromTyp == AllgemeineTypen.VolumenstromTyp.NennVolumen)
                {
                    zeilenListe.Remove(ErgebnisZeile.Druckverlust);
                }
                else
                {
                    zeilenListe.Remove(ErgebnisZeile.StandardDruckverlust);
                }

                List<ErgebnisZeilenBeschreibung> beschreibungsListe = new List<ErgebnisZeilenBeschreibung>();

                foreach (ErgebnisZeile zeile in zeilenListe)
                {
                    beschreibungsListe.Add(new ErgebnisZeilenBeschreibung(zeile, this.HoleErgebnisZeilenFälle(zeile)));
                }

                return beschreibungsListe;
            }
        }

        // Liste verwendeter Luftströme
        public IEnumerable<AllgemeineTypen.VolumenstromTyp> HoleUnterstützteLuftströme()
        {
            // A new list is built on each call with the same four types in fixed order; undef is
            // never offered.
            List<AllgemeineTypen.VolumenstromTyp> luftströme = new List<AllgemeineTypen.VolumenstromTyp>();
            luftströme.Add(AllgemeineTypen.VolumenstromTyp.StandardVolumen);
            luftströme.Add(AllgemeineTypen.VolumenstromTyp.EffektivesVolumen);
            luftströme.Add(AllgemeineTypen.VolumenstromTyp.Massenstrom);
            luftströme.Add(AllgemeineTypen.VolumenstromTyp.NennVolumen);

            return luftströme;
        }

   
        /// <summary>
        /// Reads the path of the Fall1 object only. Speichern and LöscheDateipfad always set both
        /// objects' paths together.
        /// </summary>
        public string Dateipfad
        {
            get { return m_Fall1Tauscher.Dateipfad; }
        }

        /// <summary>
        /// Vapobloc products report their exit states as Trocken and all other products as Normal.
        /// </summary>
        public AustrittsAngabeTyp AustrittsAngabeTyp
        {
            get
            {
                if (m_Fall1Tauscher.IstVapoblocProdukt)
                    return AustrittsAngabeTyp.Trocken;
                else
                    return AustrittsAngabeTyp.Normal;
            }
        }

        /// <summary>
        /// With klonen false, the live Fall1 object is returned and changed in place: partner
        /// inputs are copied into it and its InternalProduktTyp may be filled. With klonen and a
        /// context, the clone also gets the sub type of the first case that has one, and the
        /// application version. It gets an embedded document only if at least one case calculated
        /// successfully; otherwise its document is cleared.
        /// </summary>
        public IProduktDatenObjekt HoleDatenObjekt(bool klonen)
        {
            var tauscher = klonen ? this.m_Fall1Tauscher.Clone() : this.m_Fall1Tauscher;
            if (klonen && m_Context != null)
            {
                // UnterTyp des Klons aus einem der beiden Fälle hohlen
                tauscher.InternalProduktTyp = !String.IsNullOrEmpty(m_Fall1Tauscher.GetProduktTyp()) ? m_Fall1Tauscher.GetProduktTyp() : m_Fall2Tauscher.GetProduktTyp();

                // The first call to HoleProduktControl creates the PlattentauscherControl, so the
                // control may be built at this point.
                if ((HoleProduktControl().IstFall2Erfolgreich) || (HoleProduktControl().IstFall1Erfolgreich))
                    tauscher.m_EingebettetesDokument = this.m_Context.ErzeugeEingebettetesDokument();
                else
                    tauscher.m_EingebettetesDokument = null;
                tauscher.m_ApplikationsVersion = AppUpdaterUtilities.GetApplicationVersion().ToString();
            }

            // Runs on both paths, so the returned object always carries the Fall2 inputs in its
            // Case2Field* properties, the same layout that Speichern writes.
            KopierePartnerEingaben(tauscher, m_Fall2Tauscher);

            // Falls der InternalProduktTyp nicht feststeht (z.B. Fall1/2 und Datensatz
            // noch nicht berechnet) versuchen wir den Datensatz zu berechnen

            if (String.IsNullOrEmpty(tauscher.InternalProduktTyp) && String.IsNullOrEmpty(tauscher.ProduktTyp))
            {
                // Whether the calculation succeeds or throws, the sub type is then read again,
                // first from Fall1 and otherwise from Fall2. If both are still empty,
                // InternalProduktTyp stays empty.
                try
                {
                    // Ausnahmebehandlung ist wichtig da die Bibliotheksobjekte ggf. noch nicht
                    // die Randbedingungen erfüllen können
                    HoleProduktControl().BerechneWerte(Fall.undef, true);
                }
                catch (Exception)
                {
                }

                // UnterTyp des Original aus einem der beiden Fälle hohlen
                tauscher.InternalProduktTyp = !String.IsNullOrEmpty(m_Fall1Tauscher.GetProduktTyp()) ? m_Fall1Tauscher.GetProduktTyp() : m_Fall2Tauscher.GetProduktTyp();
            }

            return tauscher;
        }

        /// <summary>
        /// The order matters. The paths are set first, then the Fall2 inputs are folded into the
        /// Fall1 object, because only m_Fall1Tauscher is serialized. ErzeugeTauscherObjekte
        /// restores Fall2 from those Case2Field* values when the file is read back. Unlike
        /// HoleDatenObjekt, this always writes the embedded document and version, and it needs
        /// m_Context to be set.
        /// </summary>
        public void Speichern(string dateipfad)
        {
            m_Fall1Tauscher.Dateipfad = dateipfad;
            m_Fall2Tauscher.Dateipfad = dateipfad;

            KopierePartnerEingaben(m_Fall1Tauscher, m_Fall2Tauscher);
            this.m_Fall1Tauscher.m_EingebettetesDokument = this.m_Context.ErzeugeEingebettetesDokument();
            this.m_Fall1Tauscher.m_ApplikationsVersion = AppUpdaterUtilities.GetApplicationVersion().ToString();
            // Falls back to the Fall2 sub type when Fall1 has none. Example: if Fall1 is empty and
            // Fall2 holds a type, the file carries the Fall2 type.
            this.m_Fall1Tauscher.InternalProduktTyp = String.IsNullOrEmpty(m_Fall1Tauscher.InternalProduktTyp) ? m_Fall2Tauscher.InternalProduktTyp : m_Fall1Tauscher.InternalProduktTyp;

            HE.Serialize(m_Fall1Tauscher, dateipfad);
        }

        /// <summary>
        /// Clears both paths together, so Dateipfad, which reads Fall1 only, stays in step with the
        /// Fall2 copy.
        /// </summary>
        public void LöscheDateipfad()
        {
            m_Fall1Tauscher.Dateipfad = null;
            m_Fall2Tauscher.Dateipfad = null;
        }

        /// <summary>
        /// A null path creates a new product instead of loading, and only in that case does
        /// vorbelegenFürDebugging apply its preset values. The returned flag is ignored.
        /// </summary>
        public void Laden(string dateiPfad, bool vorbelegenFürDebugging)
        {
            this.ErzeugeTauscherObjekte(dateiPfad, vorbelegenFürDebugging);
        }

        /// <summary>
        /// The data object is cast to HE and copied with UIUtilities.Clone; the preset values never
        /// apply on this path.
        /// </summary>
        public void Laden(IProduktDatenObjekt datenObjekt)
        {
            this.ErzeugeTauscherObjekte(datenObjekt, false);
        }

        /// <summary>
        /// Fall1 writes to the first object; any other value, including Beide or undef, writes to
        /// the Fall2 object.
        /// </summary>
        public void SchreibeTauscherParameter(Fall fall, TauscherParameter parameter)
        {
            if (fall == Fall.Fall1)
                SchreibeTauscherParameter(parameter, m_Fall1Tauscher);
            else
                SchreibeTauscherParameter(parameter, m_Fall2Tauscher);
        }

        /// <summary>
        /// Fall2 reads from the second object and every other value from the first. Entry values
        /// are copied only when the case is exactly Fall1 or Fall2. Results are copied only if the
        /// chosen object has a solution; without one, the parameter keeps the results it already
        /// held.
        /// </summary>
        public void LeseTauscherParameter(Fall fall, TauscherParameter parameter, bool eintrittsParameterEinschliessen)
        {
            HE tauscher;
            if (fall == Fall.Fall2)
                tauscher = this.m_Fall2Tauscher;
            else
                tauscher = this.m_Fall1Tauscher;

            if (eintrittsParameterEinschliessen)
            {
                if (fall == Fall.Fall2)
                    this.LeseTauscherEintrittsParameter(parameter, m_Fall2Tauscher);
                if (fall == Fall.Fall1)
                    this.LeseTauscherEintrittsParameter(parameter, m_Fall1Tauscher);
            }

            if (!tauscher.HatLösung)
                return;
            this.LeseTauscherParameter(parameter, tauscher);
        }

        /// <summary>
        /// Copies one solution into the parameter. Efficiencies are turned into percentages: for
        /// example, a SensibleEffektivitätTrocken of 0.68 becomes 68. On the Abluft side the
        /// Rückwärmezahl and Rückfeuchtzahl are set to -1, while the actual figures go to the
        /// Aussenluft side.
        /// </summary>
        private void LeseTauscherParameter(TauscherParameter parameter, HE tauscher)
        {
            Lösung solution = tauscher.Lösung;

            parameter.Abluft.Eintritt.Volumenstrom = solution.VEAIn;
            parameter.Abluft.Eintritt.Dichte = solution.dEAIn;
            parameter.Abluft.Eintritt.Massenstrom = tauscher.MasseFortluft;
            parameter.Aussenluft.Eintritt.Volumenstrom = solution.VSAIn;
            parameter.Aussenluft.Eintritt.Dichte = solution.dSAIn;
            parameter.Aussenluft.Eintritt.Massenstrom = tauscher.MasseAussenluft;

            parameter.Abluft.Austritt.Volumenstrom = solution.VEAOut;
            parameter.Abluft.Austritt.Dichte = solution.dEAOut;
            parameter.Abluft.Austritt.Massenstrom = solution.mEA;
            // In Softcool cooling mode the exhaust exit state is set to NaN instead of taking the
            // solution's values, so consumers receive no number for it.
            if (tauscher.IstSoftcoolKühlBetrieb)
            {
                parameter.Abluft.Austritt.Temperatur = double.NaN;
                parameter.Abluft.Austritt.RelativeFeuchte = double.NaN;
                parameter.Abluft.Austritt.AbsoluteFeuchte = double.NaN;
                parameter.Abluft.Austritt.FeuchtTemperatur = double.NaN;
                parameter.Abluft.Austritt.Enthalpie = double.NaN;
            }
            else
            {
                parameter.Abluft.Austritt.Temperatur = solution.TEAOut;
                parameter.Abluft.Austritt.RelativeFeuchte = solution.rHEAOut;
                parameter.Abluft.Austritt.AbsoluteFeuchte = solution.aHEAOut;
                parameter.Abluft.Austritt.Enthalpie = solution.EntEAOut;
                parameter.Abluft.Austritt.FeuchtTemperatur = tauscher.FeuchtTemperatur12;
            }

            parameter.Aussenluft.Austritt.Volumenstrom = solution.VSAOut;
            parameter.Aussenluft.Austritt.Dichte = solution.dSAOut;
            parameter.Aussenluft.Austritt.Massenstrom = solution.mSA;
            parameter.Aussenluft.Austritt.Temperatur = solution.TSAOut;
            parameter.Aussenluft.Austritt.RelativeFeuchte = solution.rHSAOut;
            parameter.Aussenluft.Austritt.AbsoluteFeuchte = solution.aHSAOut;
            parameter.Aussenluft.Austritt.Enthalpie = solution.EntSAOut;
            parameter.Aussenluft.Austritt.FeuchtTemperatur = tauscher.FeuchtTemperatur22;

            parameter.Abluft.Ergebnis.RückwärmezahlFeucht = -1;
            parameter.Abluft.Ergebnis.RückwärmezahlTrocken = -1;
            parameter.Abluft.Ergebnis.Rückfeuchtzahl = -1;
            parameter.Abluft.Ergebnis.Druckverlust = solution.pVEA;
            parameter.Abluft.Ergebnis.StandardDruckverlust = tauscher.StandardDruckverlustAbluft;
            parameter.Abluft.Ergebnis.Leistung = solution.PowerDry;
            parameter.Abluft.Ergebnis.Geschwindigkeit = solution.vEA;
            // Condensation is reported on exactly one side: exhaust air when IstKühlgerät is
            // false, outdoor air when it is true. The other side gets 0.
            parameter.Abluft.Ergebnis.Kondensation = (!PlattentauscherBerechnungen.IstKühlgerät(tauscher)) ? solution.Cond : 0d;

            parameter.Aussenluft.Ergebnis.RückwärmezahlFeucht = tauscher.RWZ_AUL_Feucht;
            parameter.Aussenluft.Ergebnis.RückwärmezahlTrocken = tauscher.RWZ_AUL_Trocken;
            parameter.Aussenluft.Ergebnis.Rückfeuchtzahl = tauscher.RFZ_AUL;
            parameter.Aussenluft.Ergebnis.Druckverlust = solution.pVSA;
            parameter.Aussenluft.Ergebnis.StandardDruckverlust = tauscher.StandardDruckverlustAussenluft;
            parameter.Aussenluft.Ergebnis.Leistung = solution.Power;
            parameter.Aussenluft.Ergebnis.Geschwindigkeit = solution.vSA;
            parameter.Aussenluft.Ergebnis.Kondensation = (PlattentauscherBerechnungen.IstKühlgerät(tauscher)) ? solution.Cond : 0d;
            parameter.Aussenluft.Ergebnis.SensibleEffektivitätTrocken = solution.SensibleEffektivitätTrocken * 100d;
            parameter.Aussenluft.Ergebnis.SensibleEffektivitätFeucht = solution.SensibleEffektivitätFeucht * 100d;
            parameter.Aussenluft.Ergebnis.LatenteEffektivität = tauscher.LatenteEffektivität * 100;
            parameter.Aussenluft.Ergebnis.HKlasse = solution.HKlasse13053;
            parameter.Aussenluft.Ergebnis.LeistungsEffizienz = tauscher.LeistungsEffizienzEN13053;
            parameter.Aussenluft.Ergebnis.IstErp2018Erfüllt = solution.IstErp2018Erfüllt;
            parameter.Aussenluft.Ergebnis.ThermischeEffizienzErp2018 = solution.ThermischeEffizienzErp2018;
            parameter.Aussenluft.Ergebnis.DruckverlusterhöhungAbsolut = tauscher.DruckverlustErhöhungAbsolut;
            parameter.Aussenluft.Ergebnis.DruckverlusterhöhungProzent = tauscher.DruckverlustErhöhungProzent;
            parameter.Aussenluft.Ergebnis.DichtigkeitEATR = tauscher.DichtigkeitEATR;
            parameter.Aussenluft.Ergebnis.DichtigkeitOACF = tauscher.DichtigkeitOACF;

            // AussenluftAbkühlung and Wasserbedarf are written only in Softcool cooling mode;
            // otherwise both keep whatever the parameter already held.
            if (tauscher.IstSoftcoolKühlBetrieb)
            {
                parameter.Aussenluft.Ergebnis.AussenluftAbkühlung = tauscher.AussenluftAbkühlung;
                parameter.Abluft.Ergebnis.Wasserbedarf = tauscher.Wasserbedarf;
            }
        }

        /// <summary>
        /// The control is bound to the HE objects that exist at the moment it is created.
        /// ErzeugeTauscherObjekte rebinds it when the objects are replaced.
        /// </summary>
        public IProduktControl HoleProduktControl()
        {
            if (m_ProduktControl == null)
            {
                m_ProduktControl = new PlattentauscherControl(m_Context, m_Fall1Tauscher, m_Fall2Tauscher);
            }
            return m_ProduktControl;
        }

        /// <summary>
        /// Each case's parameters and HE object are passed to the printer only if that case
        /// calculated successfully; otherwise null is passed.
        /// </summary>
        public TauscherDrucker ErzeugeTauscherDrucker()
        {
            TauscherParameter fall1 = (HoleProduktControl().IstFall1Erfolgreich) ? m_Context.Fall1Tauscher : null;
            TauscherParameter fall2 = (HoleProduktControl().IstFall2Erfolgreich) ? m_Context.Fall2Tauscher : null;

            HE fall1Tauscher = (HoleProduktControl().IstFall1Erfolgreich) ? m_Fall1Tauscher : null;
            HE fall2Tauscher = (HoleProduktControl().IstFall2Erfolgreich) ? m_Fall2Tauscher : null;

            // Example identifier: with an empty DatenbankKennung, a successful Fall1 whose
            // PreisFaktorenKennung is "P", PWTPreise.Version 3 and PWTTechnischeKonstanten.Version
            // 5, the result is "TK-5 P F000-3". If neither case succeeded, it is just "TK-5".
            // Fall1 takes precedence over Fall2 for the price factors.
            string rechenKennung = m_Context.DatenbankKennung;
            if (String.IsNullOrEmpty(rechenKennung))
            {
                HE tauscher = fall1Tauscher ?? fall2Tauscher;
                if (tauscher != null)
                {
                    string faktorenKennung = "F000-" + PWTPreise.Version.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    rechenKennung = tauscher.PreisFaktorenKennung + " " + faktorenKennung;
                }
            }

            string technischeKonstantenKennung = "TK-" + PWTTechnischeKonstanten.Version.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (String.IsNullOrEmpty(rechenKennung))
            {
                rechenKennung = technischeKonstantenKennung;
            }
            else
            {
                rechenKennung = technischeKonstantenKennung + " " + rechenKennung;
            }

            // The cast holds because m_ProduktControl is assigned only in HoleProduktControl,
            // which creates a PlattentauscherControl.
            List<string> marken = ((PlattentauscherControl)HoleProduktControl()).HoleNebenMasse();
            // ErgebnisZeilen is evaluated here, so the printed rows follow the current product
            // flags and volume flow type.
            var drucker = new PlattentauscherDrucker(this, fall1Tauscher, fall2Tauscher, marken, fall1, fall2, m_ProjektDaten, AustrittsAngabeTyp, UIUtilities.HoleAlleMeldungen(HoleProduktControl()), ErgebnisZeilen, rechenKennung, TextService.Get(ProduktBeschreibung.NameId), this, this.m_Context.UnitSystemManager);
            return drucker;
        }

        /// <summary>
        /// Menge goes to the volume fields for the three volume types and to the mass fields for
        /// Massenstrom; undef writes neither pair. QtyEA and QtySA always receive Menge, and
        /// ErzeugeTauscherObjekte rebuilds the volume or mass fields from them after loading. The
        /// level is stored both on HX and on the HE object itself.
        /// </summary>
        private static void SchreibeTauscherParameter(TauscherParameter vonParameter, HE nachTauscher)
        {
            nachTauscher.Methode = vonParameter.StromTyp;

              switch(vonParameter.StromTyp)
            {
                case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
                case AllgemeineTypen.VolumenstromTyp.EffektivesVolumen:
                case AllgemeineTypen.VolumenstromTyp.NennVolumen:
                    nachTauscher.VolumenFortluftEintritt = vonParameter.Abluft.Eintritt.Menge;
                    nachTauscher.VolumenAussenluftEintritt = vonParameter.Aussenluft.Eintritt.Menge;
                    break;
                case AllgemeineTypen.VolumenstromTyp.Massenstrom:
                    nachTauscher.MasseFortluft = vonParameter.Abluft.Eintritt.Menge;
                    nachTauscher.MasseAussenluft = vonParameter.Aussenluft.Eintritt.Menge;
                    break;
            }          

            nachTauscher.QtyEA = vonParameter.Abluft.Eintritt.Menge;
            nachTauscher.QtySA = vonParameter.Aussenluft.Eintritt.Menge;

            nachTauscher.t11 = vonParameter.Abluft.Eintritt.Temperatur;
            nachTauscher.t21 = vonParameter.Aussenluft.Eintritt.Temperatur;
            nachTauscher.RLF11 = vonParameter.Abluft.Eintritt.RelativeFeuchte;
            nachTauscher.RLF21 = vonParameter.Aussenluft.Eintritt.RelativeFeuchte;
            nachTauscher.Feuchte11 = vonParameter.Abluft.Eintritt.AbsoluteFeuchte;
            nachTauscher.Feuchte21 = vonParameter.Aussenluft.Eintritt.AbsoluteFeuchte;
            nachTauscher.Enth11 = vonParameter.Abluft.Eintritt.Enthalpie;
            nachTauscher.Enth21 = vonParameter.Aussenluft.Eintritt.Enthalpie;

            nachTauscher.HX.level = vonParameter.Umgebung.Level;
            nachTauscher.HX.p0 = vonParameter.Umgebung.Umgebungsdruck;
            nachTauscher.Level = vonParameter.Umgebung.Level;
            nachTauscher.DifferenzDruck = vonParameter.Umgebung.DifferenzDruck;
        }

        /// <summary>
        /// Works in the opposite direction to SchreibeTauscherParameter. For undef the Menge values
        /// are left unchanged. The two inlet enthalpies are computed only after temperature,
        /// humidity and ambient values are set, and are then written back to Enth11 and Enth21, so
        /// reading also modifies the source object.
        /// </summary>
        private void LeseTauscherEintrittsParameter(TauscherParameter nachParameter, HE vonTauscher)
        {   
            nachParameter.StromTyp = vonTauscher.Methode;

            switch (nachParameter.StromTyp)
            {
                case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
                case AllgemeineTypen.VolumenstromTyp.EffektivesVolumen:
                case AllgemeineTypen.VolumenstromTyp.NennVolumen:
                    nachParameter.Abluft.Eintritt.Menge = vonTauscher.VolumenFortluftEintritt;
                    nachParameter.Aussenluft.Eintritt.Menge = vonTauscher.VolumenAussenluftEintritt;
                    break;
                case AllgemeineTypen.VolumenstromTyp.Massenstrom:
                    nachParameter.Abluft.Eintritt.Menge = vonTauscher.MasseFortluft;
                    nachParameter.Aussenluft.Eintritt.Menge = vonTauscher.MasseAussenluft;
                    break;
            }

            nachParameter.Abluft.Eintritt.Temperatur = vonTauscher.t11;
            nachParameter.Aussenluft.Eintritt.Temperatur = vonTauscher.t21;
            nachParameter.Abluft.Eintritt.RelativeFeuchte = vonTauscher.RLF11;
            nachParameter.Aussenluft.Eintritt.RelativeFeuchte = vonTauscher.RLF21;
            nachParameter.Abluft.Eintritt.AbsoluteFeuchte = vonTauscher.Feuchte11;
            nachParameter.Aussenluft.Eintritt.AbsoluteFeuchte = vonTauscher.Feuchte21;

            nachParameter.Umgebung.Init(vonTauscher.HX.Level, vonTauscher.HX.p0);
            nachParameter.Umgebung.DifferenzDruck = vonTauscher.DifferenzDruck;

            nachParameter.Abluft.Eintritt.BerechneEnthalpie();
            nachParameter.Aussenluft.Eintritt.BerechneEnthalpie();
            vonTauscher.Enth11 = nachParameter.Abluft.Eintritt.Enthalpie;
            vonTauscher.Enth21 = nachParameter.Aussenluft.Eintritt.Enthalpie;
        }

        /// <summary>
        /// There are three sources. Null creates a new product, a non-empty string is read as a
        /// file with HE.Deserialize, and any other object is cast to HE and cloned. In every case
        /// Fall2 starts from Fall1. The result is true only for a new Softcool product with a
        /// context, after the context's Fall2 inputs have been preset.
        /// </summary>
        private bool ErzeugeTauscherObjekte(object quelle, bool vorbelegenFürDebugging)
        {
            bool istSoftcoolEinzelfall2Betrieb = false;

            if (quelle != null) //laden
            {
                string dateipfad = quelle as string;
                if (!String.IsNullOrEmpty(dateipfad))
                { // Laden eines Tauscherdatensatzes aus einem Dateipfad
                    m_Fall1Tauscher = HE.Deserialize(dateipfad);
                    m_Fall1Tauscher.Dateipfad = dateipfad;
                }
                else
                { // Laden eines Tauscherdatensatzes aus einem Produktdatenobjekt, z.B. Tauscherdatenbank.
                    HE tauscher = (HE)quelle;
                    m_Fall1Tauscher = UIUtilities.Clone(tauscher);                    
                    m_Fall1Tauscher.Dateipfad = tauscher.Dateipfad;
                }

                // Project data from the source overwrite the shared m_ProjektDaten, which is then
                // assigned back to both objects at the end.
                if (m_Fall1Tauscher.ProjektDaten != null)
                {
                    // Übernahme der Projektdaten
                    m_Fall1Tauscher.ProjektDaten.CopyTo(m_ProjektDaten);
                }
                 
                // Fall2 is cloned from the loaded object, then its sub type is set and the
                // Case2Field* inputs stored by KopierePartnerEingaben are moved back into its
                // Field properties, reversing what Speichern folded in.
                m_Fall2Tauscher = UIUtilities.Clone(m_Fall1Tauscher);

                m_Fall2Tauscher.SetzeUnterTyp(HoleUnterTyp(Fall.Fall2));
                m_Fall2Tauscher.Field7 = m_Fall1Tauscher.Case2Field7;
                m_Fall2Tauscher.Field8 = m_Fall1Tauscher.Case2Field8;
                m_Fall2Tauscher.Field10 = m_Fall1Tauscher.Case2Field10;
                m_Fall2Tauscher.Field11 = m_Fall1Tauscher.Case2Field11;
                m_Fall2Tauscher.Field12 = m_Fall1Tauscher.Case2Field12;
                m_Fall2Tauscher.Field13 = m_Fall1Tauscher.Case2Field13;
                m_Fall2Tauscher.Field14 = m_Fall1Tauscher.Case2Field14;
                m_Fall2Tauscher.Field15 = m_Fall1Tauscher.Case2Field15;

                // QtyEA and QtySA hold the saved quantity. Methode decides whether it is restored
                // as volume or as mass, and the unused pair is zeroed. Example: Massenstrom with
                // QtyEA 2.5 gives MasseFortluft 2.5 and VolumenFortluftEintritt 0. For undef all
                // four fields are zeroed.
                switch (m_Fall2Tauscher.Methode)
                {
                    case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
                    case AllgemeineTypen.VolumenstromTyp.EffektivesVolumen:
                    case AllgemeineTypen.VolumenstromTyp.NennVolumen:
                        m_Fall2Tauscher.VolumenFortluftEintritt = m_Fall2Tauscher.QtyEA;
                        m_Fall2Tauscher.VolumenAussenluftEintritt = m_Fall2Tauscher.QtySA;
                        m_Fall2Tauscher.MasseFortluft = 0;
                        m_Fall2Tauscher.MasseAussenluft = 0;
                        break;
                    case AllgemeineTypen.VolumenstromTyp.Massenstrom:
                        m_Fall2Tauscher.VolumenFortluftEintritt = 0;
                        m_Fall2Tauscher.VolumenAussenluftEintritt = 0;
                        m_Fall2Tauscher.MasseFortluft = m_Fall2Tauscher.QtyEA;
                        m_Fall2Tauscher.MasseAussenluft = m_Fall2Tauscher.QtySA;
                        break;
                    case AllgemeineTypen.VolumenstromTyp.undef:
                        m_Fall2Tauscher.VolumenFortluftEintritt = 0;
                        m_Fall2Tauscher.VolumenAussenluftEintritt = 0;
                        m_Fall2Tauscher.MasseFortluft = 0;
                        m_Fall2Tauscher.MasseAussenluft =0;
                        break;
                }

            }
            else  //neues Produkt werden
            {
                // For a new product, placeholder values are set before cloning so that Fall2
                // inherits them. The temperatures and relative humidities are overwritten below
                // from the preferences, while the absolute humidities and flows keep the
                // placeholders.
                m_Fall1Tauscher = new HE(HoleUnterTyp(Fall.Fall1));

                m_Fall1Tauscher.MasseAussenluft = -1.0;
                m_Fall1Tauscher.VolumenAussenluftEintritt = -1.0;
                m_Fall1Tauscher.VolumenFortluftEintritt = -1.0;
                m_Fall1Tauscher.MasseFortluft = -1.0;
                m_Fall1Tauscher.RLF11 = -1.0;
                m_Fall1Tauscher.t11 = -274.0;
                m_Fall1Tauscher.Feuchte11 = -1.0;
                m_Fall1Tauscher.Feuchte21 = -1.0;

                var doc = m_Fall1Tauscher.m_EingebettetesDokument;

                // Das eingebettete Dokument wird nicht mitgeklont und danach wiederhergestellt.
                m_Fall1Tauscher.m_EingebettetesDokument = null;
                // Fall2 receives its own sub type from HoleUnterTyp through this clone.
                m_Fall2Tauscher = m_Fall1Tauscher.Clone(HoleUnterTyp(Fall.Fall2));
                m_Fall1Tauscher.m_EingebettetesDokument = doc;
                // Winter preference values go to Fall1 and summer values to Fall2.
                // HoleVoreinstellungen decides where these values come from for each product type.
                Preferences p = HoleVoreinstellungen(m_Fall1Tauscher);
                m_Fall1Tauscher.t11 = p.WinterAbluftTemperatur;
                m_Fall1Tauscher.RLF11 = p.WinterAbluftRelativeFeuchte;
                m_Fall1Tauscher.t21 = p.WinterAussenluftTemperatur;
                m_Fall1Tauscher.RLF21 = p.WinterAussenluftRelativeFeuchte;
                m_Fall2Tauscher.t11 = p.SommerAbluftTemperatur;
                m_Fall2Tauscher.RLF11 = p.SommerAbluftRelativeFeuchte;
                m_Fall2Tauscher.t21 = p.SommerAussenluftTemperatur;
                m_Fall2Tauscher.RLF21 = p.SommerAussenluftRelativeFeuchte;

                // Flows are set to zero, and each absolute humidity is derived from its
                // temperature and relative humidity through the context's HX. This keeps the
                // context's Fall2 inputs consistent without copying anything from m_Fall2Tauscher.
                if (m_Fall1Tauscher.IstSoftcoolProdukt && m_Context != null)
                {
                    // Setzte Fall2, für Umschaltung in den 2-Fällebetrieb bei Softcool
                    m_Context.Fall2Tauscher.Abluft.Eintritt.Menge = 0;
                    m_Context.Fall2Tauscher.Aussenluft.Eintritt.Menge = 0;

                    m_Context.Fall2Tauscher.Abluft.Eintritt.Temperatur = p.SommerAbluftTemperatur;
                    m_Context.Fall2Tauscher.Abluft.Eintritt.RelativeFeuchte = p.SommerAbluftRelativeFeuchte;
                    m_Context.Fall2Tauscher.Abluft.Eintritt.AbsoluteFeuchte = m_Context.Fall2Tauscher.Umgebung.HX.FeuchteBerechnenAusTempUndRLF(p.SommerAbluftTemperatur, p.SommerAbluftRelativeFeuchte);

                    m_Context.Fall2Tauscher.Aussenluft.Eintritt.Temperatur = p.SommerAussenluftTemperatur;
                    m_Context.Fall2Tauscher.Aussenluft.Eintritt.RelativeFeuchte = p.SommerAussenluftRelativeFeuchte;
                    m_Context.Fall2Tauscher.Aussenluft.Eintritt.AbsoluteFeuchte = m_Context.Fall2Tauscher.Umgebung.HX.FeuchteBerechnenAusTempUndRLF(p.SommerAussenluftTemperatur, p.SommerAussenluftRelativeFeuchte);

                    istSoftcoolEinzelfall2Betrieb = true;
                }

                // Vapobloc takes Alu6205Poli and other products take Alu; any Softcool product is
                // then switched to AluminiumHydrophil. Every construction property set below is
                // mirrored from Fall1 to Fall2, so both cases describe the same unit.
                PlattentauscherTypen.Blockmaterial blockmaterial = m_Fall1Tauscher.IstVapoblocProdukt ? PlattentauscherTypen.Blockmaterial.Alu6205Poli : PlattentauscherTypen.Blockmaterial.Alu;
                if (m_Fall1Tauscher.IstSoftcoolProdukt)
                    blockmaterial = PlattentauscherTypen.Blockmaterial.AluminiumHydrophil;

                m_Fall1Tauscher.Blockmaterial = blockmaterial;
                m_Fall2Tauscher.Blockmaterial = m_Fall1Tauscher.Blockmaterial;
						// ZusätzlichAbgedichtet is true exactly for Softcool products.
						m_Fall1Tauscher.ZusätzlichAbgedichtet = m_Fall1Tauscher.IstSoftcoolProdukt;
                m_Fall2Tauscher.ZusätzlichAbgedichtet = m_Fall1Tauscher.ZusätzlichAbgedichtet;

                // Bypass settings are assigned only for Softcool products that are not datacenter
                // variants; all other products keep the values the HE constructor left.
                if (m_Fall1Tauscher.IstSoftcoolProdukt && !m_Fall1Tauscher.IstDatacenterSoftcoolProdukt)
                {
                    m_Fall1Tauscher.BypassTyp = BypassTypen.BypassTyp.BypassInAussenluft;
                    m_Fall2Tauscher.BypassTyp = m_Fall1Tauscher.BypassTyp;
                    m_Fall1Tauscher.BypassKlappenmaterial = BypassTypen.BypassKlappenmaterial.Alu;
                    m_Fall2Tauscher.BypassKlappenmaterial = m_Fall1Tauscher.BypassKlappenmaterial;
                }

                m_Fall1Tauscher.Gehäusetyp = PlattentauscherTypen.Gehäusetyp.Einbautyp;
                m_Fall2Tauscher.Gehäusetyp = m_Fall1Tauscher.Gehäusetyp;
                m_Fall1Tauscher.Plattenanordnung = PlattentauscherTypen.Plattenanordnung.Stehend;
                m_Fall2Tauscher.Plattenanordnung = m_Fall1Tauscher.Plattenanordnung;
                // The housing material depends only on IstSoftcoolProdukt. Baureihe AN and a null
                // Evbetotyp are the starting values for every new product.
                m_Fall1Tauscher.Gehäusematerial = m_Fall1Tauscher.IstSoftcoolProdukt ? PlattentauscherTypen.Gehäusematerial.VerzinktNecEvbeto : PlattentauscherTypen.Gehäusematerial.Verzinkt;
                m_Fall2Tauscher.Gehäusematerial = m_Fall1Tauscher.Gehäusematerial;
                m_Fall1Tauscher.Baureihe = PlattentauscherTypen.Baureihe.AN;
                m_Fall2Tauscher.Baureihe = m_Fall1Tauscher.Baureihe;
                m_Fall1Tauscher.Evbetotyp = null;
                m_Fall2Tauscher.Evbetotyp = m_Fall1Tauscher.Evbetotyp;
            }

            // The preset applies only to a new product; a load with the flag set ignores it. Width
            // and volume flows differ between Softcool and other products, and Baureihe is AN for
            // Softcool and CA otherwise.
            if (quelle == null && vorbelegenFürDebugging)
            {
                m_Fall1Tauscher.Plattenanordnung = PlattentauscherTypen.Plattenanordnung.Stehend;
                m_Fall2Tauscher.Plattenanordnung = m_Fall1Tauscher.Plattenanordnung;

                m_Fall1Tauscher.Gehäusetyp = PlattentauscherTypen.Gehäusetyp.Einbautyp;
                m_Fall2Tauscher.Gehäusetyp = m_Fall1Tauscher.Gehäusetyp;

                if (m_Fall1Tauscher.IstSoftcoolProdukt)
                {
                    m_Fall1Tauscher.Evbetotyp = "2020.12";
                    m_Fall2Tauscher.Evbetotyp = m_Fall1Tauscher.Evbetotyp;
                    m_Fall1Tauscher.SoftcoolBauform = PlattentauscherTypen.SoftcoolBauform.BauformA;
                    m_Fall2Tauscher.SoftcoolBauform = m_Fall1Tauscher.SoftcoolBauform;
                    m_Fall1Tauscher.Width = 1500;
                    m_Fall2Tauscher.Width = m_Fall1Tauscher.Width;
                    m_Fall1Tauscher.VolumenFortluftEintritt = 11000;
                    m_Fall2Tauscher.VolumenFortluftEintritt = m_Fall1Tauscher.VolumenFortluftEintritt;
                    m_Fall1Tauscher.VolumenAussenluftEintritt = 11000;
                    m_Fall2Tauscher.VolumenAussenluftEintritt = m_Fall1Tauscher.VolumenAussenluftEintritt;
                }
                else
                {
                    m_Fall1Tauscher.Evbetotyp = "1515.06";
                    m_Fall2Tauscher.Evbetotyp = m_Fall1Tauscher.Evbetotyp;
                    m_Fall1Tauscher.Width = 1000;
                    m_Fall2Tauscher.Width = m_Fall1Tauscher.Width;
                    m_Fall1Tauscher.VolumenFortluftEintritt = 4250;
                    m_Fall2Tauscher.VolumenFortluftEintritt = m_Fall1Tauscher.VolumenFortluftEintritt;
                    m_Fall1Tauscher.VolumenAussenluftEintritt = 4250;
                    m_Fall2Tauscher.VolumenAussenluftEintritt = m_Fall1Tauscher.VolumenAussenluftEintritt;
                }

                if (m_Fall1Tauscher.IstSoftcoolProdukt)
                    m_Fall1Tauscher.Baureihe = PlattentauscherTypen.Baureihe.AN;
                else
                    m_Fall1Tauscher.Baureihe = PlattentauscherTypen.Baureihe.CA;

                m_Fall2Tauscher.Baureihe = m_Fall1Tauscher.Baureihe;
                m_Fall1Tauscher.Methode = AllgemeineTypen.VolumenstromTyp.NennVolumen;
                m_Fall2Tauscher.Methode = m_Fall1Tauscher.Methode;
                // For non-datacenter products both cases start with exhaust air at 20 and 40, and
                // Fall2 then gets the cooling values when it is in Softcool cooling mode. Fall1's
                // outdoor air keeps the preference values. The datacenter values equal those that
                // HoleVoreinstellungen returns.
                if (!m_Fall1Tauscher.IstDatacenterSoftcoolProdukt)
                {
                    m_Fall1Tauscher.t11 = 20;
                    m_Fall2Tauscher.t11 = 20;
                    m_Fall1Tauscher.RLF11 = 40;
                    m_Fall2Tauscher.RLF11 = 40;
                    if (m_Fall2Tauscher.IstSoftcoolKühlBetrieb)
                    {
                        m_Fall2Tauscher.t11 = 26;
                        m_Fall2Tauscher.RLF11 = 50;
                        m_Fall2Tauscher.t21 = 32;
                        m_Fall2Tauscher.RLF21 = 40;
                    }
                }
                else
                {
                    m_Fall1Tauscher.t11 = -12;
                    m_Fall1Tauscher.RLF11 = 90;
                    m_Fall1Tauscher.t21 = 36;
                    m_Fall1Tauscher.RLF21 = 35;
                    m_Fall2Tauscher.t11 = 31;
                    m_Fall2Tauscher.RLF11 = 40;
                    m_Fall2Tauscher.t21 = 36;
                    m_Fall2Tauscher.RLF21 = 35;
                }
            }

            // Both objects share the same ProjektDaten instance, so a change made through either
            // one is visible to the other and to this class.
            m_Fall1Tauscher.ProjektDaten = m_ProjektDaten;
            m_Fall2Tauscher.ProjektDaten = m_ProjektDaten;

            // This rebinding keeps an existing control from calculating on the objects that were
            // just replaced.
            if (m_ProduktControl != null)
            {
                ((PlattentauscherControl)m_ProduktControl).SetzeTauscher(m_Fall1Tauscher, m_Fall2Tauscher);
            }

            return istSoftcoolEinzelfall2Betrieb;
        }

        /// <summary>
        /// Maps the description type and the case to a sub type. The two Softcool descriptions give
        /// one sub type for Fall1 and another for every other case. Vapobloc uses the same sub type
        /// for both cases, and any other description falls back to Standard.
        /// </summary>
        private PlattentauscherTypen.PlattentauscherUnterTyp HoleUnterTyp(Fall fall)
        {
            if (this.ProduktBeschreibung is SoftcoolProduktBeschreibung)
            {
                if (fall == Fall.Fall1)
                {
                    return PlattentauscherTypen.PlattentauscherUnterTyp.SoftcoolWRG;
                }
                else
                {
                    return PlattentauscherTypen.PlattentauscherUnterTyp.SoftcoolKühlBetrieb;
                }
            }
            else if (this.ProduktBeschreibung is VapoblocProduktBeschreibung)
            {
                return PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc;
            }
            else if (this.ProduktBeschreibung is SoftcoolDatacenterProduktBeschreibung)
            {
                if (fall == Fall.Fall1)
                {
                    return PlattentauscherTypen.PlattentauscherUnterTyp.SoftcoolDatacenterWRG;
                }
                else
                {
                    return PlattentauscherTypen.PlattentauscherUnterTyp.SoftcoolDatacenterKühlBetrieb;
                }
            }
            else
            {
                return PlattentauscherTypen.PlattentauscherUnterTyp.Standard;
            }
        }

        /// <summary>
        /// For Softcool, the cooling rows belong to Fall2; efficiency, heat recovery,
        /// LeistungsEffizienz and Kondensation rows belong to Fall1; everything else to both cases.
        /// For every other product, each row is assigned to both cases.
        /// </summary>
        public Fall HoleErgebnisZeilenFälle(ErgebnisZeile zeile)
        {
            if (m_Fall1Tauscher.IstSoftcoolProdukt)
            {
                switch (zeile)
                {
                    case ErgebnisZeile.AussenluftAbkühlung:
                    case ErgebnisZeile.Wasserbedarf:
                    case ErgebnisZeile.UmluftAbkühlung:
                        return Fall.Fall2;
                    case ErgebnisZeile.LeistungsEffizienz:
                    case ErgebnisZeile.SensibleEffektivitätTrocken:
                    case ErgebnisZeile.SensibleEffektivitätFeucht:
                    case ErgebnisZeile.SensibleEffektivität:
                    case ErgebnisZeile.LatenteEffektivität:
                    case ErgebnisZeile.RückwärmezahlTrocken:
                    case ErgebnisZeile.RückwärmezahlFeucht:
                    case ErgebnisZeile.Rückwärmezahl:
                    case ErgebnisZeile.Rückfeuchtzahl:
                    case ErgebnisZeile.Kondensation:
                        return Fall.Fall1;
                    default:
                        return Fall.Beide;
                }
            }
            else
            {
                return Fall.Beide;
            }
        }

        /// <summary>
        /// Copies the partner case's Field7, Field8 and Field10 to Field15 into the target's
        /// Case2Field* properties. Only those properties change, so the source keeps its values.
        /// </summary>
        private static void KopierePartnerEingaben(HE zielTauscher, HE quellTauscher)
        {
            zielTauscher.Case2Field7 = quellTauscher.Field7;
            zielTauscher.Case2Field8 = quellTauscher.Field8;
            zielTauscher.Case2Field10 = quellTauscher.Field10;
            zielTauscher.Case2Field11 = quellTauscher.Field11;
            zielTauscher.Case2Field12 = quellTauscher.Field12;
            zielTauscher.Case2Field13 = quellTauscher.Field13;
            zielTauscher.Case2Field14 = quellTauscher.Field14;
            zielTauscher.Case2Field15 = quellTauscher.Field15;
        }

        #endregion

        #region IServiceProvider Members

        /// <summary>
        /// The min/max service depends on the description: both Softcool descriptions get
        /// SoftcoolEintrittMinMaxWerte, and every other product gets the default. A request for any
        /// type this instance is assignable to, such as IProdukt, IFallDarstellungen or object,
        /// returns this; anything else yields null.
        /// </summary>
        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(IProduktEintrittMinMaxWerte))
            {
                if (this.ProduktBeschreibung is SoftcoolProduktBeschreibung)
                {
                    return new SoftcoolEintrittMinMaxWerte();
                }
                else if (this.ProduktBeschreibung is SoftcoolDatacenterProduktBeschreibung)
                {
                    return new SoftcoolEintrittMinMaxWerte();
                }
                else
                {
                    return new DefaultEintrittMinMaxWerte();
                }
            }
            else if (serviceType.IsInstanceOfType(this))
            {
                return this;
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Datacenter Softcool gets fixed values built here, other Softcool products get a fresh
        /// Preferences with its own defaults, and all other products get the shared
        /// AllgemeineParameter.Einstellungen. ErzeugeTauscherObjekte only reads the result.
        /// </summary>
        private static Preferences HoleVoreinstellungen(HE tauscher)
        {
            if (tauscher.IstSoftcoolProdukt)
            {
                if (tauscher.IstDatacenterSoftcoolProdukt)
                {
                    Preferences voreinstellungen = new Preferences();
                    voreinstellungen.WinterAussenluftTemperatur = 36;
                    voreinstellungen.WinterAussenluftRelativeFeuchte = 35;
                    voreinstellungen.WinterAbluftTemperatur = -12;
                    voreinstellungen.WinterAbluftRelativeFeuchte = 90;
                    voreinstellungen.SommerAussenluftTemperatur = 36;
                    voreinstellungen.SommerAussenluftRelativeFeuchte = 35;
                    voreinstellungen.SommerAbluftTemperatur = 31;
                    voreinstellungen.SommerAbluftRelativeFeuchte = 40;

                    return voreinstellungen;
                }
                else
                    return new Preferences();
            }
            else
            {
                return AllgemeineParameter.Einstellungen;
            }
        }
    }
}
