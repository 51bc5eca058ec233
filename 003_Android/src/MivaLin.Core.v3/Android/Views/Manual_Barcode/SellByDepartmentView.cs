/*
 * Drives a two-step sell-by-department panel inside a RecyclerView row: the user first picks a
 * department from an autocomplete list, then enters a price. Picking a suggestion stores it in
 * chosenDepartment and swaps the search field for the price panel. The change button swaps back
 * and clears both fields. The price field's text listener keeps the approve button enabled only
 * while the parsed price is above zero. Approve checks this again before handing the department
 * and the price, as a double, to onConfirm. The department list is read once from
 * IDepartmentsModelInspector.SaleableDepartments at construction.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Shared;
using Shared.MivaLin.Views.Converters;
using Application = Android.App.Application;
using Debug = System.Diagnostics.Debug;

namespace com.mivalin.android.core.sdk.controls.manualBarcode
{
    internal class SellByDepartmentViewHolder : RecyclerView.ViewHolder, IKeyboardDismissable,
        AdapterView.IOnItemClickListener
    {
        private AutoCompleteTextView departmentTextField;
        private TextView approveBtn;
        private TextView declineBtn;
        private RelativeLayout priceViewBackground;
        private TextView departmentTitleTV;
        private TextView changeButton;
        private EditText priceET;

        private List<Department> departmentList;
        private Department chosenDepartment;

        /// <summary>
        /// Order matters here. Approve starts disabled and setupUI hides the price panel, so the
        /// row opens in department-search mode. departmentList must be assigned before
        /// setupAutocomplete, which passes it to the adapter.
        /// </summary>
        public SellByDepartmentViewHolder(View itemView, Action<Department, double> onConfirm, Action onCancel) : base(itemView)
        {
            departmentTextField = itemView.FindViewById<AutoCompleteTextView>(Resource.Id.autocompleteTextView);
            approveBtn = itemView.FindViewById<TextView>(Resource.Id.manualButtonApproveBT);
            declineBtn = itemView.FindViewById<TextView>(Resource.Id.manualButtonCancelBT);
            priceViewBackground = itemView.FindViewById<RelativeLayout>(Resource.Id.priceViewBackground);
            departmentTitleTV = itemView.FindViewById<TextView>(Resource.Id.departmentTextView);
            changeButton = itemView.FindViewById<TextView>(Resource.Id.changeButton);
            priceET = itemView.FindViewById<EditText>(Resource.Id.priceEditText);

            var boldViews = new List<View> { approveBtn };
            var normalViews = new List<View> { departmentTextField, declineBtn, departmentTitleTV, changeButton, priceET};

            FontsManager.Instance.overrideFonts(boldViews, true);
            FontsManager.Instance.overrideFonts(normalViews, false);

            declineBtn.SetOnClickListener(new OnClickListener(() => onCancel?.Invoke()));

            approveBtn.SetOnClickListener(new OnClickListener(() =>
            {
                // Parses the text again instead of relying on the button's enabled state, so a
                // price of 0 or below never reaches onConfirm; the decimal is converted to double
                // to fit the callback.
                var priceDecimal = priceET.Text.SmartDecimalParse();
                if (priceDecimal > 0)
                {
                    onConfirm?.Invoke(chosenDepartment, System.Convert.ToDouble(priceDecimal));
                }
            }));

            // Underlines the change button's whole existing text by spanning it from index 0 to
            // its length.
            string title = changeButton.Text;
            SpannableString attributedTitle = new SpannableString(title);
            attributedTitle.SetSpan(new UnderlineSpan(), 0,title.Length, 0);
            changeButton.SetText(attributedTitle, TextView.BufferType.Spannable);

            setApproveButtonEnabled(false);
            setupUI();
            departmentList = SmartResolver.GetInstance<IDepartmentsModelInspector>().SaleableDepartments;
            setupAutocomplete();
        }

        private void setupAutocomplete()
        {
            var adapter = new AutoCompleteAdapter(Application.Context, Resource.Layout.autocomplete_dropdown_cell, departmentList);
            departmentTextField.Threshold = 0;
            departmentTextField.Adapter = adapter;
            departmentTextField.SetDropDownBackgroundResource(Resource.Drawable.autocomplete_textview_border);
            departmentTextField.OnItemClickListener = this;
        }

        private void setupUI()
        {
            priceViewBackground.Visibility = ViewStates.Gone;
            // Returns to search mode and clears both fields; clearing the price fires the text
            // listener below, which re-evaluates the approve button.
            changeButton.SetOnClickListener(new OnClickListener(() =>
            {
                priceViewBackground.Visibility = ViewStates.Gone;
                departmentTextField.Visibility = ViewStates.Visible;
                departmentTextField.Text = "";
                priceET.Text = "";
                departmentTextField.RequestFocus();
            }));

            priceET.AddTextChangedListener(new OnEditTextChangeListener(s =>
            {
                var priceDecimal = s.SmartDecimalParse();
                setApproveButtonEnabled(priceDecimal > 0);
            }));
        }

        public void dismissKeyboard()
        {
            var imm = (InputMethodManager) Application.Context.GetSystemService(Android.Content.Context.InputMethodService);
            imm.HideSoftInputFromWindow(departmentTextField.WindowToken, 0);
        }

        private void setApproveButtonEnabled(bool enabled)
        {
            var bg = enabled ? Resource.Drawable.layout_rounded_manual_done : Resource.Drawable.layout_rounded_manual_done_disabled;
            approveBtn.SetBackgroundResource(bg);
            approveBtn.Enabled = enabled;
        }

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            // position indexes the adapter's current filtered suggestions, not departmentList, so
            // the lookup goes through getSuggestedDepartments. For example, if typing leaves two
            // matches, position 1 is the second match, whatever its index in the full list.
            var suggestions = (departmentTextField.Adapter as AutoCompleteAdapter).getSuggestedDepartments();
            chosenDepartment = suggestions[position];
            showPriceView();
        }

        private void showPriceView()
        {
            priceViewBackground.Visibility = ViewStates.Visible;
            departmentTextField.Visibility = ViewStates.Gone;
            departmentTitleTV.Text = chosenDepartment.ToString() ?? "";
            priceET.RequestFocus();
        }

    }
}
