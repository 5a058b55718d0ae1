/*
 * Connects the Accubloc user control, the two calculation cases and file storage. It holds one
 * Accubloc per case (Fall1, Fall2), which ErzeugeTauscherObjekte builds from a file path, from an
 * existing data object, or as new defaults; both always point at the shared ProjektDaten.
 * TauscherParameter values go into an exchanger through SchreibeTauscherParameter and come back
 * out through LeseTauscherParameter. Before saving or handing out a data object, the partner
 * case's inputs are copied into the Case2Field slots, so one serialized object carries both cases;
 * loading splits them again. Initialize must run first, because it sets the context that the
 * control, the result rows and the printer read.
 */
#region USING-DIRECTIVES

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;


#endregion

namespace CalvoNor.Net
{
    // Klasse, die die Kommunikation zwischen den Benutzersteuerelementen und dem Produktdatenobjekt kapselt
    internal sealed class AccublocProdukt : IProdukt
    {
        //--------------------------------------------------------------------------------------------------------------
        // Privater Member
        //--------------------------------------------------------------------------------------------------------------
        private IProduktControl m_ProduktControl;
        /// <summary>
        /// Case 1 exchanger; it is the one serialized by Speichern, and its Dateipfad is the
        /// product's file path.
        /// </summary>
        private Accubloc m_Fall1Tauscher;
        /// <summary>
        /// Case 2 exchanger; after loading it is a clone of case 1 whose Field2 to Field9 are
        /// replaced by the stored Case2 values.
        /// </summary>
        private Accubloc m_Fall2Tauscher;
        private ProjektDaten m_ProjektDaten;
        private IProduktContext m_Context;
        private EnvironmentMode m_EnvironmentMode;

        //--------------------------------------------------------------------------------------------------------------
        // Events
        //--------------------------------------------------------------------------------------------------------------

        event EventHandler IProdukt.ErgebnisZeilenChanged { add{} remove{} }
        /// <summary>
        /// Like ErgebnisZeilenChanged above, this event has empty add and remove accessors, so no
        /// handler is stored or ever raised; AustrittsAngabeTyp is a constant for this product.
        /// </summary>
        event EventHandler IProdukt.AustrittsAngabeTypChanged { add{} remove{} }

        //--------------------------------------------------------------------------------------------------------------
        // Properties
        //--------------------------------------------------------------------------------------------------------------
        public IProduktbeschreibung ProduktBeschreibung
        {
            // Returns the shared singleton description; no per-instance state.
            get { return AccublocProduktBeschreibung.Instance; }
        }

        //--------------------------------------------------------------------------------------------------------------
        // Initialisierung
        //--------------------------------------------------------------------------------------------------------------

        public bool Initialize(EnvironmentMode environmentMode, IProduktContext context, ProjektDaten projektDaten)
        {
            // The context and project data must be stored before ErzeugeTauscherObjekte, which
            // assigns m_ProjektDaten to both exchangers.
            m_EnvironmentMode = environmentMode;
            m_Context = context;
            m_ProjektDaten = projektDaten;
            // A null source takes the default path: new exchangers with winter and summer
            // settings, without debugging prefill.
            this.ErzeugeTauscherObjekte(null, false);
            // Returns false unconditionally.
            return false;
        }

