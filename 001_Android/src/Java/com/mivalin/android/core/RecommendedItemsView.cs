/*
 * Shows a popup listing recommended items over the current top activity. The content view, the
 * list and the fonts are prepared on the calling thread, and the dialog itself is built and shown
 * inside RunOnUiThread.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Shared;
using com.mivalin.android.core.sdk;
using Android.Support.V7.Widget;
using com.mivalin.android.core.ListViews;

namespace com.mivalin.android.core
{
	public class RecommendedItemsView
	{
		public void Show(List<GuessedItem> guessedItems)
		{
			var act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();

			// Inflated without a parent, because the dialog takes it later through SetView.
			var contentView = act.LayoutInflater.Inflate(Resource.Layout.recommended_items_popup, null);
			var recommendedItemsView = contentView.FindViewById<RecyclerView>(Resource.Id.recommendedItemsRecyclerView);
			var closeButton = contentView.FindViewById<SmartButton>(Resource.Id.closeButton);
			var titleTextView = contentView.FindViewById<TextView>(Resource.Id.titleTextView);

			closeButton.SetAllCaps(false);
			FontsManager.Instance.overrideFonts(new List<View>() { titleTextView, closeButton }, true);

			var layoutManager = new LinearLayoutManager(act);
			var adapter = new RecommendedItemsPopupRecyclerAdapter(guessedItems);

			recommendedItemsView.SetLayoutManager(layoutManager);
			recommendedItemsView.SetAdapter(adapter);

			act.RunOnUiThread(() =>
			{
				var builder = VersionCheck.GetBuilder(act);

				// The close button dismisses this particular builder instance, which is created
				// fresh on each Show call.
				closeButton.SetOnClickListener(new OnClickListener(builder.Dismiss));

				builder.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
				contentView.LayoutDirection = Android.Views.LayoutDirection.Locale;
				builder.SetView(contentView);

				// Skips showing while the activity is finishing, since a finishing activity cannot
				// host a new dialog.
				if (!act.IsFinishing)
				{
					builder.Show();
				}
			});

		}
	}
}
