/*
 * Shows a modal EULA dialog that loads a localized EULA page in a WebView and reports whether the
 * user approved it. show captures the top activity and settings, then handleDialog runs on the UI
 * thread: it inflates and sizes the layout, wires the button and the dismiss callback, and starts
 * loading the page. The dialog is shown only from eulaLoadingFinished, after the web delegate
 * reports that loading is done. When a localized flag enables it, a toggle switches between the
 * first and last configured languages and reloads the texts and the page.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;
using System;
using System.Linq;
using Android.Webkit;
using Android.Util;
using Android.Graphics.Drawables;
using Android.Graphics;
using System.Threading.Tasks;
using Android.Support.Constraints;

namespace com.mivalin.android.core
{
	public class EulaAlertView: Java.Lang.Object, RadioGroup.IOnCheckedChangeListener
	{
		SmartTextView titleTextView;
		SmartButton approveButton;
		Activity activity;
		SafeClickImposer safeClickImposer;
		View contentView;
		Android.App.AlertDialog dialog;
		Action onToggleChanged;
		WebView eulaWebView;
		bool approved;
		bool needsToApprove;
		Language[] languages;
		Action<bool> eulaCompletion;

		public void show(bool needsToApprove, Action onToggleChanged, Action<bool> completion)
		{
			// The HUD stays visible until eulaLoadingFinished hides it.
			HUD.Instance.Show("");

			activity = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
			// Returning here leaves the completion uninvoked.
			if (activity == null || activity.IsFinishing) return;
			
			languages = SmartResolver.GetInstance<IConfigurationFlag>().LanguagesShort();
			this.onToggleChanged = onToggleChanged;
			this.needsToApprove = needsToApprove;
			eulaCompletion = completion;

			activity.RunOnUiThread(() =>
			{
				handleDialog(completion);
			});
		}
		/// <summary>
		/// Falls back to English when the device language is not among the configured languages,
		/// using Language equality in Contains.
		/// </summary>
		Language getCurrentLanguage()
		{
			var currentLang = LanguageUtils.GetLanguage();
			if (!languages.Contains(currentLang))
			{
				currentLang = new Language("en", "English", "English", null);
			}
			return currentLang;
		}
		void handleDialog(Action<bool> completion)
		{
			contentView = activity.LayoutInflater.Inflate(Resource.Layout.eula_read_only, null);

			safeClickImposer = new SafeClickImposer();
			titleTextView = contentView.FindViewById<SmartTextView>(Resource.Id.eulaTitle);
			approveButton = contentView.FindViewById<SmartButton>(Resource.Id.eulaCloseBtn);

			if (needsToApprove)
			{
				approveButton.Key = "eulaApproveBtn";
			}
			setWebViewHeight();
			var configurationFlag = SmartResolver.GetInstance<IConfigurationFlag>();

			// bool.Parse throws unless the localized value reads "true" or "false", ignoring case
			// and surrounding whitespace.
			bool shouldChangeEulaLanguage = bool.Parse(LanguageUtils.LocalizedString("shouldChangeEulaLanguage"));
			dialog = VersionCheck.GetBuilder(activity);

			// approved is set before Dismiss so the dismiss listener reports true; any other way
			// of dismissing reports the default false.
			safeClickImposer.Impose(approveButton, () =>
			{
				approved = true;
				dialog.Dismiss();
			});

			dialog.SetOnDismissListener(new DialogOnDismissListener(() =>
			{
				completion?.Invoke(approved);
			}));

			setEulaWebView(configurationFlag);

			var currentLang = getCurrentLanguage();
			if (shouldChangeEulaLanguage)
			{
				var toggleSwitch = contentView.FindViewById<SmartTextToggleButton>(Resource.Id.chkState);
				toggleSwitch.TextOn = languages.First().code;
				toggleSwitch.TextOff = languages.Last().code;
				toggleSwitch.Visibility = ViewStates.Visible;
				// Checked means the current language is the first configured one; setEulaTexts
				// then gets english false and uses the base-language keys and the first language's
				// URL.
				toggleSwitch.Checked = currentLang.Equals(languages.First());
				setEulaTexts(!toggleSwitch.Checked);
				// The listener is attached after Checked is set, so setting the initial state does
				// not fire OnCheckedChanged.
				toggleSwitch.SetOnCheckedChangeListener(this);
			}
			else
			{
				var isEnglish = !currentLang.Equals(languages.First());
				setEulaTexts(isEnglish);
			}
		}

		void setEulaWebView(IConfigurationFlag configurationFlag)
		{
			eulaWebView = contentView.FindViewById<WebView>(Resource.Id.eulaReadOnlyWebView);
			var currentLanguage = getCurrentLanguage();
			string url = configurationFlag.getEulaUrl(currentLanguage.code);

			var webBrowserDelegate = SmartResolver.GetInstance<IEulaWebBrowserDelegate>();

			webBrowserDelegate.Initialize(url, () => 
			{
				// The delegate's finished callback may arrive off the UI thread, so showing the
				// dialog is marshalled back to it.
				activity.RunOnUiThread(eulaLoadingFinished);
			});

			eulaWebView.SetWebViewClient(new SmartWebViewClient(webBrowserDelegate));
			eulaWebView.SetOnLongClickListener(new OnLongClickListener(() =>
			{
				// Returning true consumes the long click, so long-press is blocked unless the
				// delegate enables it.
				return !webBrowserDelegate.enableLongClick();
			}));
		}

		void setEulaTexts(bool english)
		{
			string title; string approveBtn;
			if (english)
			{
				title = "EULA";
				if(needsToApprove)
				{
					approveBtn = "Approve";
				}
				else
				{
				approveBtn = "Close";
				}
			}
			else
			{
				title = "baseLangEula";
				if(needsToApprove)
				{
					approveBtn = "baseLangApprove";
				}
				else
				{
					approveBtn = "baseLangClose";
				}

			}

			titleTextView.Key = title;

			// Titles of 8 or more characters shrink by 1 dip per extra character: 8 gives 20 dip
			// and 12 gives 16 dip.
			if (titleTextView.Text.Length >= 8)
			{
				titleTextView.SetTextSize(ComplexUnitType.Dip, 20 - (titleTextView.Text.Length - 8));
			}
			else
			{
				titleTextView.SetTextSize(ComplexUnitType.Px, activity.Resources.GetDimensionPixelSize(Resource.Dimension.eulaTitleTextSize));
			}
			approveButton.Key = approveBtn;

			var configurationFlag = SmartResolver.GetInstance<IConfigurationFlag>();
			// English uses the last configured language and the base language uses the first.
			var lan = english ? languages.Last() : languages.First();
			string url = configurationFlag.getEulaUrl(lan.code);

			var webBrowserDelegate = SmartResolver.GetInstance<IEulaWebBrowserDelegate>();
			webBrowserDelegate.Initialize(url);

			eulaWebView.LoadUrl(url);
		}
		void eulaLoadingFinished()
		{
			HUD.Instance.Hide();
			// After a language switch the page reloads and this runs again; the early return keeps
			// an open dialog from being set up a second time.
			if (dialog.IsShowing) { return; }
			if (dialog == null)
			{
				dialog = VersionCheck.GetBuilder(activity);
			}
			try
			{
				dialog.SetView(contentView);
				dialog.SetCanceledOnTouchOutside(false);
				contentView.LayoutDirection = Android.Views.LayoutDirection.Locale;
				dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
				dialog.Show();
			}
			catch
			{
				// If the activity is gone, the caller is told false; otherwise showing is retried
				// on the UI thread every 500 ms until it succeeds.
				if (activity.IsFinishing || activity.IsDestroyed)
				{
					eulaCompletion?.Invoke(false);
					return;
				}
				Task.Delay(500).ContinueWith((t) =>
				{
					if (t.IsCanceled) return;
					activity.RunOnUiThread(eulaLoadingFinished);
				});
			}
		}

		void setWebViewHeight()
		{
			Rect visibleRect = new Rect();
			activity.Window.DecorView.GetWindowVisibleDisplayFrame(visibleRect);
			// GetDimension returns pixels, and dividing by density turns them into dp: for
			// example, 96 px at density 2 gives 48.
			float eulaTopHeight = activity.Resources.GetDimension(Resource.Dimension.eulaTopHeight) / activity.Resources.DisplayMetrics.Density;
			float eulaBottomButtonsHeight = activity.Resources.GetDimension(Resource.Dimension.eulaBottomButtonsHeight) / activity.Resources.DisplayMetrics.Density;
			// The dialog takes 90% of the visible frame: a 2000 px high frame gives 1800.
			float dialogHeight = visibleRect.Height() * 0.9f;
			
			// The web view container gets what remains after the header, the bottom buttons and a
			// 58 unit margin converted by DpiToPixelConverter.
			var eulaReadOnlyWebViewHeight = dialogHeight - eulaTopHeight - eulaBottomButtonsHeight - DpiToPixelConverter.Convert(58f);
			
			var webViewContainer = contentView.FindViewById<ConstraintLayout>(Resource.Id.webViewContainer);
			var webViewContainerLayer = webViewContainer.LayoutParameters;
			contentView.SetMinimumWidth((int)(visibleRect.Width() * 0.9f));
			contentView.SetMinimumHeight((int)dialogHeight);
			webViewContainerLayer.Height = (int)eulaReadOnlyWebViewHeight;
			webViewContainer.LayoutParameters = webViewContainerLayer;
		}

		public void OnCheckedChanged(RadioGroup group, int checkedId)
		{
			var configurationFlag = SmartResolver.GetInstance<IConfigurationFlag>();
			if (onToggleChanged == null)
			{
				var currentLanguage = getCurrentLanguage();
				// With no caller callback, the app language flips between the first and last
				// configured codes.
				LanguageUtils.SetLanguage(currentLanguage.code != languages.First().code ? languages.First().code : languages.Last().code);
			}
			else
			{
				onToggleChanged();
			}
			var toggleSwitch = contentView.FindViewById<SmartTextToggleButton>(Resource.Id.chkState);
			var isEnglish = !toggleSwitch.Checked;
			setEulaTexts(isEnglish);
			// Re-creates the web view client so the delegate is initialized again with the
			// finished callback for the new language's URL.
			setEulaWebView(configurationFlag);
		}
	}
}
