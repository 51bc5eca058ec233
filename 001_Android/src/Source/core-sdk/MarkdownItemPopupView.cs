/*
 * Shows a dialog asking for a weight, keeps the typed text formatted, and reports the result to a
 * completion handler when the dialog closes. The confirm and cancel buttons only record a choice
 * and dismiss. The dismiss listener is the one place the handler is called, and it passes the
 * parsed weight. Each text change re-checks the value and enables confirm only for a positive
 * number. Copy, paste and long-press menus are turned off on the field.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Shared;
using Shared.MivaLin.Views.Converters;
using com.mivalin.android.core.sdk;
using com.mivalin.android.core.sdk.Controls;

namespace com.mivalin.android.core
{
	public class MarkdownItemPopupView : AlertDialogBase
	{
		SmartPlaceHolderTextView descriptionTextView;
		SmartButton confirmButton;
		SmartButton cancelButton;
		SmartEditText weightEditText;
		SmartTextView weightEditTextUom;
		SimpleWeightStringFormatter formatter;
		/// <summary>
		/// Set while the afterTextChanged callback rewrites the field, so the change it causes
		/// itself is not reformatted again.
		/// </summary>
		bool isInEditMode;
		Action<bool,double> completionHandler;

		public void Show(Action<bool,double> completionHandler)
		{
			this.completionHandler = completionHandler;
			Show();
		}

		protected override void onCreateDialog(AlertDialog dialog)
		{
			formatter = new SimpleWeightStringFormatter(10);

			setDescriptionText();
			setEditText();
			// These locals are shared by the button handlers and the dismiss listener. Cancel
			// leaves weight empty, which parses to 0.
			var didConfirm = false;
			string weight = "";

			dialog.SetOnDismissListener(new DialogOnDismissListener(() =>
			{
				// A failed parse leaves weightNum at 0. When the app unit is kg the value is
				// divided by 1000: if the unformatted text parses as 1500, the handler receives
				// 1.5.
				double.TryParse(formatter.unformat(weight), out double weightNum);

				if (UnitOfMeasureUtils.GetUnitOfMeasure() == UnitOfMeasure.kg)
				{
					weightNum = weightNum / 1000;
				}

				completionHandler?.Invoke(didConfirm, weightNum);
			}));

			confirmButton.SetOnClickListener(new OnClickListener(()=>
			{
				didConfirm = true;
				weight = weightEditText.Text;
				dialog.Dismiss();
			}));

			cancelButton.SetOnClickListener(new OnClickListener(() =>
			{
				didConfirm = false;
				weight = "";
				dialog.Dismiss();
			}));

			weightEditText.LongClickable = false;
			dialog.SetOnShowListener(new DialogOnShowListener(() =>
			{
				var act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
				act.RunOnUiThread(() =>
				{
					weightEditText.RequestFocus();
					Application.Context.GetSystemService(Context.InputMethodService);
					var imm = (InputMethodManager)Application.Context.GetSystemService(Context.InputMethodService);
					imm.ShowSoftInput(weightEditText, ShowFlags.Implicit);
				});
			}));
		}

		protected override void onInflateView(View view)
		{
			descriptionTextView = view.FindViewById<SmartPlaceHolderTextView>(Resource.Id.descriptionTextView);
			confirmButton = view.FindViewById<SmartButton>(Resource.Id.dialogOkButton);
			weightEditText = view.FindViewById<SmartEditText>(Resource.Id.weightEditText);
			cancelButton = view.FindViewById<SmartButton>(Resource.Id.dialogCnacelButton);
			weightEditTextUom = view.FindViewById<SmartTextView>(Resource.Id.weightEditTextUom);
		}

		protected override bool cancelable()
		{
			return false;
		}

		protected override int getViewResourceId()
		{
			return Resource.Layout.view_markdown_item_popup;
		}

		void setDescriptionText()
		{
			var uom = UnitOfMeasureUtils.GetUomStringResourceKey(UnitOfMeasure.kg);
			descriptionTextView.PlaceHolderKey = new []{ uom };
			var descText = descriptionTextView.Text;
			SpannableString descriptionWithUnitsBold = new SpannableString(descText);
			var localizedUom = LanguageUtils.LocalizedString(uom);

			// Only the first occurrence of the localized unit is made bold; if the text lacks it,
			// the text stays plain.
			if (descText.Contains(localizedUom))
			{
				descriptionWithUnitsBold.SetSpan(new StyleSpan(Android.Graphics.TypefaceStyle.Bold),
					descText.IndexOf(localizedUom),
					descText.IndexOf(localizedUom) + localizedUom.Length, SpanTypes.ExclusiveExclusive);
			}

			descriptionTextView.SetText(descriptionWithUnitsBold, TextView.BufferType.Spannable);
		}

		void setEditText()
		{
			var afterTextChangedListener = new OnEditTextChangeListener();
			afterTextChangedListener.afterTextChanged((editable) =>
			{
				textChanged();

				// The Clear and Append below fire this callback again. The flag makes that nested
				// call return at once, though textChanged above still runs for it.
				if (isInEditMode)
				{
					return;
				}

				isInEditMode = true;

				var editableString = editable.ToString();
				var formattedString = formatter?.format(editableString) ?? editable.ToString();
				var savedFilters = editable.GetFilters();
				// Filters are removed while the formatted text is written back so they cannot
				// reject or alter it. They are restored afterwards for user typing.
				editable.SetFilters(new IInputFilter[0]);
				editable.Clear();
				editable.Append(formattedString);
				editable.SetFilters(savedFilters);
				// Keeps the cursor at the end after the text is replaced.
				weightEditText.SetSelection(weightEditText.Text.Length);

				isInEditMode = false;
			});
			weightEditText.AddTextChangedListener(afterTextChangedListener);

			weightEditText.SetOnLongClickListener(new OnLongClickListener(() => false));

			var actionModeCallback = new DisabledSmartActionModeCallback();
			weightEditText.CustomSelectionActionModeCallback = actionModeCallback;
			if (VersionCheck.IsVersionSdkAbove(Android.OS.BuildVersionCodes.M))
			{
				weightEditText.CustomInsertionActionModeCallback = actionModeCallback;
			}
			weightEditTextUom.Key = UnitOfMeasureUtils.GetUomStringResourceKey(UnitOfMeasure.kg);
		}
		
		void textChanged()
		{
			double.TryParse(formatter.unformat(weightEditText.Text), out double weightNum);
			// Empty text, an unparsable value (read as 0) and zero or negative weights all grey
			// out and disable confirm.
			var isInvalidReading = string.IsNullOrEmpty(weightEditText.Text) || weightNum <= 0;
			if (isInvalidReading)
			{
				confirmButton.SetBackgroundResource(Resource.Drawable.user_dialog_greyed_button_background);
				confirmButton.Enabled = false; 
				return;
			} 
			confirmButton.SetBackgroundResource(Resource.Drawable.CustomUserDialogOkCancelButtonBackground);
			confirmButton.Enabled = true;
		}
	}
}