        //--------------------------------------------------------------------------------------------------------------
        // Holt alle möglichen Ergebniszeilen für dieses Produkt.
        //--------------------------------------------------------------------------------------------------------------
        public IEnumerable<ErgebnisZeilenBeschreibung> ErgebnisZeilen
        {
            get
            {
                // Starts from every ErgebnisZeile enum value and removes the rows Accubloc does
                // not support. Enum members added later are therefore listed unless they are
                // removed here.
                ErgebnisZeile[] alleZeilen = (ErgebnisZeile[])Enum.GetValues(typeof(ErgebnisZeile));
                List<ErgebnisZeile> unterstützteZeilen =new List<ErgebnisZeile>(alleZeilen);
                unterstützteZeilen.Remove(ErgebnisZeile.SensibleEffektivitätFeucht);
                unterstützteZeilen.Remove(ErgebnisZeile.SensibleEffektivitätTrocken);
                unterstützteZeilen.Remove(ErgebnisZeile.RückwärmezahlFeucht);
                unterstützteZeilen.Remove(ErgebnisZeile.Rückwärmezahl);
                unterstützteZeilen.Remove(ErgebnisZeile.LeistungsEffizienz);
                unterstützteZeilen.Remove(ErgebnisZeile.AussenluftAbkühlung);
                unterstützteZeilen.Remove(ErgebnisZeile.UmluftAbkühlung);
                unterstützteZeilen.Remove(ErgebnisZeile.Wasserbedarf);
                unterstützteZeilen.Remove(ErgebnisZeile.Druckverlusterhöhung);
                unterstützteZeilen.Remove(ErgebnisZeile.TempWirkungsgradTrocken);
                unterstützteZeilen.Remove(ErgebnisZeile.TempWirkungsgradFeucht);

                // Exactly one of the two pressure drop rows is kept, depending on the context's
                // flow type. A type with standard pressure loss drops Druckverlust; any other type
                // drops StandardDruckverlust. m_Context must already be set by Initialize.
                if (UIUtilities.IstVolumentstromMitStandardDruckverlust(m_Context.VolumenstromTyp))
                {
                    unterstützteZeilen.Remove(ErgebnisZeile.Druckverlust);
                }
                else
                {
                    unterstützteZeilen.Remove(ErgebnisZeile.StandardDruckverlust);
                }

                List<ErgebnisZeilenBeschreibung> zeilen = new List<ErgebnisZeilenBeschreibung>();
                foreach (ErgebnisZeile zeile in unterstützteZeilen)
                {
                    // Every listed row applies to both cases.
                    zeilen.Add(new ErgebnisZeilenBeschreibung(zeile, Fall.Beide));
                }
                return zeilen;
            }
        }

        /// <summary>
        /// Builds a new list on each call with three flow types: standard volume, mass flow and
        /// nominal volume.
        /// </summary>
        public IEnumerable<AllgemeineTypen.VolumenstromTyp> HoleUnterstützteLuftströme()
        {
            List<AllgemeineTypen.VolumenstromTyp> vols = new List<AllgemeineTypen.VolumenstromTyp>();
            vols.Add(AllgemeineTypen.VolumenstromTyp.StandardVolumen);
            vols.Add(AllgemeineTypen.VolumenstromTyp.Massenstrom);
            vols.Add(AllgemeineTypen.VolumenstromTyp.NennVolumen);

            return vols;
        }

        //--------------------------------------------------------------------------------------------------------------
        // Produktspezifischen Code aufrufen
        //--------------------------------------------------------------------------------------------------------------

        public void SchreibeTauscherParameter(Fall fall, TauscherParameter parameter)
        {
            // Any value other than Fall1 writes to the case 2 exchanger.
            if (fall == Fall.Fall1)
            {
                SchreibeTauscherParameter(parameter, m_Fall1Tauscher);
            }
            else
            {
                SchreibeTauscherParameter(parameter,  m_Fall2Tauscher);
            }
        }

        /// <summary>
        /// For the output values, any case other than Fall2 reads from case 1. Entry values are
        /// read only when fall is exactly Fall1 or Fall2, and only if requested. Entry values are
        /// written to parameter before the volume flows, outlet states and results.
        /// </summary>
        public void LeseTauscherParameter(Fall fall, TauscherParameter parameter, bool eintrittsParameterEinschliessen)
        {
            Accubloc tauscher;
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

            // Volume flows, densities, mass flows, outlet states and results are copied on every
            // call, whether entry values were included or not.
            LeseTauscherParameter(parameter, tauscher);
        }

