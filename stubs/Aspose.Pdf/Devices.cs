// Stand-in for Aspose.Pdf (not served): only the members that the plug-in calls, written from its callers.
#pragma warning disable CS0067
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
namespace Aspose.Pdf.Devices
{
    public sealed class Resolution { public Resolution(int value) => throw null; }
    public enum CompressionType { LZW, CCITT4, CCITT3, RLE, None }
    public enum ColorDepth { Default, Format24bpp, Format8bpp, Format4bpp, Format1bpp }
    public sealed class TiffSettings { public TiffSettings() => throw null; public CompressionType Compression { get; set; } public ColorDepth Depth { get; set; } public bool SkipBlankPages { get; set; } }
    public sealed class TiffDevice { public TiffDevice(Resolution resolution, TiffSettings settings) => throw null; public void Process(Aspose.Pdf.Document document, Stream output) => throw null; }
    public abstract class PageDevice { public void Process(Aspose.Pdf.Page page, Stream output) => throw null; }
    public abstract class ImageDevice : PageDevice { }
    public sealed class JpegDevice : ImageDevice { public JpegDevice(Resolution resolution, int quality) => throw null; }
}
