/*
 * Draws a coloured action button, with icon, label or both, into a given rectangle and reports
 * taps that fall inside the last drawn rectangle. onDraw is what records clickRegion and pos, so
 * OnClick matches nothing until the button has been drawn at least once. After that it reports,
 * through onClickEvent, the row position passed to that draw. A gesture listener holding a list of
 * these forwards taps to OnClick.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using com.mivalin.android.core.sdk;
using Java.Lang;

namespace com.mivalin.android.core
{
    public class UnderlayButton : Java.Lang.Object
    {
        private string text;
        private int imageResIdForSmallRow;
        private Color color;
        private int pos;
        private Android.Graphics.RectF clickRegion;
        private Typeface regularFont;


        public enum Type
        {
            Delete,
            EditPrice
        }

        public Type type { get; }

        public event EventHandler<int> onClickEvent;

        public UnderlayButton(string text, int imageResIdForSmallRow, Color color, Type type)
        {
            this.regularFont = FontsManager.Instance.getTypeFace(Android.App.Application.Context, false);
            this.text = text;
            this.imageResIdForSmallRow = imageResIdForSmallRow;
            this.color = color;
            this.type = type;
        }

        /// <summary>
        /// Copies label, icon, colour and type through the main constructor, then takes over the
        /// last position and the same click rectangle object.
        /// </summary>
        public UnderlayButton(UnderlayButton button) : this(button.text, button.imageResIdForSmallRow, button.color, button.type)
        {
            this.pos = button.pos;
            this.clickRegion = button.clickRegion;
        }

        /// <summary>
        /// Coordinates are compared directly with the rectangle from the last onDraw, so both must
        /// be in the same coordinate space.
        /// </summary>
        public bool OnClick(float x, float y)
        {
            if (clickRegion != null && clickRegion.Contains(x, y)) {
                onClickEvent?.Invoke(this, pos);
                return true;
            }

            return false;
        }

        public void onDraw(Canvas canvas, RectF rect, int pos) {
            Paint blackCirclePaint = new Paint();
            blackCirclePaint.Color = color;
            canvas.DrawRect(rect, blackCirclePaint);

            string textForDraw = null;

            blackCirclePaint.Color = Color.White;
            blackCirclePaint.TextSize = DpiToPixelConverter.Convert(13);
            blackCirclePaint.SetTypeface(regularFont);

            float height = rect.Height();
            float width = rect.Width();

            float heightForCalculations = PixelToDpiConverter.Convert(height);
            // The label is drawn only when the rectangle's height, after conversion, exceeds 80;
            // shorter rectangles get the icon alone.
            textForDraw = (heightForCalculations > 80) ? this.text : null;

            blackCirclePaint.TextAlign = Paint.Align.Left;
            float x2 = width / 2;
            float y2 = height / 2;

            Rect bounds = new Rect();
            // The icon bitmap is rebuilt from the drawable resource on every draw; a null result
            // selects the text-only or empty branch.
            var bitmap = getBitmapFromVector(this.imageResIdForSmallRow);
            if (bitmap != null && textForDraw != null)
            {
                blackCirclePaint.GetTextBounds(textForDraw, 0, textForDraw.Length, bounds);
                float xOfBitmap = (rect.Left + x2);
                var heightOfBitmap = bitmap.Height;
                var heightOfTitle = bounds.Height();
                var bitmapBottom = (rect.Bottom - height / 2);
                var margin = DpiToPixelConverter.Convert(24);
                // Icon and title are stacked around the vertical centre: the icon's top sits half
                // the icon height plus half the title height above the middle.
                var yOfBitmap = bitmapBottom - heightOfBitmap / 2 - heightOfTitle / 2;
                canvas.DrawBitmap(bitmap, xOfBitmap - bitmap.Width / 2, yOfBitmap, blackCirclePaint);

                if (textForDraw.Contains(" ") && textForDraw.Length > 11)
                {
                    var seperated = textForDraw.Split(' ');

                    for (int i = 0; i < seperated.Length; i++)
                    {
                        var t = seperated[i];
                        blackCirclePaint.GetTextBounds(t, 0, t.Length, bounds);
                        canvas.DrawText(t, xOfBitmap - bounds.Width() / 2, yOfBitmap + heightOfBitmap + margin + DpiToPixelConverter.Convert(12) * i, blackCirclePaint);
                    }
                }
                else
                {
                    canvas.DrawText(textForDraw, xOfBitmap - bounds.Width() / 2, yOfBitmap + heightOfBitmap + margin, blackCirclePaint);
                }
            }
            else if (bitmap != null)
            {
                canvas.DrawBitmap(bitmap, rect.Left + x2 - bitmap.Width / 2, rect.Top + y2 - bitmap.Height / 2, blackCirclePaint);
            }
            else if (textForDraw != null)
            {
                blackCirclePaint.GetTextBounds(textForDraw, 0, textForDraw.Length, bounds);
                // Text alone is horizontally centred, with its baseline on the vertical middle.
                canvas.DrawText(textForDraw, rect.Left + x2 - bounds.Width() / 2, rect.Top + y2, blackCirclePaint);
            }

            // Recorded here so the next OnClick tests against this exact rectangle and reports
            // this position.
            this.clickRegion = rect;
            this.pos = pos;
            bounds.Dispose();
            blackCirclePaint.Dispose();
        }

        private Bitmap getBitmapFromVector(int drawableId)
        {
            // Renders the drawable at its intrinsic size into an ARGB bitmap; any exception, such
            // as one from an unknown resource id, yields null.
            try
            {
                var drawable = ContextCompat.GetDrawable(Android.App.Application.Context, drawableId);
                var bitmap = Bitmap.CreateBitmap(
                                 drawable.IntrinsicWidth,
                                 drawable.IntrinsicHeight,
                                 Bitmap.Config.Argb8888);
                var canvas = new Canvas(bitmap);
                drawable.SetBounds(0, 0, canvas.Width, canvas.Height);
                drawable.Draw(canvas);
                canvas.Dispose();
                return bitmap;
            }
            catch
            {
                return null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Clearing the event drops handler references, and the click rectangle is disposed
            // only on managed disposal.
            if (disposing)
            {
                this.onClickEvent = null;
                if (clickRegion != null)
                {
                    clickRegion.Dispose();
                    clickRegion = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
