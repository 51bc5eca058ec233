/*
 * Adds a department-priced item to an order as a single unit, with two constructors that identify
 * the department differently.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Requests
{
    public class DepartmentItemRequest : ItemRequest
    {
        /// <summary>
        /// Id of the selected department
        /// </summary>
        public long? departmentId { get; private set; }

        /// <summary>
        /// Id of the item
        /// </summary>
        public string itemId { get; private set; }

        /// <summary>
        /// Department Price
        /// </summary>
        public double price { get; private set; }

        /// <summary>
        /// Set only by the id-based constructor.
        /// </summary>
        public long? userId { get; private set; }

        /// <summary>
        /// Name form: the department name goes into itemId, departmentId and userId stay null, and
        /// quantity is fixed at 1.
        /// </summary>
        public DepartmentItemRequest(long orderId, string departmentName, BarcodeTypeContract barcodeType, double price, BarcodeEntryMethodContract entryMethod, string barcode = null)
                                        : base(orderId, barcode, barcodeType, entryMethod, 1)
        {
            itemId = departmentName;
            this.price = price;
        }

        /// <summary>
        /// Id form: stores departmentId and userId but leaves itemId null. barcode defaults to null
        /// in both forms.
        /// </summary>
        public DepartmentItemRequest(long orderId, long departmentId, BarcodeTypeContract barcodeType, double price, BarcodeEntryMethodContract entryMethod, long? userId, string barcode = null)
                                        : base(orderId, barcode, barcodeType, entryMethod, 1)
        {
            this.departmentId = departmentId;
            this.price = price;
            this.userId = userId;
        }
    }
}