        public IProduktControl HoleProduktControl()
        {
            // Created on first use and reused afterwards. Because the control receives the
            // exchanger references here, ErzeugeTauscherObjekte pushes replacement exchangers into
            // an existing control through SetzeTauscher.
            if (m_ProduktControl == null)
            {
                m_ProduktControl =new AccublocControl(m_Context, m_Fall1Tauscher, m_Fall2Tauscher);
            }

            return m_ProduktControl;
        }

        public void Speichern(String dateipfad)
        {
            try
            {
                // Case 2's inputs go into case 1's Case2 slots, so the single file written from
                // case 1 holds both cases.
                KopierePartnerEingaben(m_Fall1Tauscher, m_Fall2Tauscher);
                m_Fall1Tauscher.Dateipfad = dateipfad;
                // Stores the context's embedded document and the running application version in
                // the file together with the exchanger.
                m_Fall1Tauscher.m_EingebettetesDokument = m_Context.ErzeugeEingebettetesDokument();
                m_Fall1Tauscher.m_ApplikationsVersion = AppUpdaterUtilities.GetApplicationVersion().ToString();
                Accubloc.Serialize(m_Fall1Tauscher, dateipfad);
            }
            catch (WinpolyException e)
            {
                // A WinpolyException is shown in a message box and not rethrown, so the caller
                // cannot tell whether saving worked. Other exception types propagate.
                MessageBox.Show(e.GetSpecificMessage(m_Context.UnitSystemManager),
                    "Winpoly.Net",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
        }

        public void LöscheDateipfad()
        {
            // Both cases are cleared so the paths stay consistent; Dateipfad reads only case 1.
            m_Fall1Tauscher.Dateipfad = null;
            m_Fall2Tauscher.Dateipfad = null;
        }

        public String Dateipfad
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
                // Constant; Accubloc offers no other outlet specification, which is why
                // AustrittsAngabeTypChanged never fires.
                return AustrittsAngabeTyp.Normal;
            }
        }

        public IProduktDatenObjekt HoleDatenObjekt(Boolean klonen)
        {
            // The relevant exchanger is the case the helper picks for price and delivery time; the
            // other case supplies the partner inputs.
            Accubloc relevanterTauscher = AccublocUtilities.HoleTauscherFürPreisUndStdLieferzeit(m_Fall1Tauscher, m_Fall2Tauscher);
            Accubloc andererTauscher = relevanterTauscher == m_Fall1Tauscher ? m_Fall2Tauscher : m_Fall1Tauscher;

            // With klonen the caller gets the result of Clone(); without it, the held exchanger
            // itself is returned.
            Accubloc tauscherToReturn = klonen ? relevanterTauscher.Clone() : relevanterTauscher;
            // When klonen is false this writes the partner inputs into the held exchanger.
            KopierePartnerEingaben(tauscherToReturn, andererTauscher);

            // Ggf. die Anwendungswerte in das Datenobjekt eintragen.
            if (klonen && m_Context != null)
            {
                // The embedded document is attached only if at least one case was calculated
                // successfully. The application version is stamped whenever klonen is set and a
                // context exists.
                if (HoleProduktControl().IstFall2Erfolgreich || HoleProduktControl().IstFall1Erfolgreich)
                {
                    tauscherToReturn.m_EingebettetesDokument = m_Context.ErzeugeEingebettetesDokument();
                }

                tauscherToReturn.m_ApplikationsVersion = AppUpdaterUtilities.GetApplicationVersion().ToString();
            }

            return tauscherToReturn;
        }

        public void Laden(string dateiPfad, bool vorbelegenFürDebugging)
        {
            ErzeugeTauscherObjekte(dateiPfad, vorbelegenFürDebugging);
        }

        public void Laden(IProduktDatenObjekt datenObjekt)
        {
            this.ErzeugeTauscherObjekte(datenObjekt, false);
        }

