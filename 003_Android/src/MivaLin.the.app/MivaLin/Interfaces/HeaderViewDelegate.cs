/*
 * Header view types, plus a delegate that configures a header: whether to show separators, the
 * title type and gravity, the menu control resource and the header components. It also has a
 * callback for when the totals header is attached.
 */
using Android.Views;
using Shared.MivaLin.Views.Header;
using System.Collections.Generic;

namespace com.mivalin.android.core.sdk
{
	public enum HeaderViewType
	{
		IMAGE,
		TEXT,
		BasicNavBack
	}

	public interface HeaderViewDelegate
	{
		bool ShouldShowSeparators();
		HeaderViewTitleType GetTitleType();
		string GetMenuControlResource();
		GravityFlags GetTitleGravity();
		List<HeaderComponent> getHeaderComponents();
		void onTotalsHeaderAttached(Shared.IHeaderView headerView);

	}
}
