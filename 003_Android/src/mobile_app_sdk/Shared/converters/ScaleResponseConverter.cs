/*
 * Converts a scale response, which holds only an error, between contract and model forms. Null
 * input gives null, and the error is passed through a ScaleErrorConverter created once in the
 * constructor.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ScaleResponseConverter
    {
        private ScaleErrorConverter scaleErrorConverter;

        public ScaleResponseConverter()
        {
            this.scaleErrorConverter = new ScaleErrorConverter();
        }

        public ScaleResponse Convert(ScaleResponseContract scaleResponseContract)
        {
            if (scaleResponseContract == null)
            {
                return null;
            }
            return new ScaleResponse(scaleErrorConverter.Convert(scaleResponseContract.error));
        }

        public ScaleResponseContract Convert(ScaleResponse scaleResponse)
        {
            if (scaleResponse == null)
            {
                return null;
            }
            return new ScaleResponseContract(scaleErrorConverter.Convert(scaleResponse.error));
        }
    }
}
