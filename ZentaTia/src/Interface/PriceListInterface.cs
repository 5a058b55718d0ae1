/*
 * Eager singleton holding the embedded price list in a dictionary keyed by index; it loads once
 * when the type initializes and answers lookups with detached copies.
 */
namespace ZentaTia.Interface
{
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using ZentaTia.DataModel;

    internal class PriceListInterface
    {
        /// <summary>
        /// Created by the static initializer, so the JSON is read once before first use; a load
        /// failure surfaces as TypeInitializationException.
        /// </summary>
        private static readonly PriceListInterface _instance = new PriceListInterface();

        internal static PriceListInterface instance
        {
            get { return _instance; }
        }


        private readonly Dictionary<string, PriceListItem> priceList = new Dictionary<string, PriceListItem>();

        // --------------------------------------
        private PriceListInterface()
        {
            LoadEmbeddedPrices();
        }

        private void LoadEmbeddedPrices()
        {
            string datarecord = Properties.Resources.PriceLists;
            PriceListItem[] priceListArray = JsonConvert.DeserializeObject<PriceListItem[]>(datarecord);
            foreach (PriceListItem p in priceListArray)
            {
                // A missing USD price is derived from EUR at a fixed factor, e.g. 100 EUR becomes
                // 120 USD.
                if (p.priceUsd == 0)
                {
                    p.priceUsd = p.priceEur * 1.2M;
                }

                // On a duplicate index the first entry wins and later ones are ignored.
                if (!this.priceList.ContainsKey(p.index))
                {
                    this.priceList.Add(p.index, p);
                }
            }
        }

        internal PriceListItem GetPrice(string index)
        {
            // Default answer for an unknown index: isOk false, note 1 with a contact text. A null
            // index makes ContainsKey throw.
            PriceListItem price = new PriceListItem() { isOk = false, noteId = 1, noteText = "Please contact the seller" };
            if (this.priceList.ContainsKey(index))
            {
                // Copies fields into the new object so callers cannot change the cached entry; the
                // stored noteText is not copied and comes back empty.
                price.priceEur = this.priceList[index].priceEur;
                price.priceUsd = this.priceList[index].priceUsd;
                price.noteId = this.priceList[index].noteId;
                price.isOk = true;
                price.index = index;
                price.noteText = string.Empty;
            }

            return price;
        }
    }
}
