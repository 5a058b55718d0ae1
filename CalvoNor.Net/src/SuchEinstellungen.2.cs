/*
 * Mutable settings for a search, filled through public setters; the nullable limits can be left
 * unset.
 */
namespace CalvoNor.Net
{
    internal class SuchEinstellungen
    {
		public double? Breite { get; set; }
		
		public bool InSerieGeschaltet { get; set; }
		
		public double? MaxDiagonale { get; set; }
		
		public double? MaxDruckverlustEA { get; set; }
		
		public double? MaxDruckverlustSA { get; set; }
		
		/// <summary>
		/// Lower and upper efficiency bounds are independent properties; the class does not order
		/// or compare them.
		/// </summary>
		public double? VonWirkungsgrad { get; set; }
		
		public double? BisWirkungsgrad { get; set; }
		
		public bool WirkungsgradTrocken { get; set; }

		public bool GeräteNebeneinander { get; set; }

		public string Kundentyp { get; set; }

        public string SuchContextId { get; set; }
        
        public BaureihenFilter BaureihenFilter { get; set; }

    }

}
