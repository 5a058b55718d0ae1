namespace CalvoNor.Net
{
	/// <summary>
	/// Zusammenfassung für DefaultEintrittMinMaxWerte.
	/// </summary>
	internal class DefaultEintrittMinMaxWerte : IProduktEintrittMinMaxWerte, IEintrittMinMaxWerte
	{
        /// <summary>
        /// Every Fall and LuftTyp gets the same limits, so this instance is returned as its own
        /// limit set.
        /// </summary>
        public IEintrittMinMaxWerte HoleEintrittMinMaxWerte(Fall fall, LuftTyp typ)
        {
            return this;
        }
        
        #region Implementation of IEintrittMinMaxWerte

		/// <summary>
		/// Liefert den minimal zulässigen Wert der AuswahlRegion Temperatur.
		/// <para>Unit: Grad Celsius</para>
		/// </summary>
		public virtual double MinTemperatur
		{
			// -273 °C lies just above absolute zero, so practically every temperature passes the
			// lower check.
			get { return -273d; }
		}

		/// <summary>
		/// Liefert den maximal zulässigen Wert der AuswahlRegion Temperatur.
		/// <para>Unit: Grad Celsius</para>
		/// </summary>
		public virtual double MaxTemperatur
		{
			// All limits are virtual, so a subclass can narrow them per product.
			get { return 600d; }
		}

        /// <summary>
        /// Liefert den minimal zulässigen Wert der AuswahlRegion absoluten Feuchte.
        /// <para>Unit: x/1000 g</para>
		/// </summary>
		public virtual double MinAbsoluteFeuchte
		{
			get { return 0d; }
		}

		/// <summary>
		/// Liefert den maximal zulässigen Wert der AuswahlRegion absoluten Feuchte.
		/// <para>Unit: x/1000 g</para>
		/// </summary>
        public virtual double MaxAbsoluteFeuchte
		{
            get { return 0d; }
		}

		#endregion
    }
}
