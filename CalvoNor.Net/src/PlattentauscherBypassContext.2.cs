/*
 * Resolves the bypass width and image for a plate exchanger offered as a left and a right HE
 * variant, both cloned in the constructor. HoleBypassInfos applies the bypass to both clones. When
 * inputs exist, it computes the left clone first, ignoring any exception, and tries the right
 * clone only if the left one has no solution.
 */
using System;
using System.Drawing;
using WinPoly.OpenHX.Net;

namespace CalvoNor.Net
{
	internal class PlattentauscherBypassContext : IBypassContext
	{
		private readonly HE m_LinkerTauscher;
		private readonly HE m_RechterTauscher;
		private readonly bool m_SindEingabenVorhanden;

		public PlattentauscherBypassContext(HE linkerTauscher, HE rechterTauscher, bool sindEingabenVorhanden)
		{
			m_LinkerTauscher = linkerTauscher.Clone();
			m_RechterTauscher = rechterTauscher.Clone();
			m_SindEingabenVorhanden = sindEingabenVorhanden;
		}

		public void HoleBypassInfos(BypassBeschreibung bypass, out double? berechneteBypassBreite, out Image bild)
		{
			HE erfolgreicherTauscher = null;
			m_LinkerTauscher.SetzeBypass(bypass);
			m_RechterTauscher.SetzeBypass(bypass);

			if (m_SindEingabenVorhanden)
			{
				try
				{
					PlattentauscherBerechnungen.Berechnen(m_LinkerTauscher);
				}
				catch
				{ }

				if (m_LinkerTauscher.HatLösung)
					erfolgreicherTauscher = m_LinkerTauscher;
			}

			if (m_SindEingabenVorhanden && (erfolgreicherTauscher == null))
			{
				try
				{
					PlattentauscherBerechnungen.Berechnen(m_RechterTauscher);
				}
				catch
				{ }

				if (m_RechterTauscher.HatLösung)
					erfolgreicherTauscher = m_RechterTauscher;
			}

			if (erfolgreicherTauscher != null)
				berechneteBypassBreite = erfolgreicherTauscher.Bypassbreite;
			else
				berechneteBypassBreite = null;

			// Even without a solution, the image comes from the left clone, so bild is always set
			// while the width stays null.
			bild = PlattentauscherUtilities.HoleTauscherBild(erfolgreicherTauscher ?? m_LinkerTauscher);
		}

		public string HoleStandardBypassDateiKürzel()
		{
			throw new NotSupportedException();
		}
	}
}
