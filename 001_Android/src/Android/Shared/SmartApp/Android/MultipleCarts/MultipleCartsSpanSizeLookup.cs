/*
 * Gives every grid item the same width: both of the two columns when the inspector's IsFullRow is
 * true, one otherwise, read again on each call.
 */
using Android.Support.V7.Widget;
using Shared;

namespace com.mivalin.android.core
{
    public class MultipleCartsSpanSizeLookup : GridLayoutManager.SpanSizeLookup
    {
        private readonly IMultipleCartsModelInspector modelInspector;

        public MultipleCartsSpanSizeLookup(IMultipleCartsModelInspector modelInspector)
        {
            this.modelInspector = modelInspector;
        }

        public override int GetSpanSize(int position)
        {
            return (modelInspector.IsFullRow) ? 2 : 1;
        }
    }
}
