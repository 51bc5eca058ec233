// Stand-in for the Android platform: Android.Content.Res.Orientation, the screen orientation of a Configuration.
namespace Android.Content.Res
{
    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2, Square = 3 }
}
