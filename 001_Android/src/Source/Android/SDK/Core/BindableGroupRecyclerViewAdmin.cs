/*
 * A RecyclerView built from XML that creates its own admin group adapter and shows rows
 * vertically. The adapter is kept only through SetAdapter, not in a field.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;

namespace com.mivalin.android.core
{
    public class BindableGroupRecyclerViewAdmin : RecyclerView
    {
        public BindableGroupRecyclerViewAdmin (Context context, IAttributeSet attrs): base(context, attrs)
        {
            var adapter = new BindableGroupRecyclerAdapterAdmin (context);
            SetLayoutManager(new LinearLayoutManager(context, LinearLayoutManager.Vertical, false));
            SetAdapter(adapter);
        }
    }
}
