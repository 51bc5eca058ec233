/*
 * Wraps a delegate as a ValueAnimator update listener, called on each animation frame; a null
 * delegate is skipped.
 */
using Android.Animation;
using System;

namespace com.mivalin.android.core.sdk
{
  public class AnimatorUpdateListener : Java.Lang.Object, ValueAnimator.IAnimatorUpdateListener
  {
    private readonly Action<ValueAnimator> onUpdate;

    public AnimatorUpdateListener(Action<ValueAnimator> onUpdate)
    {
      this.onUpdate = onUpdate;
    }

    public void OnAnimationUpdate(ValueAnimator animation)
    {
      onUpdate?.Invoke(animation);
    }
  }
}
