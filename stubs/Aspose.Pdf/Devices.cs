// Stand-in for Aspose.Pdf (not served): page rendering handed to PDFtoImage (PDFium + SkiaSharp); TIFF written here, uncompressed RGB.
using System;
using System.IO;
using System.Linq;
using SkiaSharp;

namespace Aspose.Pdf.Devices
{
    public sealed class Resolution
    {
        public Resolution(int value) { Value = value; }
        internal int Value { get; }
    }

    public enum CompressionType { LZW, CCITT4, CCITT3, RLE, None }
    public enum ColorDepth { Default, Format24bpp, Format8bpp, Format4bpp, Format1bpp }

    public sealed class TiffSettings
    {
        public TiffSettings() { }
        public CompressionType Compression { get; set; }
        public ColorDepth Depth { get; set; }
        public bool SkipBlankPages { get; set; }
    }

    /// <summary>Renders every page of the document into one multipage TIFF (24-bit RGB, no compression, whatever the settings).</summary>
    public sealed class TiffDevice
    {
        private readonly Resolution resolution;
        /// <summary>
        /// Aspose.Pdf's TiffDevice applies the TiffSettings it is given (compression, color depth,
        /// skipping blank pages). This stub keeps only the resolution and drops the settings
        /// argument.
        /// </summary>
        public TiffDevice(Resolution resolution, TiffSettings settings) { this.resolution = resolution; }

        public void Process(Aspose.Pdf.Document document, Stream output)
        {
            byte[] pdf = document.Snapshot();
            int count = PDFtoImage.Conversion.GetPageCount(pdf);
            using (MemoryStream tiff = new MemoryStream())
            using (BinaryWriter w = new BinaryWriter(tiff))
            {
                w.Write((byte)'I'); w.Write((byte)'I'); w.Write((short)42);
                long nextPointer = tiff.Position;
                w.Write(0);
                for (int i = 0; i < count; i++)
                {
                    using (SKBitmap bitmap = Renderer.Render(pdf, i, resolution.Value))
                    {
                        long data = tiff.Position;
                        SKColor[] pixels = bitmap.Pixels;
                        byte[] rgb = new byte[pixels.Length * 3];
                        for (int p = 0; p < pixels.Length; p++)
                        {
                            rgb[3 * p] = pixels[p].Red; rgb[3 * p + 1] = pixels[p].Green; rgb[3 * p + 2] = pixels[p].Blue;
                        }
                        w.Write(rgb);
                        long bits = tiff.Position;
                        w.Write((short)8); w.Write((short)8); w.Write((short)8);
                        long res = tiff.Position;
                        w.Write(resolution.Value); w.Write(1);
                        long ifd = tiff.Position;
                        tiff.Position = nextPointer;
                        w.Write((int)ifd);
                        tiff.Position = ifd;
                        w.Write((short)12);
                        Entry(w, 256, 4, 1, bitmap.Width);
                        Entry(w, 257, 4, 1, bitmap.Height);
                        Entry(w, 258, 3, 3, (int)bits);
                        Entry(w, 259, 3, 1, 1);
                        Entry(w, 262, 3, 1, 2);
                        Entry(w, 273, 4, 1, (int)data);
                        Entry(w, 277, 3, 1, 3);
                        Entry(w, 278, 4, 1, bitmap.Height);
                        Entry(w, 279, 4, 1, rgb.Length);
                        Entry(w, 282, 5, 1, (int)res);
                        Entry(w, 283, 5, 1, (int)res);
                        Entry(w, 296, 3, 1, 2);
                        nextPointer = tiff.Position;
                        w.Write(0);
                    }
                }
                w.Flush();
                tiff.Position = 0;
                tiff.CopyTo(output);
            }
        }

        private static void Entry(BinaryWriter w, short tag, short type, int count, int value)
        {
            w.Write(tag); w.Write(type); w.Write(count);
            if (type == 3 && count == 1)
            {
                w.Write((short)value); w.Write((short)0);
            }
            else
                w.Write(value);
        }
    }

    public abstract class PageDevice
    {
        public void Process(Aspose.Pdf.Page page, Stream output) => Write(page, output);
        internal abstract void Write(Aspose.Pdf.Page page, Stream output);
    }

    public abstract class ImageDevice : PageDevice { }

    public sealed class JpegDevice : ImageDevice
    {
        private readonly Resolution resolution;
        private readonly int quality;
        public JpegDevice(Resolution resolution, int quality) { this.resolution = resolution; this.quality = quality; }

        internal override void Write(Aspose.Pdf.Page page, Stream output)
        {
            using (SKBitmap bitmap = Renderer.Render(page.Owner.Snapshot(), page.Number - 1, resolution.Value))
                bitmap.Encode(output, SKEncodedImageFormat.Jpeg, quality);
        }
    }

    internal static class Renderer
    {
        internal static SKBitmap Render(byte[] pdf, int pageIndex, int dpi)
        {
#pragma warning disable CA1416
            return PDFtoImage.Conversion.ToImage(pdf, pageIndex, options: new PDFtoImage.RenderOptions(Dpi: dpi, WithAnnotations: true));
#pragma warning restore CA1416
        }
    }
}
