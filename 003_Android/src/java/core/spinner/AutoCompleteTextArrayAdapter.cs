/*
 * Filters an array adapter's entries by case-insensitive substring match rather than by prefix.
 * The constructors pass the base class's objects list to ContainsFilter as its source list. Each
 * filtering pass rebuilds the adapter's suggestions list from that source and wraps it in
 * FilterResults. PublishResults then clears the adapter and re-adds the matches. The filter
 * remembers the last non-empty match count, so a run of empty results notifies listeners only once
 * after a non-empty one.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using Android.Content;
using Java.Lang;

namespace com.mivalin.android.core.sdk
{
    public class AutoCompleteTextArrayAdapter : TextViewArrayAdapter
    {
        /// <summary>
        /// Rebuilt by ContainsFilter at the start of every PerformFiltering call, so it holds only
        /// the matches of the most recent pass.
        /// </summary>
        List<ICharSequence> suggestions;
        /// <summary>
        /// Created in init, which runs after the base constructor, with this.objects as the
        /// filter's source list.
        /// </summary>
        public Filter filter;

        /// <summary>
        /// Routes filtering requests on this adapter to ContainsFilter instead of the base class's
        /// filter.
        /// </summary>
        public override Filter Filter
        {
            get { return filter; }
        }

        public AutoCompleteTextArrayAdapter(Context context, int textViewResourceId, List<string> objects)
            : base(context, textViewResourceId, objects)
        {
            init();
        }

        public AutoCompleteTextArrayAdapter(Context context, int textViewResourceId, List<ICharSequence> objects)
            : base(context, textViewResourceId, objects)
        {
            init();
        }

        void init()
        {
            this.filter = new ContainsFilter(this, this.objects);
        }

        public class ContainsFilter : Filter
        {
            AutoCompleteTextArrayAdapter adapter;
            List<ICharSequence> tempItems;
            Action suggestionsCountChanged;
            /// <summary>
            /// Count of the last non-empty result published; reset to zero by handleLastCount, so
            /// an empty result notifies only when the previous one had items.
            /// </summary>
            private int lastCount;

            public ContainsFilter(AutoCompleteTextArrayAdapter adapter, List<ICharSequence> tempItems,
                Action suggestionsCountChanged = null)
            {
                this.adapter = adapter;
                this.adapter.suggestions = new List<ICharSequence>();
                this.tempItems = tempItems;
                this.suggestionsCountChanged = suggestionsCountChanged;
            }

            /// <summary>
            /// Returns the chosen result itself when it is a char sequence, or null otherwise.
            /// </summary>
            public override ICharSequence ConvertResultToStringFormatted(Java.Lang.Object resultValue)
            {
                return resultValue as ICharSequence;
            }

            /// <summary>
            /// Lowercases both the constraint and each item, and keeps items that contain the
            /// constraint anywhere; for example, "an" matches both "Banana" and "ANT". A null
            /// constraint returns FilterResults with null Values, which PublishResults handles as
            /// an empty result.
            /// </summary>
            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                this.adapter.suggestions = new List<ICharSequence>();
                FilterResults results = new FilterResults();
                if (constraint == null)
                {
                    return results;
                }

                string filterText = constraint.ToString().ToLower();
                foreach (ICharSequence obj in this.tempItems)
                {
                    if (obj.ToString().ToLower().Contains(filterText))
                    {
                        this.adapter.suggestions.Add(obj);
                    }
                }

                // The list is wrapped so it can travel as a Java object in Values; PublishResults
                // unwraps it with the same wrapper type.
                results.Values = new tools.JavaObjectWrapper<List<ICharSequence>>() { Obj = this.adapter.suggestions };
                results.Count = this.adapter.suggestions.Count;

                return results;
            }

            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
                if (results == null || results.Values == null)
                {
                    handleLastCount();
                }
                else
                {
                    List<ICharSequence> filterList = (results.Values as tools.JavaObjectWrapper<List<ICharSequence>>).Obj;
                    // The adapter is cleared before any items are re-added, so with zero matches
                    // it is left empty.
                    this.adapter.Clear();
                    if (results != null && results.Count > 0)
                    {
                        lastCount = results.Count;
                        foreach (ICharSequence c in filterList)
                        {
                            this.adapter.Add(c);
                        }
                        this.adapter.NotifyDataSetChanged();
                        suggestionsCountChanged?.Invoke();
                    }
                    else
                    {
                        handleLastCount();
                    }
                }
            }

            /// <summary>
            /// Refreshes the adapter and invokes the callback only when the previous publish had
            /// items, so consecutive empty results cause a single refresh.
            /// </summary>
            void handleLastCount()
            {
                if (lastCount > 0)
                {
                    this.adapter.NotifyDataSetChanged();
                    suggestionsCountChanged?.Invoke();
                }
                lastCount = 0;
            }
        }
    }

}
