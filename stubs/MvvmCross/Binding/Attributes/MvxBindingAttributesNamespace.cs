// Stands in for the namespace MvvmCross.Binding.Attributes, which two adapter files import without using
// anything from it: this empty type only makes the namespace exist.
namespace MvvmCross.Binding.Attributes
{
    internal static class MvxBindingAttributesNamespace
    {
    }
}
