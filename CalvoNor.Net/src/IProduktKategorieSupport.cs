/*
 * A read-write ProduktKategorie property paired with its change event.
 */
using System;

namespace CalvoNor.Net
{
  public interface IProduktKategorieSupport
  {
    ProduktKategorie ProduktKategorie { get; set; }
    event EventHandler ProduktKategorieChanged;
  }
}
