/*
 * Enums for the DatenExport namespaces, each numbered implicitly from 0. BreitenEingabeMethode
 * sits in a separate namespace under _Core, so code in CalvoNor.Net.DatenExport must import it on
 * its own.
 */
namespace CalvoNor.Net.DatenExport
{
  enum PWTDatenExportTyp
  {
    AN,
    CA,
    VB,
    PP
  }

  public enum DatenExportGrösseTypen
  {
    Druckverlust,
    StdDruckverlust,
    Anströmgeschwindigkeit,
    StdAnströmgeschwindigkeit,
    Spaltgeschwindigkeit, 
    StdSpaltgeschwindigkeit, 
    Betriebsvolumen, 
    Nennvolumen,
    MassenstromProSekunde, 
    MassenstromProStunde, 
    RWZTrocken, 
    RWZFeucht, 
    Rückfeuchtzahl, 
    RückfeuchtzahlWinterKurve, 
    RückfeuchtzahlSommerKurve, 
    KWert, 
    DruckverlustErhöhung
  }
}

namespace CalvoNor.Net._Core.DatenExport
{
  internal enum BreitenEingabeMethode
  {
    AktiveBreite,
    Breite
  }
}
