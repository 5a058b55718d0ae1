
/*
 * Describes the Vapobloc product: the wpvb file extension, also used as the product id, its name
 * key, the product factory, and checks for whether a data object or file belongs to it. Instance
 * creates the single object on first access and returns it afterwards.
 */
namespace CalvoNor.Net
{
    internal sealed class VapoblocProduktBeschreibung : IProduktbeschreibung
    {
        private static VapoblocProduktBeschreibung m_Instance;

        public static IProduktbeschreibung Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new VapoblocProduktBeschreibung();
                }
                return m_Instance;
            }
        }

        #region IProduktbeschreibung Members

        public string DateiErweiterung
        {
            get { return "wpvb"; }
        }

        public string ProduktId
        {
            get { return DateiErweiterung; }
        }

        public string NameId
        {
            get { return "Produkt.Vapobloc"; }
        }

        public IProdukt ErzeugeProdukt()
        {
            return new PlattentauscherProdukt(this);
        }

        public System.Type DatenObjektTyp
        {
            get { return typeof(HE); }
        }

        public bool IstDatenObjektvonProdukt(object datenObjekt)
        {
            // Requires exactly type HE, not a subclass, and then accepts only the Vapobloc
            // subtype; a null argument throws from GetType.
            if (DatenObjektTyp != datenObjekt.GetType())
            {
                return false;
            }

            HE produkt = (HE)datenObjekt;

            if (produkt.UnterTyp != PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc)
            {
                return false;
            }

            return true;
        }

        public bool IstDateiVonProdukt(string datei)
        {
            // Files are accepted on the case-insensitive extension alone, without reading their
            // content, unlike the Softcool check.
            if (!datei.EndsWith("." + DateiErweiterung, System.StringComparison.CurrentCultureIgnoreCase))
            {
                return false;
            }

            return true;
        }

        public IProduktDatenObjektSerialisierer Serialisierer
        {
            // Returns a fresh DefaultSerializer each time the property is read.
            get { return new DefaultSerializer(); }
        }

        /// <summary>
        /// This product has no product information sheet.
        /// </summary>
        public string HoleProduktInformationsDateiName(string languageId, ProduktKategorie? produktKategorie)
        {
            return null;
        }

        #endregion
    }
}
