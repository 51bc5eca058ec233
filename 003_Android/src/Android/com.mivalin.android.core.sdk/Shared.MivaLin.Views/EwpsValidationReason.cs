/*
 * Ewps validation reasons; LessWeight equals ValidationUnderWeight (2) and MoreWeight equals
 * ValidationOverWeight (1).
 */
namespace Shared.MivaLin.Views
{
    public enum EwpsValidationReason
    {
        ApproachAttendant,
        ValidationOverWeight,
        ValidationUnderWeight,
        NumberOfValidationsExceeds,
        EwplId,
        LessWeight = ValidationUnderWeight,
        MoreWeight = ValidationOverWeight
    }
}
