/*
 * Maps scale contracts into Scale models, singly or as a list, copying the id, last weight, weight
 * limits and error.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ScaleConverter
    {
        public List<Scale> Convert(List<ScaleContract> scaleContracts)
        {
            // A null list gives null; null entries convert to null and are skipped.
            if (scaleContracts == null)
                return null;

            var scales = new List<Scale>();
            foreach (var scaleContract in scaleContracts)
            {
                var scale = Convert(scaleContract);
                if (scale != null)
                    scales.Add(scale);
            }
            return scales;
        }

        public Scale Convert(ScaleContract scaleContract)
        {
            if (scaleContract == null)
                return null;

            // Arguments are positional, with maxWeight passed before minWeight.
            return new Scale(scaleContract.id, scaleContract.lastWeight, scaleContract.maxWeight, scaleContract.minWeight, scaleContract.error);
        }
    }
}
