/*
 * Converts reason type contracts into ReasonType models; the list overload sends each entry
 * through the single overload and skips nulls.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ReasonTypeConverter
    {
        public List<ReasonType> Convert(List<ReasonTypeContract> reasonTypeContracts)
        {
            // Null in means null out, not an empty list.
            if (reasonTypeContracts == null)
                return null;

            var types = new List<ReasonType>();
            foreach (var reasonTypeContract in reasonTypeContracts)
            {
                var type = Convert(reasonTypeContract);
                if (type != null)
                    types.Add(type);
            }
            return types;
        }

        public ReasonType Convert(ReasonTypeContract reasonTypeContract)
        {
            if (reasonTypeContract == null)
                return null;

            // The constructor takes value, selection flag, priority and id by position, so this
            // argument order must match it.
            return new ReasonType(reasonTypeContract.value, reasonTypeContract.isSelected, reasonTypeContract.priority, reasonTypeContract.id);
        }
    }
}
