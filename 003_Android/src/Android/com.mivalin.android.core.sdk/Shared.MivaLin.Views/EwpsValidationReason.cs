namespace Shared.MivaLin.Views
{
    public enum EwpsValidationReason
    {
        ApproachAttendant,
        ValidationOverWeight,
        ValidationUnderWeight,
        NumberOfValidationsExceeds
    }
}
