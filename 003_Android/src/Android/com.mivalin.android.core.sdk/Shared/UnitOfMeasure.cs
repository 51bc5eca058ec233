namespace Shared
{
    public enum UnitOfMeasure
    {
        Gr = 0,
        Kg = 1,
        Lb = 2
    }
}
