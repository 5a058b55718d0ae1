/*
 * Carries the read-only settings for one result line: a fixed unit or physical quantity, an
 * optional precision, a property name, an optional alternative output type and the id of its label
 * text.
 */
using CalvoNor.Net.TextEditor;

namespace CalvoNor.Net._UI._Main
{
  internal class ErgebniszeilenAusgabeInfo
  {
    public string FixeEinheit { get;  private set; }

    public int? Genauigkeit { get; private set; }

    public PhysicalQuantityType? Grösse { get; private set; }

    public string PropertyName { get; private set; }

    public AlternativAusgabeTyp? ErgebnisAusgabeTyp { get; private set; }

    public string LabelTextId { get; private set; }


    /// <summary>
    /// Every value is assigned once here behind a private setter; the nullable ones accept null.
    /// </summary>
    public ErgebniszeilenAusgabeInfo(string fixeEinheit, int? genauigkeit, PhysicalQuantityType? grösse, string propertyName, AlternativAusgabeTyp? ergebnisAusgabeTyp, string labelTextId)
    {
      FixeEinheit = fixeEinheit;
      Genauigkeit = genauigkeit;
      Grösse = grösse;
      PropertyName = propertyName;
      ErgebnisAusgabeTyp = ergebnisAusgabeTyp;
      LabelTextId = labelTextId;
    }
  }
}
