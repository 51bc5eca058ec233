/*
 * Wraps a delegate as a view animation listener that reacts only to the end of the animation.
 * Start and repeat do nothing, and a null delegate is skipped.
 */
using Android.Views.Animations;
using System;

namespace com.mivalin.android.core.sdk
{
  public class AnimationListener : Java.Lang.Object, Android.Views.Animations.Animation.IAnimationListener
  {
    private readonly Action<Android.Views.Animations.Animation> endAction;

    public AnimationListener(Action<Android.Views.Animations.Animation> endAction)
    {
      this.endAction = endAction;
    }

    public void OnAnimationEnd(Android.Views.Animations.Animation animation)
    {
      endAction?.Invoke(animation);
    }

    public void OnAnimationRepeat(Android.Views.Animations.Animation animation)
    {
    }

    public void OnAnimationStart(Android.Views.Animations.Animation animation)
    {
    }
  }
}
