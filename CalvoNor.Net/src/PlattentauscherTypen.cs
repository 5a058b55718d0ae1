namespace CalvoNor.Net
{
    /// <summary>
    /// Diese Klasse enthält alle Enums für Plattentauscher
    /// </summary>
    internal static class PlattentauscherTypen
    {
        public enum Plattenanordnung
        {
            /// <summary>
            /// undef is -1, so default(Plattenanordnung) is 0, which is Stehend, not undef.
            /// </summary>
            undef = -1,
            Stehend = 0,
            Liegend = 1,
        }

        public enum Blockmaterial
        {
            /// <summary>
            /// Values are implicit, so undef is 0 and is the default. Inserting a member shifts the
            /// numbers of all later ones.
            /// </summary>
            undef,
            Aluminium,
            AluminiumEpoxy,
            Edelstahl,
            PP,
            PVC,
            PolymerAlu,
            PolymerAluminiumEpoxy,
            PolymerEdelstahl,
            AluminiumHydrophil,
            PolymerPP,
            PPPET,
            PolymerABS,
        }

        public enum Gehäusematerial
        {
            undef,
            StahlVerzinkt,
            StahlLackiert,
            Edelstahl4301,
            Edelstahl4404,
            Aluminium,
            PP,
            PVC,
            AluRALbeschichtet
        }

        public enum Gehäusetyp
        {
            undef,
            Einbautyp,
            Anflanschtyp
        }

        public enum Baureihe
        {
            undef,
            CA,
            AN
        }

        public enum PlattentauscherUnterTyp
        {
            /// <summary>
            /// Values are explicit and Standard is 0, so it is the default subtype.
            /// </summary>
            Standard = 0,
            Vapobloc = 1,
            SoftcoolWRG = 2,
            SoftcoolKühlBetrieb = 3,
            SoftcoolDatacenterWRG = 4,
            SoftcoolDatacenterKühlBetrieb = 5
        }

        public enum SoftcoolBauform
        {
            /// <summary>
            /// default(SoftcoolBauform) is BauformA, because undef is -1.
            /// </summary>
            undef = -1,
            BauformA = 0,
            BauformB = 1,
        }

        public enum KonstruktionsTyp
        {
            undef,
            CA,
            AN,
            SCPHE,
            SCCooling,
            RekPlus,
            CR,
            CV,
            CK
        }

        public enum Dichtstoff
        {
            /// <summary>
            /// default(Dichtstoff) is PUDichtstoff, because undef is -1.
            /// </summary>
            undef = -1,
            PUDichtstoff = 0,
            SilikonDichtstoff,
            KeramikDichtstoff,
            LoesungsmittelhaltigerDichtstoff
        }

        public enum LochbildTyp
        {
            Ohne = 0,
            Durchgangsbohrung = 1,
            EinzugsgewindeM8 = 2,
            EinzugsgewindeM10 = 3,
        }

        /// <summary>
        /// Diese Methode prüft, ob ein Block aus Aluminium besteht
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static bool IstAluminiumBlock(Blockmaterial material)
        {
            // Aluminium group only. Edelstahl and the polymer-aluminium variants return false
            // here, while IstMetallischerBlock counts Edelstahl as metal.
            return material == Blockmaterial.Aluminium ||
                material == Blockmaterial.AluminiumEpoxy ||
                material == Blockmaterial.AluminiumHydrophil;
        }

        /// <summary>
        /// Diese Methode prüft, ob ein Block aus PP besteht
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static bool IstKunststoffBlock(Blockmaterial material)
        {
            // Only plain PP returns true. PVC, PolymerPP, PPPET and PolymerABS all return false.
            return material == Blockmaterial.PP;
        }

        /// <summary>
        /// Diese Methode prüft, ob ein Block aus Vapobloc besteht
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static bool IstVapoblocBlock(Blockmaterial material)
        {
            // Only the polymer-coated metal cores count here. PolymerPP and PolymerABS return
            // false.
            return material == Blockmaterial.PolymerAlu ||
                material == Blockmaterial.PolymerAluminiumEpoxy ||
                material == Blockmaterial.PolymerEdelstahl;
        }


        /// <summary>
        /// Diese Methode prüft, ob ein Block aus Metall besteht
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static bool IstMetallischerBlock(Blockmaterial material)
        {
            // Metal means the three aluminium variants plus Edelstahl. Polymer-coated metal cores
            // return false.
            switch (material)
            {
                case Blockmaterial.Aluminium:
                case Blockmaterial.AluminiumHydrophil:
                case Blockmaterial.AluminiumEpoxy:
                case Blockmaterial.Edelstahl:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Prüft, ob ein Produkt der SOFTCOOL-Reihe ist
        /// </summary>
        /// <param name="unterTyp"></param>
        /// <returns></returns>
        public static bool IstSoftcoolProdukt(PlattentauscherUnterTyp unterTyp)
        {
            // The data-center subtypes are included by delegating, so a subtype added there also
            // counts as SOFTCOOL here.
            return unterTyp == PlattentauscherUnterTyp.SoftcoolWRG ||
               unterTyp == PlattentauscherUnterTyp.SoftcoolKühlBetrieb ||
               IstDatacenterSoftcoolProdukt(unterTyp);
        }

        /// <summary>
        /// Prüft, ob ein Produkt der SOFTCOOL Data Center Reihe ist
        /// </summary>
        /// <param name="unterTyp"></param>
        /// <returns></returns>
        public static bool IstDatacenterSoftcoolProdukt(PlattentauscherUnterTyp unterTyp)
        {
            return unterTyp == PlattentauscherUnterTyp.SoftcoolDatacenterKühlBetrieb ||
                unterTyp == PlattentauscherUnterTyp.SoftcoolDatacenterWRG;
        }

        /// <summary>
        /// Prüft, ob es sich um einen SOFTCOOL Kühlbetrieb handelt
        /// </summary>
        /// <param name="unterTyp"></param>
        /// <returns></returns>
        public static bool IsSoftcoolKühlBetrieb(PlattentauscherUnterTyp unterTyp)
        {
            // Covers cooling operation for both the standard and the data-center lines. The WRG
            // subtypes return false.
            return unterTyp == PlattentauscherUnterTyp.SoftcoolDatacenterKühlBetrieb ||
                unterTyp == PlattentauscherUnterTyp.SoftcoolKühlBetrieb;
        }

        /// <summary>
        /// Only Anflanschtyp returns true. Einbautyp and undef return false.
        /// </summary>
        public static bool IstNTyp(Gehäusetyp gehäusetyp)
        {
            return gehäusetyp == Gehäusetyp.Anflanschtyp;
        }
    }
}
