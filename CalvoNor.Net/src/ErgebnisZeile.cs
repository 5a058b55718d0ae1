/*
 * Three enums numbered implicitly. In ErgebnisZeile, moving a member changes the number of every
 * member after it.
 */
namespace CalvoNor.Net
{

  /// <summary>
  /// With LeistungsEffizienz at 0, Kondensation ends up at 22.
  /// </summary>
  enum ErgebnisZeile
  {
    LeistungsEffizienz = 0,
    AussenluftAbkühlung,
    UmluftAbkühlung,
    TotalEffektivität,
    SensibleEffektivitätTrocken,
    SensibleEffektivitätFeucht,
    SensibleEffektivität,
    LatenteEffektivität,
    RückwärmezahlTrocken,
    RückwärmezahlFeucht,
    Rückwärmezahl,
    TempWirkungsgradTrocken,
    TempWirkungsgradFeucht,
    Rückfeuchtzahl,
    Leistung,
    Wasserbedarf,
    DichtigkeitOACFUndEATR,
    NettoZuluftVolumen,
    Druckverlusterhöhung,
    Druckverlust,
    StandardDruckverlust,
    Geschwindigkeit,
    Kondensation
  }

  enum ErgebnisZeilenTyp
  {
    WertProLuftTyp,
    WertProFall
  }

  public enum PerformanceZeilenTyp
  {
    Standard,
    WinterSommer,
    AussenluftAbluft,
    Titel
  }
}
