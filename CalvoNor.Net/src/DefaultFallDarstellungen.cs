/*
 * Supplies default display texts for a calculation case, each looked up through TextService by
 * resource key. The outer method picks the case label, and the nested class holds that label with
 * the two air-stream names, which default to the Aussenluft and Abluft texts.
 */
using System.Diagnostics.CodeAnalysis;

namespace CalvoNor.Net
{
    [ExcludeFromCodeCoverage]
    internal class DefaultFallDarstellungen : IFallDarstellungen
    {
        #region IFallDarstellungen Members

        IFallDarstellung IFallDarstellungen.HoleFallDarstellung(Fall fall)
        {
            // Only Fall1 gets its own label; every other Fall value falls through to the Fall2
            // label, and both branches use the same two stream texts.
            if(fall == Fall.Fall1)
            {
                return new DefaultFallDarstellung(TextService.Get("Allgemein.Ausdruck.Fall1"), TextService.Get("Allgemein.Ausdruck.Aussenluft"), TextService.Get("Allgemein.Ausdruck.Abluft"));
            }
            return new DefaultFallDarstellung(TextService.Get("Allgemein.Ausdruck.Fall2"), TextService.Get("Allgemein.Ausdruck.Aussenluft"), TextService.Get("Allgemein.Ausdruck.Abluft"));
        }

        #endregion

        #region Einzelkomponenten

        [ExcludeFromCodeCoverage]
        internal class DefaultFallDarstellung : IFallDarstellung
        {
            public DefaultFallDarstellung(string bezeichnung, string luftstrom1Bezeichnung, string luftstrom2Bezeichnung)
            {
                Bezeichnung = bezeichnung;
                Luftstrom1Bezeichnung = luftstrom1Bezeichnung;
                Luftstrom2Bezeichnung = luftstrom2Bezeichnung;
            }

            /// <summary>
            /// Short form for when only the label differs; the stream names come from the same keys
            /// HoleFallDarstellung uses.
            /// </summary>
            public DefaultFallDarstellung(string bezeichnung)
            {
                Bezeichnung = bezeichnung;
                Luftstrom1Bezeichnung = TextService.Get("Allgemein.Ausdruck.Aussenluft");
                Luftstrom2Bezeichnung = TextService.Get("Allgemein.Ausdruck.Abluft");
            }

            #region IFallDarstellung Members

            public string Bezeichnung {get; private set;}
            public string Luftstrom1Bezeichnung { get; private set; }
            public string Luftstrom2Bezeichnung { get; private set; }
            /// <summary>
            /// Neither constructor assigns IstSommerFall and its setter is private, so it stays
            /// false for every instance.
            /// </summary>
            public bool IstSommerFall { get; private set; }
            #endregion
        }

        #endregion
    }
}
