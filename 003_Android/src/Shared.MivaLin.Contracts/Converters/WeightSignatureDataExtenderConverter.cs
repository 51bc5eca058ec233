/*
 * Converts weight signature data extenders between contract and model forms, singly or as lists.
 * The list overloads delegate to the single overloads of the same direction and skip nulls. Single
 * conversions copy vsc, avgWeight and stdDev directly. They pass samples and learnedReliability
 * through a SamplesConverter and a ReliabilityConverter, which are created once per instance and
 * shared by both directions.
 */
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Converters
{
    public class WeightSignatureDataExtenderConverter
    {
        private SamplesConverter samplesConverter;
        private ReliabilityConverter reliabilityConverter;

        public WeightSignatureDataExtenderConverter()
        {
            samplesConverter = new SamplesConverter();
            reliabilityConverter = new ReliabilityConverter();
        }

        public List<WeightSignatureDataExtender> Convert(List<WeightSignatureDataExtenderContract> dataExtenderContracts)
        {
            // A null list gives null and an empty list gives an empty one. Null entries are left
            // out, so three inputs with one null produce two outputs.
            if (dataExtenderContracts == null)
            {
                return null;
            }

            List<WeightSignatureDataExtender> dataExtenders = new List<WeightSignatureDataExtender>();
            foreach (var dataExtenderContract in dataExtenderContracts)
            {
                WeightSignatureDataExtender dataExtender = Convert(dataExtenderContract);
                if (dataExtender != null)
                {
                    dataExtenders.Add(dataExtender);
                }
            }

            return dataExtenders;
        }

        public List<WeightSignatureDataExtenderContract> Convert(List<WeightSignatureDataExtender> dataExtenders)
        {
            // Same rules as the contract-to-model list: null in, null out, null elements dropped.
            if (dataExtenders == null)
            {
                return null;
            }

            List<WeightSignatureDataExtenderContract> dataExtenderContracts = new List<WeightSignatureDataExtenderContract>();
            foreach (var dataExtender in dataExtenders)
            {
                var dataExtenderContract = Convert(dataExtender);
                if (dataExtenderContract != null)
                {
                    dataExtenderContracts.Add(dataExtenderContract);
                }
            }

            return dataExtenderContracts;
        }

        /// <summary>
        /// A null contract gives null. Otherwise the arguments go to the constructor in the order
        /// vsc, samples, avgWeight, stdDev, learnedReliability.
        /// </summary>
        public WeightSignatureDataExtender Convert(WeightSignatureDataExtenderContract dataExtenderContract)
        {
            if (dataExtenderContract == null)
            {
                return null;
            }

            return new WeightSignatureDataExtender(dataExtenderContract.vsc,
                samplesConverter.Convert(dataExtenderContract.samples), dataExtenderContract.avgWeight,
                dataExtenderContract.stdDev, reliabilityConverter.Convert(dataExtenderContract.learnedReliability));
        }

        /// <summary>
        /// Exact reverse of the overload above, using the same samples and reliability converters.
        /// </summary>
        public WeightSignatureDataExtenderContract Convert(WeightSignatureDataExtender dataExtender)
        {
            if (dataExtender == null)
            {
                return null;
            }

            return new WeightSignatureDataExtenderContract(dataExtender.vsc, samplesConverter.Convert(dataExtender.samples),
                dataExtender.avgWeight, dataExtender.stdDev, reliabilityConverter.Convert(dataExtender.learnedReliability));
        }
    }
}
