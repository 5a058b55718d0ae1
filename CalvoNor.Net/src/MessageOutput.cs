/*
 * Two small enums, each numbered implicitly from 0.
 */
namespace CalvoNor.Net
{
  enum AlternativAusgabeTyp 
  {
    Zusatz,
    AlternativAngabe 
  }

  enum AustrittsAngabeTyp
  {
    Normal,
    Feucht,
    Trocken
  }
}
