/*
 * Supplies the allowed inlet temperature and humidity limits for a given case and air type. Fall1
 * is answered by the default limits; every other case gets a cooling-mode set that tells tropical
 * air apart from all other air types.
 */
namespace CalvoNor.Net
{
    internal class SoftcoolEintrittMinMaxWerte : IProduktEintrittMinMaxWerte
    {
        /// <summary>
        /// Cooling-mode limits: tropical air allows 15 to 50 in temperature and 6 to 20 in absolute
        /// humidity; any other air type allows 20 to 60 in temperature, with both humidity bounds
        /// at 0.
        /// </summary>
        private class KühlBetriebMinMaxWerte: IEintrittMinMaxWerte
        {        
            private readonly LuftTyp m_LuftTyp;

            public KühlBetriebMinMaxWerte(LuftTyp luftTyp)
            {
                m_LuftTyp = luftTyp;
            }

            #region IEintrittMinMaxWerte Member

            public double MinTemperatur
            {
                get
                {
                    return m_LuftTyp == LuftTyp.Tropenluft ? 15.0 : 20.0;
                }
            }

            public double MaxTemperatur
            {
                get
                {
                    return m_LuftTyp == LuftTyp.Tropenluft ? 50.0 : 60.0;
                }
            }

            public double MinAbsoluteFeuchte
            {
                get
                {
                    return m_LuftTyp == LuftTyp.Tropenluft ? 6.0 : 0.0;
                }
            }

            public double MaxAbsoluteFeuchte
            {
                get
                {
                    return m_LuftTyp == LuftTyp.Tropenluft ? 20.0 : 0.0;
                }
            }

            #endregion
        }

        private readonly DefaultEintrittMinMaxWerte m_DefaultMinMaxWerte;

        public SoftcoolEintrittMinMaxWerte()
        {
            m_DefaultMinMaxWerte = new DefaultEintrittMinMaxWerte();
        }

        #region IProduktEintrittMinMaxWerte Member

        public IEintrittMinMaxWerte HoleEintrittMinMaxWerte(Fall fall, LuftTyp typ)
        {
            if (fall == Fall.Fall1)
            {
                return m_DefaultMinMaxWerte.HoleEintrittMinMaxWerte(fall, typ);
            }

            // A new instance is created on each call and holds only the air type.
            return new KühlBetriebMinMaxWerte(typ);
        }

        #endregion
    }
}