        public TauscherDrucker ErzeugeTauscherDrucker()
        {
            // Cases that the control does not report as successful are passed as null, both as
            // parameters and as exchangers.
            TauscherParameter fall1 = HoleProduktControl().IstFall1Erfolgreich ? m_Context.Fall1Tauscher : null;
            TauscherParameter fall2 = HoleProduktControl().IstFall2Erfolgreich ? m_Context.Fall2Tauscher : null;
            Accubloc fall1Accubloc = HoleProduktControl().IstFall1Erfolgreich ? m_Fall1Tauscher : null;
            Accubloc fall2Accubloc = HoleProduktControl().IstFall2Erfolgreich ? m_Fall2Tauscher : null;
            string datenbankKennung = m_Context.DatenbankKennung;

            // Ggf. fehlende Datenbankangabe und Datenbankversion holen.
            if (string.IsNullOrEmpty(datenbankKennung))
            {
                // Case 1 is preferred as the source of the price factor tag; case 2 is used only
                // when case 1 was not successful.
                Accubloc tauscherZumHolen = fall1Accubloc ?? fall2Accubloc;
                if (tauscherZumHolen != null)
                {
                    // WinPoly-Version-Simulation.
                    string versionString = ACPreise.Version.ToString(CultureInfo.InvariantCulture);
                    // Built with invariant culture, so it looks the same on every locale. With
                    // PreisFaktorenKennung "PF" and ACPreise.Version 7, datenbankKennung becomes
                    // "PF AC000-7".
                    string winpolyVersion = "AC000" + "-" + versionString;

                    datenbankKennung = tauscherZumHolen.PreisFaktorenKennung + " " + winpolyVersion;
                }
            }

            // Versionsangabe des Datenobjekts mit einbauen, nach der Herkunftskennung:
            string datenpunkteVersion = "TK-" + AccublocDatenpunkte.Version.ToString(
                CultureInfo.InvariantCulture);
            // The data-point version always comes first. With AccublocDatenpunkte.Version 4 and
            // the tag "PF AC000-7", the result is "TK-4 PF AC000-7"; with no tag it is just
            // "TK-4".
            if (string.IsNullOrEmpty(datenbankKennung))
            {
                datenbankKennung= datenpunkteVersion;
            }
            else
            {
                datenbankKennung = datenpunkteVersion + " " + datenbankKennung;
            }

            // The printer is created through the UiCustomization factory. The arguments follow the
            // order of the AccublocDrucker constructor, and the messages come from the current
            // control.
            TauscherDrucker drucker = (TauscherDrucker)UiCustomization.Instance.CreateService(
                typeof(AccublocDrucker), this, fall1Accubloc, fall2Accubloc, 
                fall1, fall2, m_ProjektDaten, this.AustrittsAngabeTyp,
                UIUtilities.HoleAlleMeldungen(HoleProduktControl()), ErgebnisZeilen, datenbankKennung,
                m_Context.UnitSystemManager);
            return drucker;
        }

        //--------------------------------------------------------------------------------------------------------------
        // Private Methoden
        //--------------------------------------------------------------------------------------------------------------

