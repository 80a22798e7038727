using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Constructs
{
    /// <summary>
    /// This class provides construct data for Annotation Action Reader.
    /// </summary>
    public class AnnotationConstruct
    {
        #region --- Public Properties ---


        public AnnotationType AnnotationType { get; set; }

        public string Title { get; set; }

        public string Content { get; set; }

        public int PageNo { get; set; }

        /// <summary>
        /// Position and size values are not range-checked here, and an unset one reads as zero.
        /// </summary>
        public int Bottom { get; set; }

        public int Left { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public string Font { get; set; }

        public int Size { get; set; }

        public float Opacity { get; set; }

        public string ForegroundColor { get; set; }

        #endregion
    }

    /// <summary>
    /// This class provides construct data for Insert Action Reader.
    /// </summary>
    public class InsertConstruct
    {
        #region --- Public Properties ---

        public int Page { get; set; }
        public PageType PageType { get; set; }
        /// <summary>
        /// PageNo starts as null, not an empty list, because nothing here creates it, so callers
        /// must check for null before iterating.
        /// </summary>
        public System.Collections.Generic.List<int> PageNo { get; set; }
        public SourceType SourceType { get; set; }
        public string Source { get; set; }
        public string Password { get; set; }
        public string ImageFile { get; set; }
        public bool IsFitIntoPage { get; set; }

        #endregion
    }

    /// <summary>
    /// This class provides construct data for List Annotations Action Reader.
    /// </summary>
    public class ListAnnotationsConstruct
    {
        #region --- Public Properties ---

        public PageType PageType { get; set; }
        /// <summary>
        /// PageNumbers is also null until a reader assigns it, so it needs the same null check
        /// before use.
        /// </summary>
        public System.Collections.Generic.List<int> PageNumbers { get; set; }

        #endregion

    }
}
