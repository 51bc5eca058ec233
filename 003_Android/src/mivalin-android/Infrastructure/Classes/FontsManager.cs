/*
 * Applies the app's custom regular or bold typeface to views. overrideFonts runs overrideFont on
 * each view in a list. overrideFont sets the typeface on text views and walks ViewGroup children
 * recursively. getTypeFace loads the font from the context's assets, using the file names supplied
 * by the IFontsProvider that SmartResolver resolves. One shared instance is created lazily the
 * first time Instance is read.
 */
#region

using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Shared;

#endregion

namespace com.mivalin.android.core.sdk
{
    public class FontsManager
    {
        private FontsManager()
        {
        }

        public static FontsManager Instance
        {
            get
            {
                // The instance is created on the first read and reused after that.
                if (instance == null)
                    instance = new FontsManager();
                return instance;
            }
        }

        private static FontsManager instance;

        public void overrideFonts(List<View> views, bool bold = false)
        {
            // A null or empty list does nothing.
            if (views == null || views.Count == 0) return;
            foreach (var view in views)
                overrideFont(view, bold);
        }

        public void overrideFont(View view, bool bold = false)
        {
            if (view == null) return;

            // The typeface is loaded once per call, before the view type is checked. Each nested
            // ViewGroup reached through recursion loads it again.
            var typeface = getTypeFace(view.Context, bold);
            if (view is ViewGroup)
            {
                var vg = view as ViewGroup;
                for (var i = 0; i < vg.ChildCount; i++)
                {
                    var child = vg.GetChildAt(i);
                    // Button, EditText and AutoCompleteTextView derive from TextView, so this
                    // check covers those children too. Only children that are not TextViews are
                    // checked for being groups and descended into.
                    if (child is TextView)
                        ((TextView) child).Typeface = typeface;
                    else if (child is ViewGroup)
                        overrideFont((ViewGroup) child, bold);
                }
            }
            else if (view is Button)
                ((TextView) view as Button).Typeface = typeface;
            else if (view is TextView)
                (view as TextView).Typeface = typeface;
            else if (view is EditText)
                ((TextView) view as EditText).Typeface = typeface;
            else if (view is AutoCompleteTextView)
                ((TextView) view as AutoCompleteTextView).Typeface = typeface;
        }

        public Typeface getTypeFace(Context context, bool bold = false)
        {
            // CreateFromAsset reads the font file from context.Assets on every call. Nothing here
            // caches the result.
            var provider = SmartResolver.GetInstance<IFontsProvider>();
            Typeface typeface;
            if (bold)
                typeface = Typeface.CreateFromAsset(context.Assets, provider.GetBoldFontName());
            else
                typeface = Typeface.CreateFromAsset(context.Assets, provider.GetRegularFontName());
            return typeface;
        }
    }
}
