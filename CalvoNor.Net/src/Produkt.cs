/*
 * Interfaces through which the application handles a product generically. An IProduktbeschreibung
 * names a product by id and file extension, creates IProdukt instances and tells whether a data
 * object or file belongs to it. It also supplies the serializer for its data object type. An
 * IProdukt is initialized with an environment mode, an IProduktContext and project data, and it
 * reads and writes TauscherParameter per Fall. It saves to a path or loads from a path or an
 * IProduktDatenObjekt. The context holds one TauscherParameter per case, the unit system manager
 * and change events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace CalvoNor.Net
{
  interface IProdukt
  {
    IProduktbeschreibung ProduktBeschreibung { get; }
    bool Initialize(EnvironmentMode environmentMode, IProduktContext context, ProjektDaten projektDaten);
    void SchreibeTauscherParameter(Fall fall, TauscherParameter parameter);
    /// <summary>
    /// The extra flag decides whether entry parameters are included as well.
    /// </summary>
    void LeseTauscherParameter(Fall fall, TauscherParameter parameter, bool eintrittsParameterEinschliessen);
    IProduktControl HoleProduktControl();
    IEnumerable<ErgebnisZeilenBeschreibung> ErgebnisZeilen { get; }
    IEnumerable<AllgemeineTypen.VolumenstromTyp> HoleUnterstützteLuftströme();
    AustrittsAngabeTyp AustrittsAngabeTyp { get; }

    void LöscheDateipfad();
    void Speichern(string dateipfad);
    /// <summary>
    /// There are two load paths: from a file path with a debugging prefill flag, or from an
    /// existing data object.
    /// </summary>
    void Laden(string dateiPfad, bool vorbelegenFürDebugging);
    void Laden(IProduktDatenObjekt datenObjekt);
    string Dateipfad { get; }
    IProduktDatenObjekt HoleDatenObjekt(bool klonen);
    TauscherDrucker ErzeugeTauscherDrucker();

    event EventHandler ErgebnisZeilenChanged;
    event EventHandler AustrittsAngabeTypChanged;
  }

  interface IProduktbeschreibung
  {
    string ProduktId { get; }
    string DateiErweiterung { get; }
    string NameId { get; }
    IProdukt ErzeugeProdukt();
    Type DatenObjektTyp { get; }
    bool IstDatenObjektvonProdukt(object datenObjekt);
    bool IstDateiVonProdukt(string dateiPfad);
    IProduktDatenObjektSerialisierer Serialisierer { get; }
    /// <summary>
    /// produktKategorie is nullable, so a caller can ask without giving a category.
    /// </summary>
    string HoleProduktInformationsDateiName(
      string languageId, 
      ProduktKategorie? produktKategorie
    );
  }

  interface IProduktDatenObjektSerialisierer
  {
    /// <summary>
    /// Writes to and reads from a Stream supplied by the caller.
    /// </summary>
    void Serialize(System.IO.Stream stream, IProduktDatenObjekt datenObjekt);
    IProduktDatenObjekt Deserialize(System.IO.Stream stream);
  }

  interface IProduktDatenObjekt
  {
    string ProduktTyp { get; }
    ProjektDaten ProjektDaten { get; }
    EingebettetesDokument EingebettetesDokument { get; }
    void LöscheEingebettetesDokument();
    string ApplikationsVersion { get; }
    LieferzeitInWochen StandardLieferzeitInWochen { get; }
    ProduktPreis BerechnePreis();
  }

  interface IProduktContext
  {
    int FormularId { get; }
    bool InApplyTexts { get; }
    bool InLoading { get; }
    string DatenbankKennung { get; }
    EingebettetesDokument ErzeugeEingebettetesDokument();
    FehlerMeldung HoleFehlendeEingabeMeldung(Fall fall);
    IProdukt Produkt { get; }
    TauscherParameter Fall1Tauscher { get; }
    TauscherParameter Fall2Tauscher { get; }
    UnitSystemManager UnitSystemManager { get; }
    AllgemeineTypen.VolumenstromTyp VolumenstromTyp { get; }

    event EventHandler GerätetypenAktualisiert;
    event EventHandler EinstellungenGeändert;
    event EventHandler TexteAngepasst;
  }
}
