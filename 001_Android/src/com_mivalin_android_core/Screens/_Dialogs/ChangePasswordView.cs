/*
 * A non-cancelable dialog that collects the existing, new and repeated password. onInflateView
 * binds the fields, labels and error texts, and onCreateDialog wires the buttons and the dismiss
 * listener. Save checks the new password locally, builds a ChangePasswordRequest with the operator
 * name from SmartResolver, and hands it to the caller's saveAction. A result callback either
 * closes the dialog or shows the wrong-password error. Each error label is hidden again once its
 * field is emptied.
 */
using System;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.core
{
    public class ChangePasswordView : AlertDialogBase
    {
        private TextView saveBT;
        private TextView cancelBT;
        private SmartTextView wrongPassTV;
        private SmartTextView newPassInvalidTV;
        private SmartTextView passMissmatchTV;
        private EditText existingPassET;
        private EditText changePassET;
        private EditText repeatPassET;

        private Action<ChangePasswordRequest, Action<bool>> saveAction;
        private Action onDismiss;

        /// <summary>
        /// Both callbacks are kept in fields that save and the dismiss listener read when they
        /// fire. If the parameterless Show is called directly they stay null, so Save only runs
        /// validation and dismissal notifies no one.
        /// </summary>
        public void Show(Action<ChangePasswordRequest, Action<bool>> saveAction, Action onDismiss)
        {
            this.saveAction = saveAction;
            this.onDismiss = onDismiss;
            Show();
        }
        /// <summary>
        /// The key is changed only when showing. Hiding uses Invisible rather than Gone, so the
        /// label keeps its space and the layout does not shift.
        /// </summary>
        private void updatePassErrorStatus(SmartTextView tv, string text = "", bool isVisible = true)
        {
            if (isVisible)
                tv.Key = text;

            tv.Visibility = isVisible ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Invisible;
        }

        private void textChangeListener(EditText editText, SmartTextView tv)
        {
            editText.AddTextChangedListener(new OnEditTextChangeListener(() =>
            {
                // The label is cleared only when the field becomes empty. Typing other text leaves
                // any shown error visible.
                if (string.IsNullOrEmpty(editText.Text))
                    updatePassErrorStatus(tv, "", false);
            }));
        }
        protected override void onCreateDialog(Android.App.AlertDialog dialog)
        {
            // Fires for every dismissal, whether from Cancel or from a successful save.
            dialog.SetOnDismissListener(new DialogOnDismissListener(() => onDismiss?.Invoke()));
            cancelBT.SetOnClickListener(new OnClickListener(dialog.Dismiss));
            saveBT.SetOnClickListener(new OnClickListener(() => save(dialog)));
        }

        private void save(Android.App.AlertDialog dialog)
        {
            // Checks run in order and stop at the first failure. For example, new "abc" with
            // repeat "abd" passes the empty check and then shows passMismatch. The existing
            // password is not checked here.
            if (string.IsNullOrEmpty(changePassET.Text))
            {
                updatePassErrorStatus(newPassInvalidTV, "newPassInvalid");
                return;
            }
            if (changePassET.Text != repeatPassET.Text)
            {
                updatePassErrorStatus(passMissmatchTV, "passMismatch");
                return;
            }
            var userId = SmartResolver.GetInstance<IUserLifecycleManager>().GetOperatorName();
            // The callback receives true to close the dialog, which also fires onDismiss. False
            // leaves the dialog open and shows the wrongPass label.
            saveAction?.Invoke(new ChangePasswordRequest(userId, existingPassET.Text, changePassET.Text), succeeded =>
            {
                if (succeeded)
                    dialog.Dismiss();
                else
                    updatePassErrorStatus(wrongPassTV, "wrongPass");
            });
        }

        protected override int getViewResourceId()
        {
            return Resource.Layout.customAlertDialogChangePassword;
        }

        protected override bool cancelable()
        {
            return false;
        }

        protected override void onInflateView(Android.Views.View view)
        {
            this.saveBT = view.FindViewById<TextView>(Resource.Id.dialogOkButton);
            this.cancelBT = view.FindViewById<TextView>(Resource.Id.dialogCancelButton);
            SmartTextView oldPassTV = view.FindViewById<SmartTextView>(Resource.Id.changePasswordExistingTV);
            SmartTextView passTV = view.FindViewById<SmartTextView>(Resource.Id.changePasswordNewPassTV);
            SmartTextView repeatTV = view.FindViewById<SmartTextView>(Resource.Id.changePasswordRepeatTV);
            // The field labels get their text keys in code here rather than from the layout.
            oldPassTV.Key = "existingPass";
            passTV.Key = "newPass";
            repeatTV.Key = "repeatPass";

            this.existingPassET = view.FindViewById<EditText>(Resource.Id.changePasswordExistingET);
            this.changePassET = view.FindViewById<EditText>(Resource.Id.changePasswordNewPassET);
            this.repeatPassET = view.FindViewById<EditText>(Resource.Id.changePasswordRepeatET);

            this.wrongPassTV = view.FindViewById<SmartTextView>(Resource.Id.changePassword_invalidPassword);
            this.newPassInvalidTV = view.FindViewById<SmartTextView>(Resource.Id.changePAsswordNewPassInvalid);
            this.passMissmatchTV = view.FindViewById<SmartTextView>(Resource.Id.changePassword_mismatch);
            textChangeListener(existingPassET, wrongPassTV);
            textChangeListener(changePassET, newPassInvalidTV);
            textChangeListener(repeatPassET, passMissmatchTV);

            this.existingPassET.TextAlignment = Android.Views.TextAlignment.ViewStart;
            this.changePassET.TextAlignment = Android.Views.TextAlignment.ViewStart;
            this.repeatPassET.TextAlignment = Android.Views.TextAlignment.ViewStart;
        }
    }
}
