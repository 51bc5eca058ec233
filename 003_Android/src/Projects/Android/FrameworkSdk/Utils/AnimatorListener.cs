/*
 * Internal wrapper that turns a delegate into an animator listener handling only the end event.
 */
using Android.Animation;
using System;

namespace com.mivalin.android.core.sdk
{
  internal class AnimatorListener : Java.Lang.Object, Animator.IAnimatorListener
  {
    private readonly Action<Animator> endAction;

    public AnimatorListener(Action<Animator> endAction)
    {
      this.endAction = endAction;
    }

    public void OnAnimationCancel(Animator animation)
    {
    }

    public void OnAnimationEnd(Animator animation)
    {
      // Called without a null check, so a null action throws when the animation ends.
      endAction(animation);
    }

    public void OnAnimationRepeat(Animator animation)
    {
    }

    public void OnAnimationStart(Animator animation)
    {
    }
  }
}