        private void ErzeugeTauscherObjekte(object quelle, Boolean vorbelegen)
        {
            // Becomes true once a source has supplied the exchangers; otherwise the default block
            // below creates new ones.
            bool erzeugt = false;

            // Fall1
            if (quelle != null)
            {
                // A string source is a file path; any other object is cast to Accubloc.
                string dateipfad = quelle as string;
                if (dateipfad != null && !String.IsNullOrEmpty(dateipfad))
                {
                    // Accubloc aus Datei laden
                    m_Fall1Tauscher = Accubloc.Deserialize(dateipfad);
                    // Path and file name are set after deserializing, so they reflect where the
                    // file was read from.
                    m_Fall1Tauscher.Dateipfad = dateipfad;
                    m_Fall1Tauscher.Dateiname = Path.GetFileName(dateipfad);
                }
                else
                {
                    // Accubloc aus Member kopieren
                    m_Fall1Tauscher = UIUtilities.Clone((Accubloc)quelle);
                }

                // Fall2
                m_Fall2Tauscher = UIUtilities.Clone(m_Fall1Tauscher);
                // Case 2 starts as a clone of case 1 with the same path and name. Its Field2 to
                // Field9 are then overwritten with the Case2 values stored in the file, which
                // reverses KopierePartnerEingaben.
                m_Fall2Tauscher.Dateipfad = m_Fall1Tauscher.Dateipfad;
                m_Fall2Tauscher.Dateiname = m_Fall1Tauscher.Dateiname;

                m_Fall2Tauscher.Field2 = m_Fall2Tauscher.Case2Field2;
                m_Fall2Tauscher.Field3 = m_Fall2Tauscher.Case2Field3;
                m_Fall2Tauscher.Field4 = m_Fall2Tauscher.Case2Field4;
                m_Fall2Tauscher.Field5 = m_Fall2Tauscher.Case2Field5;
                m_Fall2Tauscher.Field6 = m_Fall2Tauscher.Case2Field6;
                m_Fall2Tauscher.Field7 = m_Fall2Tauscher.Case2Field7;
                m_Fall2Tauscher.Field8 = m_Fall2Tauscher.Case2Field8;
                m_Fall2Tauscher.Field9 = m_Fall2Tauscher.Case2Field9;

                // Kommentar
                if (m_Fall1Tauscher.ProjektDaten != null)
                {
                    // Project data stored with the exchanger is copied into the shared
                    // m_ProjektDaten object, not assigned by reference.
                    m_Fall1Tauscher.ProjektDaten.CopyTo(m_ProjektDaten);
                }
                erzeugt = true;
            }

            if (!erzeugt)
            {
                // Both new exchangers use nominal volume flow and get the same arrangement, type
                // and storage length.
                m_Fall1Tauscher = new Accubloc(AllgemeineTypen.VolumenstromTyp.NennVolumen);
                m_Fall2Tauscher = new Accubloc(AllgemeineTypen.VolumenstromTyp.NennVolumen);

                // Dem Anfänger einen vorbelegten Tauscher präsentieren

                m_Fall1Tauscher.AnordnungLiegend = false;
                m_Fall2Tauscher.AnordnungLiegend = m_Fall1Tauscher.AnordnungLiegend;

                m_Fall1Tauscher.AccublocTyp = "5C20";
                m_Fall2Tauscher.AccublocTyp = m_Fall1Tauscher.AccublocTyp;
                // L is derived from the type and the current SpeicherMaterial, so it must be set
                // after AccublocTyp.
                m_Fall1Tauscher.L = AccublocTypInfo.Create(m_Fall1Tauscher.AccublocTyp, m_Fall1Tauscher.SpeicherMaterial).SpeicherlängeInMillimeter;
                m_Fall2Tauscher.L = m_Fall1Tauscher.L;

                // Case 1 gets the winter defaults and case 2 the summer defaults from the general
                // settings; both get the same Level.
                m_Fall1Tauscher.t11 = AllgemeineParameter.Einstellungen.WinterAbluftTemperatur;
                m_Fall1Tauscher.phi11 = AllgemeineParameter.Einstellungen.WinterAbluftRelativeFeuchte;
                m_Fall1Tauscher.t21 = AllgemeineParameter.Einstellungen.WinterAussenluftTemperatur;
                m_Fall1Tauscher.phi21 = AllgemeineParameter.Einstellungen.WinterAussenluftRelativeFeuchte;
                m_Fall1Tauscher.Level = AllgemeineParameter.Einstellungen.Level;
                m_Fall2Tauscher.t11 = AllgemeineParameter.Einstellungen.SommerAbluftTemperatur;
                m_Fall2Tauscher.phi11 = AllgemeineParameter.Einstellungen.SommerAbluftRelativeFeuchte;
                m_Fall2Tauscher.t21 = AllgemeineParameter.Einstellungen.SommerAussenluftTemperatur;
                m_Fall2Tauscher.phi21 = AllgemeineParameter.Einstellungen.SommerAussenluftRelativeFeuchte;
                m_Fall2Tauscher.Level = AllgemeineParameter.Einstellungen.Level;
            }
            // Debugging prefill applies only when there is no source. It overwrites the defaults
            // with fixed dimensions and flows for both cases, and t11 and phi11 for both cases
            // replace the winter and summer exhaust air values set above.
            if (quelle == null &
                vorbelegen) {
               m_Fall1Tauscher.AccublocTyp = "5C20";
                m_Fall2Tauscher.AccublocTyp = m_Fall1Tauscher.AccublocTyp;
                m_Fall1Tauscher.L = AccublocTypInfo.Create(m_Fall1Tauscher.AccublocTyp, m_Fall1Tauscher.SpeicherMaterial).SpeicherlängeInMillimeter;
                m_Fall2Tauscher.L = m_Fall1Tauscher.L;

                m_Fall1Tauscher.Höhe = 2000;
                m_Fall2Tauscher.Höhe = m_Fall1Tauscher.Höhe;
                m_Fall1Tauscher.Breite = 1500;
                m_Fall2Tauscher.Breite = m_Fall1Tauscher.Breite;

                m_Fall1Tauscher.Methode = AllgemeineTypen.VolumenstromTyp.NennVolumen;
                m_Fall2Tauscher.Methode = m_Fall1Tauscher.Methode;

                m_Fall1Tauscher.AnordnungLiegend = false;
                m_Fall2Tauscher.AnordnungLiegend = m_Fall1Tauscher.AnordnungLiegend;

                m_Fall1Tauscher.V11 = 9500;
                m_Fall2Tauscher.V11 = m_Fall1Tauscher.V11;
                m_Fall1Tauscher.V21 = 9500;
                m_Fall2Tauscher.V21 = m_Fall1Tauscher.V21;
                m_Fall1Tauscher.t11 = 20;
                m_Fall2Tauscher.t11 = m_Fall1Tauscher.t11;
                m_Fall1Tauscher.phi11 = 40;
                m_Fall2Tauscher.phi11 = m_Fall1Tauscher.phi11;
            }

            // Runs on every path, so both exchangers always reference the same ProjektDaten
            // instance held by this class.
            m_Fall1Tauscher.ProjektDaten = m_ProjektDaten;
            m_Fall2Tauscher.ProjektDaten = m_ProjektDaten;

            // UI-Interface informieren
            if (m_ProduktControl != null)
            {
                ((AccublocControl)m_ProduktControl).SetzeTauscher(m_Fall1Tauscher, m_Fall2Tauscher);
            }
        }

