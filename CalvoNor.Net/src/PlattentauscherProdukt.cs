/*
 * Builds and keeps two HE objects, one per Fall, and exposes them to the rest of the program
 * through IProdukt, IFallDarstellungen and IServiceProvider. Initialize and both Laden overloads
 * go through ErzeugeTauscherObjekte, which fills Fall1 from defaults, from a file path or from
 * another data object. It then derives Fall2 from Fall1, carrying Fall2's own inputs across in the
 * Case2Field values. SchreibeTauscherParameter pushes inlet values from a TauscherParameter into
 * the chosen HE, and LeseTauscherParameter copies inlet values and, once a solution exists, outlet
 * and result values back. A lazily created PlattentauscherControl works on the same two HE
 * instances. Almost every member reads m_Fall1Tauscher, so Initialize or Laden must run before
 * anything else.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using static CalvoNor.Net.AllgemeineTypen;
using static CalvoNor.Net.PlattentauscherTypen;

namespace CalvoNor.Net
{
    /// <summary>
    /// Result rows, case labels, presets and services all branch on the product flags of the Fall1
    /// HE (IstSoftcoolProdukt, IstDatacenterSoftcoolProdukt, IstVapoblocProdukt) or on the type of
    /// the product description. The environment mode also affects which flow types are offered.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
    sealed class PlattentauscherProdukt : IProdukt, IFallDarstellungen,IServiceProvider
    {
        /// <summary>
        /// Null until HoleProduktControl first runs. ErzeugeTauscherObjekte hands replacement HE
        /// objects to it only when it already exists; a control created later picks up the current
        /// pair directly.
        /// </summary>
        private IProduktControl m_ProduktControl;
        /// <summary>
        /// Its product flags drive nearly every branch in this class. It is the only object that
        /// Speichern serializes, and Fall2's inputs travel inside it as Case2Field values.
        /// </summary>
        private HE m_Fall1Tauscher;
        /// <summary>
        /// Rebuilt from a clone of Fall1 on every load, with the Fall2 subtype and Fall2 inputs
        /// restored from Fall1's Case2Field values.
        /// </summary>
        private HE m_Fall2Tauscher;
        /// <summary>
        /// One instance shared by both HE objects. Loaded project data is copied into it, so the
        /// instance itself is never replaced.
        /// </summary>
        private ProjektDaten m_ProjektDaten;
        /// <summary>
        /// May be null; HoleDatenObjekt and the default-building path check for that.
        /// ErgebnisZeilen, Speichern and ErzeugeTauscherDrucker use it directly and need a context
        /// to be set.
        /// </summary>
        private IProduktContext m_Context;
        /// <summary>
        /// Decides the offered flow types and, in the debugging presets, the Methode of both cases.
        /// </summary>
        private EnvironmentMode m_EnvironmentMode;

        /// <summary>
        /// Both events have empty accessors: subscribing stores nothing, so this class never
        /// invokes any handler for row or outlet-type changes.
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

        /// <summary>
        /// Only the description is stored here. The HE objects, context and mode stay unset until
        /// Initialize runs.
        /// </summary>
        public PlattentauscherProdukt(IProduktbeschreibung produktBeschreibung)
        {
            ProduktBeschreibung = produktBeschreibung;
        }

        /// <summary>
        /// Softcool products get labels from TextService. The Datacenter variant gets three texts
        /// (season, Umluft, Aussenluft), the other Softcool variant gets one. Every Fall other than
        /// Fall1 (Fall2, Beide, undef) takes the summer/cooling branch. Non-Softcool products
        /// delegate to a fresh DefaultFallDarstellungen.
        /// </summary>
        public IFallDarstellung HoleFallDarstellung(Fall fall)
        {
            if (m_Fall1Tauscher.IstSoftcoolProdukt)
            {

                if (fall == Fall.Fall1)
                {
                    if (m_Fall1Tauscher.IstDatacenterSoftcoolProdukt)
                    {
                        return new DefaultFallDarstellungen.DefaultFallDarstellung(TextService.Get("Plattentauscher.Ausdruck.WinterBetrieb"), TextService.Get("Plattentauscher.Ausdruck.DatacenterUmluft"), TextService.Get("Plattentauscher.Ausdruck.DatacenterAussenluft"));
                    }
                    else
                    {
                        return new DefaultFallDarstellungen.DefaultFallDarstellung(TextService.Get("Plattentauscher.Ausdruck.WRGBetrieb"));
                    }
                }
                else
                {
                    if (m_Fall1Tauscher.IstDatacenterSoftcoolProdukt)
                    {
                        return new DefaultFallDarstellungen.DefaultFallDarstellung(TextService.Get("Plattentauscher.Ausdruck.SommerBetrieb"), TextService.Get("Plattentauscher.Ausdruck.DatacenterUmluft"), TextService.Get("Plattentauscher.Ausdruck.DatacenterAussenluft"));
                    }
                    else
                    {
                        return new DefaultFallDarstellungen.DefaultFallDarstellung(TextService.Get("Plattentauscher.Ausdruck.KühlBetrieb"));
                    }
                }
            }
            else
            {
                return ((IFallDarstellungen)new DefaultFallDarstellungen()).HoleFallDarstellung(fall);
            }
        }

        public IProduktbeschreibung ProduktBeschreibung
        {
            get; private set;
        }
        /// <summary>
        /// Mode, context and project data are stored before the objects are built because the
        /// default path reads m_Context and assigns m_ProjektDaten to both HE objects. The result
        /// is true only when Softcool summer presets were written into the context's Fall2
        /// parameters.
        /// </summary>
        public bool Initialize(EnvironmentMode environmentMode, IProduktContext context, ProjektDaten projektDaten)
        {
            m_EnvironmentMode = environmentMode;
            m_Context = context;
            m_ProjektDaten = projektDaten;
            return ErzeugeTauscherObjekte(null, false);
        }

        public IEnumerable<ErgebnisZeilenBeschreibung> ErgebnisZeilen
        {
            get
            {
                // Starts from every ErgebnisZeile value in declaration order and removes rows that
                // do not apply. List.Remove deletes the first match and silently does nothing if
                // the value is already gone, so the overlapping removals below are harmless.
                var ergebnisZeilen = (ErgebnisZeile[])Enum.GetValues(typeof(ErgebnisZeile));

                var zeilen = new List<ErgebnisZeile>(ergebnisZeilen);

                // Vapobloc keeps the plain sensible/latent effectiveness and Rückfeuchtzahl rows
                // and drops the wet/dry variants. Rückwärmezahl is removed in both branches, so it
                // is never offered.
                if (!m_Fall1Tauscher.IstVapoblocProdukt)
                {
                    zeilen.Remove(ErgebnisZeile.LatenteEffektivität);
                    zeilen.Remove(ErgebnisZeile.Rückfeuchtzahl);
                    zeilen.Remove(ErgebnisZeile.Rückwärmezahl);
                    zeilen.Remove(ErgebnisZeile.SensibleEffektivität);
                }
                else
                {
                    zeilen.Remove(ErgebnisZeile.SensibleEffektivitätFeucht);
                    zeilen.Remove(ErgebnisZeile.SensibleEffektivitätTrocken);
                    zeilen.Remove(ErgebnisZeile.RückwärmezahlFeucht);
                    zeilen.Remove(ErgebnisZeile.Rückwärmezahl);
                }

                // Removed for every product, whatever the flags.
                zeilen.Remove(ErgebnisZeile.LeistungsEffizienz);

                // Non-Softcool products lose all cooling and water rows. Datacenter Softcool keeps
                // UmluftAbkühlung and the temperature efficiencies but drops the wet/dry
                // Rückwärmezahl rows. Other Softcool keeps AussenluftAbkühlung instead.
                if (!m_Fall1Tauscher.IstSoftcoolProdukt)
                {
                    zeilen.Remove(ErgebnisZeile.AussenluftAbkühlung);
                    zeilen.Remove(ErgebnisZeile.UmluftAbkühlung);
                    zeilen.Remove(ErgebnisZeile.Wasserbedarf);
                    zeilen.Remove(ErgebnisZeile.TempWirkungsgradTrocken);
                    zeilen.Remove(ErgebnisZeile.TempWirkungsgradFeucht);

                }
                else
                {
                    if (m_Fall1Tauscher.IstDatacenterSoftcoolProdukt)
                    {
                        zeilen.Remove(ErgebnisZeile.AussenluftAbkühlung);
                        zeilen.Remove(ErgebnisZeile.RückwärmezahlTrocken);
                        zeilen.Remove(ErgebnisZeile.RückwärmezahlFeucht);
                    }
                    else
                    {
                        zeilen.Remove(ErgebnisZeile.UmluftAbkühlung);
                        zeilen.Remove(ErgebnisZeile.TempWirkungsgradTrocken);
                        zeilen.Remove(ErgebnisZeile.TempWirkungsgradFeucht);
                    }
                   
                }

                // Exactly one of the two pressure-loss rows survives, chosen by the context's
                // current flow type. This getter therefore needs m_Context to be non-null.
                if (UIUtilities.IstVolumentstromMitStandardDruckverlust(m_Context.VolumenstromTyp))
                {
                    zeilen.Remove(ErgebnisZeile.Druckverlust);
                }
                else
                {
                    zeilen.Remove(ErgebnisZeile.StandardDruckverlust);
                }


                // The list is rebuilt on each read. Each remaining row is paired with the case it
                // belongs to, e.g. Wasserbedarf for Softcool gets Fall.Fall2 and Druckverlust gets
                // Fall.Beide.
                var list=new List<ErgebnisZeilenBeschreibung>();

                foreach (var zeile in zeilen)
                {
                    list.Add(new ErgebnisZeilenBeschreibung(zeile, HoleErgebnisZeilenFälle(zeile)));
                }

                return list;
            }
        }

        /// <summary>
        /// Any mode other than AHRI or Standard yields an empty list.
        /// </summary>
        public IEnumerable<VolumenstromTyp> HoleUnterstützteLuftströme()
        {
            List<VolumenstromTyp> list=new List<VolumenstromTyp>();

            // AHRI offers only standard volume and Standard three flow types.
            if (m_EnvironmentMode == EnvironmentMode.AHRI)
            {
                list.Add(VolumenstromTyp.StandardVolumen);
            }

            if (m_EnvironmentMode == EnvironmentMode.Standard)
            {
                list.Add(VolumenstromTyp.EffektivesVolumen);
                list.Add(VolumenstromTyp.Massenstrom);
                list.Add(VolumenstromTyp.NennVolumen);
            }

            return list;
        }



        public string Dateipfad
        {
            get
            {
                // Reads Fall1 only; Speichern and LöscheDateipfad keep both HE paths equal.
                return m_Fall1Tauscher.Dateipfad;
            }
        }

        public AustrittsAngabeTyp AustrittsAngabeTyp
        {
            get
            {
                // Vapobloc products report outlet values as Trocken, all others as Normal. The
                // matching change event is never raised because its accessors are empty.
                if (m_Fall1Tauscher.IstVapoblocProdukt)
                {
                    return AustrittsAngabeTyp.Trocken;
                }

                return AustrittsAngabeTyp.Normal;
            }

        }

        public IProduktDatenObjekt HoleDatenObjekt(Boolean klonen)
        {
            // Without klonen the live Fall1 object is returned. KopierePartnerEingaben and the
            // product-type fallback below then change m_Fall1Tauscher itself, not a copy.
            var tauscher = klonen ? m_Fall1Tauscher.Clone() : m_Fall1Tauscher;

            if (klonen && m_Context != null)
            {
                // Takes the product type from Fall1 and falls back to Fall2 when Fall1's is empty.
                // The embedded document is created only if at least one case was calculated
                // successfully and cleared otherwise, so a clone never carries an old document for
                // an unsolved product.
                tauscher.InternalProduktTyp = !String.IsNullOrEmpty(m_Fall1Tauscher.GetProduktTyp()) ? m_Fall1Tauscher.GetProduktTyp() : m_Fall2Tauscher.GetProduktTyp();
                if(HoleProduktControl().IstFall2Erfolgreich || HoleProduktControl().IstFall1Erfolgreich)
                {
                    tauscher.m_EingebettetesDokument = m_Context.ErzeugeEingebettetesDokument();
                }
                else
                {
                    tauscher.m_EingebettetesDokument = null;
                }

                tauscher.m_ApplikationsVersion = AppUpdaterUtilities.GetApplicationVersion().ToString();
            }

            // Writes Fall2's inputs into the Case2 fields of the returned object, so that one
            // object carries both cases. ErzeugeTauscherObjekte unpacks them again when this
            // object is loaded.
            KopierePartnerEingaben(tauscher, m_Fall2Tauscher);

            // With no product type stored, a calculation for Fall.undef is started to obtain one.
            // Any exception is swallowed so the object is still returned. The type is then read
            // again, Fall1 first and Fall2 as fallback, and may remain empty if the calculation
            // produced none. This may also create the control as a side effect.
            if (String.IsNullOrEmpty(tauscher.InternalProduktTyp) && String.IsNullOrEmpty(tauscher.ProduktTyp))
            {
                try
                {

                    HoleProduktControl().BerechneWerte(Fall.undef, true);
                }
                catch (Exception)
                {
                }
                tauscher.InternalProduktTyp = !String.IsNullOrEmpty(m_Fall1Tauscher.GetProduktTyp()) ? m_Fall1Tauscher.GetProduktTyp() : m_Fall2Tauscher.GetProduktTyp(); ;
            }

            return tauscher;
        }

        public void Speichern(string dateipfad)
        {
            // Both paths are set so Dateipfad, which reads Fall1, and any later clone agree.
            m_Fall1Tauscher.Dateipfad = dateipfad;
            m_Fall2Tauscher.Dateipfad = dateipfad;

            // Only Fall1 is serialized, so Fall2's inputs are folded into its Case2 fields first.
            // The embedded document and application version are refreshed on every save. An empty
            // product type on Fall1 is filled from Fall2. This needs m_Context to be non-null.
            KopierePartnerEingaben(m_Fall1Tauscher, m_Fall2Tauscher);
            m_Fall1Tauscher.m_EingebettetesDokument = m_Context.ErzeugeEingebettetesDokument();
            m_Fall1Tauscher.m_ApplikationsVersion = AppUpdaterUtilities.GetApplicationVersion().ToString();
            m_Fall1Tauscher.InternalProduktTyp = String.IsNullOrEmpty(m_Fall1Tauscher.InternalProduktTyp) ? m_Fall2Tauscher.InternalProduktTyp : m_Fall1Tauscher.InternalProduktTyp;
            HE.Serialize(m_Fall1Tauscher, dateipfad);
        }

        public void LöscheDateipfad()
        {
            // Clears both so neither case keeps a stale path; Dateipfad then returns null.
            m_Fall1Tauscher.Dateipfad = null;
            m_Fall2Tauscher.Dateipfad = null;
        }

        public void Laden(string dateiPfad, bool vorbelegenFürDebugging)
        {
            // A non-empty path is deserialized. A null path builds defaults, and only then can
            // vorbelegenFürDebugging take effect. The changed flag from ErzeugeTauscherObjekte is
            // discarded here.
            ErzeugeTauscherObjekte(dateiPfad, vorbelegenFürDebugging);
        }

        public void Laden(IProduktDatenObjekt datenObjekt)
        {
            // The data object is cast to HE and cloned, so later edits do not reach the caller's
            // object. A null object falls into the default-building path.
            ErzeugeTauscherObjekte(datenObjekt, false);
        }

        public void SchreibeTauscherParameter(Fall fall, TauscherParameter parameter)
        {
            // Only Fall.Fall1 targets the Fall1 HE; Fall2, Beide and undef all write into the
            // Fall2 HE.
            if (fall == Fall.Fall1)
            {
                SchreibeTauscherParameter(parameter, m_Fall1Tauscher);
            }
            else
            {
                SchreibeTauscherParameter(parameter, m_Fall2Tauscher);
            }
        }

        public void LeseTauscherParameter(Fall fall, TauscherParameter parameter, bool eintrittsParameterEinschliessen)
        {
            HE tauscher;

            // Here the split is the other way round: only Fall.Fall2 reads the Fall2 HE, and every
            // other value reads Fall1.
            if (fall == Fall.Fall2)
            {
                tauscher = m_Fall2Tauscher;
            }
            else
            {
                tauscher = m_Fall1Tauscher;
            }

            // Inlet values are read only for exactly Fall1 or Fall2; Beide or undef skip them even
            // when the flag is set. Reading inlets also writes recalculated enthalpies back into
            // the HE.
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


            // Without a solution only the inlet values (if requested) are filled. All outlet and
            // result fields of the parameter keep whatever they held before.
            if (!tauscher.HatLösung)
            {
                return;
            }

            LeseTauscherParameter(parameter, tauscher);
        }

        /// <summary>
        /// Copies one HE solution into the parameter. Most values come from Lösung, some directly
        /// from the HE (masses, wet-bulb temperatures, ratios, standard pressure loss). The caller
        /// guarantees that a solution exists.
        /// </summary>
        private void LeseTauscherParameter(TauscherParameter parameter, HE tauscher)
        {
            var lösung = tauscher.Lösung;

            parameter.Abluft.Eintritt.Volumenstrom = lösung.VEAIn;
            parameter.Abluft.Eintritt.Dichte = lösung.dEAIn;
            parameter.Abluft.Eintritt.Massenstrom = tauscher.MasseFortluft;


            parameter.Aussenluft.Eintritt.Volumenstrom = lösung.VSAIn;
            parameter.Aussenluft.Eintritt.Dichte = lösung.dSAIn;
            parameter.Aussenluft.Eintritt.Massenstrom = tauscher.MasseAussenluft;

            parameter.Abluft.Austritt.Volumenstrom = lösung.VEAOut;
            parameter.Abluft.Austritt.Dichte = lösung.dEAOut;
            parameter.Abluft.Austritt.Massenstrom = lösung.mEA;

            // In Softcool cooling mode the exhaust outlet state is set to NaN instead of the
            // solution values, so no number is passed on for it. Volume, density and mass flow are
            // still copied above.
            if (tauscher.IstSoftcoolKühlBetrieb)
            {
                parameter.Abluft.Austritt.Temperatur = Double.NaN;
                parameter.Abluft.Austritt.RelativeFeuchte = Double.NaN;
                parameter.Abluft.Austritt.AbsoluteFeuchte = Double.NaN;
                parameter.Abluft.Austritt.Enthalpie = Double.NaN;
                parameter.Abluft.Austritt.FeuchtTemperatur = Double.NaN;
            }
            else
            {
                parameter.Abluft.Austritt.Temperatur = lösung.TEAOut;
                parameter.Abluft.Austritt.RelativeFeuchte = lösung.rHEAOut;
                parameter.Abluft.Austritt.AbsoluteFeuchte = lösung.aHEAOut;
                parameter.Abluft.Austritt.Enthalpie = lösung.EntEAOut;
                parameter.Abluft.Austritt.FeuchtTemperatur = tauscher.FeuchtTemperatur12;
            }



            parameter.Aussenluft.Austritt.Volumenstrom = lösung.VSAOut;
            parameter.Aussenluft.Austritt.Dichte = lösung.dSAOut;
            parameter.Aussenluft.Austritt.Massenstrom = lösung.mSA;
            parameter.Aussenluft.Austritt.Temperatur = lösung.TSAOut;
            parameter.Aussenluft.Austritt.RelativeFeuchte = lösung.rHSAOut;
            parameter.Aussenluft.Austritt.AbsoluteFeuchte = lösung.aHSAOut;
            parameter.Aussenluft.Austritt.Enthalpie = lösung.EntSAOut;
            parameter.Aussenluft.Austritt.FeuchtTemperatur = tauscher.FeuchtTemperatur22;

            // The ratio results are fixed at -1 on the exhaust side. Only the outdoor-air side
            // carries the real values from the HE.
            parameter.Abluft.Ergebnis.RückwärmezahlFeucht = -1;
            parameter.Abluft.Ergebnis.RückwärmezahlTrocken =-1;
            parameter.Abluft.Ergebnis.Rückfeuchtzahl = -1;
            parameter.Abluft.Ergebnis.Druckverlust = lösung.pVEA;
            parameter.Abluft.Ergebnis.StandardDruckverlust = tauscher.StandardDruckverlustAbluft;
            parameter.Abluft.Ergebnis.Leistung = lösung.PowerDry;
            parameter.Abluft.Ergebnis.Geschwindigkeit = lösung.vEA;
            // Condensation is placed on one side only. Cooling devices report it on the
            // outdoor-air side and all others on the exhaust side, with 0 on the opposite side.
            parameter.Abluft.Ergebnis.Kondensation = PlattentauscherBerechnungen.IstKühlgerät(tauscher) ? 0 : lösung.Cond;

            parameter.Aussenluft.Ergebnis.RückwärmezahlFeucht = tauscher.RWZ_AUL_Feucht;
            parameter.Aussenluft.Ergebnis.RückwärmezahlTrocken = tauscher.RWZ_AUL_Trocken;
            parameter.Aussenluft.Ergebnis.Rückfeuchtzahl = tauscher.RFZ_AUL;
            parameter.Aussenluft.Ergebnis.Druckverlust = lösung.pVSA;
            parameter.Aussenluft.Ergebnis.StandardDruckverlust = tauscher.StandardDruckverlustAussenluft;
            parameter.Aussenluft.Ergebnis.Leistung = lösung.Power;
            parameter.Aussenluft.Ergebnis.Geschwindigkeit = lösung.vSA;
            parameter.Aussenluft.Ergebnis.Kondensation = PlattentauscherBerechnungen.IstKühlgerät(tauscher) ? lösung.Cond : 0;
            // Effectiveness values are scaled from fractions to percent, e.g. a solution value of
            // 0.72 becomes 72. LatenteEffektivität is scaled the same way but taken from the HE
            // rather than from Lösung.
            parameter.Aussenluft.Ergebnis.TotalEffektivität = lösung.TotalEffektivität * 100;
            parameter.Aussenluft.Ergebnis.SensibleEffektivitätTrocken = lösung.SensibleEffektivitätTrocken * 100;
            parameter.Aussenluft.Ergebnis.SensibleEffektivitätFeucht= lösung.SensibleEffektivitätFeucht * 100;
            parameter.Aussenluft.Ergebnis.LatenteEffektivität = tauscher.LatenteEffektivität * 100;
            parameter.Aussenluft.Ergebnis.HKlasse = lösung.HKlasse13053;
            parameter.Aussenluft.Ergebnis.LeistungsEffizienz = tauscher.LeistungsEffizienzEN13053;
            parameter.Aussenluft.Ergebnis.IstErp2018Erfüllt = lösung.IstErp2018Erfüllt;
            parameter.Aussenluft.Ergebnis.ThermischeEffizienzErp2018 = lösung.ThermischeEffizienzErp2018;

            parameter.Aussenluft.Ergebnis.DruckverlusterhöhungAbsolut = tauscher.DruckverlustErhöhungAbsolut;
            parameter.Aussenluft.Ergebnis.DruckverlusterhöhungProzent = tauscher.DruckverlustErhöhungProzent;

            parameter.Aussenluft.Ergebnis.DichtigkeitEATR = tauscher.DichtigkeitEATR;
            parameter.Aussenluft.Ergebnis.DichtigkeitOACF = tauscher.DichtigkeitOACF;

            parameter.Aussenluft.Ergebnis.NettoZuluftVolumen = tauscher.NettoZuluftVolumen;

            // Cooling and water-demand results are written only in Softcool cooling mode;
            // otherwise those fields keep earlier values.
            if (tauscher.IstSoftcoolKühlBetrieb)
            {
                parameter.Aussenluft.Ergebnis.AussenluftAbkühlung = tauscher.AussenluftAbkühlung;
                parameter.Abluft.Ergebnis.Wasserbedarf = tauscher.Wasserbedarf;
            }


        }

        /// <summary>
        /// Created once and then reused. The mode, context and HE objects passed in are those held
        /// at the first call, and later HE replacements reach it through SetzeTauscher.
        /// </summary>
        public IProduktControl HoleProduktControl()
        {
            if (m_ProduktControl == null)
            {
                m_ProduktControl = new PlattentauscherControl(m_EnvironmentMode, m_Context, m_Fall1Tauscher,m_Fall2Tauscher);
            }


            return m_ProduktControl;
        }

        public TauscherDrucker ErzeugeTauscherDrucker()
        {
            TauscherParameter fall1;
            TauscherParameter fall2;

            // A case that did not calculate successfully contributes neither its context
            // parameters nor its HE, so the printer receives null for that case.
            if (HoleProduktControl().IstFall1Erfolgreich)
            {
                fall1 = m_Context.Fall1Tauscher;
            }
            else
            {
                fall1 = null;
            }

            if (HoleProduktControl().IstFall2Erfolgreich)
            {
                fall2 = m_Context.Fall2Tauscher;
            }
            else
            {
                fall2 = null;
            }

            HE fall1Tauscher;
            HE fall2Tauscher;

            if (HoleProduktControl().IstFall1Erfolgreich)
            {
                fall1Tauscher = m_Fall1Tauscher;
            }
            else
            {
                fall1Tauscher = null;
            }

            if (HoleProduktControl().IstFall2Erfolgreich)
            {
                fall2Tauscher = m_Fall2Tauscher;
            }
            else
            {
                fall2Tauscher = null;
            }

            // A database identifier from the context wins. If it is empty, one is built from the
            // first available HE's PreisFaktorenKennung and the price version. Invariant culture
            // keeps a decimal point in the version whatever the UI culture is.
            string kennung = m_Context.DatenbankKennung;


            if (String.IsNullOrEmpty(kennung))
            {
                //Kennung aus unten berechneter ermitteln

                var tauscher= fall1Tauscher ?? fall2Tauscher;

                if (tauscher != null)
                {
                    var winpolyPreiseVersion = "F000-" + PWTPreise.Version.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    kennung = tauscher.PreisFaktorenKennung + " " + winpolyPreiseVersion;
                }
            }


            // The technical-constants version is always put in front. Example: empty context
            // identifier, PreisFaktorenKennung "X", price version 3 and technical version 5 give
            // "TK-5 X F000-3". With both cases failed and no identifier the result is just "TK-5".
            var technischerKennung = "TK-" + PWTTechnischeKonstanten.Version.ToString(CultureInfo.InvariantCulture);
            //Ergänze Kennung um Technische Konstanten
            if (String.IsNullOrEmpty(kennung))
            {
                kennung = technischerKennung;
            }
            else
            {
                kennung = technischerKennung+ " " + kennung;
            }

            var tauscherTitel = TextService.Get(ProduktBeschreibung.NameId);

            // A Vapobloc HE in either successful case replaces the title from the product
            // description.
            if (fall1Tauscher?.IstVapoblocProdukt==true || fall2Tauscher?.IstVapoblocProdukt==true)
            {
                tauscherTitel = TextService.Get("Produkt.VapoblocPlattenTauscher");
            }

            // The cast holds because HoleProduktControl only ever creates a
            // PlattentauscherControl. Messages and result rows are taken at this moment, so the
            // printer reflects the current calculation state.
            var nebenMasseListe=((PlattentauscherControl)HoleProduktControl()).HoleNebenMasse();
            var drucker = new PlattentauscherDrucker(this,fall1Tauscher, fall2Tauscher, nebenMasseListe, fall1, fall2,
                m_ProjektDaten ,this.AustrittsAngabeTyp, UIUtilities.HoleAlleMeldungen(HoleProduktControl()), ErgebnisZeilen, m_EnvironmentMode, kennung, tauscherTitel,this,m_Context.UnitSystemManager);
            return drucker;
        }

        private static void SchreibeTauscherParameter(TauscherParameter vonParameter, HE nachTauscher)
        {
            // Menge goes to the volume fields or the mass fields depending on the flow type. An
            // undefined type writes neither pair, but Menge still reaches QtyEA and QtySA below.
            nachTauscher.Methode = vonParameter.StromTyp;

            switch (vonParameter.StromTyp)
            {
                case VolumenstromTyp.StandardVolumen:
                case VolumenstromTyp.EffektivesVolumen:
                case VolumenstromTyp.NennVolumen:
                    {
                        nachTauscher.VolumenFortluftEintritt = vonParameter.Abluft.Eintritt.Menge;
                        nachTauscher.VolumenAussenluftEintritt = vonParameter.Aussenluft.Eintritt.Menge;
                        break;
                    }
                case VolumenstromTyp.Massenstrom:
                    {
                        nachTauscher.MasseFortluft = vonParameter.Abluft.Eintritt.Menge;
                        nachTauscher.MasseAussenluft = vonParameter.Aussenluft.Eintritt.Menge;
                        break;
                    }
            }

            // QtyEA and QtySA hold the raw amounts for every flow type. ErzeugeTauscherObjekte
            // reads them to refill Fall2's volume or mass fields according to Methode.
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

            // The ambient level is written to both HX.level and the HE's own Level.
            nachTauscher.HX.level = vonParameter.Umgebung.Level;
            nachTauscher.HX.p0 = vonParameter.Umgebung.Umgebungsdruck;
            nachTauscher.Level = vonParameter.Umgebung.Level;
            nachTauscher.DifferenzDruck = vonParameter.Umgebung.DifferenzDruck;
        }

        /// <summary>
        /// Mirror of the static SchreibeTauscherParameter. Menge is filled from the volume or mass
        /// fields according to Methode, and for an undefined type it is left untouched.
        /// </summary>
        private void LeseTauscherEintrittsParameter(TauscherParameter nachParameter, HE vonTauscher)
        {

            nachParameter.StromTyp = vonTauscher.Methode;

            switch (nachParameter.StromTyp)
            {
                case VolumenstromTyp.StandardVolumen:
                case VolumenstromTyp.EffektivesVolumen:
                case VolumenstromTyp.NennVolumen:
                    {
                        nachParameter.Abluft.Eintritt.Menge = vonTauscher.VolumenFortluftEintritt;
                        nachParameter.Aussenluft.Eintritt.Menge = vonTauscher.VolumenAussenluftEintritt;
                        break;
                    }

                case VolumenstromTyp.Massenstrom:
                    {
                        nachParameter.Abluft.Eintritt.Menge = vonTauscher.MasseFortluft;
                        nachParameter.Aussenluft.Eintritt.Menge = vonTauscher.MasseAussenluft;
                        break;
                    }
            }


            nachParameter.Abluft.Eintritt.Temperatur = vonTauscher.t11;
            nachParameter.Aussenluft.Eintritt.Temperatur = vonTauscher.t21;
            nachParameter.Abluft.Eintritt.RelativeFeuchte = vonTauscher.RLF11;
            nachParameter.Aussenluft.Eintritt.RelativeFeuchte = vonTauscher.RLF21;
            nachParameter.Abluft.Eintritt.AbsoluteFeuchte = vonTauscher.Feuchte11;
            nachParameter.Aussenluft.Eintritt.AbsoluteFeuchte = vonTauscher.Feuchte21;
            // The ambient values are set before the enthalpies are calculated on the parameter's
            // inlet states.
            nachParameter.Umgebung.Init(vonTauscher.HX.Level, vonTauscher.HX.p0);
            nachParameter.Umgebung.DifferenzDruck = vonTauscher.DifferenzDruck;


            // Enthalpy is not copied from the HE but recalculated from the parameter's inlet
            // state. It is then written back into Enth11 and Enth21, so reading changes the HE.
            nachParameter.Abluft.Eintritt.BerechneEnthalpie();
            nachParameter.Aussenluft.Eintritt.BerechneEnthalpie();


            vonTauscher.Enth11 = nachParameter.Abluft.Eintritt.Enthalpie;
            vonTauscher.Enth21 = nachParameter.Aussenluft.Eintritt.Enthalpie;
        }

        /// <summary>
        /// Three sources are handled: a non-empty string is deserialized from that path, any other
        /// non-null object is cast to HE and cloned, and null builds new default objects. The
        /// result is true only when Softcool presets were written into a non-null context.
        /// </summary>
        private bool ErzeugeTauscherObjekte(Object quelle, bool vorbelegenFürDebugging)
        {
            var geändert = false;

            if (quelle != null)
            {
                var dateiPfad = quelle as String;
                if (!String.IsNullOrEmpty(dateiPfad))
                {
                    m_Fall1Tauscher = HE.Deserialize(dateiPfad);
                    m_Fall1Tauscher.Dateipfad = dateiPfad;
                }
                else
                {
                    var heTauscher = (HE)quelle;
                    m_Fall1Tauscher = UIUtilities.Clone(heTauscher);
                    m_Fall1Tauscher.Dateipfad = heTauscher.Dateipfad;

                }

                // Loaded project data is copied into the existing shared instance rather than
                // replacing it, so everyone holding m_ProjektDaten sees the loaded values.
                if (m_Fall1Tauscher.ProjektDaten != null)
                {
                    m_Fall1Tauscher.ProjektDaten.CopyTo(m_ProjektDaten);
                }

                // Fall2 starts as a full clone of Fall1 and then gets its own subtype. Field7 to
                // Field15 (there is no Field9) are taken from Fall1's Case2 fields, which undoes
                // KopierePartnerEingaben: a value saved from Fall2.Field10 into Case2Field10
                // returns to Fall2.Field10 here.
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


                // Fall2's volume or mass fields are refilled from QtyEA and QtySA according to
                // Methode, and the unused pair is zeroed. Example: Methode Massenstrom with QtyEA
                // 1.2 gives MasseFortluft 1.2 and both volume fields 0. For undef all four are 0.
                switch (m_Fall2Tauscher.Methode)
                {
                    case VolumenstromTyp.StandardVolumen:
                    case VolumenstromTyp.EffektivesVolumen:
                    case VolumenstromTyp.NennVolumen:
                        {
                            m_Fall2Tauscher.VolumenFortluftEintritt = m_Fall2Tauscher.QtyEA;
                            m_Fall2Tauscher.VolumenAussenluftEintritt = m_Fall2Tauscher.QtySA;
                            m_Fall2Tauscher.MasseFortluft = 0;
                            m_Fall2Tauscher.MasseAussenluft = 0;

                            break;
                        }
                    case VolumenstromTyp.Massenstrom:
                        {
                            m_Fall2Tauscher.VolumenFortluftEintritt = 0;
                            m_Fall2Tauscher.VolumenAussenluftEintritt = 0;
                            m_Fall2Tauscher.MasseFortluft = m_Fall2Tauscher.QtyEA;
                            m_Fall2Tauscher.MasseAussenluft = m_Fall2Tauscher.QtySA;

                            break;
                        }

                    case VolumenstromTyp.undef:
                        {
                            m_Fall2Tauscher.VolumenFortluftEintritt = 0;
                            m_Fall2Tauscher.VolumenAussenluftEintritt = 0;
                            m_Fall2Tauscher.MasseFortluft = 0;
                            m_Fall2Tauscher.MasseAussenluft = 0;

                            break;
                        }
                }
            }
            else //Produkt neu erzeugt
            {
                // These values are set before the clone so that Fall2 starts with them too. t11
                // and RLF11 are overwritten by the presets below, while the flow and
                // absolute-humidity fields keep them unless the debugging branch runs.
                m_Fall1Tauscher = new HE(HoleUnterTyp(Fall.Fall1));
                m_Fall1Tauscher.MasseAussenluft =-1;
                m_Fall1Tauscher.VolumenAussenluftEintritt = -1;
                m_Fall1Tauscher.VolumenFortluftEintritt = -1;
                m_Fall1Tauscher.MasseFortluft = -1;
                m_Fall1Tauscher.RLF11 = -1;
                m_Fall1Tauscher.t11 = -274;
                m_Fall1Tauscher.Feuchte11 = -1;
                m_Fall1Tauscher.Feuchte21 = -1;


                // The embedded document is detached while Fall2 is cloned, then restored on Fall1
                // alone.
                var eingebetteteDokument = m_Fall1Tauscher.m_EingebettetesDokument;
                m_Fall1Tauscher.m_EingebettetesDokument = null;
                m_Fall2Tauscher = m_Fall1Tauscher.Clone(HoleUnterTyp(Fall.Fall2));
                m_Fall1Tauscher.m_EingebettetesDokument = eingebetteteDokument;


                // Winter presets go to Fall1 and summer presets to Fall2. Both take the level from
                // the global settings.
                var voreinstellungen = HoleVoreinstellungen(m_Fall1Tauscher);

                m_Fall1Tauscher.t11 = voreinstellungen.WinterAbluftTemperatur;
                m_Fall1Tauscher.RLF11 = voreinstellungen.WinterAbluftRelativeFeuchte;
                m_Fall1Tauscher.t21 = voreinstellungen.WinterAussenluftTemperatur;
                m_Fall1Tauscher.RLF21 = voreinstellungen.WinterAussenluftRelativeFeuchte;
                m_Fall1Tauscher.Level = AllgemeineParameter.Einstellungen.Level;

                m_Fall2Tauscher.t11 = voreinstellungen.SommerAbluftTemperatur;
                m_Fall2Tauscher.RLF11 = voreinstellungen.SommerAbluftRelativeFeuchte;
                m_Fall2Tauscher.t21 = voreinstellungen.SommerAussenluftTemperatur;
                m_Fall2Tauscher.RLF21 = voreinstellungen.SommerAussenluftRelativeFeuchte;
                m_Fall2Tauscher.Level = AllgemeineParameter.Einstellungen.Level;

                // For Softcool with a context, the context's Fall2 inlet parameters are seeded
                // with the summer presets and zero flow. Absolute humidity is computed from each
                // temperature and relative humidity through the context's HX. The flag tells
                // Initialize that the context was changed.
                if (m_Fall1Tauscher.IstSoftcoolProdukt && m_Context != null)
                {
                    m_Context.Fall2Tauscher.Abluft.Eintritt.Menge = 0;
                    m_Context.Fall2Tauscher.Aussenluft.Eintritt.Menge = 0;

                    m_Context.Fall2Tauscher.Abluft.Eintritt.Temperatur = voreinstellungen.SommerAbluftTemperatur;
                    m_Context.Fall2Tauscher.Abluft.Eintritt.RelativeFeuchte = voreinstellungen.SommerAbluftRelativeFeuchte;
                    m_Context.Fall2Tauscher.Abluft.Eintritt.AbsoluteFeuchte = m_Context.Fall2Tauscher.Umgebung.HX.FeuchteBerechnenAusTempUndRLF(voreinstellungen.SommerAbluftTemperatur, voreinstellungen.SommerAbluftRelativeFeuchte);
                    m_Context.Fall2Tauscher.Aussenluft.Eintritt.Temperatur = voreinstellungen.SommerAussenluftTemperatur;
                    m_Context.Fall2Tauscher.Aussenluft.Eintritt.RelativeFeuchte = voreinstellungen.SommerAussenluftRelativeFeuchte;
                    m_Context.Fall2Tauscher.Aussenluft.Eintritt.AbsoluteFeuchte = m_Context.Fall2Tauscher.Umgebung.HX.FeuchteBerechnenAusTempUndRLF(voreinstellungen.SommerAussenluftTemperatur, voreinstellungen.SommerAussenluftRelativeFeuchte);
                    geändert = true;

                }

                // Vapobloc uses PolymerAlu and other products Aluminium, but Softcool overrides
                // either choice with AluminiumHydrophil. Each setting below is copied to Fall2 so
                // both cases describe the same unit.
                var blockmaterial = m_Fall1Tauscher.IstVapoblocProdukt? Blockmaterial.PolymerAlu : Blockmaterial.Aluminium;

                if (m_Fall1Tauscher.IstSoftcoolProdukt)
                {
                    blockmaterial = Blockmaterial.AluminiumHydrophil;
                }

                m_Fall1Tauscher.Blockmaterial = blockmaterial;
                m_Fall2Tauscher.Blockmaterial = m_Fall1Tauscher.Blockmaterial;

                m_Fall1Tauscher.ZusätzlichAbgedichtet = m_Fall1Tauscher.IstSoftcoolProdukt;
                m_Fall2Tauscher.ZusätzlichAbgedichtet = m_Fall1Tauscher.ZusätzlichAbgedichtet;

                // Only non-Datacenter Softcool products get the outdoor-air bypass and its flap
                // material.
                if (m_Fall1Tauscher.IstSoftcoolProdukt && !m_Fall1Tauscher.IstDatacenterSoftcoolProdukt)
                {
                    m_Fall1Tauscher.BypassTyp = BypassTypen.BypassTyp.BypassInAussenluft;
                    m_Fall2Tauscher.BypassTyp = m_Fall1Tauscher.BypassTyp;
                    m_Fall1Tauscher.BypassKlappenmaterial = BypassTypen.BypassKlappenmaterial.Alu;
                    m_Fall2Tauscher.BypassKlappenmaterial = m_Fall1Tauscher.BypassKlappenmaterial;
                }

                m_Fall1Tauscher.Gehäusetyp = Gehäusetyp.Einbautyp;
                m_Fall2Tauscher.Gehäusetyp = m_Fall1Tauscher.Gehäusetyp;
                m_Fall1Tauscher.Plattenanordnung = Plattenanordnung.Stehend;
                m_Fall2Tauscher.Plattenanordnung = m_Fall1Tauscher.Plattenanordnung;


                var gehäuseMaterial = m_Fall1Tauscher.IstSoftcoolProdukt ? Gehäusematerial.StahlVerzinkt : Gehäusematerial.Aluminium;
                m_Fall1Tauscher.Gehäusematerial = gehäuseMaterial;
                m_Fall2Tauscher.Gehäusematerial = m_Fall1Tauscher.Gehäusematerial;
                m_Fall1Tauscher.Baureihe = Baureihe.AN;
                m_Fall2Tauscher.Baureihe = m_Fall1Tauscher.Baureihe;
                m_Fall1Tauscher.Evbetotyp = null;
                m_Fall2Tauscher.Evbetotyp = m_Fall1Tauscher.Evbetotyp;

                 
        
            }

            // falls für Test-Zwecke Defaul-Werte ersetrzt werden sollen (sonst ist bspw. Temperatur=0: nicht-triviale)
            if (quelle == null & vorbelegenFürDebugging)
            {
                m_Fall1Tauscher.Plattenanordnung = Plattenanordnung.Stehend;
                m_Fall2Tauscher.Plattenanordnung = m_Fall1Tauscher.Plattenanordnung;
                m_Fall1Tauscher.Gehäusetyp = Gehäusetyp.Einbautyp;
                m_Fall2Tauscher.Gehäusetyp = m_Fall1Tauscher.Gehäusetyp;


                if (m_Fall1Tauscher.IstSoftcoolProdukt)
                {
                    m_Fall1Tauscher.Evbetotyp = "2020.12";
                    m_Fall2Tauscher.Evbetotyp = m_Fall1Tauscher.Evbetotyp;
                    m_Fall1Tauscher.SoftcoolBauform = SoftcoolBauform.BauformA;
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
                {
                    m_Fall1Tauscher.Baureihe = Baureihe.AN;
                }
                else
                {
                    m_Fall1Tauscher.Baureihe = Baureihe.CA;
                }

                m_Fall2Tauscher.Baureihe = m_Fall1Tauscher.Baureihe;
                // AHRI gets StandardVolumen and every other mode EffektivesVolumen. For AHRI and
                // Standard these match the first type each mode offers in
                // HoleUnterstützteLuftströme.
                m_Fall1Tauscher.Methode = m_EnvironmentMode == EnvironmentMode.AHRI ? VolumenstromTyp.StandardVolumen : VolumenstromTyp.EffektivesVolumen;
                m_Fall2Tauscher.Methode = m_Fall1Tauscher.Methode;
                // Non-Datacenter products get 20 °C and 40 % exhaust air in both cases, and
                // Softcool cooling overrides Fall2 with 26/50 exhaust and 32/40 outdoor air. The
                // Datacenter values below equal the Datacenter presets in HoleVoreinstellungen.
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

            // Both cases refer to the same project data object, whichever branch built them.
            m_Fall1Tauscher.ProjektDaten = m_ProjektDaten;
            m_Fall2Tauscher.ProjektDaten = m_ProjektDaten;

            // An existing control must be told about the replaced HE objects, or it would keep
            // calculating the old ones.
            if (m_ProduktControl != null)
            {
                ((PlattentauscherControl)m_ProduktControl).SetzeTauscher(m_Fall1Tauscher, m_Fall2Tauscher);
            }

            return geändert;
        }

        /// <summary>
        /// Softcool and Datacenter Softcool give Fall1 the WRG subtype and any other Fall the
        /// cooling subtype. Vapobloc and Standard use one subtype for both cases. The checks run in
        /// this order, and any description not matched falls back to Standard.
        /// </summary>
        private PlattentauscherUnterTyp HoleUnterTyp(Fall fall)
        {
            if (ProduktBeschreibung is SoftcoolProduktBeschreibung)
            {
                if (fall == Fall.Fall1)
                {
                    return PlattentauscherUnterTyp.SoftcoolWRG;
                }
                else
                {
                    return PlattentauscherUnterTyp.SoftcoolKühlBetrieb;
                }
            }

            if (ProduktBeschreibung is VapoblocProduktBeschreibung)
            {
                return PlattentauscherUnterTyp.Vapobloc;
            }


            if (ProduktBeschreibung is SoftcoolDatacenterProduktBeschreibung)
            {
                if (fall == Fall.Fall1)
                {
                    return PlattentauscherUnterTyp.SoftcoolDatacenterWRG;
                }
                else
                {
                    return PlattentauscherUnterTyp.SoftcoolDatacenterKühlBetrieb;
                }
            }

            return PlattentauscherUnterTyp.Standard;
        }

        /// <summary>
        /// For Softcool, cooling and water rows belong to Fall2, and recovery, effectiveness and
        /// condensation rows to Fall1. Every other row, and every row of a non-Softcool product, is
        /// marked Fall.Beide.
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
                        {
                            return Fall.Fall2;
                        }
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
                        {
                            return Fall.Fall1;
                        }
                }
            }


            return Fall.Beide;
        }

        /// <summary>
        /// Copies the source's Field7 to Field15 (there is no Field9) into the target's Case2
        /// fields. The block after the Fall2 clone in ErzeugeTauscherObjekte does the reverse.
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

        /// <summary>
        /// Inlet min/max limits come as a new object on each call: Softcool limits for both
        /// Softcool descriptions, default limits otherwise. Any other requested type gets this
        /// instance if it implements that type, or null.
        /// </summary>
        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(IProduktEintrittMinMaxWerte))
            {
                if (ProduktBeschreibung is SoftcoolProduktBeschreibung)
                {
                    return new SoftcoolEintrittMinMaxWerte();
                }
                if (ProduktBeschreibung is SoftcoolDatacenterProduktBeschreibung)
                {
                    return new SoftcoolEintrittMinMaxWerte();
                }
                return new DefaultEintrittMinMaxWerte();
            }

            if (serviceType.IsInstanceOfType(this))
            {
                return this;
            }

            return null;
        }

        /// <summary>
        /// Datacenter Softcool gets fixed presets, with the same outdoor-air values for winter and
        /// summer. Other Softcool products get a new Preferences with its own defaults. Every other
        /// product uses AllgemeineParameter.Einstellungen.
        /// </summary>
        private static Preferences HoleVoreinstellungen(HE tauscher)
        {
            if (tauscher.IstSoftcoolProdukt)
            {
                if (tauscher.IstDatacenterSoftcoolProdukt)
                {
                    var datacenterVoreinstellungen = new Preferences();

                    datacenterVoreinstellungen.WinterAussenluftTemperatur = 36;
                    datacenterVoreinstellungen.WinterAussenluftRelativeFeuchte = 35;
                    datacenterVoreinstellungen.WinterAbluftTemperatur = -12;
                    datacenterVoreinstellungen.WinterAbluftRelativeFeuchte = 90;

                    datacenterVoreinstellungen.SommerAussenluftTemperatur = 36;
                    datacenterVoreinstellungen.SommerAussenluftRelativeFeuchte = 35;
                    datacenterVoreinstellungen.SommerAbluftTemperatur = 31;
                    datacenterVoreinstellungen.SommerAbluftRelativeFeuchte = 40;

                    return datacenterVoreinstellungen;

                }

                return new Preferences();



            }

            return AllgemeineParameter.Einstellungen;

        }
    }
}
