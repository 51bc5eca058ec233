/*
 * Empty class whose members are all marked to be kept by the linker.
 */
using MvvmCross.Converters;
using Android.Graphics;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Shared
{
    [Preserve(AllMembers = true)]
    public class ScoreReliabilityConverter
    {
    }
}
