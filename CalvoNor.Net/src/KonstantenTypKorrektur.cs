namespace CalvoNor.Net
{
    /// <summary>
    /// Corrections of one type from a KonstantenKorrektur file: factors on the pressure drop of the
    /// measuring points 1 to 3 (PFaktor for the whole curve) and offsets on their efficiency (Rwz)
    /// and on the summer (S) and winter (W) humidity recovery (Rfz). Unset values leave the
    /// measurement unchanged (factor 1, offset 0).
    /// </summary>
    public class KonstantenTypKorrektur
    {
        public double P1Faktor { get; set; } = 1;
        public double P2Faktor { get; set; } = 1;
        public double P3Faktor { get; set; } = 1;
        public double PFaktor { get; set; } = 1;

        public double Rwz1Offset { get; set; }
        public double Rwz2Offset { get; set; }
        public double Rwz3Offset { get; set; }

        public double S1RfzOffset { get; set; }
        public double S2RfzOffset { get; set; }
        public double S3RfzOffset { get; set; }

        public double W1RfzOffset { get; set; }
        public double W2RfzOffset { get; set; }
        public double W3RfzOffset { get; set; }
    }
}
