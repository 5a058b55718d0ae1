/*
 * Connects the Accubloc product to the application through IProdukt by keeping two Accubloc
 * objects, one per calculation case. ErzeugeTauscherObjekte builds them from defaults, from a file
 * path or from a data object; Initialize must run first, because result rows, control, save and
 * print all use the stored context. SchreibeTauscherParameter copies inlet values into an object;
 * LeseTauscherParameter copies inlet, outlet and result values back. Only one object is stored:
 * KopierePartnerEingaben writes the other case's inputs into its Case2Field members, and loading
 * restores them into case 2. ErzeugeTauscherDrucker builds an AccublocDrucker from the successful
 * cases and a combined database identifier.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;

namespace CalvoNor.Net
{
    /// <summary>
    /// Steuert die Verwendung des Accubloc-Produkts in der Anwendung.
    /// </summary>
    internal sealed class AccublocProdukt : IProdukt
    {
        /// <summary>
        /// Created lazily by HoleProduktControl; after that, ErzeugeTauscherObjekte hands every
        /// newly built pair of objects to it through SetzeTauscher.
        /// </summary>
        private IProduktControl m_ProduktControl;

        /// <summary>
        /// Case 1 is the object that is serialized and whose Dateipfad is reported; case 2 is
        /// rebuilt from it on load.
        /// </summary>
        private Accubloc m_Fall1Tauscher;
        private Accubloc m_Fall2Tauscher;
        /// <summary>
        /// Shared project data: both case objects point to this one instance, and project data from
        /// a loaded source is copied into it.
        /// </summary>
        private ProjektDaten m_ProjektDaten;
        private IProduktContext m_Context;

        #region IProdukt-Member

        /// <summary>
        /// Both events use empty accessors, so handlers are dropped and subscribers never receive
        /// these events from this product.
        /// </summary>
        event EventHandler IProdukt.ErgebnisZeilenChanged { add { } remove { } }
        event EventHandler IProdukt.AustrittsAngabeTypChanged { add { } remove { } }

        public IProduktbeschreibung ProduktBeschreibung => AccublocProduktBeschreibung.Instance;

        /// <summary>
        /// Context and project data are stored before the objects are built, because
        /// ErzeugeTauscherObjekte assigns m_ProjektDaten to both. The method returns false in every
        /// case.
        /// </summary>
        public bool Initialize(IProduktContext context, ProjektDaten projektDaten)
        {
            m_Context = context;
            m_ProjektDaten = projektDaten;
            // A null source with no presets yields fresh winter/summer default objects.
            ErzeugeTauscherObjekte(null, false);
            return false;
        }

        public IEnumerable<ErgebnisZeilenBeschreibung> ErgebnisZeilen
        {
            get
            {
                // Starts from every ErgebnisZeile value and removes the unsupported ones, so a new
                // enum member is offered by default.
                ErgebnisZeile[] alleErgebnisZeilen = (ErgebnisZeile[])Enum.GetValues(typeof(ErgebnisZeile));

                List<ErgebnisZeile> erlaubteErgebnisZeilen = new List<ErgebnisZeile>(alleErgebnisZeilen);
                erlaubteErgebnisZeilen.Remove(ErgebnisZeile.SensibleEffektivitätFeucht);
                erlaubteErgebnisZeilen.Remove(ErgebnisZeile.SensibleEffektivitätTrocken);
                erlaubteErgebnisZeilen.Remove(ErgebnisZeile.RückwärmezahlFeucht);
                erlaubteErgebnisZeilen.Remove(ErgebnisZeile.Rückwärmezahl);
                erlaubteErgebnisZeilen.Remove(ErgebnisZeile.LeistungsEffizienz);
                erlaubteErgebnisZeilen.Remove(ErgebnisZeile.AussenluftAbkühlung);
                erlaubteErgebnisZeilen.Remove(ErgebnisZeile.UmluftAbkühlung);
                erlaubteErgebnisZeilen.Remove(ErgebnisZeile.Wasserbedarf);
                erlaubteErgebnisZeilen.Remove(ErgebnisZeile.Druckverlusterhöhung);
                erlaubteErgebnisZeilen.Remove(ErgebnisZeile.TempWirkungsgradTrocken);
                erlaubteErgebnisZeilen.Remove(ErgebnisZeile.TempWirkungsgradFeucht);
                // Exactly one pressure-drop row survives: with NennVolumen the Druckverlust row is
                // removed and StandardDruckverlust stays; with any other flow type it is the
                // reverse. This reads m_Context, so Initialize must have run.
                if (m_Context.VolumenstromTyp == AllgemeineTypen.VolumenstromTyp.NennVolumen)
                    erlaubteErgebnisZeilen.Remove(ErgebnisZeile.Druckverlust);
                else
                    erlaubteErgebnisZeilen.Remove(ErgebnisZeile.StandardDruckverlust);

                List<ErgebnisZeilenBeschreibung> ergebnisZeilenBeschreibungen = new List<ErgebnisZeilenBeschreibung>();
                // Every remaining row is described for both cases.
                foreach (var zeile in erlaubteErgebnisZeilen)
                    ergebnisZeilenBeschreibungen.Add(new ErgebnisZeilenBeschreibung(zeile, Fall.Beide));

                return ergebnisZeilenBeschreibungen;
            }
        }

        /// <summary>
        /// Returns a new list on each call with three flow types, in this order.
        /// </summary>
        public IEnumerable<AllgemeineTypen.VolumenstromTyp> HoleUnterstützteLuftströme()
        {
            List<AllgemeineTypen.VolumenstromTyp> luftströme = new List<AllgemeineTypen.VolumenstromTyp>();
            luftströme.Add(AllgemeineTypen.VolumenstromTyp.StandardVolumen);
            luftströme.Add(AllgemeineTypen.VolumenstromTyp.Massenstrom);
            luftströme.Add(AllgemeineTypen.VolumenstromTyp.NennVolumen);
            return luftströme;
        }

        public void SchreibeTauscherParameter(Fall fall, TauscherParameter parameter)
        {
            // Fall1 targets the case 1 object; any other value, including Beide, writes into case
            // 2.
            if (fall == Fall.Fall1) SchreibeTauscherParameter(parameter, m_Fall1Tauscher);
            else SchreibeTauscherParameter(parameter, m_Fall2Tauscher);
        }

        public void LeseTauscherParameter(Fall fall, TauscherParameter parameter, bool eintrittsParameterEinschliessen)
        {
            // Tauscherdaten holen
            Accubloc tauscher = (fall == Fall.Fall2) ? m_Fall2Tauscher : m_Fall1Tauscher;
            // Inlet values are copied only for exactly Fall1 or Fall2. With Fall.Beide no inlet
            // values are read, while outlet and result values still come from case 1.
            if (eintrittsParameterEinschliessen)
            {
                if (fall == Fall.Fall2)
                    LeseTauscherEintrittsParameter(parameter, m_Fall2Tauscher);
                if (fall == Fall.Fall1)
                    LeseTauscherEintrittsParameter(parameter, m_Fall1Tauscher);
            }
            // Outlet and result values are always read, from case 2 for Fall2 and from case 1
            // otherwise.
            LeseTauscherParameter(parameter, tauscher);
        }

        public IProduktControl HoleProduktControl()
        {
            // Built once with the objects current at that moment; later reloads reach the same
            // control through SetzeTauscher.
            if (m_ProduktControl == null) m_ProduktControl = new AccublocControl(m_Context, m_Fall1Tauscher, m_Fall2Tauscher);
            return m_ProduktControl;
        }

        public void Speichern(string dateipfad)
        {
            try
            {
                // Case 2 inputs go into case 1's Case2Field members first, so the single
                // serialized file holds both cases; ErzeugeTauscherObjekte moves them back into
                // case 2 on load.
                KopierePartnerEingaben(m_Fall1Tauscher, m_Fall2Tauscher);
                m_Fall1Tauscher.Dateipfad = dateipfad;
                // The embedded document and application version are set on case 1 just before
                // Serialize, so each save stamps the current state.
                m_Fall1Tauscher.m_EingebettetesDokument = this.m_Context.ErzeugeEingebettetesDokument();
                m_Fall1Tauscher.m_ApplikationsVersion = AppUpdaterUtilities.GetApplicationVersion().ToString();
                Accubloc.Serialize(m_Fall1Tauscher, dateipfad);

            }
            catch (WinpolyException wex)
            {
                // Only WinpolyException is caught and shown in a message box; any other exception
                // leaves Speichern to the caller.
                MessageBox.Show(wex.GetSpecificMessage(m_Context.UnitSystemManager), "Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        public void LöscheDateipfad()
        {
            // Both objects are cleared so neither keeps the old path; Dateipfad is read from case
            // 1 alone.
            m_Fall1Tauscher.Dateipfad = null;
            m_Fall2Tauscher.Dateipfad = null;
        }

        public string Dateipfad => m_Fall1Tauscher.Dateipfad;

        /// <summary>
        /// Fixed at Normal; the matching change event is never raised.
        /// </summary>
        public AustrittsAngabeTyp AustrittsAngabeTyp => AustrittsAngabeTyp.Normal;

        public IProduktDatenObjekt HoleDatenObjekt(bool klonen)
        {
            // The price-basis object is the one returned; the other case only supplies its inputs
            // as partner data.
            Accubloc preisbasis = AccublocUtilities.HoleTauscherFürPreisUndStdLieferzeit(m_Fall1Tauscher, m_Fall2Tauscher);
            Accubloc andererTauscher = preisbasis == m_Fall1Tauscher ? m_Fall2Tauscher : m_Fall1Tauscher;

            // With klonen false the live object is returned, and KopierePartnerEingaben below then
            // changes the product's own object.
            Accubloc geliefertesObjekt = klonen ? (Accubloc)preisbasis.Clone() : preisbasis;

            KopierePartnerEingaben(geliefertesObjekt, andererTauscher);
            // Embedded document and version are set only on a clone and only with a context. The
            // document is added only when at least one case succeeded; the version is stamped
            // either way.
            if (klonen && m_Context != null)
            {
                // HoleProduktControl creates the control here if it does not exist yet.
                if (HoleProduktControl().IstFall2Erfolgreich || HoleProduktControl().IstFall1Erfolgreich)
                    geliefertesObjekt.m_EingebettetesDokument = m_Context.ErzeugeEingebettetesDokument();
                geliefertesObjekt.m_ApplikationsVersion = AppUpdaterUtilities.GetApplicationVersion().ToString();
            }

            return geliefertesObjekt;
        }

        public void Laden(string dateiPfad, bool vorbelegenFürDebugging)
        {
            // Presets apply only when dateiPfad is null, because ErzeugeTauscherObjekte checks for
            // a null source.
            ErzeugeTauscherObjekte(dateiPfad, vorbelegenFürDebugging);
        }

        public void Laden(IProduktDatenObjekt datenObjekt)
        {
            // The data object is cast to Accubloc in ErzeugeTauscherObjekte.
            ErzeugeTauscherObjekte(datenObjekt, false);
        }

        public TauscherDrucker ErzeugeTauscherDrucker()
        {
            // A failed case passes null for both its parameters and its object, so the printer
            // only sees successful cases.
            TauscherParameter fall1Parameter = (HoleProduktControl().IstFall1Erfolgreich) ? m_Context.Fall1Tauscher : null;
            TauscherParameter fall2Parameter = (HoleProduktControl().IstFall2Erfolgreich) ? m_Context.Fall2Tauscher : null;
            Accubloc fall1Rohr = (HoleProduktControl().IstFall1Erfolgreich) ? m_Fall1Tauscher : null;
            Accubloc fall2Rohr = (HoleProduktControl().IstFall2Erfolgreich) ? m_Fall2Tauscher : null;

            var datenbankKennung = m_Context.DatenbankKennung;
            // Without a context identifier, one is built from the first successful object's
            // PreisFaktorenKennung plus "AC000-" and the price version in invariant culture; with
            // no successful case it stays empty.
            if (string.IsNullOrEmpty(datenbankKennung))
            {
                var selectedTauscher = fall1Rohr ?? fall2Rohr;
                if (selectedTauscher != null)
                {
                    var preisVersion = "AC000-" + ACPreise.Version.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    datenbankKennung = selectedTauscher.PreisFaktorenKennung + " " + preisVersion;
                }
            }

            // The runtime-data prefix is always added: with an identifier "X" the result is
            // "TK-<version> X", with none it is just "TK-<version>".
            var laufzeitdatenKennung = "TK-" + AccublocDatenpunkte.Version.ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (string.IsNullOrEmpty(datenbankKennung))
                datenbankKennung = laufzeitdatenKennung;
            else
                datenbankKennung = laufzeitdatenKennung + " " + datenbankKennung;

            // The messages come from the control, and the result rows are computed anew through
            // ErgebnisZeilen for the current flow type.
            AccublocDrucker drucker = new AccublocDrucker(this, fall1Rohr, fall2Rohr, fall1Parameter, fall2Parameter, m_ProjektDaten, this.AustrittsAngabeTyp, UIUtilities.HoleAlleMeldungen(HoleProduktControl()), ErgebnisZeilen, datenbankKennung, m_Context.UnitSystemManager);
            return drucker;
        }

        #endregion

        //  -----  allgemeine Funktionen  -----

        /// <summary>
        /// Erzeugt die beiden Tauscherobjekte aus der angegebenen Quelle.
        /// </summary>
        /// <param name="quelle">Wenn vorhanden, wird das Objekt aus Datei (string) oder aus Projekt (Wärmetauscher) erzeugt</param>
        /// <param name="vorbelegen">Felder vor-belegen</param>
        /// <remarks>Sowohl die erzeugten Tauscherobjekte als auch das Control in m_ProduktControl werden aktualisiert.</remarks>
        private void ErzeugeTauscherObjekte(Object quelle, bool vorbelegen)
        {
            // Set when a source has filled the objects; otherwise the default branch below builds
            // new ones.
            bool belegt = false;

            if (quelle != null)
            {
                // A non-empty string is treated as a file path; any other non-null source goes to
                // the else branch as an Accubloc.
                string dateipfad = quelle as string;
                if (!String.IsNullOrEmpty(dateipfad))
                {
                    m_Fall1Tauscher = Accubloc.Deserialize(dateipfad);
                    m_Fall1Tauscher.Dateipfad = dateipfad;
                    m_Fall1Tauscher.Dateiname = Path.GetFileName(dateipfad);
                }
                else
                {
                    // Case 1 is taken through UIUtilities.Clone from the given Accubloc.
                    m_Fall1Tauscher = UIUtilities.Clone((Accubloc)quelle);
                }
                // Case 2 starts from case 1 and takes its path and name, then Field2 to Field9 get
                // the stored Case2Field values. This reverses KopierePartnerEingaben during save.
                m_Fall2Tauscher = UIUtilities.Clone(m_Fall1Tauscher);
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
                // Loaded project data is copied into the shared m_ProjektDaten, which both objects
                // are pointed at further down.
                if (m_Fall1Tauscher.ProjektDaten != null)
                {
                    m_Fall1Tauscher.ProjektDaten.CopyTo(m_ProjektDaten);
                }
                belegt = true;
            }

            // Defaults: NennVolumen, not liegend, type "5L" with its storage length. Case 1 gets
            // the winter inlet conditions from the settings and case 2 the summer ones.
            if (!belegt)
            {
                // We start with new objects that are not connected to parameters
                m_Fall1Tauscher = new Accubloc(AllgemeineTypen.VolumenstromTyp.NennVolumen);
                m_Fall2Tauscher = new Accubloc(AllgemeineTypen.VolumenstromTyp.NennVolumen);

                m_Fall1Tauscher.AnordnungLiegend = false;
                m_Fall2Tauscher.AnordnungLiegend = m_Fall1Tauscher.AnordnungLiegend;
                m_Fall1Tauscher.AccublocTyp = "5L";
                m_Fall2Tauscher.AccublocTyp = m_Fall1Tauscher.AccublocTyp;
                m_Fall1Tauscher.L = Accubloc.HoleSpeicherlänge(m_Fall1Tauscher.AccublocTyp);
                m_Fall2Tauscher.L = m_Fall1Tauscher.L;

                m_Fall1Tauscher.t11 = AllgemeineParameter.Einstellungen.WinterAbluftTemperatur;   // Winter Abluft Lufttemperatur
                m_Fall1Tauscher.phi11 = AllgemeineParameter.Einstellungen.WinterAbluftRelativeFeuchte;   // Winter Abluft relative Feuchte
                m_Fall1Tauscher.t21 = AllgemeineParameter.Einstellungen.WinterAussenluftTemperatur;   // Winter Aussenluft Lufttemperatur
                m_Fall1Tauscher.phi21 = AllgemeineParameter.Einstellungen.WinterAussenluftRelativeFeuchte;   // Winter Aussenluft relative Feuchte
                m_Fall2Tauscher.t11 = AllgemeineParameter.Einstellungen.SommerAbluftTemperatur;   // Sommer Abluft Lufttemperatur
                m_Fall2Tauscher.phi11 = AllgemeineParameter.Einstellungen.SommerAbluftRelativeFeuchte;   // Sommer Abluft relative Feuchte
                m_Fall2Tauscher.t21 = AllgemeineParameter.Einstellungen.SommerAussenluftTemperatur;   // Sommer Aussenluft Lufttemperatur
                m_Fall2Tauscher.phi21 = AllgemeineParameter.Einstellungen.SommerAussenluftRelativeFeuchte;   // Sommer Aussenluft relative Feuchte
            }
            // Runs only when there is no source and vorbelegen is set. It overwrites the defaults
            // with identical values for both cases, including an exhaust temperature of 20 and
            // humidity of 40 in place of the seasonal exhaust values. The outdoor values t21 and
            // phi21 keep their seasonal defaults.
            if (quelle == null & vorbelegen)
            {
                // vorbelegte Werte
                m_Fall1Tauscher.AccublocTyp = "5L";
                m_Fall2Tauscher.AccublocTyp = m_Fall1Tauscher.AccublocTyp;
                m_Fall1Tauscher.L = Accubloc.HoleSpeicherlänge(m_Fall1Tauscher.AccublocTyp);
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

            // Every path ends with both objects referencing the same ProjektDaten instance.
            m_Fall1Tauscher.ProjektDaten = m_ProjektDaten;
            m_Fall2Tauscher.ProjektDaten = m_ProjektDaten;

            // das Control aktualisieren
            if (m_ProduktControl != null)
                ((AccublocControl)m_ProduktControl).SetzeTauscher(m_Fall1Tauscher, m_Fall2Tauscher);
        }

        /// <summary>
        /// Schreibt einen TauscherParameter in ein Accubloc
        /// </summary>
        private static void SchreibeTauscherParameter(TauscherParameter parameter, Accubloc tauscher)
        {
            // Only inlet and environment values are written. Field2 receives the exhaust amount
            // and Field6 the outdoor amount; outlet and result members are left as they are.
            tauscher.Methode = parameter.StromTyp;

            tauscher.Field2 = parameter.Abluft.Eintritt.Menge;
            tauscher.Field6 = parameter.Aussenluft.Eintritt.Menge;

            tauscher.t11 = parameter.Abluft.Eintritt.Temperatur;
            tauscher.t21 = parameter.Aussenluft.Eintritt.Temperatur;
            tauscher.phi11 = parameter.Abluft.Eintritt.RelativeFeuchte;
            tauscher.phi21 = parameter.Aussenluft.Eintritt.RelativeFeuchte;
            tauscher.x11 = parameter.Abluft.Eintritt.AbsoluteFeuchte;
            tauscher.x21 = parameter.Aussenluft.Eintritt.AbsoluteFeuchte;

            // Level and differential pressure are written, but not ambient pressure, which
            // LeseTauscherEintrittsParameter still reads from p.
            tauscher.Level = parameter.Umgebung.Level;
            tauscher.DifferenzDruck = parameter.Umgebung.DifferenzDruck;
        }

        private void LeseTauscherEintrittsParameter(TauscherParameter parameter, Accubloc tauscher)
        {
            // The reverse of SchreibeTauscherParameter, plus both inlet enthalpies.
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

            // p is multiplied by 1000 before Init, for example 101.325 becomes 101325.
            parameter.Umgebung.Init(tauscher.Level, tauscher.p * 1000);
            parameter.Umgebung.DifferenzDruck = tauscher.DifferenzDruck;
        }

        /// <summary>
        /// Liest alle Austrittsgrößen mit Ergebnisgrößen aus dem Tauscher in den TauscherParameter zurück
        /// </summary>
        private void LeseTauscherParameter(TauscherParameter parameter, Accubloc tauscher)
        {
            // Eintritt
            parameter.Abluft.Eintritt.Volumenstrom = tauscher.V11;
            // Inlet volume flow, density and mass flow are read for both streams, with or without
            // eintrittsParameterEinschliessen.
            parameter.Abluft.Eintritt.Dichte = tauscher.rho11;
            parameter.Abluft.Eintritt.Massenstrom = tauscher.M11;
            parameter.Aussenluft.Eintritt.Volumenstrom = tauscher.V21;
            parameter.Aussenluft.Eintritt.Dichte = tauscher.rho21;
            parameter.Aussenluft.Eintritt.Massenstrom = tauscher.M21;
            //Austritt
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
            //Ergebnis
            parameter.Abluft.Ergebnis.RückwärmezahlFeucht = -1;
            parameter.Abluft.Ergebnis.Rückfeuchtzahl = -1;
            parameter.Abluft.Ergebnis.RückwärmezahlTrocken = -1;
            parameter.Abluft.Ergebnis.Druckverlust = tauscher.DruckverlustAbluft;    // sollte in Pa sein
            parameter.Abluft.Ergebnis.StandardDruckverlust = tauscher.StandardDruckverlustAbluft;    // sollte in Pa sein
            // The same Leistung value is assigned to both streams.
            parameter.Abluft.Ergebnis.Leistung = tauscher.Leistung;   // sollte in Watt sein
            parameter.Abluft.Ergebnis.Geschwindigkeit = tauscher.GeschwindigkeitAbluft;   // sollte in m/s sein
            parameter.Abluft.Ergebnis.Kondensation = tauscher.Kondensat; // sollte in kg/h sein
            parameter.Aussenluft.Ergebnis.RückwärmezahlFeucht = -1;
            // RWZ and RFZ are scaled by 100, for example 0.75 becomes 75.
            parameter.Aussenluft.Ergebnis.RückwärmezahlTrocken = tauscher.RWZ * 100;
            parameter.Aussenluft.Ergebnis.Rückfeuchtzahl = tauscher.RFZ * 100;
            parameter.Aussenluft.Ergebnis.Druckverlust = tauscher.DruckverlustAussenluft;    // sollte in Pa sein
            parameter.Aussenluft.Ergebnis.StandardDruckverlust = tauscher.StandardDruckverlustAussenluft;    // sollte in Pa sein
            parameter.Aussenluft.Ergebnis.Leistung = tauscher.Leistung;  // sollte in Watt sein
            parameter.Aussenluft.Ergebnis.Geschwindigkeit = tauscher.GeschwindigkeitAussenluft;   // sollte in m/s sein
            // Outdoor-air condensation is always 0; only the exhaust side gets Kondensat.
            parameter.Aussenluft.Ergebnis.Kondensation = 0;  // sollte in kg/h sein
            parameter.Aussenluft.Ergebnis.SensibleEffektivitätTrocken = tauscher.SensibleEffektivitätTrocken * 100;  // sollte in Prozent sein  
            parameter.Aussenluft.Ergebnis.LatenteEffektivität = tauscher.LatenteEffektivität * 100;  // sollte in Prozent sein
            parameter.Aussenluft.Ergebnis.HKlasse = tauscher.HKlasse;    // H1/H2
            parameter.Aussenluft.Ergebnis.LeistungsEffizienz = tauscher.LeistungsEffizienz;
            // Pressure-drop increase and tightness values are set only on the outdoor side.
            parameter.Aussenluft.Ergebnis.DruckverlusterhöhungAbsolut = tauscher.DruckverlustErhöhungAbsolut;   // äquivalent für beide Luftströme
            parameter.Aussenluft.Ergebnis.DruckverlusterhöhungProzent = tauscher.DruckverlustErhöhungProzent;   // äquivalent für beide Luftströme
            parameter.Aussenluft.Ergebnis.DichtigkeitEATR = tauscher.DichtigkeitEATR;      // äquivalent für beide Luftströme
            parameter.Aussenluft.Ergebnis.DichtigkeitOACF = tauscher.DichtigkeitOACF;      // äquivalent für beide Luftströme
        }

        private static void KopierePartnerEingaben(Accubloc zielTauscher, Accubloc quellTauscher)
        {
            // The partner's Field2 to Field9 are written into the target's Case2Field2 to
            // Case2Field9, one by one.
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
