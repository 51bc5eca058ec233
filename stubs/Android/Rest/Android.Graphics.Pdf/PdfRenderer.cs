// Stand-in for the Android platform: Android.Graphics.Pdf.PdfRenderer. It counts the pages of the PDF file; rendering a page
// paints the target bitmap white (the page's content is not drawn).
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Android.OS;

namespace Android.Graphics.Pdf
{
    public enum PdfRenderMode { ForDisplay = 1, ForPrint = 2 }

    public sealed class PdfRenderer : Java.Lang.Object
    {
        bool closed;
        Page current;

        public PdfRenderer(ParcelFileDescriptor input)
        {
            if (input == null) throw new ArgumentNullException(nameof(input));
            var bytes = File.ReadAllBytes(input.Path);
            var text = Encoding.Latin1.GetString(bytes);
            if (!text.StartsWith("%PDF")) throw new Java.IO.IOException("file not in PDF format or corrupted");
            PageCount = Math.Max(1, Regex.Matches(text, @"/Type\s*/Page(?![s\w])").Count);
        }

        public int PageCount { get; }

        public Page OpenPage(int index)
        {
            if (closed) throw new Java.Lang.IllegalStateException("Already closed");
            if (current != null) throw new Java.Lang.IllegalStateException("Current page not closed");
            if (index < 0 || index >= PageCount) throw new ArgumentException("Invalid page index");
            return current = new Page(this, index);
        }

        /// <summary>
        /// An open page doesn't block closing here; Android throws IllegalStateException.
        /// </summary>
        public void Close() { closed = true; }

        public sealed class Page : Java.Lang.Object
        {
            readonly PdfRenderer renderer;

            internal Page(PdfRenderer renderer, int index) { this.renderer = renderer; Index = index; }

            public int Index { get; }
            /// <summary>
            /// Every page reports 595 by 842 whatever the file holds; Android gives each page its
            /// own size.
            /// </summary>
            public int Width => 595;
            public int Height => 842;

            public void Render(Bitmap destination, Rect destClip, Matrix transform, PdfRenderMode renderMode)
            {
                new Canvas(destination).DrawColor(Color.White);
            }

            public void Close() { renderer.current = null; }
        }
    }
}
