/*
 * Order validation state: the validation reason, an attempts-exceeded flag, and clear to reset it.
 */
using Shared.MivaLin.Views;

namespace Shared
{
    public interface IOrderValidationModelInspector
    {
        void clear();

        EwpsValidationReason getValidationReason();

        bool validationAttemptsExceeds { get; set; }
    }
}
