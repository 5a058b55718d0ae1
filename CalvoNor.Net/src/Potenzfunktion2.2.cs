/*
 * Power function Y = A · X1 · X2^E, fitted exactly through two VorgabePunkt2 points and evaluated
 * by BerechneY. The list constructors store the whole list but fit only through its first and last
 * points, or through the two given points.
 */
using System;
using System.Collections.Generic;
namespace CalvoNor.Net {
	internal class Potenzfunktion2 : IFunktion2 {
		private readonly double m_A;
		private readonly double m_E;
		public List<VorgabePunkt2> VorgabePunkte { get; private set; }

		public Potenzfunktion2(List<VorgabePunkt2> punkte)
			: this(punkte[0], punkte[punkte.Count - 1]) {
			VorgabePunkte = punkte;
		}

		public Potenzfunktion2(List<VorgabePunkt2> punkte, VorgabePunkt2 p1, VorgabePunkt2 p2)
			: this(p1, p2) {
			VorgabePunkte = punkte;
		}

		internal void SchreibePunkt(VorgabePunkt2 punkt) {
			double tmp = BerechneY(punkt.X1, punkt.X2);
		}
		public Potenzfunktion2(VorgabePunkt2 punkt1, VorgabePunkt2 punkt2) {
			if (punkt1 == null) {
				throw new ArgumentNullException("punkt1");
			}
			if (punkt2 == null) {
				throw new ArgumentNullException("punkt2");
			}
			// Example: (1, 2, 8) and (1, 1, 2) give E = ln 4 / ln 2 = 2 and A = 8 / (1 · 4) = 2,
			// so BerechneY(1, 3) = 18. Needs equal X1 and different X2.
			m_E = Math.Log(punkt1.Y / punkt2.Y) / Math.Log(punkt1.X2 / punkt2.X2);
			if (punkt1.X1 != punkt2.X1) {
				throw new NotSupportedException("X2 muss gleich sein");
			}
			m_A = punkt1.Y / (punkt1.X1 * Math.Pow(punkt1.X2, m_E));
		}
		public double BerechneY(double x1, double x2) {
			return (m_A * x1) * Math.Pow(x2, m_E);
		}
	}
}
