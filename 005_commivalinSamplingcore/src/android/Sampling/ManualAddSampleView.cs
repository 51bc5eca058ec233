/*
 * Drives a manual weight-entry panel made of a text field, a clear button, an add button and a
 * done button, all inflated into a host layout. Initialize must run before OnAttachedToWindow,
 * because the wiring in that method uses the cached views. Typed text is reformatted through the
 * delegate, and the clear button follows whether the field is empty. The text is submitted to the
 * delegate's AddSample together with a retry callback. Focus drives the layout: gaining focus
 * shows the keyboard and the add layout, and losing it hides both and empties the field.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Views.InputMethods;
using Android.Content;
using Android.Views;
using Android.Widget;
using Shared;
using Android.App;
using Android.Text;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.Sampling
{
    public class ManualAddSampleView : IAndroidAddSampleView, IManualAddSampleView
    {
        public IAddSampleViewDelegate viewDelegate { get; set; }

        private SmartButton doneButton;
        private ViewGroup addSampleLayout;
        private EditText addSampleEditText;
        private Button clearButton;
        private SmartButton addSampleButton;
        private ViewGroup containerView;
        private OnEditTextChangeListener textChangedListener;
        private SafeClickImposer safeClickImposer;
        /// <summary>
        /// Set while the afterTextChanged handler rewrites the text. The rewrite fires
        /// afterTextChanged again, and this flag makes that nested call return early instead of
        /// recursing.
        /// </summary>
        private bool isInEditMode = false;
        private Context context;

        /// <summary>
        /// With a non-null root, Inflate attaches the layout to root and returns root itself, so
        /// the cast and every lookup act on root.
        /// </summary>
        public void Initialize(Context context, ViewGroup root)
        {
            this.containerView = LayoutInflater.FromContext(context).Inflate(Resource.Layout.add_sample_view, root) as RelativeLayout;

            this.doneButton = this.containerView.FindViewById<SmartButton>(Resource.Id.doneButton);
            this.addSampleLayout = this.containerView.FindViewById<ViewGroup>(Resource.Id.addSampleLayout);
            this.addSampleEditText = containerView.FindViewById<EditText>(Resource.Id.addSampleEditText);
            this.clearButton = containerView.FindViewById<Button>(Resource.Id.clearSearchButton);
            this.addSampleButton = containerView.FindViewById<SmartButton>(Resource.Id.addSampleButton);
            this.context = context;
        }

        public void OnAttachedToWindow()
        {
            this.textChangedListener = new OnEditTextChangeListener();
            this.textChangedListener.afterTextChanged(editable =>
            {
                if (isInEditMode) {
                    return;
                }
                isInEditMode = true;
                // Falls back to the raw text when no delegate is set or when ReformatWeight
                // returns null. For example, without a delegate "1.5" is written back unchanged.
                string reformated = this.viewDelegate?.ReformatWeight(editable.ToString()) ?? editable.ToString();
                IInputFilter[] filters = editable.GetFilters();
                // The input filters are removed during Clear and Append so they cannot cut or
                // reject the reformatted text, then the saved array is restored.
                editable.SetFilters(new IInputFilter[0]);
                editable.Clear();
                editable.Append(reformated);
                editable.SetFilters(filters);
                // Puts the cursor after the rewritten text so typing continues at the end.
                addSampleEditText.SetSelection(addSampleEditText.Text.Length);
                isInEditMode = false;
            });
            addSampleEditText.AddTextChangedListener(textChangedListener);
            addSampleEditText.OnFocusChangeListener = new OnFocusChangedListener(handleFocusChange);
            // A new imposer is made on each attach and disposed on detach, so the done and add
            // buttons are wired again every time the view is attached.
            this.safeClickImposer = new SafeClickImposer();
            this.safeClickImposer.Impose(this.doneButton, this.doneButtonClicked);
            this.safeClickImposer.Impose(this.addSampleButton, () => {
                this.viewDelegate?.AddSample(this.GetSample(), this.errorAddingSampleCallback);
            });

            addSampleEditText.EditorAction += addSampleOnDonePressed;
            addSampleEditText.TextChanged += addSampleEditTextCahgned;

            // If the field already has focus or holds text when attached, the keyboard-open layout
            // is restored right away.
            if (addSampleEditText.HasFocus || !string.IsNullOrEmpty(addSampleEditText.Text)) {
                showKeyboard();
            }

            // The clear button starts hidden. addSampleEditTextCahgned shows it once the text is
            // non-empty.
            this.HandleClearAddSampleEditTextButton();
        }

        public void OnDetachedFromWindow()
        {
            // The null-conditional handles a detach when no imposer exists.
            this.safeClickImposer?.Dispose();
            this.safeClickImposer = null;
            this.addSampleEditText.TextChanged -= addSampleEditTextCahgned;
            this.addSampleEditText.EditorAction -= addSampleOnDonePressed;
       }

        public List<DotsMenuComponent> GetMenuComponents()
        {
            return new List<DotsMenuComponent>();
        }

        public bool MenuComponentClicked(DotsMenuComponent component)
        {
            return false;
        }

        public bool ShouldDoAction(DotsMenuComponent component)
        {
            return true;
        }

        /// <summary>
        /// Gaining focus shows the keyboard, shows the add layout and hides the done button. Losing
        /// focus hides the IME and runs onKeyboardClose, which also empties the field.
        /// </summary>
        private void handleFocusChange(bool hasFocus)
        {
            InputMethodManager imm = (InputMethodManager)addSampleEditText.Context.GetSystemService(Context.InputMethodService);
            if (hasFocus)
            {
                showKeyboard();
            }
            else {
                imm.HideSoftInputFromWindow(addSampleEditText.WindowToken, 0);
                this.onKeyboardClose();
            }
        }

        /// <summary>
        /// Passed to AddSample as the failure callback. After a 200 ms delay it refocuses the field
        /// to reopen the entry state. ContinueWith runs off the UI thread, so the work is
        /// marshalled back through RunOnUiThread, which requires context to be an Activity.
        /// </summary>
        private void errorAddingSampleCallback() {
            Task.Delay(200).ContinueWith(t => {
                (this.context as Activity).RunOnUiThread(() => {
                    this.showAddSampleLayout();
                });
            });
        }

        private void showKeyboard()
        {
            InputMethodManager imm = (InputMethodManager)addSampleEditText.Context.GetSystemService(Context.InputMethodService);
            imm.ShowSoftInput(addSampleEditText, ShowFlags.Implicit);
            this.onKeyboardOpen();
        }

        private void onKeyboardClose()
        {
            addSampleLayout.Visibility = ViewStates.Gone;
            doneButton.Visibility = ViewStates.Visible;
            addSampleEditText.Text = "";
        }
        private void onKeyboardOpen()
        {
            addSampleLayout.Visibility = ViewStates.Visible;
            doneButton.Visibility = ViewStates.Gone;
        }

        private string GetSample()
        {
            return addSampleEditText.Text;
        }

        private void doneButtonClicked()
        {
            this.showAddSampleLayout();
        }

        private void showAddSampleLayout()
        {
            // The focus listener only fires on a real focus change, so if the field is already
            // focused this leaves the layout as it is.
            addSampleEditText.RequestFocus();
        }

        void addSampleEditTextCahgned(object sender, TextChangedEventArgs e)
        {
            // Concatenating with "" turns a null e.Text into an empty string, so a single
            // IsNullOrEmpty check covers both cases.
            var visibility = string.IsNullOrEmpty("" + e.Text) ? ViewStates.Gone : ViewStates.Visible;
            clearButton.Visibility = visibility;
        }

        protected void addSampleOnDonePressed(object sender, TextView.EditorActionEventArgs e)
        {
            // Pressing Done on an empty field closes the keyboard instead of submitting. Otherwise
            // the text is submitted the same way as with the add button.
            if (e.ActionId == ImeAction.Done)
            {
                if (addSampleEditText.Text.Length == 0)
                {
                    this.CloseKeyboard();
                    return;
                }
                this.viewDelegate?.AddSample(this.GetSample(), this.errorAddingSampleCallback);
            }
        }

        private void HandleClearAddSampleEditTextButton()
        {
            this.clearButton.SetOnClickListener(new OnClickListener(() => {
                this.addSampleEditText.Text = "";
            }));
            this.clearButton.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Hides the soft keyboard using the window token of the currently focused view, falling
        /// back to a new, unattached View. Clearing focus afterwards triggers
        /// handleFocusChange(false) when the entry field held focus.
        /// </summary>
        protected void CloseKeyboard()
        {
            InputMethodManager imm = (InputMethodManager)this.context.GetSystemService(Context.InputMethodService);
            View view = (this.context as Activity).CurrentFocus;
            if (view == null)
            {
                view = new View(this.context);
            }
            imm.HideSoftInputFromWindow(view.WindowToken, 0);
            imm.ShowSoftInputFromInputMethod(view.WindowToken, 0);
            view.ClearFocus();
        }

    }
}
