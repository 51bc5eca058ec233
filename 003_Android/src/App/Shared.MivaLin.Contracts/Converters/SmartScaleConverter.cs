/*
 * Converts smart-scale contracts into SmartBox models, passing the nested scale through a
 * ScaleConverter and copying the id, the online flag and the description. The list overload runs
 * the single-item overload for each entry and leaves out nulls.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class SmartScaleConverter
    {
        private ScaleConverter scaleConverter;

        public SmartScaleConverter()
        {
            scaleConverter = new ScaleConverter();
        }

        public List<SmartBox> Convert(List<SmartScaleContract> smartScaleContracts)
        {
            if (smartScaleContracts == null)
                return null;

            var smartScales = new List<SmartBox>();
            foreach (var smartScaleContract in smartScaleContracts)
            {
                var smartScale = Convert(smartScaleContract);
                if (smartScale != null)
                    smartScales.Add(smartScale);
            }
            return smartScales;
        }

        public SmartBox Convert(SmartScaleContract smartScaleContract)
        {
            if (smartScaleContract == null)
                return null;

            // The nested scale goes through ScaleConverter's single-item overload, so a contract
            // with a null scale gives a SmartBox whose scale is null.
            return new SmartBox(smartScaleContract.id, smartScaleContract.online, scaleConverter.Convert(smartScaleContract.scale), smartScaleContract.description);
        }
    }
}
