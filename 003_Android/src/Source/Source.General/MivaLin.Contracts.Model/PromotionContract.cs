namespace Shared.MivaLin.Contracts.Model
{
    /// <summary>
    /// Promotion for items
    /// </summary>
    public class PromotionContract
    {
        /// <summary>
        /// Unique promotion id
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// Detailed text
        /// </summary>
        public string description { get; set; }

        /// <summary>
        /// If the action is discount then the quantity the item must have in order to check for the discount
        /// </summary>
        public double minimumQuantity { get; set; }

        /// <summary>
        ///  If the action is discount the new proce of the related item if the minimum quantity is the same as 
        ///  the calculated one
        /// </summary>
        public double discountedPrice { get; set; }

        /// <summary>
        /// Barcode linked to the promotion associated
        /// </summary>
        public string barcode { get; set; }

        public PromotionContract() { }

        public PromotionContract(string id, string description, double minimumQuantity, double discountedPrice, string barcode)
        {
            this.id = id;
            this.description = description;
            this.minimumQuantity = minimumQuantity;
            this.discountedPrice = discountedPrice;
            this.barcode = barcode;
        }


    }
}
