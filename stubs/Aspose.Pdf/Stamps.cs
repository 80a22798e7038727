// Stand-in for Aspose.Pdf (not served): only the members that the plug-in calls, written from its callers.
#pragma warning disable CS0067
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
namespace Aspose.Pdf
{
    public abstract class Stamp
    {
        public double TopMargin { get; set; } public double BottomMargin { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; } public HorizontalAlignment HorizontalAlignment { get; set; }
        public double Width { get; set; } public double Height { get; set; }
    }
    public class TextStamp : Stamp { public TextStamp(string value) => throw null; public Aspose.Pdf.Text.TextState TextState => throw null; }
    public class ImageStamp : Stamp { public ImageStamp(string fileName) => throw null; public ImageStamp(Stream image) => throw null; }
    public class Artifact
    {
        public enum ArtifactSubtype { Header, Footer, Watermark, Background, Undefined }
        public ArtifactSubtype Subtype => throw null;
        public string Text => throw null;
        public XImage Image => throw null;
    }
    public sealed class ArtifactCollection : IEnumerable<Artifact>
    {
        public void Delete(Artifact artifact) => throw null;
        public IEnumerator<Artifact> GetEnumerator() => throw null;
        IEnumerator IEnumerable.GetEnumerator() => throw null;
    }
}
