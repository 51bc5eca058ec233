/*
 * Renders every page of PDF bytes into one tall bitmap, 1080 pixels wide with a 1920-pixel band
 * per page. Convert checks storage permission, writes the bytes to a temporary file in the app's
 * external Downloads folder, renders from a read-only descriptor of that file, then deletes the
 * file.
 */
using Android.Graphics;
using Android.OS;
using Android.App;
using Android.Graphics.Pdf;
using Java.IO;
using Shared;
using System;

namespace com.mivalin.android.core.sdk.Tools
{
    public class PdfToBitmapConverter
    {

        public Bitmap Convert(byte[] pdfData)
        {

            // Returns without asking when no permission manager resolves.
            askWriteExternalPermission();
            var filePath = createFile(pdfData);
            Bitmap bitmap = createBitmapFromFile(filePath);
            removeFile(filePath);

            return bitmap;
        }

        private string createFile(byte[] data)
        {
            Java.IO.File root = Application.Context.GetExternalFilesDir(Android.OS.Environment.DirectoryDownloads);
            // CreateTempFile adds a generated part to the name, so repeated calls get distinct
            // files.
            File tempFile = File.CreateTempFile("Invoice", ".pdf", root);
            FileOutputStream fos = new FileOutputStream(tempFile);

            fos.Write(data);
            fos.Close();

            var path = tempFile.Path;
            return path;
        }

        private Bitmap createBitmapFromFile(string filePath)
        {
            //open the pdf file in the PdfRenderer
            PdfRenderer pdfRenderer = new PdfRenderer(getSeekableFileDescriptor(filePath));

            //get pdf file pages
            int pageCount = pdfRenderer.PageCount;

            //create a bitmap
            Bitmap bitmap = Bitmap.CreateBitmap(1080, 1920 * Math.Max(1, pageCount), Bitmap.Config.Argb4444);

            // The bitmap height keeps at least one band even for zero pages; three pages give
            // 1080x5760.
            for (int i = 0; i < pageCount; i++)
            {
                PdfRenderer.Page page = pdfRenderer.OpenPage(i);
                Matrix transform = new Matrix();
                // Each page is stretched to exactly 1080x1920, ignoring its aspect ratio, then
                // moved down into its own band; page index 1 starts at y=1920, and the clip
                // rectangle keeps drawing inside that band.
                transform.PostScale(1080f / page.Width, 1920f / page.Height);
                transform.PostTranslate(0f, 1920f * i);
                page.Render(bitmap, new Rect(0, 1920 * i, 1080, 1920 * (i + 1)), transform, PdfRenderMode.ForDisplay);
                // PdfRenderer allows only one open page at a time, so each page is closed before
                // the next opens.
                page.Close();
            }

            pdfRenderer.Close();

            return bitmap;
        }

        private ParcelFileDescriptor getSeekableFileDescriptor(string path)
        {
            File file = new File(path);
            // A missing file yields null rather than a descriptor.
            if (file.Exists())
            {
                return ParcelFileDescriptor.Open(file, ParcelFileMode.ReadOnly);
            }
            return null;
        }

        private void askWriteExternalPermission()
        {
            var storageManager = SmartResolver.GetInstance<IPermissionManager>();
            if (storageManager == null)
                return;
            if (!storageManager.HasPermission())
            {
                storageManager.AskPermissionIfNeeded();
            }
        }

        private void removeFolder()
        {
            Java.IO.File root = Application.Context.GetExternalFilesDir(Android.OS.Environment.DirectoryDownloads);
            // Deletes only the folder's direct children.
            if (root.IsDirectory)
            {
                string[] children = root.List();
                for (int i = 0; i < children.Length; i++)
                {
                    new Java.IO.File(root, children[i]).Delete();
                }
            }
        }

        private void removeFile(string path)
        {
            File fileToDelete = new File(path);
            if (fileToDelete.Exists())
                fileToDelete.Delete();
        }

    }
}
