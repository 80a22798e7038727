/*
 * Moves the create-PDF action's parameters between an AmlParam and bindable properties.
 * CONVERTFROM picks the content source: Text and HTMLText take their content from TEXT, and every
 * other mode takes it from the file named in SOURCE. Only the matching key is loaded and saved.
 * Font settings are saved only when SETFONT is true, and each margin only when it differs from its
 * default. The R-properties either throw for a null required string or pass a size or margin
 * string with its key name to PageNumber.GetInt.
 */
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Utility;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Action binder for create: a new PDF (DESTINATION) from a text, an HTML text, a text file or an HTML file
    /// (the values of CreatePDFConstruct).
    /// </summary>
    public class CreateBinder : GenericBinder
    {
        #region Constants

        private const string PConvertFrom = "CONVERTFROM";
        private const string PPDFText = "TEXT";
        private const string PPDFSource = "SOURCE";
        /// <summary>
        /// DESTINATION is needed in every mode; Load defaults it to null so RPDFDestination can
        /// throw when it is absent.
        /// </summary>
        private const string PPDFDestination = "DESTINATION";
        private const string PIsSetFont = "SETFONT";
        private const string PFont = "FONT";
        private const string PSize = "SIZE";
        private const string PColorForgroundFont = "FOREGROUNDCOLOR";
        private const string PColorBackgroundFont = "BACKGROUNDCOLOR";
        private const string PLeftMargin = "LEFTMARGIN";
        /// <summary>
        /// These properties do not match their keys: CenterMargin is stored as TOPMARGIN, Width as
        /// RIGHTMARGIN and Height as BOTTOMMARGIN. All four are page margins, not sizes.
        /// </summary>
        private const string PCenterMargin = "TOPMARGIN";
        private const string PWidth = "RIGHTMARGIN";
        private const string PHeight = "BOTTOMMARGIN";
        private const string PIsLandscape = "LANDSCAPE";

        private const string Default_Font = "Segoe UI";
        private const string Default_Size = "11";
        private const string Default_ColorForgroundFont = "Black";
        private const string Default_ColorBackgroundFont = "White";
        /// <summary>
        /// All four margins share this default.
        /// </summary>
        private const string Default_Margin = "10";

        #endregion

        #region Data

        private ConvertFrom _ConvertFrom;
        private string _PDFText;
        private string _PDFSource;
        private string _PDFDestination;
        /// <summary>
        /// IsSetFont decides only whether Save writes the font keys; Load reads those keys either
        /// way.
        /// </summary>
        private bool _IsSetFont;
        private string _Font;
        private string _Size;
        private string _ColorForgroundFont;
        private string _ColorBackgroundFont;
        private string _LeftMargin;
        private string _CenterMargin;
        private string _Width;
        private string _Height;
        private bool _IsLandscape;

        #endregion

        #region Properties

        public ConvertFrom ConvertFrom
        {
            get { return _ConvertFrom; }
            set
            {
                _ConvertFrom = value;
                RaisePropertyChanged("ConvertFrom");
            }
        }

        /// <summary>
        /// Text or HTML text to write (ConvertFrom Text, HTMLText)
        /// </summary>
        public string PDFText
        {
            get { return _PDFText; }
            set
            {
                _PDFText = value;
                RaisePropertyChanged("PDFText");
            }
        }

        /// <summary>
        /// Text or HTML file to read (ConvertFrom File, HTMLFile)
        /// </summary>
        public string PDFSource
        {
            get { return _PDFSource; }
            set
            {
                _PDFSource = value;
                RaisePropertyChanged("PDFSource");
            }
        }

        public string PDFDestination
        {
            get { return _PDFDestination; }
            set
            {
                _PDFDestination = value;
                RaisePropertyChanged("PDFDestination");
            }
        }

        public bool IsSetFont
        {
            get { return _IsSetFont; }
            set
            {
                _IsSetFont = value;
                RaisePropertyChanged("IsSetFont");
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

        public string Size
        {
            get { return _Size; }
            set
            {
                _Size = value;
                RaisePropertyChanged("Size");
            }
        }

        public string ColorForgroundFont
        {
            get { return _ColorForgroundFont; }
            set
            {
                _ColorForgroundFont = value;
                RaisePropertyChanged("ColorForgroundFont");
            }
        }

        public string ColorBackgroundFont
        {
            get { return _ColorBackgroundFont; }
            set
            {
                _ColorBackgroundFont = value;
                RaisePropertyChanged("ColorBackgroundFont");
            }
        }

        /// <summary>
        /// Left page margin (CreatePDFConstruct.Left)
        /// </summary>
        public string LeftMargin
        {
            get { return _LeftMargin; }
            set
            {
                _LeftMargin = value;
                RaisePropertyChanged("LeftMargin");
            }
        }

        /// <summary>
        /// Top page margin (CreatePDFConstruct.Top)
        /// </summary>
        public string CenterMargin
        {
            get { return _CenterMargin; }
            set
            {
                _CenterMargin = value;
                RaisePropertyChanged("CenterMargin");
            }
        }

        /// <summary>
        /// Right page margin (CreatePDFConstruct.Right)
        /// </summary>
        public string Width
        {
            get { return _Width; }
            set
            {
                _Width = value;
                RaisePropertyChanged("Width");
            }
        }

        /// <summary>
        /// Bottom page margin (CreatePDFConstruct.Bottom)
        /// </summary>
        public string Height
        {
            get { return _Height; }
            set
            {
                _Height = value;
                RaisePropertyChanged("Height");
            }
        }

        public bool IsLandscape
        {
            get { return _IsLandscape; }
            set
            {
                _IsLandscape = value;
                RaisePropertyChanged("IsLandscape");
            }
        }

        #endregion

        #region Wrapped Properties

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if property is empty
        /// </summary>
        public string RPDFText
        {
            get
            {
                // Only the Text/HTMLText branch of Load fills PDFText, so in a file mode this
                // throws unless PDFText was set directly.
                if (PDFText == null)
                    throw new MissingRequiredParameterException(PPDFText);
                return PDFText;
            }
        }

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if property is empty
        /// </summary>
        public string RPDFSource
        {
            get
            {
                // Only the file-mode branch of Load fills PDFSource, so in Text or HTMLText mode
                // this throws unless it was set directly.
                if (PDFSource == null)
                    throw new MissingRequiredParameterException(PPDFSource);
                return PDFSource;
            }
        }

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if property is empty
        /// </summary>
        public string RPDFDestination
        {
            get
            {
                if (PDFDestination == null)
                    throw new MissingRequiredParameterException(PPDFDestination);
                return PDFDestination;
            }
        }

        public int RSize
        {
            // The size converts whether or not IsSetFont is true.
            get { return PageNumber.GetInt(PSize, Size); }
        }

        public int RLeftMargin
        {
            get { return PageNumber.GetInt(PLeftMargin, LeftMargin); }
        }

        public int RCenterMargin
        {
            get { return PageNumber.GetInt(PCenterMargin, CenterMargin); }
        }

        public int RWidth
        {
            get { return PageNumber.GetInt(PWidth, Width); }
        }

        public int RHeight
        {
            get { return PageNumber.GetInt(PHeight, Height); }
        }

        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // Text is used when CONVERTFROM is absent.
            ConvertFrom = p.GetEnum<ConvertFrom>(PConvertFrom, ConvertFrom.Text);
            // Any mode other than Text and HTMLText, such as File or HTMLFile, reads SOURCE
            // instead. The key that does not match the mode is never loaded, so its property keeps
            // its earlier value.
            if (ConvertFrom == ConvertFrom.Text || ConvertFrom == ConvertFrom.HTMLText)
                PDFText = p.GetString(PPDFText, null);
            else
                PDFSource = p.GetString(PPDFSource, null);
            PDFDestination = p.GetString(PPDFDestination, null);

            // Font and colour are loaded with defaults even when SETFONT is false. This keeps them
            // non-null for the Equals calls in Save.
            IsSetFont = p.GetBoolean(PIsSetFont, false);
            Font = p.GetString(PFont, Default_Font);
            Size = p.GetString(PSize, Default_Size);
            ColorForgroundFont = p.GetString(PColorForgroundFont, Default_ColorForgroundFont);
            ColorBackgroundFont = p.GetString(PColorBackgroundFont, Default_ColorBackgroundFont);

            LeftMargin = p.GetString(PLeftMargin, Default_Margin);
            CenterMargin = p.GetString(PCenterMargin, Default_Margin);
            Width = p.GetString(PWidth, Default_Margin);
            Height = p.GetString(PHeight, Default_Margin);
            IsLandscape = p.GetBoolean(PIsLandscape, false);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // CONVERTFROM is written every time, even for Text.
            p.Set(PConvertFrom, ConvertFrom, false);
            // Only the key matching the mode is written, so a PDFText left over after switching to
            // a file mode is not stored.
            if (ConvertFrom == ConvertFrom.Text || ConvertFrom == ConvertFrom.HTMLText)
                p.Set(PPDFText, PDFText);
            else
                p.Set(PPDFSource, PDFSource);
            p.Set(PPDFDestination, PDFDestination);

            // With IsSetFont false no font key is written at all. A Font of "Arial" is then gone
            // after Save and reloads as "Segoe UI".
            if (IsSetFont)
            {
                // SETFONT is written only when true; an absent key reads back as false.
                p.Set(PIsSetFont, IsSetFont);
                if (!Font.Equals(Default_Font))
                    p.Set(PFont, Font);
                if (!Size.Equals(Default_Size))
                    p.Set(PSize, Size);
                if (!ColorForgroundFont.Equals(Default_ColorForgroundFont))
                    p.Set(PColorForgroundFont, ColorForgroundFont);
                if (!ColorBackgroundFont.Equals(Default_ColorBackgroundFont))
                    p.Set(PColorBackgroundFont, ColorBackgroundFont);
            }

            // Each margin is compared ordinally with "10", so "10.0" or " 10" counts as different
            // and is written out.
            if (!LeftMargin.Equals(Default_Margin))
                p.Set(PLeftMargin, LeftMargin);
            if (!CenterMargin.Equals(Default_Margin))
                p.Set(PCenterMargin, CenterMargin);
            if (!Width.Equals(Default_Margin))
                p.Set(PWidth, Width);
            if (!Height.Equals(Default_Margin))
                p.Set(PHeight, Height);
            // LANDSCAPE is written every time, unlike the margins.
            p.Set(PIsLandscape, IsLandscape, false);
        }

        #endregion
    }
}
