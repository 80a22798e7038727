// Stand-in for Aspose.Pdf (not served): only the members that the plug-in calls, written from its callers.
#pragma warning disable CS0067
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
namespace Aspose.Pdf.Annotations
{
    public enum AnnotationType { Text = 0, FreeText = 6, FileAttachment = 15, Watermark = 20 }
    public enum TextIcon { Note, Comment, Key, Help, NewParagraph, Paragraph, Insert }
    public abstract class Annotation
    {
        public AnnotationType AnnotationType => throw null;
        public string Contents { get; set; }
        public string Name { get; set; }
        public int PageIndex => throw null;
        public Aspose.Pdf.Color Color { get; set; }
    }
    public abstract class MarkupAnnotation : Annotation { public string Title { get; set; } public double Opacity { get; set; } }
    public sealed class TextAnnotation : MarkupAnnotation { public TextAnnotation(Aspose.Pdf.Page page, Aspose.Pdf.Rectangle rect) => throw null; public bool Open { get; set; } public TextIcon Icon { get; set; } }
    public sealed class FreeTextAnnotation : MarkupAnnotation { public FreeTextAnnotation(Aspose.Pdf.Page page, Aspose.Pdf.Rectangle rect, DefaultAppearance appearance) => throw null; }
    public sealed class WatermarkAnnotation : Annotation
    {
        public WatermarkAnnotation(Aspose.Pdf.Page page, Aspose.Pdf.Rectangle rect) => throw null;
        public double Opacity { get; set; }
        public void SetTextAndState(string[] text, Aspose.Pdf.Text.TextState textState) => throw null;
    }
    public sealed class FileAttachmentAnnotation : MarkupAnnotation { public Aspose.Pdf.FileSpecification File { get; set; } }
    public sealed class DefaultAppearance { public DefaultAppearance(string fontName, double fontSize, System.Drawing.Color color) => throw null; }
    public sealed class AnnotationCollection : IEnumerable<Annotation>
    {
        public void Add(Annotation annotation) => throw null;
        public void Delete(Annotation annotation) => throw null;
        public IEnumerator<Annotation> GetEnumerator() => throw null;
        IEnumerator IEnumerable.GetEnumerator() => throw null;
    }
}
