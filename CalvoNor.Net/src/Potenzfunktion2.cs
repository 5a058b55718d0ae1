/*
 * Models a power law y = A · x1 · x2^E fitted through two points sharing X1, by default the first
 * and last of a list; BerechneY evaluates it.
 */
using System;
using System.Collections.Generic;

namespace CalvoNor.Net
{
	class Potenzfunktion2 : IFunktion2
	{
		readonly double m_A;
		readonly double m_E;

        public List<VorgabePunkt2> VorgabePunkte { get; private set; }

        public Potenzfunktion2(List<VorgabePunkt2> punkte)
			: this (punkte[0], punkte[punkte.Count - 1])
		{
            VorgabePunkte = punkte;
		}

		public Potenzfunktion2(List<VorgabePunkt2> punkte, VorgabePunkt2 p1, VorgabePunkt2 p2)
			: this(p1, p2)
		{
            VorgabePunkte = punkte;
		}

		internal void SchreibePunkt(VorgabePunkt2 punkt)
		{
			this.BerechneY(punkt.X1, punkt.X2);
		}

		public Potenzfunktion2(VorgabePunkt2 punkt1, VorgabePunkt2 punkt2)
		{
			if (punkt1 == null)
			{
				throw new System.ArgumentNullException("punkt1");
			}

			if (punkt2 == null)
			{
				throw new ArgumentNullException("punkt2");
			}

			// E follows from the Y ratio over the X2 ratio in logs. Example: (1, 2, 8) and (1, 4,
			// 32) give E = ln 0.25 / ln 0.5 = 2 and A = 8 / 4 = 2.
			this.m_E = Math.Log(punkt1.Y / punkt2.Y) / Math.Log(punkt1.X2 / punkt2.X2);
			if (punkt1.X1 != punkt2.X1)
			{
				throw new NotSupportedException("X1 muss gleich sein");
			}

			this.m_A = punkt1.Y / (punkt1.X1 * Math.Pow(punkt1.X2, m_E));
		}

		public double BerechneY(double x1, double x2)
		{
			return this.m_A * x1 * Math.Pow(x2, m_E);
		}
	}
}
