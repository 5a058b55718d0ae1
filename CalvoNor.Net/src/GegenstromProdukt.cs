/*
 * Keeps two heat-exchanger data objects, one for each calculation case, and serves them to the
 * host through product operations: initialisation, loading from a path or a data object, saving,
 * exporting and building a printer. ErzeugeTauscherObjekte is where both objects are created. Case
 * 2 starts as a clone of case 1 and takes its inlet values from the Alternativ fields, and
 * KopierePartnerEingaben writes them back before saving or exporting, so case 1 alone carries both
 * cases. Parameter structures enter through SchreibeTauscherParameter and leave through
 * LeseTauscherParameter. The control is built lazily, and its moisture-transfer change is
 * forwarded as the two change events. Initialize or a Laden overload must create the objects
 * before other members read them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace CalvoNor.Net
{
   /// <summary>
   /// Die Klasse kapselt die eigentliche Geschäftslogik für einen Gegenstromwärmetauscher
   /// </summary>
   internal class GegenstromProdukt : IProdukt, IServiceProvider
   {
      #region Felder
      /// <summary>
      /// Created on first call of HoleProduktControl and then reused; once it exists,
      /// ErzeugeTauscherObjekte hands every newly built pair of exchanger objects to it.
      /// </summary>
      private GegenstromControl m_ProduktControl;
      /// <summary>
      /// Case-1 exchanger; it is also the object that gets serialised or exported, carrying the
      /// file path, the embedded document, the version and the case-2 inlets in its Alternativ
      /// fields.
      /// </summary>
      private Gegenstrom m_Fall1Tauscher;
      /// <summary>
      /// Case-2 exchanger; on loading it is rebuilt from a clone of case 1, so it shares all
      /// settings except the six inlet values.
      /// </summary>
      private Gegenstrom m_Fall2Tauscher;
      /// <summary>
      /// Shared by both exchangers: ErzeugeTauscherObjekte assigns this same instance to each one,
      /// and loaded project data are copied into it rather than replacing it, so the reference
      /// passed to Initialize stays the one in use.
      /// </summary>
      private ProjektDaten m_ProjektDaten;
      /// <summary>
      /// Supplies the volume-flow type, the embedded document, the unit system, the database ID and
      /// the parameter structures used for printing.
      /// </summary>
      private IProduktContext m_Context;
      /// <summary>
      /// Decides which flow types are offered and which flow type the debug prefill uses.
      /// </summary>
      private EnvironmentMode m_EnvironmentMode;
      /// <summary>
      /// Picks the product description variant and, when set, makes ErgebnisZeilen treat the
      /// product as having no moisture transfer.
      /// </summary>
      private readonly bool m_BenutzeRekPlusDll;
      #endregion

      #region Konstruktoren

      /// <summary>
      /// Only stores the flag; both exchanger fields stay null until Initialize or Laden runs.
      /// </summary>
      public GegenstromProdukt(bool benutzeRekPlusDll)
      {
         m_BenutzeRekPlusDll = benutzeRekPlusDll;
      }

      #endregion

      #region Eigenschaften

      /// <summary>
      /// Raised by AusgabeAnpassen after the control reports a moisture-transfer change, because
      /// the row set computed by ErgebnisZeilen depends on that setting.
      /// </summary>
      public event EventHandler ErgebnisZeilenChanged;

      /// <summary>
      /// Raised together with ErgebnisZeilenChanged; AustrittsAngabeTyp is derived from the same
      /// case-1 moisture setting.
      /// </summary>
      public event EventHandler AustrittsAngabeTypChanged;

      /// <summary>
      /// ProduktBeschreibung
      /// </summary>
      public IProduktbeschreibung ProduktBeschreibung
      {
         get
         {
            // Returns one of two shared instances, so every product with the same flag gets the
            // same description object.
            return m_BenutzeRekPlusDll ? GegenstromProduktBeschreibung.RekPlusDllInstance : GegenstromProduktBeschreibung.Instance;
         }
      }

      /// <summary>
      /// Liste der Ergebniszeilen, die für die die Berechnung interessant
      /// bzw. überhaupt verfügbar sind (im Enumerationsreihenfolge)
      /// </summary>
      public IEnumerable<ErgebnisZeilenBeschreibung> ErgebnisZeilen
      {
         get
         {
            // The row list is rebuilt on every read. It starts from all ErgebnisZeile values and
            // removes rows. Moisture-transfer rows count only when case 1 has moisture transfer
            // and the flag is off; with the flag on, the dry row set is used even if case 1 has
            // transfer.
            bool mitFeuchteübertragung = (m_Fall1Tauscher.MitFeuchteÜbertragung && !m_BenutzeRekPlusDll);

            // Enum.GetValues returns the values ordered by their numeric value, which sets the
            // display order kept through the removals below.
            ErgebnisZeile[] ergebnisZeilen = (ErgebnisZeile[])Enum.GetValues(typeof(ErgebnisZeile));

            // List.Remove deletes the first match and ignores values that are not present, so
            // removing a row that is already gone does nothing.
            var nutzzeilen = new List<ErgebnisZeile>(ergebnisZeilen);

            // With transfer, the feucht/trocken effectiveness rows and both heat-recovery rows go,
            // while LatenteEffektivität and Rückfeuchtzahl stay; without transfer, those two and
            // the combined effectiveness rows go instead. Rückwärmezahl is removed in both
            // branches.
            if (mitFeuchteübertragung)
            {
               nutzzeilen.Remove(ErgebnisZeile.SensibleEffektivitätFeucht);
               nutzzeilen.Remove(ErgebnisZeile.SensibleEffektivitätTrocken);
               nutzzeilen.Remove(ErgebnisZeile.RückwärmezahlFeucht);
               nutzzeilen.Remove(ErgebnisZeile.Rückwärmezahl);
            }
            else
            {
               nutzzeilen.Remove(ErgebnisZeile.LatenteEffektivität);
               nutzzeilen.Remove(ErgebnisZeile.Rückfeuchtzahl);
               nutzzeilen.Remove(ErgebnisZeile.Rückwärmezahl);
               nutzzeilen.Remove(ErgebnisZeile.SensibleEffektivität);
            }
            // These six rows are removed in every case, whatever the mode or moisture setting.
            nutzzeilen.Remove(ErgebnisZeile.AussenluftAbkühlung);
            nutzzeilen.Remove(ErgebnisZeile.UmluftAbkühlung);
            nutzzeilen.Remove(ErgebnisZeile.Wasserbedarf);
            nutzzeilen.Remove(ErgebnisZeile.LeistungsEffizienz);
            nutzzeilen.Remove(ErgebnisZeile.TempWirkungsgradTrocken);
            nutzzeilen.Remove(ErgebnisZeile.TempWirkungsgradFeucht);
            // Exactly one pressure-loss row remains: StandardDruckverlust when the context flow
            // type uses standard pressure loss, otherwise Druckverlust.
            if (UIUtilities.IstVolumentstromMitStandardDruckverlust(m_Context.VolumenstromTyp))
            {
               nutzzeilen.Remove(ErgebnisZeile.Druckverlust);
            }
            else
            {
               nutzzeilen.Remove(ErgebnisZeile.StandardDruckverlust);
            }

            var erg = new List<ErgebnisZeilenBeschreibung>();
            foreach (var zeile in nutzzeilen)
            {
               // Every remaining row is described as applying to both cases.
               erg.Add(new ErgebnisZeilenBeschreibung(zeile, Fall.Beide));
            }

            return erg;
         }
      }

      #endregion

      #region Methoden

      ///<summary>
      ///GetService
      ///</summary>
      public object GetService(Type serviceType)
      {
         // Each request for the min/max service gets a new object.
         if (serviceType == typeof(IProduktEintrittMinMaxWerte))
         {
            return new GegenstromMinMaxWerte();
         }

         // Answers requests for any type this instance is assignable to, such as IProdukt or
         // IServiceProvider; every other type gets null.
         if (serviceType.IsInstanceOfType(this))
         {
            return this;
         }

         return null;
      }

      /// <summary>
      /// Stores mode, context and project data before building the objects, because the default
      /// build and the control read them. The method returns false in every case.
      /// </summary>
      public bool Initialize(EnvironmentMode environmentMode, IProduktContext context, ProjektDaten projektDaten)
      {
         m_EnvironmentMode = environmentMode;
         m_Context = context;
         m_ProjektDaten = projektDaten;

         // A null source makes ErzeugeTauscherObjekte build default objects from
         // AllgemeineParameter.Einstellungen, with winter inlet values for case 1 and summer
         // values for case 2.
         ErzeugeTauscherObjekte(null, false);

         return false;
      }

      /// <summary>
      /// Die für die gewählte Berechnungsart unterstützten Luftvolumenarten.
      /// </summary>
      public IEnumerable<AllgemeineTypen.VolumenstromTyp> HoleUnterstützteLuftströme()
      {
         // Any mode other than AHRI or Standard yields an empty list.
         var erg = new List<AllgemeineTypen.VolumenstromTyp>();

         // AHRI offers only standard volume and Standard offers three flow types.
         if (m_EnvironmentMode == EnvironmentMode.AHRI)
            erg.Add(AllgemeineTypen.VolumenstromTyp.StandardVolumen);

         if (m_EnvironmentMode == EnvironmentMode.Standard)
         {
            erg.Add(AllgemeineTypen.VolumenstromTyp.EffektivesVolumen);
            erg.Add(AllgemeineTypen.VolumenstromTyp.Massenstrom);
            erg.Add(AllgemeineTypen.VolumenstromTyp.NennVolumen);
         }

         return erg;
      }

      /// <summary>
      /// setzt im Tauscherobjekt die entprechenden Parameter anhand der Übergabe-
      /// Struktur 'Parameter' im Berech Eintritt
      /// </summary>
      public void SchreibeTauscherParameter(Fall fall, TauscherParameter parameter)
      {
         // Every value other than Fall1, including Beide, writes to the case-2 exchanger.
         if (fall == Fall.Fall1)
            SchreibeTauscherParameter(parameter, m_Fall1Tauscher);
         else
            SchreibeTauscherParameter(parameter, m_Fall2Tauscher);
      }

      /// <summary>
      /// liesst aus einem Tauscherobjekt Parameter im Bereich Eintritt
      /// </summary>
      public void LeseTauscherParameter(Fall fall, TauscherParameter parameter, bool eintrittsParameterEinschliessen)
      {
         // Every value other than Fall2 reads from case 1, so Beide reads case 1.
         Gegenstrom tauscher = ((fall == Fall.Fall2)? m_Fall2Tauscher: m_Fall1Tauscher);

         // The inlet block is matched only for Fall1 or Fall2; for Beide the inlet values are
         // skipped while the remaining values are still read from case 1.
         if(eintrittsParameterEinschliessen)
         {
            if (fall == Fall.Fall2)
               LeseTauscherEintrittsParameter(parameter, m_Fall2Tauscher);

            if (fall == Fall.Fall1)
               LeseTauscherEintrittsParameter(parameter, m_Fall1Tauscher);
         }

         LeseTauscherParameter(parameter, tauscher);
      }

      /// <summary>
      /// Liefert die Bedienoberfläche des Produkts
      /// </summary>
      public IProduktControl HoleProduktControl()
      {
         // The handler is attached only when the control is created, so it is never subscribed
         // twice.
         if (m_ProduktControl == null)
         {
            m_ProduktControl = new GegenstromControl(m_EnvironmentMode, m_Context, m_Fall1Tauscher, m_Fall2Tauscher, m_BenutzeRekPlusDll);
            m_ProduktControl.MitFeuchteÜbertragungGeändert += m_ProduktControl_MitFeuchteÜbertragungGeändert;
         }

         return m_ProduktControl;
      }

      /// <summary>
      /// Speichert das Projekt im angegebenen Pfad.
      /// Der interne Speicher muss anschliessend aktualisiert werden.
      /// </summary>
      /// <param name="dateipfad">Der Speicherpfad</param>
      public void Speichern(string dateipfad)
      {
         try
         {
            // Case-2 inlets must be copied into case 1's Alternativ fields first, because only
            // case 1 is serialised; loading rebuilds case 2 from these fields.
            KopierePartnerEingaben(m_Fall1Tauscher, m_Fall2Tauscher);
            m_Fall1Tauscher.Dateipfad = dateipfad;
            m_Fall1Tauscher.EingebettetesDokument = m_Context.ErzeugeEingebettetesDokument();
            m_Fall1Tauscher.ApplikationsVersion = AppUpdaterUtilities.GetApplicationVersion().ToString();

            // Path, embedded document and version are all set on case 1 before Serialize writes
            // it.
            GegenstromSerializer.Serialize(m_Fall1Tauscher, dateipfad);
         }
         catch (WinpolyException x)
         {
            // Only WinpolyException is reported here. Other exceptions propagate to the caller.
            MessageBox.Show(x.GetSpecificMessage(m_Context.UnitSystemManager), "Calvonor.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
         }
      }

      /// <summary>
      /// Entfernt den Verweis auf den Dateipfad (z.B. nach SaceAs).
      /// </summary>
      public void LöscheDateipfad()
      {
         // Both are cleared, although Dateipfad reads only case 1.
         m_Fall1Tauscher.Dateipfad = null;
         m_Fall2Tauscher.Dateipfad = null;
      }

      /// <summary>
      /// Liefert den gegenwärtigen Dateipfad
      /// </summary>
      public string Dateipfad
      {
         get { return m_Fall1Tauscher.Dateipfad; }
      }

      /// <summary>
      /// AustrittsAngabeTyp
      /// </summary>
      public AustrittsAngabeTyp AustrittsAngabeTyp
      {
         get
         {
            // With moisture transfer on case 1 the exit values are Trocken, otherwise Normal;
            // ErgebnisZeilen uses the same setting but also checks the flag.
            return m_Fall1Tauscher.MitFeuchteÜbertragung ? AustrittsAngabeTyp.Trocken : AustrittsAngabeTyp. Normal;
         }
      }

      /// <summary>
      /// Liefert ein Objekt mit den Daten des gegenwärtigen Projekts
      /// </summary>
      /// <param name="klonen">Parameter gibt an ob ein Clone erzeugt werden soll oder eine Referenz auf die interne Instanz von CalvoNor.net.</param>
      public IProduktDatenObjekt HoleDatenObjekt(bool klonen)
      {
         try
         {
            // With klonen false, the live case-1 object is returned, and the next line also
            // overwrites its Alternativ fields with the current case-2 inputs.
            Gegenstrom exportTauscher = klonen ? GegenstromSerializer.CloneGegenstrom(m_Fall1Tauscher, false, true) : m_Fall1Tauscher;

            KopierePartnerEingaben(exportTauscher, m_Fall2Tauscher);

            if (klonen && m_Context != null)
            {
               // Zur Doku kopieren falls irgendein Fall erfolgreich -> impliziert, dass das eingebettete dokument
               // auch geladen wurde, ansonsten würden wir das vorherige Dokument überschreiben.
               if (HoleProduktControl().IstFall2Erfolgreich || HoleProduktControl().IstFall1Erfolgreich)
               {
                  exportTauscher.EingebettetesDokument = m_Context.ErzeugeEingebettetesDokument();
               }
               // The version is stamped only on clones and only when a context exists; a returned
               // live reference keeps whatever it had.
               exportTauscher.ApplikationsVersion = AppUpdaterUtilities.GetApplicationVersion().ToString();
            }

            return exportTauscher;
         }
         catch (Exception)
         {
            // Any exception during cloning or copying is swallowed, so callers must handle a null
            // result.
            return null;
         }
      }

      /// <summary>
      /// Lädt das Projekt
      /// </summary>
      /// <param name="vorbelegenFürDebugging">Das Projekt mit Dummywerten vorbelegen</param>
      public void Laden(string dateiPfad, bool vorbelegenFürDebugging)
      {
         // The path is passed as the source, and ErzeugeTauscherObjekte deserialises it. A null
         // path builds defaults instead, and the debug prefill applies only in that case.
         ErzeugeTauscherObjekte(dateiPfad, vorbelegenFürDebugging);
      }

      /// <summary>
      /// Lädt die Daten aus einem DatenObjekt
      /// </summary>
      /// <param name="datenObjekt">Quelldaten für das Projekt</param>
      public void Laden(IProduktDatenObjekt datenObjekt)
      {
         // Any source that is not a string is cast to Gegenstrom, so a data object of another type
         // throws InvalidCastException.
         ErzeugeTauscherObjekte(datenObjekt, false);
      }

      /// <summary>
      /// Erzeugt ein Objekt zum Drucken
      /// </summary>
      public TauscherDrucker ErzeugeTauscherDrucker()
      {
         // Only successful cases reach the printer; a failed case passes null for both its
         // parameters and its exchanger.
         TauscherParameter fall1P = (HoleProduktControl().IstFall1Erfolgreich ? m_Context.Fall1Tauscher : null);
         TauscherParameter fall2P = (HoleProduktControl().IstFall2Erfolgreich ? m_Context.Fall2Tauscher : null);
         Gegenstrom fall1T = (HoleProduktControl().IstFall1Erfolgreich ? m_Fall1Tauscher : null);
         Gegenstrom fall2T = (HoleProduktControl().IstFall2Erfolgreich ? m_Fall2Tauscher : null);

         // The printed ID is "TK-" plus the constant version, followed by the context ID. If that
         // ID is empty, the price-factor ID and "CX000-" plus the price version are used instead.
         // With no ID and case 1 failed but case 2 successful, case 2 supplies the price-factor
         // ID.
         string datenbankVersion = m_Context.DatenbankKennung;
         // Case 1 is preferred; case 2 is used only when case 1 did not succeed.
         Gegenstrom pr = fall1T ?? fall2T;
         if (string.IsNullOrEmpty(datenbankVersion))
         {
            if (pr != null)
            {
               // InvariantCulture keeps the version text independent of the user's culture
               // settings.
               string k = "CX000-" + GegenstromPreise.Version.ToString(CultureInfo.InvariantCulture);
               datenbankVersion = pr.PreisFaktorenKennung + " " + k;
            }
         }

         var regler = "TK-" + GegenstromUtilities.HoleKonstantenVersion(pr.GegenstromTyp, pr.IstVonRekPlusDllBerechnet);

         if (string.IsNullOrEmpty(datenbankVersion))
         {
            datenbankVersion = regler;
         }
         else
         {
            datenbankVersion = regler + " " + datenbankVersion;
         }

         // Row list and exit type are read at this moment, so the printout matches the current
         // moisture setting.
         return new GegenstromDrucker(this, fall1T, fall2T, fall1P, fall2P, m_ProjektDaten, AustrittsAngabeTyp, UIUtilities.HoleAlleMeldungen(HoleProduktControl()), ErgebnisZeilen, m_EnvironmentMode, datenbankVersion, m_Context.UnitSystemManager);
      }
      #endregion

      /// <summary>
      /// erzeugt die Tauscher und deren TauscherParameterobjekte
      /// </summary>
      private void ErzeugeTauscherObjekte(object quelle, bool vorbelegen)
      {
         // Accepts three sources: a non-empty path string to deserialise, another object cast to
         // Gegenstrom and cloned, or null for new default objects.
         if (quelle != null)
         {
            string pfad = quelle as string;
            if (!string.IsNullOrEmpty(pfad))
            {
               m_Fall1Tauscher = GegenstromSerializer.Deserialize(pfad);
               // The path is stored because the deserialised object does not keep it; Dateipfad
               // and LöscheDateipfad rely on this field.
               m_Fall1Tauscher.Dateipfad = pfad;
            }
            else
            {
               m_Fall1Tauscher = GegenstromSerializer.CloneGegenstrom((Gegenstrom)quelle, false, true);
            }

            // Case 2 starts as a clone of case 1 and then takes the six Alternativ inlet values,
            // the reverse of KopierePartnerEingaben; type, material and flow type stay as in case
            // 1.
            m_Fall2Tauscher = GegenstromSerializer.CloneGegenstrom(m_Fall1Tauscher, false, true);
            m_Fall2Tauscher.Dateipfad = m_Fall1Tauscher.Dateipfad;
            m_Fall2Tauscher.Menge11 = m_Fall2Tauscher.AlternativMenge11;
            m_Fall2Tauscher.T11 = m_Fall2Tauscher.AlternativT11;
            m_Fall2Tauscher.Phi11 = m_Fall2Tauscher.AlternativPhi11;
            m_Fall2Tauscher.Menge21 = m_Fall2Tauscher.AlternativMenge21;
            m_Fall2Tauscher.T21 = m_Fall2Tauscher.AlternativT21;
            m_Fall2Tauscher.Phi21 = m_Fall2Tauscher.AlternativPhi21;

            // Loaded project data are copied into the existing m_ProjektDaten instead of replacing
            // the reference; when the file has none, the current project data are kept.
            if (m_Fall1Tauscher.ProjektDaten != null)
            {
               m_Fall1Tauscher.ProjektDaten.CopyTo(m_ProjektDaten);
            }
         }
         else
         {
            // New objects share type and material; case 1 gets winter inlet conditions and case 2
            // summer ones, and both use the configured Level.
            m_Fall1Tauscher = new Gegenstrom();
            m_Fall2Tauscher = new Gegenstrom();
            m_Fall1Tauscher.GegenstromTyp = new GegenstromTypBeschreibung(GegenstromTypen.Baureihe.CV, 31, 22);
            m_Fall2Tauscher.GegenstromTyp = m_Fall1Tauscher.GegenstromTyp;
            m_Fall1Tauscher.Blockmaterial = PlattentauscherTypen.Blockmaterial.PolymerPP;
            m_Fall2Tauscher.Blockmaterial = m_Fall1Tauscher.Blockmaterial;
            m_Fall1Tauscher.T11 = AllgemeineParameter.Einstellungen.WinterAbluftTemperatur;
            m_Fall1Tauscher.Phi11 = AllgemeineParameter.Einstellungen.WinterAbluftRelativeFeuchte;
            m_Fall1Tauscher.T21 = AllgemeineParameter.Einstellungen.WinterAussenluftTemperatur;
            m_Fall1Tauscher.Phi21 = AllgemeineParameter.Einstellungen.WinterAussenluftRelativeFeuchte;
            m_Fall1Tauscher.Level = AllgemeineParameter.Einstellungen.Level;
            m_Fall2Tauscher.T11 = AllgemeineParameter.Einstellungen.SommerAbluftTemperatur;
            m_Fall2Tauscher.Phi11 = AllgemeineParameter.Einstellungen.SommerAbluftRelativeFeuchte;
            m_Fall2Tauscher.T21 = AllgemeineParameter.Einstellungen.SommerAussenluftTemperatur;
            m_Fall2Tauscher.Phi21 = AllgemeineParameter.Einstellungen.SommerAussenluftRelativeFeuchte;
            m_Fall2Tauscher.Level = AllgemeineParameter.Einstellungen.Level;
         }

         // The debug prefill applies only to new objects, never to loaded data. Its flow type is
         // one that HoleUnterstützteLuftströme offers for the current mode.
         if (quelle == null & vorbelegen)
         {
            m_Fall1Tauscher.Menge11 = 2250;
            m_Fall2Tauscher.Menge11 = m_Fall1Tauscher.Menge11;
            m_Fall1Tauscher.Menge21 = 2250;
            m_Fall2Tauscher.Menge21 = m_Fall1Tauscher.Menge21;

            m_Fall1Tauscher.Breite = 900;
            m_Fall2Tauscher.Breite = m_Fall1Tauscher.Breite;
            m_Fall1Tauscher.StromTyp = (m_EnvironmentMode == EnvironmentMode.AHRI ?
               AllgemeineTypen.VolumenstromTyp.StandardVolumen
               : AllgemeineTypen.VolumenstromTyp.NennVolumen);

            m_Fall2Tauscher.StromTyp = m_Fall1Tauscher.StromTyp;
            m_Fall1Tauscher.GegenstromTyp = new GegenstromTypBeschreibung(GegenstromTypen.Baureihe.CV, 53, 24);
            m_Fall2Tauscher.GegenstromTyp = m_Fall1Tauscher.GegenstromTyp;

         }

         // Both exchangers now reference the shared project data; a loaded instance was already
         // copied into it above.
         m_Fall1Tauscher.ProjektDaten = m_ProjektDaten;
         m_Fall2Tauscher.ProjektDaten = m_ProjektDaten;

         // Falls bereits ein Produktcontrol zur Anzeige vorhanden ist, muss auch dort die Tauscherbelegung angepasst werden.
         if (m_ProduktControl != null)
         {
            m_ProduktControl.SetzeTauscher(m_Fall1Tauscher, m_Fall2Tauscher);
         }
      }

      /// <summary>
      /// schreibt für einen Fall die eintrittsparameter am übergebenen TauscherParameter
      /// in das übergebene Tauscherobjekt
      /// </summary>
      private static void SchreibeTauscherParameter(TauscherParameter parameter, Gegenstrom tauscher)
      {
         // The flow type decides whether the two inlet amounts go to the volume-flow or the
         // mass-flow fields; Menge11 and Menge21 receive them in every case.
         tauscher.StromTyp = parameter.StromTyp;
         // A flow type not listed here writes neither pair of fields.
         switch (tauscher.StromTyp)
         {
            case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
            case AllgemeineTypen.VolumenstromTyp.EffektivesVolumen:
            case AllgemeineTypen.VolumenstromTyp.NennVolumen:
               tauscher.EintrittAbluftVolumenstrom = parameter.Abluft.Eintritt.Menge;
               tauscher.EintrittAussenluftVolumenstrom = parameter.Aussenluft.Eintritt.Menge;
               break;
            case AllgemeineTypen.VolumenstromTyp.Massenstrom:
               tauscher.EintrittAbluftMassenstrom = parameter.Abluft.Eintritt.Menge;
               tauscher.EintrittAussenluftMassenstrom = parameter.Aussenluft.Eintritt.Menge;
               break;
         }

         // Index 11 maps to Abluft and 21 to Aussenluft, the same pairing the read methods use.
         tauscher.Menge11 = parameter.Abluft.Eintritt.Menge;
         tauscher.Menge21 = parameter.Aussenluft.Eintritt.Menge;
         tauscher.T11 = parameter.Abluft.Eintritt.Temperatur;
         tauscher.T21 = parameter.Aussenluft.Eintritt.Temperatur;
         tauscher.Phi11 = parameter.Abluft.Eintritt.RelativeFeuchte;
         tauscher.Phi21 = parameter.Aussenluft.Eintritt.RelativeFeuchte;
         tauscher.EintrittAbluftAbsoluteFeuchte = parameter.Abluft.Eintritt.AbsoluteFeuchte;
         tauscher.EintrittAussenluftAbsoluteFeuchte = parameter.Aussenluft.Eintritt.AbsoluteFeuchte;

         tauscher.Level = parameter.Umgebung.Level;
         tauscher.DifferenzDruck = parameter.Umgebung.DifferenzDruck;
      }

      /// <summary>
      /// liest aus dem Tauscher alle eintrittsparameter aus und schreibt sie in den übergebenen TauscherParameter 
      /// </summary>
      private void LeseTauscherEintrittsParameter(TauscherParameter parameter, Gegenstrom tauscher)
      {
         HX luft = new HX(tauscher.Level);

         parameter.StromTyp = tauscher.StromTyp;
         parameter.Abluft.Eintritt.Menge = tauscher.Menge11;
         parameter.Aussenluft.Eintritt.Menge = tauscher.Menge21;
         parameter.Abluft.Eintritt.Temperatur = tauscher.T11;
         parameter.Aussenluft.Eintritt.Temperatur = tauscher.T21;
         parameter.Abluft.Eintritt.RelativeFeuchte = tauscher.Phi11;
         parameter.Aussenluft.Eintritt.RelativeFeuchte = tauscher.Phi21;

         // Absolute humidity is computed from the stored temperature and relative humidity rather
         // than read from the exchanger's absolute-humidity fields.
         parameter.Abluft.Eintritt.AbsoluteFeuchte = luft.FeuchteBerechnenAusTempUndRLF(tauscher.T11, tauscher.Phi11);
         parameter.Aussenluft.Eintritt.AbsoluteFeuchte = luft.FeuchteBerechnenAusTempUndRLF(tauscher.T21, tauscher.Phi21);

         parameter.Umgebung.Init(tauscher.Level, luft.P0);
         parameter.Abluft.Eintritt.BerechneEnthalpie();
         parameter.Aussenluft.Eintritt.BerechneEnthalpie();
         // DifferenzDruck is assigned after Umgebung.Init, so it holds the exchanger's value
         // whatever Init sets.
         parameter.Umgebung.DifferenzDruck = tauscher.DifferenzDruck;
      }

      /// <summary>
      /// liest aus dem Tauscher alle eintrittsparameter aus und schreibt sie in den übergebenen TauscherParameter 
      /// </summary>
      private void LeseTauscherParameter(TauscherParameter parameter, Gegenstrom tauscher)
      {
         // Inlet density and flows are copied first; for volume flow types the Volumenstrom fields
         // are then replaced by Menge11 and Menge21, while for Massenstrom the exchanger's own
         // volume flows remain.
         parameter.Abluft.Eintritt.Dichte = tauscher.EintrittAbluftDichte;
         parameter.Abluft.Eintritt.Volumenstrom = tauscher.EintrittAbluftVolumenstrom;
         parameter.Abluft.Eintritt.Massenstrom = tauscher.EintrittAbluftMassenstrom;
         parameter.Aussenluft.Eintritt.Dichte = tauscher.EintrittAussenluftDichte;
         parameter.Aussenluft.Eintritt.Volumenstrom = tauscher.EintrittAussenluftVolumenstrom;
         parameter.Aussenluft.Eintritt.Massenstrom = tauscher.EintrittAussenluftMassenstrom;

         switch (tauscher.StromTyp)
         {
            case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
            case AllgemeineTypen.VolumenstromTyp.EffektivesVolumen:
            case AllgemeineTypen.VolumenstromTyp.NennVolumen:
               parameter.Abluft.Eintritt.Volumenstrom = tauscher.Menge11;
               parameter.Aussenluft.Eintritt.Volumenstrom = tauscher.Menge21;
               break;
         }

         parameter.Abluft.Austritt.Volumenstrom = tauscher.AustrittAbluftVolumen;
         parameter.Abluft.Austritt.Dichte = tauscher.AustrittAbluftDichte;
         parameter.Abluft.Austritt.Massenstrom = tauscher.AustrittAbluftMassenstrom;
         parameter.Abluft.Austritt.Temperatur = tauscher.AustrittAbluftTemperatur;
         parameter.Abluft.Austritt.RelativeFeuchte = tauscher.AustrittAbluftRelativeFeuchte;
         parameter.Abluft.Austritt.AbsoluteFeuchte = tauscher.AustrittAbluftAbsoluteFeuchte;
         parameter.Abluft.Austritt.Enthalpie = tauscher.AustrittAbluftEnthalpie;
         parameter.Abluft.Austritt.FeuchtTemperatur = tauscher.AustrittAbluftFeuchtTemperatur;

         parameter.Aussenluft.Austritt.Volumenstrom = tauscher.AustrittAussenluftVolumen;
         parameter.Aussenluft.Austritt.Dichte = tauscher.AustrittAussenluftDichte;
         parameter.Aussenluft.Austritt.Massenstrom = tauscher.AustrittAussenluftMassenstrom;
         parameter.Aussenluft.Austritt.Temperatur = tauscher.AustrittAussenluftTemperatur;
         parameter.Aussenluft.Austritt.RelativeFeuchte = tauscher.AustrittAussenluftRelativeFeuchte;
         parameter.Aussenluft.Austritt.AbsoluteFeuchte = tauscher.AustrittAussenluftAbsoluteFeuchte;
         parameter.Aussenluft.Austritt.Enthalpie = tauscher.AustrittAussenluftEnthalpie;
         parameter.Aussenluft.Austritt.FeuchtTemperatur = tauscher.AustrittAussenluftFeuchtTemperatur;

         // Abluftergebnisse
         parameter.Abluft.Ergebnis.RückwärmezahlFeucht = -1;
         // The three Abluft ratio results, including the line just above, are set to -1 because
         // ratio and effectiveness values are filled in only on the Aussenluft side.
         parameter.Abluft.Ergebnis.Rückfeuchtzahl = -1;
         parameter.Abluft.Ergebnis.RückwärmezahlTrocken = -1;
         parameter.Abluft.Ergebnis.Druckverlust = tauscher.ErgebnisAbluftDruckverlust;
         parameter.Abluft.Ergebnis.StandardDruckverlust = tauscher.ErgebnisAbluftStandardDruckverlust;
         parameter.Abluft.Ergebnis.Geschwindigkeit = tauscher.ErgebnisAbluftGeschwindigkeit;
         parameter.Abluft.Ergebnis.Kondensation = tauscher.ErgebnisAbluftKondensation;

         // Aussenluftergebnisse
         parameter.Aussenluft.Ergebnis.RückwärmezahlFeucht = tauscher.ErgebnisAussenluftRückwärmezahlFeucht * 100;
         // Ratios and effectiveness values are multiplied by 100, so an exchanger value of 0.75
         // appears as 75; pressure losses, speeds, power, class and efficiency pass unchanged.
         parameter.Aussenluft.Ergebnis.RückwärmezahlTrocken = tauscher.ErgebnisAussenluftRückwärmezahlTrocken * 100;
         parameter.Aussenluft.Ergebnis.Rückfeuchtzahl = tauscher.ErgebnisAussenluftRückfeuchtezahl * 100;
         parameter.Aussenluft.Ergebnis.Druckverlust = tauscher.ErgebnisAussenluftDruckverlust;
         parameter.Aussenluft.Ergebnis.StandardDruckverlust = tauscher.ErgebnisAussenluftStandardDruckverlust;
         parameter.Aussenluft.Ergebnis.Geschwindigkeit = tauscher.ErgebnisAussenluftGeschwindigkeit;
         parameter.Aussenluft.Ergebnis.Kondensation = tauscher.ErgebnisAussenluftKondensation;
         parameter.Aussenluft.Ergebnis.Leistung = tauscher.ErgebnisAussenluftLeistung;
         parameter.Aussenluft.Ergebnis.TotalEffektivität = tauscher.ErgebnisAussenluftTotalEffektivität * 100;
         parameter.Aussenluft.Ergebnis.SensibleEffektivitätTrocken = tauscher.ErgebnisAussenluftSensibleEffektivitätTrocken * 100;
         parameter.Aussenluft.Ergebnis.SensibleEffektivitätFeucht = tauscher.ErgebnisAussenluftSensibleEffektivitätFeucht * 100;
         parameter.Aussenluft.Ergebnis.LatenteEffektivität = tauscher.ErgebnisAussenluftLatenteEffektivität * 100;
         parameter.Aussenluft.Ergebnis.HKlasse = tauscher.ErgebnisAussenluftHKlasse;
         parameter.Aussenluft.Ergebnis.LeistungsEffizienz = tauscher.ErgebnisAussenluftLeistungsEffizienz;
         // Both ErP 2018 results are wrapped as nullable values that always hold a value here.
         parameter.Aussenluft.Ergebnis.IstErp2018Erfüllt = new bool?(tauscher.ErgebnisAussenluftIstErp2018Erfüllt);
         parameter.Aussenluft.Ergebnis.ThermischeEffizienzErp2018 = new double?(tauscher.ErgebnisAussenluftThermischeEffizienzErp2018);

         parameter.Aussenluft.Ergebnis.DruckverlusterhöhungAbsolut = tauscher.DruckverlustErhöhungAbsolut;
         parameter.Aussenluft.Ergebnis.DruckverlusterhöhungProzent = tauscher.DruckverlustErhöhungProzent;
         parameter.Aussenluft.Ergebnis.DichtigkeitEATR = tauscher.DichtigkeitEATR;
         parameter.Aussenluft.Ergebnis.DichtigkeitOACF = tauscher.DichtigkeitOACF;
         parameter.Aussenluft.Ergebnis.NettoZuluftVolumen = tauscher.NettoZuluftVolumen;
      }

      /// <summary>
      /// Copies the source's six inlet values into the target's Alternativ fields;
      /// ErzeugeTauscherObjekte reads them back into case 2. For example, a case-2 T11 of 26
      /// becomes case-1 AlternativT11 26 and returns as case-2 T11 26 after loading. Both mappings
      /// must stay in step.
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

      void m_ProduktControl_MitFeuchteÜbertragungGeändert(object sender, EventArgs e)
      {
         AusgabeAnpassen();
      }

      /// <summary>
      /// Wird aufgerufen wenn am Produktcontrol eine Ausgabeänderung vorgenommen wurde,
      /// sendet bei Bedarf die Events
      /// </summary>
      private void AusgabeAnpassen()
      {
         // With no subscribers, nothing is raised; when both events have handlers, rows are
         // announced before the exit type.
         if (ErgebnisZeilenChanged != null)
         {
            ErgebnisZeilenChanged(this, EventArgs.Empty);
         }

         if (AustrittsAngabeTypChanged != null)
         {
            AustrittsAngabeTypChanged(this, EventArgs.Empty);
         }
      }
   }
}
