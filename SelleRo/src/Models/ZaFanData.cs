namespace SelleRo.Models
{
    /// <summary>
    /// A simple fan offer record. Its values are set once in the constructor and read from outside
    /// through the getters.
    /// </summary>
    public class ZaFanData
    {
        /// <summary>Gets the FanId</summary>
        public string FanId { get; private set; }

        /// <summary>Gets the Model</summary>
        public string Model { get; private set; }


        /// <summary>Gets the Price</summary>
        public double Price { get; private set; }

        /// <summary>Gets a value indicating whether the IsVisible</summary>
        public bool IsVisible { get; private set; }

        /// <summary>Initializes the Constructor</summary>
        /// <param name="fanId">The fanId<see cref="string"/></param>
        /// <param name="model">The model<see cref="string"/></param>
        /// <param name="price">The price<see cref="double"/></param>
        public ZaFanData(string fanId, string model, double price)
        {
            // The arguments are stored as given, with no checks for null, empty or negative
            // values.
            this.FanId = fanId;
            this.Model = model;
            this.Price = price;
            // Every new record starts visible. Only Hide changes this.
            this.IsVisible = true;
        }

        /// <summary>The Hide</summary>
        public void Hide()
        {
            // There is no way back to visible, so hiding is one-way for this instance.
            this.IsVisible = false;
        }
    }
}
