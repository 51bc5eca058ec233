/*
 * Item error that also lists the items linked to the failing one. The parameterless constructor
 * leaves linkedItems null, and the full constructor passes the error fields to ItemErrorContract
 * and stores the list as given.
 */
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Model
{
    public class LinkedItemErrorContract : ItemErrorContract
    {
        /// <summary>
        /// List of the linked items
        /// </summary>
        public List<LinkedItemContract> linkedItems { get; set; }

		public LinkedItemErrorContract(){}

		public LinkedItemErrorContract(string barcode, BarcodeTypeContract? barcodeType, string error, string description, 
										string imageName, int errorCode, string itemId, List<LinkedItemContract> linkedItems)
                                        :base(barcode, barcodeType, error, description, imageName, errorCode, itemId)
        {
            this.linkedItems = linkedItems;
        }
    }
}
