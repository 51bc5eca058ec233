/*
 * Integer span whose end is start plus length, so start 2 and length 3 give end 5.
 */
namespace Shared.MivaLin.Views.Converters
{
    public class SmartRange
    {
        public int start { get; }
        public int end { get; }
        public int length { get; }

        public SmartRange(int start, int length)
        {
            this.start = start;
            this.end = start + length;
            this.length = length;
        }
    }
}
