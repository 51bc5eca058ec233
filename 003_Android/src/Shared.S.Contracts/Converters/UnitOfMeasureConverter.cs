/*
 * Converts an optional unit-of-measure contract value to the model unit, with kilograms as the
 * fallback for null, ClientUnknown and any unlisted value.
 */
using System;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters {
    public class UnitOfMeasureConverter {

        public UnitOfMeasure Convert(UnitOfMeasureContract? uomContract) {
            if (uomContract == null) {
                return UnitOfMeasure.Kg;
            }

            if (uomContract != null) {
                // Gr and Lb map to their own units; Kg and ClientUnknown both map to Kg.
                switch (uomContract ?? UnitOfMeasureContract.Kg) {
                    case UnitOfMeasureContract.Gr:
                        return UnitOfMeasure.Gr;
                    case UnitOfMeasureContract.Kg:
                    case UnitOfMeasureContract.ClientUnknown:
                        return UnitOfMeasure.Kg;
                    case UnitOfMeasureContract.Lb:
                        return UnitOfMeasure.Lb;
                }
            }

            // Reached by any enum value that has no case above, for example an undefined numeric
            // value, and gives Kg.
            return UnitOfMeasure.Kg;
        }
    }
}
