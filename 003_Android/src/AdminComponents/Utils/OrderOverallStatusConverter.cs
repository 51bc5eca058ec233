/*
 * Reduces an order header's last validation to one OrderOverallStatus. It picks the first Gaussian
 * validator result and returns Other when key data is missing. For a failed validation it ranks a
 * scale error above the Gaussian result's verdict.
 */
using System.Linq;
using Shared.MivaLin.Model;
using Shared.MivaLin.Model.InterventionReports.Validations;

namespace Shared
{
  public class OrderOverallStatusConverter
  {
    public OrderOverallStatus convertOverallStatus(OrderHeaderType orderHeader)
    {
      // orderHeader and its validation are dereferenced directly, so either being null throws
      // NullReferenceException.
      ValidationDetails lastValidation = orderHeader.validation.lastValidation;

      // Starts as a new default instance, so when the list holds no Gaussian result the later
      // checks read this default's status.
      ValidatorResult gaussianValidatorResult = new GaussianValidatorResult();
      if(lastValidation != null && lastValidation.validatorResults != null)
      {
        foreach(var validatorResult in lastValidation.validatorResults)
        {
          if(validatorResult is GaussianValidatorResult)
          {
            gaussianValidatorResult = validatorResult;
            break;
          }
        }
      }

      // Needs at least one validation data entry whose last item has a scale response; otherwise
      // the result is Other.
      if((gaussianValidatorResult == null) || lastValidation == null
            || (lastValidation.validationData == null || lastValidation.validationData.Count == 0)
            || (lastValidation.validationData.Last().scaleResponse == null))
      {
        return OrderOverallStatus.Other;
      }

      if(lastValidation.status == ValidationStatus.FAILED)
      {
        if(lastValidation.validationData.Last().scaleResponse.error != null)
        {
          return OrderOverallStatus.Failed_With_Scale_Error;
        }

        if(gaussianValidatorResult.status == ValidationStatus.FAILED)
        {
          // Missing-item-weight reasons, over or under, count as unreliable samples; any other
          // failing reason counts as a weight gap.
          if(gaussianValidatorResult.validationReason == ValidationReason.ItemWeightMissingValidationOverWeight
                || gaussianValidatorResult.validationReason == ValidationReason.ItemWeightMissingValidationUnderWeight)
          {
            return OrderOverallStatus.Failed_With_Unreliable_Samples;
          }
          else
          {
            return OrderOverallStatus.Failed_With_Weight_Gap;
          }
        }
        else
        {
          return OrderOverallStatus.Failed_Without_Weight_Gap;
        }
      }

      return OrderOverallStatus.Other;
    }
  }
}
