/*
 * Backs a side menu list in which each MenuComponent value in the list given to the constructor
 * becomes one row, and GetView picks a row layout by that value, filling it from the lifecycle
 * managers resolved through SmartResolver. Plain rows only show a text key, while the dropdown
 * rows (language, currency) and the toggle row handle their own input and report choices through
 * LanguageSelected, CurrencySelected and handsFreeToggleChanged. Taps on whole rows reach
 * OnItemClick, which passes them to the RecyclerClickListener built in the constructor around
 * onRowClick, and that raises RowClicked. The language names and cultures are copied once at
 * construction, so the selected-index lookups run against that snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Java.Lang;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using com.mivalin.android.core.sdk.tools;
using Shared;
using Shared.MivaLin.Model;
using static Android.Widget.AdapterView;
using Android.Text;
using Android.Text.Style;

namespace com.mivalin.android.core.sdk {
    /// <summary>
    /// RowClicked can only fire when this adapter is also set as the list's item-click listener,
    /// because OnItemClick is the only caller of clickListener.
    /// </summary>
    public class MenuListAdapter : BaseAdapter, IOnItemClickListener {
        /// <summary>
        /// Row order and count both come from this list; the reference passed in is kept, so
        /// changes the owner makes show up after NotifyDataSetChanged.
        /// </summary>
        private List<MenuComponent> componnentLists;
        private LayoutInflater mInflater;
        /// <summary>
        /// These managers are resolved once per adapter instance, during field initialization and
        /// before the constructor body runs.
        /// </summary>
        private IApplicationLifecycleManager applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();
        private IUserLifecycleManager userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
        private ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
        public EventHandler<Language> LanguageSelected;
        public EventHandler<string> CurrencySelected;
        public EventHandler<MenuComponent> RowClicked { get; set; }
        public EventHandler<bool> handsFreeToggleChanged;
        /// <summary>
        /// Display names are matched against LanguageUtils.GetLongLanguage() by
        /// getSelectedLanguage, and a name's position here is used as its dropdown index.
        /// </summary>
        private readonly List<string> languages;
        /// <summary>
        /// The currency dropdown's position indexes this list in onItemSelected, and
        /// getSelectedCurrency searches it by name.
        /// </summary>
        private readonly List<Currency> cultures;

        private IClickListener clickListener;
        public Action adminSignOutClickListener;

        /// <summary>
        /// Layout listener that fires once: it detaches itself on the first layout change and
        /// reports the view's measured width minus its end margin, so a width of 300 px with a 16
        /// px end margin gives 284.
        /// </summary>
        private class SpinnerContainerViewChangeListener : Java.Lang.Object, View.IOnLayoutChangeListener {
            private Action<int> callback;

            public SpinnerContainerViewChangeListener(Action<int> callback) {
                this.callback = callback;
            }

            public void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom) {
                // Removing the listener first keeps later layout passes from calling the callback
                // again.
                v.RemoveOnLayoutChangeListener(this);
                var layoutParams = v.LayoutParameters as ViewGroup.MarginLayoutParams;
                callback(v.MeasuredWidth - layoutParams.MarginEnd);
            }
        }

        /// <summary>
        /// Forwards only the selected position to the callback, and clearing the selection does
        /// nothing.
        /// </summary>
        private class OnSpinnerItemSelectedListener : Java.Lang.Object, AdapterView.IOnItemSelectedListener {
            private Action<int> callback;

            public OnSpinnerItemSelectedListener(Action<int> callback) {
                this.callback = callback;
            }

            public void OnItemSelected(AdapterView parent, View view, int position, long id) {
                callback?.Invoke(position);
            }

            public void OnNothingSelected(AdapterView parent) {

            }
        }

        /// <summary>
        /// Both lists are copied here, so languages or cultures added later are not seen by this
        /// adapter.
        /// </summary>
        public MenuListAdapter(List<MenuComponent> componnents, Context context) {
            languages = new List<string>(LanguageUtils.GetSupportedLanguageNames());
            cultures = new List<Currency>(CultureUtils.getCultures());
            this.componnentLists = componnents;
            mInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // Row clicks go through this listener, which was built around onRowClick.
            clickListener = new RecyclerClickListener(onRowClick);
        }

        private enum DetailsType {
            Intervention, Tasks
        }

        public override int Count {
            get {
                return componnentLists.Count;
            }
        }

        /// <summary>
        /// BaseAdapter must return a Java object, so the MenuComponent value is boxed in a
        /// JavaObjectWrapper.
        /// </summary>
        public override Java.Lang.Object GetItem(int position) {
            var componentObj = componnentLists[position];
            return new JavaObjectWrapper<MenuComponent> {
                Obj = componentObj
            };
        }

        /// <summary>
        /// The position doubles as the id, so ids stay stable only while the list order is
        /// unchanged.
        /// </summary>
        public override long GetItemId(int position) {
            return position;
        }

        /// <summary>
        /// convertView is not reused, and every call inflates a new row, so state such as the
        /// current order, language and scanner mode is read again each time a row is drawn.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent) {
            var componentObj = componnentLists[position];
            View view = null;

            switch(componentObj) {
                case MenuComponent.Transaction:
                    view = generateTransactionCell(parent);
                    break;
                case MenuComponent.Cart:
                    var carts = transactionLifecycleManager.GetSmartOrder()?.carts;
                    // Uses the first cart's type when there is at least one cart with a type set,
                    // and otherwise the first configured supported cart type; with no order at all
                    // this gives SupportedCartTypes[0].
                    var currentCartType = carts?.Count > 0 && carts != null && carts[0]?.type != null ? carts[0].type : SmartResolver.GetInstance<ICartTypesConfiguration>().SupportedCartTypes[0];
                    // The wording depends on two settings: allowing multiple carts picks the
                    // manage texts and otherwise the scan texts, while Trolley picks the cart form
                    // and any other type picks the basket form.
                    if(applicationLifecycleManager.GetAppConfiguration().userFlowConfiguration.allowMultipleCarts)
                        view = generateGeneralCell(parent, currentCartType == Shared.MivaLin.Model.CartType.Trolley ? "manageCarts" : "manageBaskets");
                    else
                        view = generateGeneralCell(parent, currentCartType == Shared.MivaLin.Model.CartType.Trolley ? "scanCart" : "scanBasket");
                    break;
                case MenuComponent.EditOwnedBags:
                    view = generateGeneralCell(parent, "editOwnedBags");
                    break;
                case MenuComponent.Items:
                    view = generateItemsCell(parent);
                    break;
                case MenuComponent.Language:
                    view = generateLanguageCell(parent);
                    break;
                case MenuComponent.Currency:
                    view = generateCurrencyCell(parent);
                    break;
                case MenuComponent.Reset:
                    view = generateGeneralCell(parent, "resetOrder");
                    break;
                case MenuComponent.NewOrder:
                    view = generateGeneralCell(parent, "startNewOrderText");
                    break;
                case MenuComponent.History:
                    view = generateGeneralCell(parent, "myOrders");
                    break;
                case MenuComponent.Feedback:
                    view = generateGeneralCell(parent, "feedback");
                    break;
                case MenuComponent.Eula:
                    view = generateGeneralCell(parent, "termsAndConditions");
                    break;
                case MenuComponent.Mock:
                    // The label names the mode a tap would switch to, so when isMock is set it
                    // offers switching online.
                    var buttonTitle = applicationLifecycleManager.GetApplicationAttributes().isMock ? "switchToOnline" : "switchToOffline";
                    view = generateGeneralCell(parent, buttonTitle);
                    break;
                case MenuComponent.Separator:
                    view = generateSeparatorCell(parent);
                    break;

                // Admin components
                case MenuComponent.AdminHeader:
                    view = generateAdminHeaderCell(parent);
                    break;
                case MenuComponent.AdminOrders:
                    view = generateGeneralCell(parent, "orders");
                    break;
                case MenuComponent.AdminWaves:
                    view = generateGeneralCell(parent, "waves");
                    break;
                case MenuComponent.Sampling:
                    view = generateGeneralCell(parent, "sampling");
                    break;
                case MenuComponent.AdminStoreSelection:
                    view = generateGeneralCell(parent, "adminStoreSelection");
                    break;
                case MenuComponent.ChangeServer:
                    view = generateGeneralCell(parent, "changeServer");
                    break;
                case MenuComponent.ChangePassword:
                    view = generateGeneralCell(parent, "changePass");
                    break;
                case MenuComponent.ExitEditMode:
                    view = generateGeneralCell(parent, "exitEditMode");
                    break;
                case MenuComponent.ManagerApproval:
                    view = generateGeneralCell(parent, "managerApproval");
                    break;
                case MenuComponent.SwitchScanner:
                    // The row is only built when this attribute is set.
                    if(applicationLifecycleManager.GetUnmutableAttributes().showSwitchScannerMenuComponent) {
                        var scannerType = SmartResolver.GetInstance<IScannerChooser>().currentScannerType == ScannerType.Laser ?
                                 "laserScanner" : "cameraScanner";
                        // Unlike the other rows, the text passed on is already localized and
                        // formatted, with the current scanner type's name filling the
                        // switchScanner pattern.
                        var buttonText = string.Format(LanguageUtils.LocalizedString("switchScanner"), LanguageUtils.LocalizedString(scannerType));
                        view = generateGeneralCell(parent, buttonText);
                    }
                    break;
                case MenuComponent.RetailerDeepLink:
                    view = generateGeneralCell(parent, "retailerDeepLink");
                    break;
                case MenuComponent.ScannerHandsFree:
                    {
                        // When no mode manager is resolved, the mode falls back to HandHeld, so
                        // the toggle starts off.
                        var scanningMode = SmartResolver.GetInstance<IScannerModeManager>()?.getCurrentScannerMode() ?? HandHeldScannerMode.HandHeld;
                        view = generateToggleCell(parent, "menuHandsFreeMode", scanningMode == HandHeldScannerMode.HandsFree, (enable) => {
                            handsFreeToggleChanged?.Invoke(this, enable);
                        });
                        break;
                    }

            }

            return view;
        }

        /// <summary>
        /// Shows the localized transactionNumber label, a space and the order id, or an empty title
        /// when there is no current order.
        /// </summary>
        private View generateTransactionCell(ViewGroup parent) {
            var view = mInflater.Inflate(Resource.Layout.menuTransactionCell, parent, false);
            var titleTextView = view.FindViewById<TextView>(Resource.Id.titleTextView);
            if(transactionLifecycleManager.GetSmartOrder() == null) {
                titleTextView.Text = "";
                return view;
            }
            titleTextView.Text = LanguageUtils.LocalizedString("transactionNumber") + " " + transactionLifecycleManager.GetSmartOrder().id;
            return view;
        }

        /// <summary>
        /// The string is set as the SmartTextView's Key rather than its Text; every caller passes a
        /// resource key except the scanner row, which passes finished text.
        /// </summary>
        private View generateGeneralCell(ViewGroup parent, string text) {
            var view = mInflater.Inflate(Resource.Layout.menuCell, parent, false);
            var titleView = view.FindViewById<SmartTextView>(Resource.Id.titleTextView);
            titleView.Key = text;
            return view;
        }

        /// <summary>
        /// Each view lookup is null-checked, so a layout missing a view still returns the row, and
        /// with no current order the count reads "0".
        /// </summary>
        private View generateItemsCell(ViewGroup parent) {
            var view = mInflater.Inflate(Resource.Layout.menuItemsCell, parent, false);
            if(view == null)
                return null;

            var titleView = view.FindViewById<SmartTextView>(Resource.Id.titleTextView);
            if(titleView != null)
                titleView.Key = "numberOfItems";

            var itemsCountView = view.FindViewById<TextView>(Resource.Id.numberOfItemsTextView);
            if(itemsCountView != null)
                itemsCountView.Text = transactionLifecycleManager.GetSmartOrder()?.totalItems.ToString() ?? "0";
            
            return view;
        }

        /// <summary>
        /// Builds the language dropdown from the cached names and bolds the one at
        /// getSelectedLanguage's index, so an index of -1 bolds nothing. The collapsed text shows
        /// GetLongLanguage() directly.
        /// </summary>
        private View generateLanguageCell(ViewGroup parent) {
            var title = "language";
            var selectedIndex = getSelectedLanguage();

            var selectedLanguageName = LanguageUtils.GetLongLanguage();

            var dropdownItems = new System.Collections.Generic.List<Java.Lang.ICharSequence>();
            for(int i = 0; i < languages.Count; i++)
            {
                string language = languages[i];
                bool isSelected = i == selectedIndex;
                var spannableItem = new SpannableStringBuilder(language);
                if(isSelected)
                    spannableItem.SetSpan(new Android.Text.Style.StyleSpan(TypefaceStyle.Bold), 0, language.Length, SpanTypes.ExclusiveExclusive);
                dropdownItems.Add(spannableItem);
            }
            
            // On a new choice the list is rebuilt from GetSupportedLanguageCodes using localName,
            // bolding the picked position, so after the first pick the items come from the codes
            // array rather than the cached names. The same position indexes the code passed to
            // LanguageSelected.
            Action<int, SmartDropdownView> onItemSelected = (position, dropDownView) =>
            {
                var supportedLanguages = LanguageUtils.GetSupportedLanguageCodes();
                var selectedLanguage = supportedLanguages[position];

                // dropdownItems is the same list captured from the outer method and already handed
                // to the view, so it is cleared and refilled in place before the view is notified.
                dropdownItems.Clear();
                for(int i = 0; i < supportedLanguages.Length; i++)
                {
                    bool isSelected = i == position;
                    var spannableItem = new SpannableStringBuilder(supportedLanguages[i].localName);
                    if(isSelected)
                        spannableItem.SetSpan(new Android.Text.Style.StyleSpan(TypefaceStyle.Bold), 0, supportedLanguages[i].localName.Length, SpanTypes.ExclusiveExclusive);
                    dropdownItems.Add(spannableItem);
                }

                dropDownView.dropdownItems = dropdownItems;
                dropDownView.NotifyDataSetChanged();
                dropDownView.selectedItemText = dropdownItems[position];
                LanguageSelected?.Invoke(this, selectedLanguage);
            };

            Java.Lang.ICharSequence selectedItem = new SpannableStringBuilder(selectedLanguageName);
            return generateDropdownCell(parent, title, dropdownItems, selectedItem, selectedIndex, onItemSelected);
        }

        /// <summary>
        /// Redraws every row, and because GetView rebuilds dropdown cells from the current language
        /// and culture state, the dropdowns show the selection read from that state again.
        /// </summary>
        public void revert(int index) {
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Builds the currency dropdown from CultureUtils.GetCurrencySymbolsWithLocalizedNames,
        /// where each item is the value, " - ", then the key. Selection is matched by position:
        /// dictionary entry i counts as selected when i equals the index found in cultures.
        /// </summary>
        private View generateCurrencyCell(ViewGroup parent) {
            var selectedIndex = getSelectedCurrency();

            Action<int, SmartDropdownView> onItemSelected = (position, dropDownView) => {
                var selectedCurrency = cultures[position];
                CurrencySelected?.Invoke(this, selectedCurrency.code);
            };

            Dictionary<string, string> symbolToNameDictionary = CultureUtils.GetCurrencySymbolsWithLocalizedNames();

            var uniqueSymbolToNameItems = new List<string>();
            foreach(var key in symbolToNameDictionary.Keys) {
                var item = symbolToNameDictionary[key] + " - " + key;
                if(!uniqueSymbolToNameItems.Contains(item))
                    uniqueSymbolToNameItems.Add(item);
            }

            // Sizes are converted from density-independent units to pixels, and the value part is
            // drawn at 15 while the rest is drawn at 13.
            var fullTextSize = DpiToPixelConverter.Convert(13);
            var symbolTextSize = DpiToPixelConverter.Convert(15);
            var spanLists = new List<Java.Lang.ICharSequence>();
            var titleSpanLists = new List<Java.Lang.ICharSequence>();
            Java.Lang.ICharSequence selectedItem = null;

            var dictKeys = new List<string>(symbolToNameDictionary.Keys);
            for(int i = 0; i < symbolToNameDictionary.Count; i++) {
                var key = dictKeys[i];
                var value = symbolToNameDictionary[key];
                var isSelected = i == selectedIndex;

                var fullText = value + " - " + key;
                
                var spannableTitle = new SpannableStringBuilder(value);
                spannableTitle.SetSpan(new AbsoluteSizeSpan(symbolTextSize), 0, value.Length, SpanTypes.ExclusiveExclusive);
                titleSpanLists.Add(spannableTitle);
                // The collapsed dropdown shows only the value of the selected entry.
                if(isSelected)
                    selectedItem = new Java.Lang.String(value);

                var spannable = new SpannableStringBuilder(fullText);
                // Bold normally covers only the value, or the whole text for the selected entry.
                // For example, value "AB" and key "C" give "AB - C", bold over 0..2, or over 0..6
                // when selected, with size 15 on 0..2 and size 13 on 2..6.
                spannable.SetSpan(new Android.Text.Style.StyleSpan(TypefaceStyle.Bold), 0, isSelected ? fullText.Length : value.Length, SpanTypes.ExclusiveExclusive);
                spannable.SetSpan(new AbsoluteSizeSpan(symbolTextSize), 0, value.Length, SpanTypes.ExclusiveExclusive);
                spannable.SetSpan(new AbsoluteSizeSpan(fullTextSize), value.Length, fullText.Length, SpanTypes.ExclusiveExclusive);
                if(!spanLists.Contains(spannable))
                    spanLists.Add(spannable);
            }

            // When no entry index matched (selectedIndex is -1 or beyond the dictionary), the
            // collapsed text falls back to the current currency symbol.
            if(selectedItem == null)
                selectedItem = new Java.Lang.String(CultureUtils.GetCurrencySymbol());
            
            // titleSpanLists holds the value-only spans at the larger size.
            return generateDropdownCell(parent, "currency", spanLists, selectedItem, selectedIndex, onItemSelected, titleSpanLists);
        }

        /// <summary>
        /// Shared by both dropdown rows: it sets the title key, the items and the collapsed text,
        /// and wires a selection handler that ignores the position already selected.
        /// </summary>
        private View generateDropdownCell(ViewGroup parent, string menuRowTitle, List<Java.Lang.ICharSequence> options, Java.Lang.ICharSequence selectedItem, int selection, Action<int, SmartDropdownView> onItemSelected, List<Java.Lang.ICharSequence> titleOptions = null) {
            var view = mInflater.Inflate(Resource.Layout.menuDropdownCell, parent, false);
            var titleTextView = view.FindViewById<SmartTextView>(Resource.Id.titleTextView);
            var dropdownView = view.FindViewById<SmartDropdownView>(Resource.Id.dropdownView);

            if(titleOptions == null)
                titleOptions = new List<ICharSequence>(CharSequence.ArrayFromStringArray(CharSequence.ArrayToStringArray(options.ToArray())));

            titleTextView.Key = menuRowTitle;
            dropdownView.dropdownItems = options;
            dropdownView.selectedItemText = selectedItem;

            // selection is captured and updated after each new pick, so choosing the same item
            // twice in a row fires onItemSelected only once; starting from -1, any first pick
            // fires. The dropdown is hidden before the callback runs.
            Action<int> ignoring = (position) => {
                if(position == selection)
                    return;
                dropdownView.HideDropdown();
                onItemSelected?.Invoke(position, dropdownView);
                selection = position;
            };

            dropdownView.SetOnItemSelected(ignoring);

            return view;
        }

        private View generateSeparatorCell(ViewGroup parent) {
            var view = mInflater.Inflate(Resource.Layout.menuSeparator, parent, false);
            return view;
        }

        /// <summary>
        /// Greets the operator by passing "hello" as the key and the operator name as Postfix, and
        /// the logout image calls adminSignOutClickListener.
        /// </summary>
        private View generateAdminHeaderCell(ViewGroup parent) {
            var view = mInflater.Inflate(Resource.Layout.menuAdminHeaderCell, parent, false);

            var nameView = view.FindViewById<SmartDescriptionedTextView>(Resource.Id.titleTextView);
            nameView.Key = "hello";
            nameView.Postfix = userLifecycleManager.GetOperatorName();

            view.FindViewById<ImageView>(Resource.Id.adminLogOutButton).SetOnClickListener(new OnClickListener(() => {
                adminSignOutClickListener?.Invoke();
            }));

            return view;
        }

        /// <summary>
        /// The initial state is set before the listener is attached, so the first setIsChecked
        /// cannot reach onToggleChanged, and later changes pass the new value on.
        /// </summary>
        private View generateToggleCell(ViewGroup parent, string text, bool isChecked, Action<bool> onToggleChanged) {
            var view = mInflater.Inflate(Resource.Layout.menu_toggle_cell, parent, false);
            var titleView = view.FindViewById<SmartTextView>(Resource.Id.titleTextView);

            var toggle = view.FindViewById<SmartToggleButton>(Resource.Id.toggleButton);
            toggle.setIsChecked(isChecked);

            titleView.Key = text;

            SmartToggleButton.OnCheckedChangeListener listener = new SmartToggleButton.OnCheckedChangeListener((v, val) => {
                onToggleChanged?.Invoke(val);
            });

            toggle.setOnCheckedChangeListener(listener);

            return view;
        }

        /// <summary>
        /// Searches by exact name in list order and returns -1 when the current long language name
        /// is not in the cached list.
        /// </summary>
        private int getSelectedLanguage() {
            var selected = -1;
            var selectedLanguage = LanguageUtils.GetLongLanguage();

            for(int i = 0; i < languages.Count; i++) {
                if(languages[i] == selectedLanguage) {
                    selected = i;
                    break;
                }
            }

            return selected;
        }

        /// <summary>
        /// Matches cultures by name against CultureUtils.GetCulture() and returns -1 if none
        /// matches.
        /// </summary>
        private int getSelectedCurrency() {
            var selected = -1;
            var selectedCulture = CultureUtils.GetCulture();

            for(int i = 0; i < cultures.Count; i++) {
                if(cultures[i].name == selectedCulture) {
                    selected = i;
                    break;
                }
            }

            return selected;
        }

        /// <summary>
        /// Language and AdminHeader rows go through clickListener.OnClick, and every other row goes
        /// through onSafeClick.
        /// </summary>
        public void OnItemClick(AdapterView parent, View view, int position, long id) {
            var componet = componnentLists[position];
            if(componet == MenuComponent.Language || componet == MenuComponent.AdminHeader)
                clickListener.OnClick(view, position);
            else
                clickListener.onSafeClick(view, position);
        }

        /// <summary>
        /// Maps the clicked position back to its MenuComponent and raises RowClicked with it.
        /// </summary>
        private void onRowClick(View view, int position) {
            var componet = componnentLists[position];
            RowClicked?.Invoke(this, componet);
        }

        private void onHandsFreeToggleChanged(bool enable) {
            handsFreeToggleChanged?.Invoke(this, enable);
        }
    }
}
