/*
 * Exposes one List of NamedValue items through a get-only property.
 */
using System.Collections.Generic;

namespace CalvoNor.Net
{
  interface IErweiterteErgebnisse
  {
    List<NamedValue> ErweiterteErgebnisse { get; }
  }
}
