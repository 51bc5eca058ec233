/*
 * An editable dropdown: a text field filters the dropdown list as the user types, and typed or
 * tapped text is matched case-insensitively against the dropdown items to pick a real item.
 * initialize reads XML attributes into private fields and wires the text, editor-action and
 * clear-button listeners. OnAttachedToWindow adds the click and focus listeners and applies the
 * styling, which every property setter applies again. Text changes drive the adapter's filter and
 * can fire the unselected callback. isInEditMode keeps that callback quiet while
 * selectedItemTextStr sets the text from code.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;
using Object = Java.Lang.Object;
using Shared;
using System;
using System.Collections.Generic;

namespace com.mivalin.android.core.sdk
{
    public class AutoCompleteDropdownView : SmartDropdownViewBase, View.IOnFocusChangeListener, TextView.IOnEditorActionListener
    {
        private SmartEditText autoCompleteEditText;
        private ImageView clearTextButton;

        private float _hintTextSize;
        private Color _hintTextColor;
        private float _editTextSize;
        private Color _editTextColor;
        private string _hint;
        private int _imeOptions;

        private Action onItemUnselected;

        /// <summary>
        /// IME actions that select the item matching the typed text when the editor reports them;
        /// empty by default, so no keyboard action selects anything.
        /// </summary>
        public List<ImeAction> keyboardItemSelectionActions = new List<ImeAction>();

        /// <summary>
        /// Text recorded at the last change that altered the length; null until the first change.
        /// </summary>
        private string lastEditable;
        /// <summary>
        /// True only while selectedItemTextStr assigns the text, so onTextChanged can tell code
        /// edits from user edits.
        /// </summary>
        private bool isInEditMode;

        public AutoCompleteDropdownView(Context context) : base(context) { }

        public AutoCompleteDropdownView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public AutoCompleteDropdownView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected override void initialize(IAttributeSet attrs = default(IAttributeSet))
        {
            base.initialize(attrs);

            autoCompleteEditText = container.FindViewById<SmartEditText>(Resource.Id.autoCompleteEditText);
            clearTextButton = container.FindViewById<ImageView>(Resource.Id.clearTextButton);

            // Set default attributes values
            _hintTextSize = defaultTextSize;
            // These defaults stay in effect when attrs is null or an attribute is absent.
            _hintTextColor = Color.ParseColor("#6D7278");
            _editTextSize = defaultTextSize;
            _editTextColor = new Color(ContextCompat.GetColor(Context, defaultColor));

            // Load output properties
            if (attrs != null)
            {
                TypedArray a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.AutoCompleteDropdownView, 0, 0);
                try
                {
                    _hintTextSize = a.GetDimension(Resource.Styleable.AutoCompleteDropdownView_hintTextSize, _hintTextSize);
                    // GetColor takes its fallback as an int, so the current Color is cast to its
                    // packed ARGB value.
                    _hintTextColor = a.GetColor(Resource.Styleable.AutoCompleteDropdownView_hintTextColor, (int)_hintTextColor);
                    _editTextSize = a.GetDimension(Resource.Styleable.AutoCompleteDropdownView_editTextSize, _editTextSize);
                    _editTextColor = a.GetColor(Resource.Styleable.AutoCompleteDropdownView_editableTextColor, (int)_editTextColor);
                    _hint = a.GetString(Resource.Styleable.AutoCompleteDropdownView_hint);
                    _imeOptions = a.GetInt(Resource.Styleable.AutoCompleteDropdownView_android_imeOptions, 0);
                }
                finally
                {
                    // Recycle sits in finally so the typed array is released even if reading an
                    // attribute throws.
                    a.Recycle();
                }
            }

            autoCompleteEditText.AddTextChangedListener(new OnEditTextChangeListener(onTextChanged));
            autoCompleteEditText.SetOnEditorActionListener(this);
            // Clearing goes through onTextChanged, which hides this button, refilters and fires
            // the unselected callback if the old text matched an item.
            clearTextButton.SetOnClickListener(new OnClickListener(() => autoCompleteEditText.Text = ""));

            FontsManager.Instance.overrideFont(autoCompleteEditText);
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            // The first tap opens the dropdown; later taps while it is open only bring the
            // keyboard back if it was closed.
            autoCompleteEditText.SetOnClickListener(new OnClickListener(() =>
            {
                if (!isDropdownShowing)
                {
                    ShowDropdown();
                }
                else if (!isKeyboardOpen())
                {
                    showKeyboard();
                }
            }));

            // These listeners are removed again in OnDetachedFromWindow.
            autoCompleteEditText.OnFocusChangeListener = this;

            // Styling is reapplied on every attach, so property values set while detached are
            // shown.
            setupAutoCompleteEditText();
        }

        protected override void OnDetachedFromWindow()
        {
            if (autoCompleteEditText != null)
            {
                autoCompleteEditText.OnFocusChangeListener = null;
                autoCompleteEditText?.SetOnClickListener(null);
            }

            base.OnDetachedFromWindow();
        }

        protected override int getLayoutResId()
        {
            return Resource.Layout.layout_dropdown_autocomplete;
        }

        protected override void setupSelectedItem()
        {
            setupAutoCompleteEditText();
        }

        /// <summary>
        /// With the dropdown open and the keyboard closed, the tap only shows the keyboard and
        /// skips base handling. With both open, the keyboard is hidden and base handles the tap.
        /// With the dropdown closed, base alone handles it.
        /// </summary>
        protected override void dropdownClicked()
        {
            if (isDropdownShowing && !isKeyboardOpen())
            {
                showKeyboard();
                return;
            }
            else if (isDropdownShowing && isKeyboardOpen())
            {
                hideKeyboard();
            }

            base.dropdownClicked();
        }

        protected override void droprownListContainerClicked()
        {
            base.droprownListContainerClicked();
            hideKeyboard();
        }

        protected override void checkDropdownListContainerTouchLocation()
        {
            // Alpha is 1 only while the field has text, as set in onTextChanged; a touch inside
            // the clear button's area then clears the text instead of reaching base handling.
            if (clearTextButton.Alpha == 1 && getClearTextButtonClickableRect().Contains((int)lastTouch.X, (int)lastTouch.Y))
            {
                autoCompleteEditText.Text = "";
            }
            else
            {
                base.checkDropdownListContainerTouchLocation();
            }
        }

        /// <summary>
        /// Builds the clear button's touch area in root coordinates, next to the arrow: on the
        /// right in LTR, on the left otherwise, spanning the full view height. Example: X=0,
        /// Width=300, arrow 24 px, padding 6 px, button 24 px gives rightPadding 30 and button
        /// width 30, so LTR spans 240 to 270 and RTL spans 30 to 60.
        /// </summary>
        private Rect getClearTextButtonClickableRect()
        {
            Point location = getLocationInRoot();
            // If the localized value does not parse, isLtr stays false and the RTL placement is
            // used.
            bool.TryParse(LanguageUtils.LocalizedString("isLtr"), out bool isLtr);
            int arrowPadding = DpiToPixelConverter.Convert(6);
            int rightPadding = arrowImageView.Width + arrowPadding;
            int editTextButtonWidth = clearTextButton.Width + arrowPadding;
            int clearTextButtonLeft = isLtr ? (location.X + Width) - rightPadding - editTextButtonWidth : location.X + rightPadding;
            int clearTextButtonRight = isLtr ? (location.X + Width) - rightPadding : location.X + rightPadding + editTextButtonWidth;
            return new Rect(clearTextButtonLeft, location.Y, clearTextButtonRight, (location.Y + Height));
        }

        /// <summary>
        /// Gaining focus opens the dropdown; losing it hides the keyboard only when the dropdown is
        /// already closed.
        /// </summary>
        public void OnFocusChange(View v, bool hasFocus)
        {
            if (v is SmartEditText)
            {
                if (hasFocus)
                {
                    if (!isDropdownShowing)
                    {
                        ShowDropdown();
                    }
                }
                else if (!isDropdownShowing && isKeyboardOpen())
                {
                    hideKeyboard();
                }
            }
        }

        public override void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            // position indexes the filtered adapter, so it is mapped back to the full
            // _dropdownItems list by case-insensitive text; the click is dropped when no item
            // matches.
            string selectedItemText = adapter.GetItem(position).ToString();
            int index = _dropdownItems.FindIndex(item => item.ToString().Equals(selectedItemText, StringComparison.OrdinalIgnoreCase));
            if (index >= 0)
            {
                base.OnItemClick(parent, view, index, id);
            }
        }

        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            if (keyboardItemSelectionActions.Contains(actionId))
            {
                string selectedItemText = autoCompleteEditText.Text.ToString();
                // hasInvalidInput uses the same case-insensitive comparison, so when it returns
                // false the FindIndex below always finds a match.
                if (!string.IsNullOrEmpty(selectedItemText) && !hasInvalidInput())
                {
                    int index = _dropdownItems.FindIndex(item => item.ToString().Equals(selectedItemText, StringComparison.OrdinalIgnoreCase));
                    itemSelected(index);
                }
            }

            // Returning false lets the default handling of the editor action go ahead.
            return false;
        }

        /// <summary>
        /// Every selection, whether tapped or from a keyboard action, also closes the keyboard.
        /// </summary>
        protected override void itemSelected(int position)
        {
            base.itemSelected(position);
            hideKeyboard();
        }

        public void SetOnItemUnselected(Action onItemUnselected)
        {
            this.onItemUnselected = onItemUnselected;
        }

        /// <summary>
        /// Empty text counts as valid. Other text is valid only if it equals an item ignoring case,
        /// so "paris" is valid when "Paris" is an item, while "Par" is not.
        /// </summary>
        public bool hasInvalidInput()
        {
            string text = autoCompleteEditText.Text.ToString();

            // If editable is empty it is not invalid
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            // If there's a dropdown item that matches, it is a valid item
            ICharSequence exactMatchItem = _dropdownItems.Find(rowText => text.Equals(rowText.ToString(), StringComparison.OrdinalIgnoreCase));
            return exactMatchItem == null;
        }

        #region Private methods

        private void setupAutoCompleteEditText()
        {
            autoCompleteEditText.SetTextSize(Android.Util.ComplexUnitType.Px, _editTextSize);
            autoCompleteEditText.SetTextColor(_editTextColor);
            autoCompleteEditText.SetHintTextColor(_hintTextColor);
            autoCompleteEditText.Hint = _hint;
            // The raw int from XML or from the imeOptions property is cast directly to ImeAction.
            autoCompleteEditText.ImeOptions = (ImeAction)_imeOptions;

            setSelectedItemGravity(autoCompleteEditText);
        }

        private void showKeyboard()
        {
            autoCompleteEditText.RequestFocus();

            if (Context.GetSystemService(Context.InputMethodService) is InputMethodManager inputMethodManager)
            {
                inputMethodManager.ShowSoftInput(autoCompleteEditText, 0);
            }
        }

        private void hideKeyboard()
        {
            if (Context.GetSystemService(Context.InputMethodService) is InputMethodManager inputMethodManager)
            {
                inputMethodManager.HideSoftInputFromWindow(autoCompleteEditText.WindowToken, HideSoftInputFlags.None);
            }
        }

        protected override void setupAdapter()
        {
            var autoCompleteAdapter = new AutoCompleteTextArrayAdapter(Context, Resource.Layout.dropdown_text_row, _dropdownItems);
            // After each filter pass the callback resizes the dropdown to fit the remaining rows.
            autoCompleteAdapter.filter = new AutoCompleteTextArrayAdapter.ContainsFilter(autoCompleteAdapter, _dropdownItems,
                () => refreshDropdownHeight());
            adapter = autoCompleteAdapter;

            dropdownListView.Adapter = autoCompleteAdapter;

            adapterDefaults();
            setupBackground();
        }

        /// <summary>
        /// The bookkeeping runs only when the length changes, so replacing "abc" with "abd" skips
        /// the clear-button update and the previous-match check; filtering runs on every change.
        /// Example: previous text "Paris" matched an item and the user deletes to "Pari", so the
        /// length differs, wasPreviousTextValid becomes true and onItemUnselected fires.
        /// </summary>
        private void onTextChanged(IEditable editable)
        {
            bool wasPreviousTextValid = false;
            if (lastEditable == null || lastEditable.Length != editable.Length())
            {
                clearTextButton.Alpha = editable.Length() > 0 ? 1 : 0;
                if (!(lastEditable == null || _dropdownItems.FindIndex(item => lastEditable.Equals(item.ToString(), StringComparison.OrdinalIgnoreCase)) == -1))
                {
                    wasPreviousTextValid = true;
                }

                // Rows stack from the bottom when the dropdown opens above the field.
                dropdownListView.StackFromBottom = isUsingTopDropdown;
                lastEditable = editable.ToString();
            }

            adapter?.Filter?.InvokeFilter(editable);

            // Text set through selectedItemTextStr never fires the callback, because isInEditMode
            // is true while it runs.
            if (!isInEditMode && wasPreviousTextValid)
            {
                onItemUnselected?.Invoke();
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Each style setter stores the value, then reapplies every style to the field.
        /// </summary>
        public float hintTextSize
        {
            get { return _hintTextSize; }
            set
            {
                _hintTextSize = value;

                setupAutoCompleteEditText();
            }
        }

        public Color hintTextColor
        {
            get { return _hintTextColor; }
            set
            {
                _hintTextColor = value;

                setupAutoCompleteEditText();
            }
        }

        public float editTextSize
        {
            get { return _editTextSize; }
            set
            {
                _editTextSize = value;

                setupAutoCompleteEditText();
            }
        }

        public Color editTextColor
        {
            get { return _editTextColor; }
            set
            {
                _editTextColor = value;

                setupAutoCompleteEditText();
            }
        }

        public string hint
        {
            get { return _hint; }
            set
            {
                _hint = value;

                setupAutoCompleteEditText();
            }
        }

        public int imeOptions
        {
            get { return _imeOptions; }
            set
            {
                _imeOptions = value;

                setupAutoCompleteEditText();
            }
        }

        /// <summary>
        /// Null is stored as empty text. Assigning Text runs onTextChanged at once, so wrapping it
        /// in isInEditMode keeps the unselected callback from firing. The cursor is then moved to
        /// the end.
        /// </summary>
        public string selectedItemTextStr
        {
            get { return autoCompleteEditText.Text; }
            set
            {
                if (value == null)
                {
                    value = "";
                }
                isInEditMode = true;
                autoCompleteEditText.Text = value;
                isInEditMode = false;
                autoCompleteEditText.SetSelection(value.Length);
            }
        }

        #endregion
    }
}
