using System;
using System.Collections.Generic;

namespace CalvoNor.Net
{
	/// <summary>
	/// Merkt sich je Baureihe und Höhentyp den zuletzt gewählten Plattenabstandtyp. Ohne Auswahl
	/// gilt der kleinste Plattenabstandtyp des Höhentyps (-1, wenn es keinen gibt).
	/// </summary>
	internal class GegenstromPlattenabstandHistorie
	{
		private readonly Dictionary<Tuple<GegenstromTypen.Baureihe, int>, int> m_Auswahl = new Dictionary<Tuple<GegenstromTypen.Baureihe, int>, int>();

		public int HoleLetzteAuswahlOderDefault(GegenstromTypen.Baureihe baureihe, int höhenTyp)
		{
			int plattenabstandTyp;
			if (m_Auswahl.TryGetValue(Tuple.Create(baureihe, höhenTyp), out plattenabstandTyp))
			{
				return plattenabstandTyp;
			}
			return GegenstromDatenpunkte.HoleKleinstenPlattenabstandTypFürTeilTyp(baureihe, höhenTyp);
		}

		public void SpeichereAuswahl(GegenstromTypen.Baureihe baureihe, int höhenTyp, int plattenabstandTyp)
		{
			m_Auswahl[Tuple.Create(baureihe, höhenTyp)] = plattenabstandTyp;
		}
	}
}
