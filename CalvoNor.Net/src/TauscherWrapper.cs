/*
 * Pairs an exchanger data object with its product type. The constructor rejects null for either,
 * and the private setters are used only there, so a built wrapper holds neither null.
 */
namespace CalvoNor.Net
{
    using System;

    internal class TauscherWrapper
    {
        public string ProduktTyp { get; private set; }
        public IProduktDatenObjekt Tauscher { get; private set; }

        public TauscherWrapper(IProduktDatenObjekt tauscher, string produktTyp)
        {
            if (tauscher == null)
            {
                throw new ArgumentNullException("tauscher");
            }

            if (produktTyp == null)
            {
                throw new ArgumentNullException("produktTyp");
            }

            Tauscher = tauscher;
            ProduktTyp = produktTyp;
        }
    }
}
