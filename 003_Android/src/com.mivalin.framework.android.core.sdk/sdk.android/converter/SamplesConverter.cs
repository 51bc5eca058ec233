/*
 * Converts weight samples between SampleContract and Sample, singly or as lists. Id, weight,
 * sampler id, item id, outlier flag and last update time are copied unchanged. The list overloads
 * return null for a null list and otherwise build a new list. They skip entries whose single
 * conversion returns null, which happens only for null entries.
 */
using System;
using System.Collections.Generic;
namespace Shared.MivaLin.Contracts.Converters
{
    public class SamplesConverter
    {
        public List<Sample> Convert(List<Shared.MivaLin.Contracts.Model.SampleContract> sampleContracts)
        {
            if (sampleContracts == null)
            {
                return null;
            }

            // An empty input gives an empty result, and the result is always a fresh list, never
            // the input list.
            List<Sample> samples = new List<Sample>();
            foreach (Shared.MivaLin.Contracts.Model.SampleContract sampleContract in sampleContracts)
            {
                Sample sample = Convert(sampleContract);
                // This check drops null entries. For example, a list of three samples with one
                // null entry yields two samples.
                if (sample != null)
                {
                    samples.Add(sample);
                }
            }

            return samples;
        }

        public List<Shared.MivaLin.Contracts.Model.SampleContract> Convert(List<Sample> samples)
        {
            if (samples == null)
            {
                return null;
            }

            List<Shared.MivaLin.Contracts.Model.SampleContract> sampleContracts = new List<Shared.MivaLin.Contracts.Model.SampleContract>();
            foreach (Sample sample in samples)
            {
                Shared.MivaLin.Contracts.Model.SampleContract sampleContract = Convert(sample);
                if (sampleContract != null)
                {
                    sampleContracts.Add(sampleContract);
                }
            }

            return sampleContracts;
        }

        public Sample Convert(Shared.MivaLin.Contracts.Model.SampleContract sampleContract)
        {
            if (sampleContract == null)
            {
                return null;
            }

            // Arguments are positional and must stay in step with the Sample constructor
            // signature. No helper converter is involved, so every value is copied as is.
            return new Sample(
                sampleContract.id, 
                sampleContract.weight,
                sampleContract.samplerId,
                sampleContract.itemId,
                sampleContract.outlier,
                sampleContract.lastUpdateTime);
        }

        public Shared.MivaLin.Contracts.Model.SampleContract Convert(Sample sample)
        {
            if (sample == null)
            {
                return null;
            }

            // The reverse direction copies the same six values in the same order into the
            // SampleContract constructor.
            return new Shared.MivaLin.Contracts.Model.SampleContract(
                sample.id,
                sample.weight, 
                sample.samplerId,
                sample.itemId,
                sample.outlier,
                sample.lastUpdateTime);
        }
    }
}
