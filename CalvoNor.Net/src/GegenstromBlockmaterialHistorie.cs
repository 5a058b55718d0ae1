/*
 * Remembers the last block material chosen for each series. SpeichereAuswahl overwrites any
 * earlier entry for that series, and HoleLetzteAuswahlOderDefault returns the stored choice, or
 * else the series' standard block material from GegenstromUtilities.
 */
using System.Collections.Generic;

namespace CalvoNor.Net
{
	/// <summary>
	/// Merkt sich je Baureihe das zuletzt gewählte Blockmaterial. Ohne Auswahl gilt das
	/// Standard-Blockmaterial der Baureihe (GegenstromUtilities.HoleStandardBlockMaterial).
	/// </summary>
	internal class GegenstromBlockmaterialHistorie
	{
		private readonly Dictionary<GegenstromTypen.Baureihe, PlattentauscherTypen.Blockmaterial> m_Auswahl = new Dictionary<GegenstromTypen.Baureihe, PlattentauscherTypen.Blockmaterial>();

		public PlattentauscherTypen.Blockmaterial? HoleLetzteAuswahlOderDefault(GegenstromTypen.Baureihe baureihe)
		{
			PlattentauscherTypen.Blockmaterial blockmaterial;
			if (m_Auswahl.TryGetValue(baureihe, out blockmaterial))
			{
				return blockmaterial;
			}
			// Nothing is stored for this series yet. A saved choice always takes precedence over
			// this standard.
			return GegenstromUtilities.HoleStandardBlockMaterial(baureihe, null);
		}

		public void SpeichereAuswahl(GegenstromTypen.Baureihe baureihe, PlattentauscherTypen.Blockmaterial blockmaterial)
		{
			m_Auswahl[baureihe] = blockmaterial;
		}
	}
}