        /// <summary>
        /// Writes only entry-side values. Menge goes into Field2 for exhaust air and Field6 for
        /// outdoor air; no outlet or result values are written.
        /// </summary>
        private static void SchreibeTauscherParameter(TauscherParameter parameter, Accubloc tauscher)
        {
            tauscher.Methode = parameter.StromTyp;
            tauscher.Field2 = parameter.Abluft.Eintritt.Menge;
            tauscher.Field6 = parameter.Aussenluft.Eintritt.Menge;
            tauscher.t11 = parameter.Abluft.Eintritt.Temperatur;
            tauscher.t21 = parameter.Aussenluft.Eintritt.Temperatur;
            tauscher.phi11 = parameter.Abluft.Eintritt.RelativeFeuchte;
            tauscher.phi21 = parameter.Aussenluft.Eintritt.RelativeFeuchte;
            tauscher.x11 = parameter.Abluft.Eintritt.AbsoluteFeuchte;
            tauscher.x21 = parameter.Aussenluft.Eintritt.AbsoluteFeuchte;
            tauscher.Level = parameter.Umgebung.Level;
            tauscher.DifferenzDruck = parameter.Umgebung.DifferenzDruck;
        }

        private void LeseTauscherEintrittsParameter(TauscherParameter parameter, Accubloc tauscher)
        {
            parameter.StromTyp = tauscher.Methode;

            parameter.Abluft.Eintritt.Menge = tauscher.Field2;
            parameter.Aussenluft.Eintritt.Menge = tauscher.Field6;

            parameter.Abluft.Eintritt.Temperatur = tauscher.t11;
            parameter.Aussenluft.Eintritt.Temperatur = tauscher.t21;
            parameter.Abluft.Eintritt.RelativeFeuchte = tauscher.phi11;
            parameter.Aussenluft.Eintritt.RelativeFeuchte = tauscher.phi21;
            parameter.Abluft.Eintritt.AbsoluteFeuchte = tauscher.x11;
            parameter.Aussenluft.Eintritt.AbsoluteFeuchte = tauscher.x21;
            parameter.Abluft.Eintritt.Enthalpie = tauscher.h11;
            parameter.Aussenluft.Eintritt.Enthalpie = tauscher.h21;

            // The ambient state is set from Level and p multiplied by 1000.
            parameter.Umgebung.Init(tauscher.Level, tauscher.p * 1000);
            parameter.Umgebung.DifferenzDruck = tauscher.DifferenzDruck;
        }

