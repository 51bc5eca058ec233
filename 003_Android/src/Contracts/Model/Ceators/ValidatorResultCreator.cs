/*
 * Turns a validator result class name, matched against each known type's full name, into a new,
 * default-constructed ValidatorResult. An unrecognized name produces a MissingValidatorResult.
 */
using Shared.MivaLin.Model.InterventionReports.Validations;
using System;
using System.Collections.Generic;

namespace Shared.MivaLin.Model.Ceators
{
    public class ValidatorResultCreator : IDeserializableCreator<ValidatorResult>
    {
        public IDeserializable<ValidatorResult> Create(string className)
        {
            Dictionary<string, Func<ValidatorResult>> creators = new Dictionary<string, Func<ValidatorResult>>()
            {
                { typeof(MissingValidatorResult).FullName, () => new MissingValidatorResult() },
                { typeof(ShoppingPatternsValidatorResult).FullName, () => new ShoppingPatternsValidatorResult() },
                { typeof(TrustLevelValidatorResult).FullName, () => new TrustLevelValidatorResult() },
                { typeof(WeightDataExtenderValidatorResult).FullName, () => new WeightDataExtenderValidatorResult() },
                { typeof(GaussianValidatorResult).FullName, () => new GaussianValidatorResult() }
            };
            // The fallback type is also an entry in the table, so the returned type cannot tell an
            // unknown name apart from an explicit MissingValidatorResult name.
            return creators.ContainsKey(className) ?
                creators[className].Invoke() : new MissingValidatorResult();
        }
    }
}
