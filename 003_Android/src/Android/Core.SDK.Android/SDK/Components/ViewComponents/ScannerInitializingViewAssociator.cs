/*
 * Shows an "initializing" label with cycling dots, centered in a given parent, until Remove is
 * called. SetupInitializationView may be called again: it reuses the TextView, cancels the running
 * animation and detaches the label from its old parent before adding it to the new one. Remove
 * cancels the animation, detaches the label and drops it, so the next setup creates a fresh
 * TextView. Each setup starts a new CancellationTokenSource that the animation chain checks.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core.sdk {
    public class ScannerInitializingViewAssociator {

        private ViewGroup parent;
        private TextView initializingTextView;
        private CancellationTokenSource initilizingAnimationCancelToken;

        public void SetupInitializationView(ViewGroup parent) {
            if(parent == null)
                return;

            this.parent = parent;
            if(this.initializingTextView == null) {
                initializingTextView = new TextView(parent.Context);
                FontsManager.Instance.overrideFont(initializingTextView, false);
            } else {
                initilizingAnimationCancelToken?.Cancel();
                (initializingTextView.Parent as ViewGroup)?.RemoveView(initializingTextView);
            }

            var initializingTitle = LanguageUtils.LocalizedString("initializing");

            initializingTextView.SetTextColor(Color.AntiqueWhite);
            initializingTextView.TextAlignment = TextAlignment.TextStart;
            initializingTextView.Gravity = GravityFlags.Start;
            initializingTextView.SetTextSize(Android.Util.ComplexUnitType.Dip, 22f);
            initializingTextView.SetMaxLines(1);
            // The width is fixed to fit the title with all three dots plus 4 dp, so the label does
            // not resize or shift as the dot frames change.
            var textViewWidth = (int)initializingTextView.Paint.MeasureText(initializingTitle + "...") + DpiToPixelConverter.Convert(4);
            var layoutParams = new RelativeLayout.LayoutParams(textViewWidth, ViewGroup.LayoutParams.WrapContent);
            layoutParams.AddRule(LayoutRules.CenterInParent);
            initializingTextView.LayoutParameters = layoutParams;

            parent.AddView(initializingTextView);

            initilizingAnimationCancelToken = new CancellationTokenSource();
            this.animateText(this.initializingTextView, this.initilizingAnimationCancelToken, initializingTitle);
        }

        public void Remove() {
            initilizingAnimationCancelToken?.Cancel();
            if(parent != null && initializingTextView != null) {
                parent.RemoveView(initializingTextView);
                initializingTextView = null;
            }
        }

        /// <summary>
        /// Each step waits 333 ms, shows the title with the frame at index, then schedules the next
        /// step with the index wrapping from 3 back to 0. The chain stops only when the token is
        /// cancelled and the pending delay ends as canceled.
        /// </summary>
        private void animateText(TextView textView, CancellationTokenSource cancellationToken, string text, int index = 0) {
            var dotsArr = new string[] { "⠀⠀", ".  ", ".. " , "..." };
            var currentText = text + dotsArr[index];

            Task.Delay(TimeSpan.FromMilliseconds(333), cancellationToken.Token).ContinueWith(t => {
                if(t.IsCanceled || textView == null)
                    return;

                // The continuation may run off the UI thread, so the text change is posted to the
                // view.
                textView.Post(() => {
                    textView.Text = currentText;
                });    

                index = index + 1 < dotsArr.Length ? index + 1 : 0;
                this.animateText(textView, cancellationToken, text, index);
            });
        }
    }
}
