/*
 * Lowercases the text whenever its start index is not zero, so only text starting at index 0 keeps
 * its original casing.
 */
namespace Shared
{
    public class DefaultCartTypesConfiguration : CartTypesConfiguration
    {
        protected override string manipulateText(int startIndex, string text)
        {
            if (startIndex != 0)
                text = text.ToLower();

            return text;
        }
    }
}
