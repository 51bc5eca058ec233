/*
 * Maps hand-held scanner modes between the nullable contract enum and the model enum. HandsFree
 * and Trigger pair by name, while null and any other value become HandsFree in both directions.
 */
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class HandHeldScannerModeConverter
    {
        public HandHeldScannerMode convert(HandHeldScannerModeContract? contract)
        {
            // A missing mode defaults to HandsFree, the same value that the fallback at the end
            // returns.
            if (contract == null)
            {
                return HandHeldScannerMode.HandsFree;
            }

            if (contract != null)
            {
                switch (contract)
                {
                    case HandHeldScannerModeContract.HandsFree:
                        return HandHeldScannerMode.HandsFree;

                    case HandHeldScannerModeContract.Trigger:
                        return HandHeldScannerMode.Trigger;
                }
            }

            return HandHeldScannerMode.HandsFree;
        }

        public HandHeldScannerModeContract convert(HandHeldScannerMode mode)
        {
            switch (mode)
            {
                case HandHeldScannerMode.HandsFree:
                    return HandHeldScannerModeContract.HandsFree;

                case HandHeldScannerMode.Trigger:
                    return HandHeldScannerModeContract.Trigger;
            }

            // Any model mode other than the two listed maps to HandsFree.
            return HandHeldScannerModeContract.HandsFree;
        }

    }
}
