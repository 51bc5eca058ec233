// Stand-in for the MivaLin back-end server: the pictures it hands out (invoice image, a wave box's live image)
// as bitmaps of a QR code that carries their text.
using System;
using System.IO;
using ZXing;
using ZXing.Common;

namespace MivaLin.Server
{
    public static class Images
    {
        public static byte[] QrBitmap(string text)
        {
            var pixels = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = new EncodingOptions { Width = 240, Height = 240, Margin = 1 } }.Write(text);
            using (var stream = new MemoryStream())
            using (var w = new BinaryWriter(stream))
            {
                int size = pixels.Pixels.Length;
                w.Write((byte)'B'); w.Write((byte)'M'); w.Write(54 + size); w.Write(0); w.Write(54);
                w.Write(40); w.Write(pixels.Width); w.Write(-pixels.Height); w.Write((short)1); w.Write((short)32);
                w.Write(0); w.Write(size); w.Write(2835); w.Write(2835); w.Write(0); w.Write(0);
                w.Write(pixels.Pixels);
                w.Flush();
                return stream.ToArray();
            }
        }
    }
}