        private void LeseTauscherParameter(TauscherParameter parameter, Accubloc tauscher)
        {
            parameter.Abluft.Eintritt.Volumenstrom = tauscher.V11;
            parameter.Abluft.Eintritt.Dichte = tauscher.rho11;
            parameter.Abluft.Eintritt.Massenstrom = tauscher.M11;
            parameter.Aussenluft.Eintritt.Volumenstrom = tauscher.V21;
            parameter.Aussenluft.Eintritt.Dichte = tauscher.rho21;
            parameter.Aussenluft.Eintritt.Massenstrom = tauscher.M21;

            parameter.Abluft.Austritt.Volumenstrom = tauscher.V12;
            parameter.Abluft.Austritt.Dichte = tauscher.rho12;
            parameter.Abluft.Austritt.Massenstrom = tauscher.M12;
            parameter.Abluft.Austritt.Temperatur = tauscher.t12;
            parameter.Abluft.Austritt.RelativeFeuchte = tauscher.phi12;
            parameter.Abluft.Austritt.AbsoluteFeuchte = tauscher.x12;
            parameter.Abluft.Austritt.Enthalpie = tauscher.h12;
            parameter.Abluft.Austritt.FeuchtTemperatur = tauscher.FeuchtTemperatur12;

            parameter.Aussenluft.Austritt.Volumenstrom = tauscher.V22;
            parameter.Aussenluft.Austritt.Dichte = tauscher.rho22;
            parameter.Aussenluft.Austritt.Massenstrom = tauscher.M22;
            parameter.Aussenluft.Austritt.Temperatur = tauscher.t22;
            parameter.Aussenluft.Austritt.RelativeFeuchte = tauscher.phi22;
            parameter.Aussenluft.Austritt.AbsoluteFeuchte = tauscher.x22;
            parameter.Aussenluft.Austritt.Enthalpie = tauscher.h22;
            parameter.Aussenluft.Austritt.FeuchtTemperatur = tauscher.FeuchtTemperatur22;

            // Values that this code does not take from the exchanger are set to -1.
            parameter.Abluft.Ergebnis.RückwärmezahlFeucht = -1;
            parameter.Abluft.Ergebnis.Rückfeuchtzahl = -1;
            parameter.Abluft.Ergebnis.RückwärmezahlTrocken = -1;
            parameter.Abluft.Ergebnis.Druckverlust = tauscher.DruckverlustAbluft;
            parameter.Abluft.Ergebnis.StandardDruckverlust = tauscher.StandardDruckverlustAbluft;
            parameter.Abluft.Ergebnis.Leistung = tauscher.Leistung;
            parameter.Abluft.Ergebnis.Geschwindigkeit = tauscher.GeschwindigkeitAbluft;
            parameter.Abluft.Ergebnis.Kondensation = tauscher.Kondensat;

            parameter.Aussenluft.Ergebnis.RückwärmezahlFeucht = -1;
            // Fractions are scaled to percent, for example an RWZ of 0.75 becomes 75; the three
            // effectiveness values below are scaled the same way.
            parameter.Aussenluft.Ergebnis.RückwärmezahlTrocken = tauscher.RWZ * 100;
            parameter.Aussenluft.Ergebnis.Rückfeuchtzahl = tauscher.RFZ * 100; 
            parameter.Aussenluft.Ergebnis.Druckverlust = tauscher.DruckverlustAussenluft;
            parameter.Aussenluft.Ergebnis.StandardDruckverlust = tauscher.StandardDruckverlustAussenluft;
            // Both air sides get the same Leistung. Condensate is reported only on the exhaust
            // side; outdoor air is fixed at 0.
            parameter.Aussenluft.Ergebnis.Leistung = tauscher.Leistung;
            parameter.Aussenluft.Ergebnis.Geschwindigkeit = tauscher.GeschwindigkeitAussenluft;
            parameter.Aussenluft.Ergebnis.Kondensation = 0;

            parameter.Aussenluft.Ergebnis.TotalEffektivität = tauscher.TotalEffektivität * 100;
            parameter.Aussenluft.Ergebnis.SensibleEffektivitätTrocken = tauscher.SensibleEffektivitätTrocken * 100;
            parameter.Aussenluft.Ergebnis.LatenteEffektivität = tauscher.LatenteEffektivität * 100;
            parameter.Aussenluft.Ergebnis.HKlasse = tauscher.HKlasse;
            parameter.Aussenluft.Ergebnis.LeistungsEffizienz = tauscher.LeistungsEffizienz;

            // Eurovent-Ergebnis.
            parameter.Aussenluft.Ergebnis.ThermischeEffizienzErp2018 = tauscher.ThermischeEffizienzErp2018;
            parameter.Aussenluft.Ergebnis.IstErp2018Erfüllt = tauscher.IstErp2018Erfüllt;

            parameter.Aussenluft.Ergebnis.DruckverlusterhöhungAbsolut = tauscher.DruckverlustErhöhungAbsolut;
            parameter.Aussenluft.Ergebnis.DruckverlusterhöhungProzent = tauscher.DruckverlustErhöhungProzent;
            parameter.Aussenluft.Ergebnis.DichtigkeitEATR = tauscher.DichtigkeitEATR;
            parameter.Aussenluft.Ergebnis.DichtigkeitOACF = tauscher.DichtigkeitOACF;
            parameter.Aussenluft.Ergebnis.NettoZuluftVolumen = tauscher.NettoZuluftVolumen;
        }

        private static void KopierePartnerEingaben(Accubloc zielTauscher, Accubloc quellTauscher)
        {
            // Copies the partner's Field2 to Field9 into the target's Case2 slots and leaves the
            // target's own fields unchanged. ErzeugeTauscherObjekte reverses this on load.
            zielTauscher.Case2Field2 = quellTauscher.Field2;
            zielTauscher.Case2Field3 = quellTauscher.Field3;
            zielTauscher.Case2Field4 = quellTauscher.Field4;
            zielTauscher.Case2Field5 = quellTauscher.Field5;
            zielTauscher.Case2Field6 = quellTauscher.Field6;
            zielTauscher.Case2Field7 = quellTauscher.Field7;
            zielTauscher.Case2Field8 = quellTauscher.Field8;
            zielTauscher.Case2Field9 = quellTauscher.Field9;
        }
    }
}
