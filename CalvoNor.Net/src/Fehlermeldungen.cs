/*
 * Enums keyed by case, message type, side and air type, plus an interface that turns the Fall1 and
 * Fall2 messages into one sequence.
 */
using System.Collections.Generic;

namespace CalvoNor.Net
{
  /// <summary>
  /// The value 3 of Beide is Fall1 plus Fall2.
  /// </summary>
  enum Fall
  {
    undef = 0,
    Fall1 = 1,
    Fall2 = 2,
    Beide = 3
  }

  /// <summary>
  /// Warnung starts at 1, so 0, the default, names no member.
  /// </summary>
  enum MeldungsTyp
  {
    Warnung = 1,
    Hinweis
  }

  enum LuftStromSeite
  {
    Eintritt,
    Austritt
  }

  enum LuftTyp
  {
    Abluft,
    Aussenluft,
    Beide
  }

  interface IMeldungenSupport
  {
    IEnumerable<Meldung> MeldungenVereinen(IEnumerable<Meldung> fall1, IEnumerable<Meldung> fall2);
  }
}
