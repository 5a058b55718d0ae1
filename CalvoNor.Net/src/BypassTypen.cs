namespace CalvoNor.Net
{
    /// <summary>
    /// Enumerations for bypass settings. Their member names are written to XML through
    /// GetEnumValueEN.
    /// </summary>
    internal static class BypassTypen
    {
        /// <summary>
        /// All three stainless variants count as a stainless damper, not only Edelstahl.
        /// </summary>
        public static bool IstEdelstahlKlappe(BypassTypen.BypassKlappenmaterial klappenmaterial)
        {
            switch (klappenmaterial)
            {
                case BypassTypen.BypassKlappenmaterial.Edelstahl:
                case BypassTypen.BypassKlappenmaterial.Edelstahl14301:
                case BypassTypen.BypassKlappenmaterial.Edelstahl14571:
                    return true;
            }
            return false;
        }


        public enum BypassAntriebsposition
        {
            //!!! Enumerationswerte zwischen 1,2,3 DÜREN NICHT geändert werden, da sie in der Schriften.txt verwendet werden !!!
            undef = 0,
            AussenliegendeAntriebswelleBypassseiteOderHinten = 1,
            AussenliegendeAntriebswelleTauscherseiteOderVorne = 2,
            InnenliegendeAntriebswelle = 3
        }

        public enum BypassAntriebswelle
        {
            //!!! Enumerationswerte zwischen 1,2,3,4 DÜREN NICHT geändert werden, da sie in der Schriften.txt verwendet werden !!!
            undef = 0,
            Quadratisch12mmLength60mm = 1,
            Quadratisch12mmLength100mm = 2,
            Quadratisch12mmLength150mm = 3,
            Durchmesser16mmLength100mm = 4
        }

        public enum BypassKlappenmaterial
        {
            //!!! Enumerationswerte zwischen 0 und 3 DÜRFEN NICHT geändert werden, da sie in der Schriften.txt verwendet werden !!!
            undef = -1,
            Alu = 0,
            AluSilikonVerdichtet = 1,
            Edelstahl = 2,
            AluRALbeschichtet = 3,
            Edelstahl14301 = 4,
            Edelstahl14571 = 5
        }
        public enum BypassPosition
        {
            /// <summary>
            /// Here undef is 0, unlike BypassKlappenmaterial and BypassTyp, where it is -1.
            /// </summary>
            undef = 0,
            Seitlich = 1,
            Mittig = 2,
            A = 3,
            B = 4
        }
        public enum BypassTyp 
        {
            //!!! Enumerationswerte 0,1,3 DÜRFEN NICHT geändert werden, da sie auch in der BYPASSTYP Datei verwendet werden !!!
            undef = -1,
            OhneBypass = 0,
            BypassInAbluft = 1,
            BypassInAussenluft = 2,
            MitBypass = 3
        }

        public enum BypasslängeTyp
        {
            Berechnet = 0,
            Erfasst = 1
        }
    }
}
