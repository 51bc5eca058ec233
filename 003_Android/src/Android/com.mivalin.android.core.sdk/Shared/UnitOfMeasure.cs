/*
 * Weight units Gr 0, Kg 1, Lb 2 and Ounce 3; the rest are aliases, for example KILO is 1.
 */
namespace Shared
{
    public enum UnitOfMeasure
    {
        Gr = 0,
        Kg = 1,
        Lb = 2,
        Ounce = 3,
        Gram = Gr,
        KG = Kg,
        KILO = Kg,
        KILOGRAMS = Kg,
        Kilo = Kg,
        Kilogram = Kg,
        kg = Kg,
        Pound = Lb
    }
}
