/*
 * Supplies display labels for the two calculation cases: the interface method picks a
 * case-specific title and summer flag, and the nested class holds these labels as values fixed at
 * construction.
 */
namespace CalvoNor.Net
{
	using System.Drawing.Imaging;

    /// <summary>
    /// Summary description for DefaultFallDarstellungen.
    /// </summary>
    internal class DefaultFallDarstellungen : IFallDarstellungen
    {
        #region Implementation of IFallDarstellungen

        /// <summary>
        /// Explicit implementation, so it is reachable only through an IFallDarstellungen
        /// reference; texts are looked up via TextService on each call, so every call returns a new
        /// object holding the texts current at that moment.
        /// </summary>
        IFallDarstellung IFallDarstellungen.HoleFallDarstellung(Fall fall)
        {
            // Only Fall1 gets the winter setup with IstSommerFall false; every other Fall value
            // falls through to the Fall2 title with the summer flag set.
            if (fall == Fall.Fall1)
                return new DefaultFallDarstellung(TextService.Get("Allgemein.Ausdruck.Fall1"),
                                                  TextService.Get("Allgemein.Ausdruck.Aussenluft"),
                                                  TextService.Get("Allgemein.Ausdruck.Abluft"),
                                                  false);
            return new DefaultFallDarstellung(TextService.Get("Allgemein.Ausdruck.Fall2"),
                                              TextService.Get("Allgemein.Ausdruck.Aussenluft"),
                                              TextService.Get("Allgemein.Ausdruck.Abluft"),
                                              true);
        }

        #endregion


        internal class DefaultFallDarstellung : IFallDarstellung
        {
			public DefaultFallDarstellung(string bezeichnung, string luftstrom1Bezeichnung, string luftstrom2Bezeichnung, bool istSommerFall)
			{
				Bezeichnung = bezeichnung;
				Luftstrom1Bezeichnung = luftstrom1Bezeichnung;
				Luftstrom2Bezeichnung = luftstrom2Bezeichnung;
				IstSommerFall = istSommerFall;
			}

            /// <summary>
            /// Fills both airflow labels with the same outside-air and exhaust-air texts the
            /// interface method uses, so only the title and the season flag vary.
            /// </summary>
            public DefaultFallDarstellung(string bezeichnung, bool istSommerFall)
            {
                Bezeichnung = bezeichnung;
                Luftstrom1Bezeichnung = TextService.Get("Allgemein.Ausdruck.Aussenluft");
                Luftstrom2Bezeichnung = TextService.Get("Allgemein.Ausdruck.Abluft");
                IstSommerFall = istSommerFall;
            }

			#region Implementation of IFallDarstellung

			/// <summary>
			/// Liefert die Bezeichnung des Falls.
			/// </summary>
			public string Bezeichnung { get; private set; }

			/// <summary>
			/// Liefert die Bezeichnung des Luftstrom1 des Falls.
			/// </summary>
			public string Luftstrom1Bezeichnung { get; private set; }

			/// <summary>
			/// Liefert die Bezeichnung des Luftstrom2 des Falls.
			/// </summary>
			public string Luftstrom2Bezeichnung { get; private set; }

			/// <summary>
			/// Liefert wahr, wenn es sich um einen SommerFall handelt.
			/// </summary>
			public bool IstSommerFall { get; private set; }

			#endregion

		}
	}
}
