/*
 * Shows a dialog listing the linked items supplied by the registered inspector, under its title
 * and subtitle, and reports the user's choice. A row tap closes the dialog and passes the row
 * position to onRowSelected. The cancel button closes it and calls onCancel. Either way, the
 * dismiss listener clears the adapter and calls onDismiss.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Shared;
using Shared.MivaLin.Tools.Barcoder;
using Shared.MivaLin.Views.Converters;
using com.mivalin.android.core.sdk;
using com.mivalin.android.core.sdk.Controls;
using com.mivalin.devices.api;

namespace com.mivalin.android.core
{
	public class LinkedItemPopupView
	{
		/// <summary>
		/// Held only while the dialog is open; it is cleared on dismiss and on row selection.
		/// </summary>
		LinkedItemPopupRecyclerAdapter adapter;

		public void Show(Action<int> onRowSelected, Action onCancel = null, Action onDismiss = null)
		{
			Activity act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
			// With no usable activity the method returns before any dialog exists, so the caller
			// gets no callback at all.
			if (act == null || act.IsFinishing)
			{
				return;
			}
			ILinkedItemModelInspector linkedItemModelInspector = SmartResolver.GetInstance<ILinkedItemModelInspector>();
			View contentView = act.LayoutInflater.Inflate(Resource.Layout.popup_linked_item, null);
			TextView titleTv = contentView.FindViewById<TextView>(Resource.Id.titleTv);
			titleTv.Text = linkedItemModelInspector.Title;
			TextView subtitleTv = contentView.FindViewById<TextView>(Resource.Id.subtitleTv);
			subtitleTv.Text = linkedItemModelInspector.Subtitle;
			SmartButton cancelButton = contentView.FindViewById<SmartButton>(Resource.Id.cancelButton);

            List<View> viewsToOverrideFontOnDialog = new List<View> { subtitleTv, cancelButton};
            FontsManager.Instance.overrideFonts(viewsToOverrideFontOnDialog);
            FontsManager.Instance.overrideFont(titleTv, true);

            DialogOnDismissListener dismissListener = new DialogOnDismissListener(() =>
			{
				adapter = null;
				onDismiss?.Invoke();
			});
			
			act.RunOnUiThread(() =>
			{
				AlertDialog dialog = VersionCheck.GetBuilder(act);

				dialog.SetOnDismissListener(dismissListener);
				
				dialog.SetCanceledOnTouchOutside(false);
				RecyclerView recycler = contentView.FindViewById<RecyclerView>(Resource.Id.recycler);
				// The position comes from the tapped row's view holder, so 0 means the first item
				// of the inspector's list.
				var clickListener = new RecyclerClickListener((view, position) =>
				{
					adapter = null;
					dialog.Dismiss();
					onRowSelected?.Invoke(position);
				});
				adapter = new LinkedItemPopupRecyclerAdapter(linkedItemModelInspector.Items, clickListener);
				recycler.SetAdapter(adapter);
				recycler.SetLayoutManager(new LinearLayoutManager(act));

				cancelButton.SetOnClickListener(new OnClickListener(() =>
				{
					dialog.Dismiss();
					onCancel?.Invoke();
				}));
				dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
				contentView.LayoutDirection = LayoutDirection.Locale;
				dialog.SetView(contentView);

				// Rechecked on the UI thread because the activity can begin finishing after the
				// first check.
				if (!act.IsFinishing)
				{
					dialog.Show();
				}
			});
		}
	}
}
