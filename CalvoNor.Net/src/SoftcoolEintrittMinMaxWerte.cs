/*
 * Returns the allowed inlet limits for a calculation case and air type. Case Fall1 is delegated to
 * the default provider, and every other case gets fixed cooling-mode limits that depend only on
 * whether the air is exhaust air.
 */
namespace CalvoNor.Net {
    internal class SoftcoolEintrittMinMaxWerte : IProduktEintrittMinMaxWerte {

        /// <summary>
        /// Created once and reused for every Fall1 request.
        /// </summary>
        readonly DefaultEintrittMinMaxWerte m_DefaultMinMaxWerte;

        public SoftcoolEintrittMinMaxWerte() {
            m_DefaultMinMaxWerte = new DefaultEintrittMinMaxWerte();
        }

        public IEintrittMinMaxWerte HoleEintrittMinMaxWerte(Fall fall, LuftTyp typ) {
            if (fall == Fall.Fall1) {
                return m_DefaultMinMaxWerte.HoleEintrittMinMaxWerte(fall, typ);
            }

            // A new object is created per call; it holds only the air type.
            return new KühlBetriebMinMaxWerte(typ);
        }

        private class KühlBetriebMinMaxWerte : IEintrittMinMaxWerte {
            readonly LuftTyp m_LuftTyp;

            public KühlBetriebMinMaxWerte(LuftTyp luftTyp) {
                m_LuftTyp = luftTyp;
            }

            #region IEintrittMinMaxWerte Members

            public double MinTemperatur {
                // Exhaust air gets 15–50 °C, and any other LuftTyp value gets 20–60.
                get { return m_LuftTyp == LuftTyp.Abluft ? 15 : 20; }
            }

            public double MaxTemperatur {
                get { return m_LuftTyp == LuftTyp.Abluft ? 50 : 60; }
            }

            public double MinAbsoluteFeuchte {
                // For non-exhaust air both humidity limits are 0.
                get { return m_LuftTyp == LuftTyp.Abluft ? 6 : 0; }
            }
            public double MaxAbsoluteFeuchte {
                get { return m_LuftTyp == LuftTyp.Abluft ? 20 : 0; }
            }

            #endregion
        }
    }
}
