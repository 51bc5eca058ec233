using System;

namespace Shared.MivaLin.Contracts.Model
{
    /// <summary>
    /// Actual cart being used for the order
    /// </summary>
    public class CartContract
    {
        /// <summary>
        /// Unique id of the cart
        /// </summary>
        public long? id { get; set; }

        /// <summary>
        /// Barcode number of the cart
        /// </summary>
        public string barcode { get; set; }

        /// <summary>
        /// Weight of the cart
        /// </summary>
        public double weight { get; set; }

        /// <summary>
        /// Store in which the cart is relevant
        /// </summary>
        public StoreContract store { get; set; }

        /// <summary>
        /// Type of the cart
        /// </summary>
        public CartTypeContract? type { get; set; }

        public CartContract() { }

        public CartContract(long? id, string barcode, double weight, StoreContract store, CartTypeContract? type)
        {
            this.id = id;
            this.barcode = barcode;
            this.weight = weight;
            this.store = store;
            this.type = type;
        }
    }
}
