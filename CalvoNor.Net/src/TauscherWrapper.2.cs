using System;

namespace CalvoNor.Net
{
    /// <summary>
    /// Kapselung der verschiedenen Typen von Produkten in einem Objekt
    /// </summary>
    internal class TauscherWrapper
    {
        /// <summary>
        /// Produktbezeichnung
        /// </summary>
        public String ProduktTyp { get; private set; }

        /// <summary>
        /// Gekapseltes Tauscherobjekt
        /// </summary>
        public IProduktDatenObjekt Tauscher { get; private set; }

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="tauscher">Gekapseltes Tauscherobjekt. Darf nicht null sein.</param>
        /// <param name="produktTyp">Name des Produkttypen. Darf nicht null sein.</param>
        public TauscherWrapper(IProduktDatenObjekt tauscher, String produktTyp)
        {
            // Both checks run before any assignment, and the setters are private, so a wrapper
            // always holds non-null values that never change after construction.
            if (tauscher == null)
            {
                throw new ArgumentNullException("tauscher");
            }
            if (produktTyp == null)
            {
                throw new ArgumentNullException("produktTyp");
            }
            this.Tauscher = tauscher;
            this.ProduktTyp = produktTyp;
        }
    }
}
