// Stand-in for MvvmCross: namespace root (filled by the replacement's own files).
namespace MvvmCross
{
}
