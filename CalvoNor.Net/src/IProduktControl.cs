/*
 * Product control contract. It offers a success flag per case, each with its own change event,
 * plus a reset and a per-case calculation that runs synchronously or not. It also has per-case
 * queries for messages by type and for the current error.
 */
using System;
using System.Collections.Generic;

namespace CalvoNor.Net
{
  interface IProduktControl
  {
    bool IstFall1Erfolgreich { get; }
    bool IstFall2Erfolgreich { get; }

    event EventHandler IstFall1ErfolgreichChanged;
    event EventHandler IstFall2ErfolgreichChanged;

    void ResetControls();
    void BerechneWerte(Fall fall, bool synchron);
    IEnumerable<Meldung> HoleAktuelleMeldungen(Fall fall, MeldungsTyp typ);
    FehlerMeldung HoleAktuelleFehlerMeldung(Fall fall);

    event EventHandler ProduktEigenschaftenChanged;
    event EventHandler<ErgebnisseChangedEventArgs> ErgebnisseChanged;
  }
}
