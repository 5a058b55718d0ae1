namespace CalvoNor.Net
{
    /// <summary>
    /// Technical constants of one plate type (gap, edge, material) from PWTTechnischeKonstanten.xml.
    /// k = aK·v^eK + bK·v + cK, dp = aP·ρ·v^eP·L, m scales the efficiency and fkFaktor the
    /// fractional part of the wet/dry RWZ ratio.
    /// </summary>
    internal sealed class PWTTypKonstanten
    {
        public PWTTypKonstanten(double aK, double bK, double cK, double eK, double aP, double eP, double m, double fkFaktor)
        {
            this.aK = aK;
            this.bK = bK;
            this.cK = cK;
            this.eK = eK;
            this.aP = aP;
            this.eP = eP;
            this.m = m;
            this.fkFaktor = fkFaktor;
        }

        public double aK { get; private set; }
        public double bK { get; private set; }
        public double cK { get; private set; }
        public double eK { get; private set; }
        public double aP { get; private set; }
        public double eP { get; private set; }
        public double m { get; private set; }
        public double fkFaktor { get; private set; }
    }
}
