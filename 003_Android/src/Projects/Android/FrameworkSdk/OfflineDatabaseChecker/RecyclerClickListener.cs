/*
 * Adapts recycler item events to delegates in one of two forms: click with an optional long click,
 * or checked-change. Each interface method calls its delegate when one is set, and safe clicks go
 * through a RecyclerSafeClickListener.
 */
using System;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Java.Interop;
using Shared;

namespace com.mivalin.android.core.sdk
{
  public class RecyclerClickListener : IClickListener
  {
    private Action<View, int> onClick;
    private Action onLongClick;
    private Action<View, int, bool> onCheckedChange;
    private RecyclerSafeClickListener safeClickListener;

    /// <summary>
    /// Only this form gives the safe-click listener an action; the checked-change form creates it
    /// without one.
    /// </summary>
    public RecyclerClickListener(Action<View, int> onClick, Action onLongClick = null)
    {
      this.onClick = onClick;
      this.onLongClick = onLongClick;
      safeClickListener = new RecyclerSafeClickListener();
      safeClickListener.setAction(onClick);
    }
    public RecyclerClickListener(Action<View, int, bool> onCheckedChange)
    {
      this.onCheckedChange = onCheckedChange;
      safeClickListener = new RecyclerSafeClickListener();
    }
    void IClickListener.OnClick(View view, int position)
    {
      onClick?.Invoke(view, position);
    }
    void IClickListener.OnLongClick(View view, int position)
    {
      // The long-click delegate takes no arguments, so the view and position are dropped.
      if (onLongClick != null)
        onLongClick.Invoke();
    }
    void IClickListener.OnCheckedChange(View view, int position, bool isChecked)
    {
      onCheckedChange?.Invoke(view, position, isChecked);
    }
    void IClickListener.onSafeClick(View view, int position)
    {
      safeClickListener.invoke(view, position);
    }
  }
}
