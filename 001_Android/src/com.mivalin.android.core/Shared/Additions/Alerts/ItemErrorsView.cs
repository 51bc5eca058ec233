/*
 * Keeps at most one item-error dialog open per instance: while one is showing, later Show calls
 * append their errors to its adapter instead of opening another. The isShowing and listView fields
 * carry this state between calls. isShowing is set on the UI thread after the show call and
 * cleared on dismiss, which also invokes the onDismiss given when the dialog was created. The
 * onDismiss passed to an appending call is not used.
 */
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Shared;
using System;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.core
{
	public class ItemErrorsView
	{
		bool isShowing = false;
		ListView listView;

		public void Show(List<ItemErrorDto> itemErrors, Action onDismiss)
		{

			var act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();

			// The append path relies on the listView and adapter stored by the call that opened
			// the dialog.
			if (isShowing)
			{
				act.RunOnUiThread(() =>
				{
					(listView.Adapter as ItemErrorListAdapter).AddItems(itemErrors);
				});
				return;
			}

			var contentView = act.LayoutInflater.Inflate(Resource.Layout.errorItemList, null);
			var title = contentView.FindViewById<TextView>(Resource.Id.titleTextView);
			SmartButton okButton = contentView.FindViewById<SmartButton>(Resource.Id.okButton);
			listView = contentView.FindViewById<ListView>(Resource.Id.errorOfflineListView);
			// The adapter may insert a header entry into the caller's itemErrors list.
			var itemErrorListAdapter = new ItemErrorListAdapter(itemErrors, act);

			listView.Adapter = itemErrorListAdapter;
			var dismissListener = new DialogOnDismissListener(() =>
			{
				// The dismiss listener clears isShowing, so the next Show opens a new dialog.
				itemErrorListAdapter = null;
				isShowing = false;
				onDismiss?.Invoke();
			});

			act.RunOnUiThread(() =>
			{
				var dialog = VersionCheck.GetBuilder(act);
				dialog.SetOnDismissListener(dismissListener);
				dialog.SetCanceledOnTouchOutside(false);
				okButton.SetOnClickListener(new OnClickListener(() =>
				{
					dialog.Dismiss();
				}));
				dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
				contentView.LayoutDirection = Android.Views.LayoutDirection.Locale;
				dialog.SetView(contentView);
				itemErrorListAdapter.NotifyDataSetChanged();
				if (!act.IsFinishing)
				{
					dialog.Show();
				}
				// This is set inside the UI-thread action, so Show calls that arrive before it
				// runs still build a new dialog.
				isShowing = true;
			});
		}
	}
}
