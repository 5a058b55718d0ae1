
/*
 * Describes the Softcool product to the rest of the program: the wpsc file extension, which
 * doubles as the product id, the name key, the product factory, and checks for whether a data
 * object or file belongs to it. Instance creates the single object on first access and returns it
 * afterwards. The membership checks use the HE flags so that datacenter Softcool data are
 * excluded.
 */
namespace CalvoNor.Net
{
    internal sealed class SoftcoolProduktBeschreibung : IProduktbeschreibung
    {
        private static SoftcoolProduktBeschreibung m_Instance;

        public static IProduktbeschreibung Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new SoftcoolProduktBeschreibung();
                }
                return m_Instance;
            }
        }

        #region IProduktbeschreibung Members

        public string DateiErweiterung
        {
            get { return "wpsc"; }
        }

        public string ProduktId
        {
            get { return DateiErweiterung; }
        }

        public string NameId
        {
            get { return "Produkt.Softcool"; }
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
            // The type must be exactly HE, so a subclass is rejected; a null argument throws from
            // GetType.
            if (DatenObjektTyp != datenObjekt.GetType())
            {
                return false;
            }

            HE produkt = (HE)datenObjekt;

            if (!produkt.IstSoftcoolProdukt)
            {
                return false;
            }

            if (produkt.IstDatacenterSoftcoolProdukt)
            {
                return false;
            }

            return true;
        }

        public bool IstDateiVonProdukt(string datei)
        {
            // The extension comparison ignores case under the current culture.
            if (!datei.EndsWith("." + DateiErweiterung, System.StringComparison.CurrentCultureIgnoreCase))
            {
                return false;
            }

            // A file is rejected only if it deserializes and turns out to be datacenter or
            // non-Softcool data. If deserialization throws, the extension alone decides and true
            // is returned.
            try
            {
                HE produkt = HE.Deserialize(datei);

                if (produkt.IstDatacenterSoftcoolProdukt)
                {
                    return false;
                }

                if (!produkt.IstSoftcoolProdukt)
                {
                    return false;
                }
            }
            catch (System.Exception) { }

            return true;
        }

        public IProduktDatenObjektSerialisierer Serialisierer
        {
            // Returns a new serializer on each access.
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
