/*
 * A static class nesting one enum; undef is -1, so the default value is Stehend (0).
 */
namespace CalvoNor.Net
{
  static class GDTypen
  {
    public enum Plattenanordnung
    {
      undef = -1,
      Stehend = 0,
      Liegend = 1
    }
  }
}
