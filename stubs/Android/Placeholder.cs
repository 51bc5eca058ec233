// Stand-in for the Android platform: namespace root (filled by the stand-in's own files).
namespace Android.Runtime
{
}
