/*
 * Android screen where the user chooses how to add a sample: manual entry or scale. OnCreate wires
 * the header delegates, tints the instruction image and builds the option list. Option selections
 * are subscribed only between OnResume and OnPause, and they are forwarded to the view model. The
 * header title combines the localized sampling label with the store name. It is set when the
 * header attaches and set again when texts are re-translated.
 */
using Android.App;
using Android.Runtime;
using Android.Views;
using com.mivalin.android.core.sdk;
using com.mivalin.Sampling.MobileScale.core;
using Android.OS;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Graphics;
using Android.Support.V4.Content;
using Shared;
using Android.Content.PM;
using Shared.MivaLin.Views.Header;

namespace com.mivalin.android.Sampling.MobileScale
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait, Label = "SamplingOptionsView")]			
	public class SamplingOptionsView : MenuableActivity<SamplingOptionsViewModel>, HeaderViewDelegate, HeaderControlDelegate
	{
		private SamplingOptionsRecyclerAdapter adapter;

		private IHeaderView headerTitleView;

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			this.overrideFonts (false);

			this.setHeader ();
			this.setApproveImageColor ();
			this.initialRecyclerView ();
		}

		protected override void OnResume ()
		{
			base.OnResume ();

			// Subscribed here and removed in OnPause, so taps made while paused do not reach the
			// view model and repeated resumes add no duplicate handler.
			this.adapter.onCellSelected += this.sampleOptionSelected;
		}

		protected override void OnPause ()
		{
			base.OnPause ();

			this.adapter.onCellSelected -= this.sampleOptionSelected;
		}
 

		public override void OnBackPressed ()
		{
			// Ignores the press once a back navigation has started, or when
			// onInterceptBackNavigation returns false.
			if(this.backPressed || !onInterceptBackNavigation())
				return;

			// Set before the view model runs, so a second press during the navigation is dropped.
			backPressed = true;

			this.ViewModel.OnBackPressed ();
		}

		// METHODS
		protected void setHeader ()
		{
			HeaderView headerView = this.FindViewById<HeaderView> (Resource.Id.topLayout);
			headerView.viewDelegate = this;
			headerView.controlDelegate = this;
		}

		private void setApproveImageColor ()
		{
			ImageView instructionImageView = FindViewById<ImageView> (Resource.Id.instructionImageView);

			var instructionImageColor = ContextCompat.GetColor (this, Resource.Color.storeInstructionImageColor);

			var imageColor = new Color (instructionImageColor);
			// SrcAtop paints the color over the image's visible pixels and keeps its transparent
			// areas.
			instructionImageView.SetColorFilter (imageColor, PorterDuff.Mode.SrcAtop);
		}

		private void initialRecyclerView ()
		{
			RecyclerView recyclerView = FindViewById<RecyclerView> (Resource.Id.chooseOptionListView);		
			this.adapter = new SamplingOptionsRecyclerAdapter ();

			recyclerView.SetLayoutManager (new LinearLayoutManager (this, LinearLayoutManager.Vertical, false));
			recyclerView.SetAdapter (this.adapter);
		}

		// ACTIONS
		void sampleOptionSelected (object sender, AddSampleOptionType sampleOption)
		{
			this.ViewModel.SampleOptionSelected (sampleOption);
		}

		// HEADER DELEGATE
		public bool ShouldShowSeparators ()
		{
			return false;
		}

		public HeaderViewTitleType GetTitleType ()
		{
			return HeaderViewTitleType.TEXT;
		}

		public string GetMenuControlResource ()
		{
			return Resource.Drawable.main_menu.ToString ();
		}
		public GravityFlags GetTitleGravity ()
		{
			return GravityFlags.Center;
		}

		public System.Collections.Generic.List<HeaderComponent> getHeaderComponents ()
		{
			return null;
		}
		public void onTotalsHeaderAttached (IHeaderView headerView)
		{
			// Kept so that setHeaderTitle can update the title later, including from
			// translateTextWidgets.
			this.headerTitleView = headerView;
			this.setHeaderTitle();
		}

		//METHODS
		private void setBackButton (SmartScalableTextView textView)
		{
			textView.Key = "back";
		}

		private void setHeaderTitle()
		{
			var sampling = LanguageUtils.LocalizedString("sampling");
			var storeName = this.ViewModel.getStoreName();
			// With the label "Sampling" and the store "Main" the title is "Sampling / Main"; an
			// empty or null store name leaves only the label.
			if (!string.IsNullOrEmpty(storeName))
			{
				sampling = sampling + " / " + storeName;
			}

			this.headerTitleView.TitleKey = sampling;
		}

		// HEADER CONTROL DELEGATE
		public void OnHeaderMenuPressed (ViewStates? state = null)
		{
			this.openMenu ();
		}
		public void OnHeaderTitlePressed ()
		{
		}

		protected override void translateTextWidgets ()
		{
			// Rebinding the rows re-reads their localized titles, and the header title is rebuilt
			// the same way.
			this.adapter.NotifyDataSetChanged ();
			this.setHeaderTitle ();
		}

		protected override int getContentView ()
		{
			return Resource.Layout.view_sampling_options;
		}
	}
}
