/*
 * Wire form of weight units; ClientUnknown takes 3, which is Ounce in UnitOfMeasure.
 */
namespace Shared.MivaLin.Contracts.Model
{
    public enum UnitOfMeasureContract
    {
        Gr = 0,
        Kg = 1,
        Lb = 2,
        ClientUnknown
    }
}
