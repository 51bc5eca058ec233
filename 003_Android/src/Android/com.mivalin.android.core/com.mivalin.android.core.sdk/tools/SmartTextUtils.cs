/*
 * Measures how wide a text view must be to fit the widest of one or more strings at a given text
 * size in the app's typeface. The key-based overloads first look up each key through
 * LanguageUtils.LocalizedString. Every overload ends in the ICharSequence array version, which
 * does the measuring. A caller's TextPaint is borrowed: its size and typeface are set for
 * measuring, then restored.
 */
using System;
    
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Widget;
using Java.Lang;

using Shared;

namespace com.mivalin.android.core.sdk
{
    public static class SmartTextUtils
    {
        //MARK: textview width
        public static float CalculateTextViewWidth(string textKey, float textSize, TextPaint measurePaint = null)
        {
            // The looked-up text is wrapped as a Java string and goes through the single-sequence
            // overload into the array version.
            return CalculateTextViewWidth(new Java.Lang.String(LanguageUtils.LocalizedString(textKey)), textSize, measurePaint);
        }
        public static float CalculateTextViewWidth(string[] textKeys, float textSize, TextPaint measurePaint = null)
        {
            ICharSequence[] charSequences = new ICharSequence[textKeys.Length];
            for(int i = 0; i < textKeys.Length; i++)
            {
                charSequences[i] = new Java.Lang.String(LanguageUtils.LocalizedString(textKeys[i]));
            }

            return CalculateTextViewWidth(charSequences, textSize, measurePaint);
        }
        public static float CalculateTextViewWidth(ICharSequence text, float textSize, TextPaint measurePaint = null)
        {
            return CalculateTextViewWidth(new ICharSequence[] { text }, textSize, measurePaint);
        }
        public static float CalculateTextViewWidth(ICharSequence[] texts, float textSize, TextPaint measurePaint = null)
        {
            // The result is the largest width found. For example, widths 40 and 55 give 55, and an
            // empty array gives 0.
            float maxWidth = 0;
            // Without a caller paint, a fresh TextPaint is used, and the restore at the end has no
            // outside effect.
            if (measurePaint == null) measurePaint = new TextPaint();
            float originalTextSize = measurePaint.TextSize;
            Typeface originalTypeface = measurePaint.Typeface;
            measurePaint.TextSize = textSize;
            // The FontsManager typeface is applied so the widths match the font the app draws
            // with.
            measurePaint.SetTypeface(FontsManager.Instance.getTypeFace(Android.App.Application.Context));
            
            foreach (ICharSequence text in texts)
            {
                // Each sequence is measured over its whole length, from 0 to Length().
                float width = measurePaint.MeasureText(text, 0, text.Length());
                if (width > maxWidth) maxWidth = width;
            }

            // set text size back to original
            measurePaint.TextSize = originalTextSize;
            // The typeface is restored as well, so a caller's paint ends up with its original
            // settings.
            measurePaint.SetTypeface(originalTypeface);
            
            return maxWidth;
        }
    }
}
