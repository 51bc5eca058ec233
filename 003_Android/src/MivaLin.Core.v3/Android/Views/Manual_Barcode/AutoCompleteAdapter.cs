/*
 * Offers department names as autocomplete suggestions. The constructor turns each department into
 * its ToString text and hands a copy to ContainsFilter. The filter keeps names that contain the
 * typed text, ignoring case. PublishResults then refills the adapter with those names and stores
 * them in suggestions. getSuggestedDepartments maps the stored names back to Department objects.
 */
using System.Collections.Generic;
using Android.Widget;
using com.mivalin.android.core.sdk.tools;
using Java.Lang;
using Shared;
using Exception = System.Exception;
using Debug = System.Diagnostics.Debug;
using Filter = Android.Widget.Filter;

namespace com.mivalin.android.core.sdk.controls.manualBarcode
{
    class AutoCompleteAdapter : ArrayAdapter
    {
        /// <summary>
        /// Names from the last published filter result; the ContainsFilter constructor sets it to
        /// an empty list, so getSuggestedDepartments works before any filtering.
        /// </summary>
        private List<string> suggestions;
        private List<Department> departments;

        public override Filter Filter => filter;
        private Filter filter;

        public AutoCompleteAdapter(Android.Content.Context context, int resource,  List<Department> items) : base(context, resource, items)
        {
            departments = items;
            var names = createDepartmentNameList(items);
            filter = new ContainsFilter(this, new List<string>(names));
        }

        /// <summary>
        /// Matches by ToString text, so every department sharing a suggested name is returned, e.g.
        /// suggestions {"Bakery"} yields all departments whose text is "Bakery".
        /// </summary>
        public List<Department> getSuggestedDepartments()
        {
            var list = new List<Department>();
            foreach (var item in departments)
            {
                if (suggestions.Contains(item.ToString()))
                {
                    list.Add(item);
                }
            }
            return list;
        }

        private List<string> createDepartmentNameList(List<Department> list)
        {
            var result = new List<string>();
            if (list == null)
                return result;

            foreach (var department in list)
            {
                // A null ToString becomes "" so ToLower in PerformFiltering is never called on
                // null.
                result.Add(department.ToString() ?? "");
            }

            return result;
        }


        class ContainsFilter : Filter
        {
            private AutoCompleteAdapter adapter;
            private List<string> tempItems;

            public ContainsFilter(AutoCompleteAdapter adapter, List<string> tempItems)
            {
                this.adapter = adapter;
                this.adapter.suggestions = new List<string>();
                this.tempItems = tempItems;
            }

            public override ICharSequence ConvertResultToStringFormatted(Java.Lang.Object resultValue)
            {
                return resultValue as String;
            }

            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                var list = new List<string>();

                FilterResults results = new FilterResults();
                // Values stays null here, and PublishResults returns early on that, so the shown
                // list and suggestions are left unchanged.
                if (constraint == null)
                {
                    return results;
                }

                // Both sides are lowered, so "bak" keeps "Bakery" and "Snack BAKERY"; an empty
                // constraint keeps every name.
                string searchText = constraint.ToString().ToLower();
                foreach (string item in tempItems)
                {
                    if (item.ToLower().Contains(searchText))
                    {
                        list.Add(item);
                    }
                }
                // FilterResults.Values takes a Java object, so the C# list is wrapped and
                // unwrapped again in PublishResults.
                results.Values = new JavaObjectWrapper<List<string>> { Obj = list };
                results.Count = list.Count;
                return results;
            }

            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
                if (results == null || results.Values == null)
                    return;

                List<string> filteredList = (results.Values as JavaObjectWrapper<List<string>>).Obj;
                adapter.suggestions = filteredList;

                // Old entries are cleared before the filtered names are added, and the notify call
                // makes the dropdown redraw.
                adapter.Clear();
                foreach (var c in filteredList)
                {
                    adapter.Add(c);
                }
                adapter.NotifyDataSetChanged();
            }

        }
    }

}
