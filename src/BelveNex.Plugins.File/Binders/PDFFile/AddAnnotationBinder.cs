/*
 * Holds the settings of an add-annotation step as text and moves them between an AmlParam and
 * bindable properties. Load reads each key with a default, and Save writes a key back only when
 * its value differs from that same default. Load and Save must therefore keep matching defaults,
 * or a round trip changes values. Typed values come from the R-prefixed read-only properties,
 * which convert the stored text on each read. Sizing, font, colour and opacity keys are written
 * only for annotation types other than Text, and session or file keys are handled first by the
 * base binder.
 */
using BelveNex.Common.Constants;
using BelveNex.Common.Converters;
using BelveNex.Plugins.File.Actions;
using static BelveNex.Plugins.File.Utility.PageNumber;
using System;
using System.Globalization;
using System.Linq;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// This class provides configuration data binding for Add Annotation Action Reader.
    /// </summary>
    public class AddAnnotationBinder : SessionExistingFileBinder
    {
        #region --- Private Members ---

        private AnnotationType _AnnotationType;
        private string _Title;
        private string _Content;
        /// <summary>
        /// Position, size and style values are kept as raw text, so any string the AML holds can be
        /// bound and saved; conversion to numbers happens only in the R-prefixed getters.
        /// </summary>
        private string _PageNo;
        private string _Bottom;
        private string _Left;
        private string _Width;
        private string _Height;
        private string _Font;
        private string _ColorForeground;
        private string _Size;
        private string _Opacity;

        #endregion

        #region --- Private Constants ---

        /// <summary>
        /// Parameter keys in the AML; Y and X hold the Bottom and Left coordinates.
        /// </summary>
        private const string PPageNo = "PAGE";
        private const string PTitle = "TITLE";
        private const string PContent = "CONTENT";
        private const string PAnnotationType = "ANNOTATIONTYPE";
        private const string PBottom = "Y";
        private const string PLeft = "X";
        private const string PWidth = "WIDTH";
        private const string PHeight = "HEIGHT";
        private const string PFont = "FONT";
        private const string PSize = "SIZE";
        private const string POpacity = "OPACITY";
        private const string PColorForeground = "FOREGROUNDCOLOR";

        #endregion

        #region --- Public Properties ---

        public AnnotationType AnnotationType
        {
            get { return _AnnotationType; }
            set 
            {
                _AnnotationType = value; 
                RaisePropertyChanged("AnnotationType");
            }
        }

        public string Title
        {
            get { return _Title; }
            set 
            {
                _Title = value; 
                RaisePropertyChanged("Title");
            }
        }

        public string Content
        {
            get { return _Content; }
            set 
            {
                _Content = value; 
                RaisePropertyChanged("Content");
            }
        }

        public string PageNo
        {
            get { return _PageNo; }
            set
            {
                _PageNo = value;
                RaisePropertyChanged("PageNo");
            }
        }

        public string Bottom
        {
            get { return _Bottom; }
            set
            {
                _Bottom = value;
                RaisePropertyChanged("Bottom");
            }
        }

        public string Left
        {
            get { return _Left; }
            set
            {
                _Left = value;
                RaisePropertyChanged("Left");
            }
        }

        public string Width
        {
            get { return _Width; }
            set
            {
                _Width = value;
                RaisePropertyChanged("Width");
            }
        }

        public string Height
        {
            get { return _Height; }
            set
            {
                _Height = value;
                RaisePropertyChanged("Height");
            }
        }

        public string Font
        {
            get { return _Font; }
            set
            {
                _Font = value;
                RaisePropertyChanged("Font");
            }
        }

        public string ColorForeground
        {
            get { return _ColorForeground; }
            set
            {
                _ColorForeground = value;
                RaisePropertyChanged("ColorForeground");
            }
        }

        public string Size
        {
            get { return _Size; }
            set
            {
                _Size = value;
                RaisePropertyChanged("Size");
            }
        }

        public string Opacity
        {
            get { return _Opacity; }
            set
            {
                _Opacity = value;
                RaisePropertyChanged("Opacity");
            }
        }

        /// <summary>
        /// Each integer getter hands the key and the current text to GetInt, so conversion runs on
        /// every read rather than when the value is set.
        /// </summary>
        public int RPageNo
        {
            get { return GetInt(PPageNo, PageNo); }
        }

        public int RBottom
        {
            get { return GetInt(PBottom, Bottom); }
        }

        public int RLeft
        {
            get { return GetInt(PLeft, Left); }
        }

        public int RWidth
        {
            get { return GetInt(PWidth, Width); }
        }

        public int RHeight
        {
            get { return GetInt(PHeight, Height); }
        }

        public int RSize
        {
            get { return GetInt(PSize, Size); }
        }

        public float ROpacity
        {
            get
            {
                float val;
                // Parsing uses the invariant culture, so the default "0.9" reads as 0.9 whatever
                // the machine's locale; text that fails to parse raises FormatException with
                // "Opacity" as its message.
                if (!float.TryParse(Opacity, NumberStyles.Any, CultureInfo.InvariantCulture, out val))
                    throw new FormatException("Opacity");
                return val;
            }
        }

        #endregion

        #region -- Public Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            AnnotationType = p.GetEnum<AnnotationType>(PAnnotationType, AnnotationType.Text);
            Title = p.GetString(PTitle, string.Empty);
            Content = p.GetString(PContent, string.Empty);
            // These defaults are the same literals Save compares against: a missing PAGE gives
            // "1", X and Y give "100", and WIDTH and HEIGHT give "200".
            PageNo = p.GetString(PPageNo, "1");
            Left = p.GetString(PLeft, "100");
            Bottom = p.GetString(PBottom, "100");
            Width = p.GetString(PWidth, "200");
            Height = p.GetString(PHeight, "200");
            // The default font depends on the OS major version: 6 or higher gives "Segoe UI",
            // lower gives "Tahoma". Save repeats the same test.
            Font = p.GetString(PFont, Environment.OSVersion.Version.Major >= 6 ? "Segoe UI" : "Tahoma");
            Size = p.GetString(PSize, "11");
            Opacity = p.GetString(POpacity, "0.9");
            ColorForeground = p.GetString(PColorForeground, "Black");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set(PAnnotationType, AnnotationType);
            // Content is always written, even when empty, while Title is written only when it
            // holds non-whitespace text.
            p.Set(PContent, Content);
            if (!string.IsNullOrWhiteSpace(Title))
                p.Set(PTitle, Title);

            // These comparisons call Equals on the strings, so each must be non-null when Save
            // runs, as Load leaves them. A value equal to its default is left out: for example,
            // PageNo "1" writes no PAGE key and loads back as "1".
            if (!PageNo.Equals("1"))
                p.Set(PPageNo, PageNo);
            if (!Left.Equals("100"))
                p.Set(PLeft, Left);
            if (!Bottom.Equals("100"))
                p.Set(PBottom, Bottom);

            // Text annotations keep only content, title and position. Width, height, font, size,
            // opacity and colour are saved only for other types and fall back to their defaults on
            // load.
            if (AnnotationType != AnnotationType.Text)
            {
                if (!Width.Equals("200"))
                    p.Set(PWidth, Width);
                if (!Height.Equals("200"))
                    p.Set(PHeight, Height);
                // Font is left out when it matches the OS-dependent default: on major version 10,
                // "Segoe UI" is dropped but "Tahoma" is written.
                if (!((Environment.OSVersion.Version.Major >= 6 && Font.Equals("Segoe UI")) || (Environment.OSVersion.Version.Major < 6 && Font.Equals("Tahoma"))))
                    p.Set(PFont, Font);
                if (!Size.Equals("11"))
                    p.Set(PSize, Size);
                if (!Opacity.Equals("0.9"))
                    p.Set(POpacity, Opacity);
                if (!ColorForeground.Equals("Black")) p.Set(PColorForeground, ColorForeground);
            }
        }

        #endregion
    }
}
