/*
 * A public two-member enum; Enthalpie is 0, so it is the default.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace CalvoNor.Net
{
  public enum ProduktKategorie
  {
    Enthalpie,
    Standard
  }
}
