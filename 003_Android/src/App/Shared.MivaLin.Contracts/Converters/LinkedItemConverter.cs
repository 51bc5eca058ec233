using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class LinkedItemConverter
    {
        public List<LinkedItem> Convert(List<LinkedItemContract> linkedItemContracts)
        {
            if (linkedItemContracts == null)
                return null;

            var boxItems = new List<LinkedItem>();
            foreach (var boxItemContract in linkedItemContracts)
            {
                var boxItem = Convert(boxItemContract);
                if (boxItem != null)
                    boxItems.Add(boxItem);
            }
            return boxItems;
        }

        public LinkedItem Convert(LinkedItemContract linkedItemContract)
        {
            if (linkedItemContract == null)
                return null;

            return new LinkedItem(linkedItemContract.barcode, linkedItemContract.itemId, linkedItemContract.description, linkedItemContract.units);
        }
    }
}
