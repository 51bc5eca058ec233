namespace com.mivalin.android.core.sdk
{
    public interface ISwipeableButtonViewListener
    {
        /// <summary>
        /// Swipe callbacks for SwipeableButtonView: start, cancel and complete, plus
        /// onInterceptSwipeComplete, which returns a Boolean.
        /// </summary>
        void onSwipeStart(SwipeableButtonView view);
        void onSwipeCanceled(SwipeableButtonView view);

        bool onInterceptSwipeComplete(SwipeableButtonView view);

        void onSwipeComplete(SwipeableButtonView view);
    }
}
