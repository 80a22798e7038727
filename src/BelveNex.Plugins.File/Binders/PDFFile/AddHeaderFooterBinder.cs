/*
 * Moves the header/footer action's parameters between an AmlParam and bindable properties. Load
 * chooses image or text content by whether IMAGE is present, and it fills every style, size and
 * margin field from its key or a string default. Save writes only the fields for the chosen
 * content type and margin side, and it skips any value equal to its default, so a later Load
 * restores that same default. The R-properties either throw when a required string is null or pass
 * the stored string and its key name to PageNumber.GetInt to get an integer.
 */
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Utility;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Action binder for header/footer: a text (TEXT) or an image (IMAGE) put on every page (the values of HeaderFooterContruct).
    /// </summary>
    public class AddHeaderFooterBinder : SessionBinder
    {
        #region Constants

        /// <summary>
        /// HEADERFOOTER picks header or footer, and that choice decides which of the two margins
        /// Save writes.
        /// </summary>
        private const string PHeaderFooter = "HEADERFOOTER";
        private const string PHeaderText = "TEXT";
        private const string PImageFile = "IMAGE";
        private const string PFont = "FONT";
        private const string PSize = "SIZE";
        private const string PColorForground = "FOREGROUNDCOLOR";
        private const string PColorBackground = "BACKGROUNDCOLOR";
        private const string PWidth = "WIDTH";
        private const string PHeight = "HEIGHT";
        /// <summary>
        /// The property behind this key is CenterMargin, while the stored key is TOPMARGIN.
        /// </summary>
        private const string PCenterMargin = "TOPMARGIN";
        private const string PBottomMargin = "BOTTOMMARGIN";
        private const string PHorizontalAlignment = "ALIGNMENT";

        /// <summary>
        /// Defaults are strings so Save can compare the string properties against them with Equals,
        /// and Load uses them when a key is absent.
        /// </summary>
        private const string Default_Font = "Segoe UI";
        private const string Default_Size = "11";
        private const string Default_ColorForground = "Black";
        private const string Default_ColorBackground = "White";
        /// <summary>
        /// One value is the default for both image width and height.
        /// </summary>
        private const string Default_ImageSize = "200";
        private const string Default_Margin = "10";
        public const HorizontalAlignment Default_HorizontalAlignment = HorizontalAlignment.Center;

        #endregion

        #region Data

        private HeaderFooter _HeaderFooter;
        /// <summary>
        /// HeaderFooterType has no key of its own: Load derives it from whether IMAGE is present,
        /// and Save marks image mode by writing IMAGE.
        /// </summary>
        private HeaderFooterType _HeaderFooterType;
        private string _HeaderText;
        private string _ImageFile;
        private string _Font;
        private string _Size;
        private string _ColorForground;
        private string _ColorBackground;
        private string _Width;
        private string _Height;
        private string _CenterMargin;
        private string _BottomMargin;
        private HorizontalAlignment _HorizontalAlignment;

        #endregion

        #region Properties

        public HeaderFooter HeaderFooter
        {
            get { return _HeaderFooter; }
            set
            {
                _HeaderFooter = value;
                RaisePropertyChanged("HeaderFooter");
            }
        }

        public HeaderFooterType HeaderFooterType
        {
            get { return _HeaderFooterType; }
            set
            {
                _HeaderFooterType = value;
                RaisePropertyChanged("HeaderFooterType");
            }
        }

        public string HeaderText
        {
            get { return _HeaderText; }
            set
            {
                _HeaderText = value;
                RaisePropertyChanged("HeaderText");
            }
        }

        public string ImageFile
        {
            get { return _ImageFile; }
            set
            {
                _ImageFile = value;
                RaisePropertyChanged("ImageFile");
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

        public string ColorForground
        {
            get { return _ColorForground; }
            set
            {
                _ColorForground = value;
                RaisePropertyChanged("ColorForground");
            }
        }

        public string ColorBackground
        {
            get { return _ColorBackground; }
            set
            {
                _ColorBackground = value;
                RaisePropertyChanged("ColorBackground");
            }
        }

        /// <summary>
        /// Image width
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
        /// Image height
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

        /// <summary>
        /// Top margin of a header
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
        /// Bottom margin of a footer
        /// </summary>
        public string BottomMargin
        {
            get { return _BottomMargin; }
            set
            {
                _BottomMargin = value;
                RaisePropertyChanged("BottomMargin");
            }
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get { return _HorizontalAlignment; }
            set
            {
                _HorizontalAlignment = value;
                RaisePropertyChanged("HorizontalAlignment");
            }
        }

        #endregion

        #region Wrapped Properties

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if property is empty
        /// </summary>
        public string RHeaderText
        {
            get
            {
                // Only null throws. Load leaves HeaderText null when TEXT is missing in text mode,
                // and in image mode Load does not touch it.
                if (HeaderText == null)
                    throw new MissingRequiredParameterException(PHeaderText);
                return HeaderText;
            }
        }

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if property is empty
        /// </summary>
        public string RImageFile
        {
            get
            {
                // Load sets ImageFile only in the image branch, so in text mode this throws unless
                // the property was set directly.
                if (ImageFile == null)
                    throw new MissingRequiredParameterException(PImageFile);
                return ImageFile;
            }
        }

        public int RSize
        {
            // The conversion runs on each read rather than in Load, so a value changed through
            // Size is picked up.
            get { return PageNumber.GetInt(PSize, Size); }
        }

        public int RWidth
        {
            get { return PageNumber.GetInt(PWidth, Width); }
        }

        public int RHeight
        {
            get { return PageNumber.GetInt(PHeight, Height); }
        }

        public int RCenterMargin
        {
            get { return PageNumber.GetInt(PCenterMargin, CenterMargin); }
        }

        public int RBottomMargin
        {
            get { return PageNumber.GetInt(PBottomMargin, BottomMargin); }
        }

        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // Header is used when HEADERFOOTER is absent.
            HeaderFooter = p.GetEnum<HeaderFooter>(PHeaderFooter, HeaderFooter.Header);
            // The presence of IMAGE, not its value, selects image mode. A parameter set holding
            // both IMAGE and TEXT loads as image, and TEXT is not read.
            if (p.Has(PImageFile))
            {
                HeaderFooterType = HeaderFooterType.Image;
                ImageFile = p.GetString(PImageFile);
            }
            else
            {
                HeaderFooterType = HeaderFooterType.Text;
                // The null default lets RHeaderText throw when TEXT is missing.
                HeaderText = p.GetString(PHeaderText, null);
            }
            // Every style field is loaded whichever type was chosen. Save calls Equals on these
            // strings, so they must be non-null when Save runs, and a null assigned through a
            // property makes that call throw.
            Font = p.GetString(PFont, Default_Font);
            Size = p.GetString(PSize, Default_Size);
            ColorForground = p.GetString(PColorForground, Default_ColorForground);
            ColorBackground = p.GetString(PColorBackground, Default_ColorBackground);
            Width = p.GetString(PWidth, Default_ImageSize);
            Height = p.GetString(PHeight, Default_ImageSize);
            CenterMargin = p.GetString(PCenterMargin, Default_Margin);
            BottomMargin = p.GetString(PBottomMargin, Default_Margin);
            HorizontalAlignment = p.GetEnum<HorizontalAlignment>(PHorizontalAlignment, Default_HorizontalAlignment);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // HEADERFOOTER is written every time, even when it is Header, the default.
            p.Set(PHeaderFooter, HeaderFooter);
            if (HeaderFooterType == HeaderFooterType.Text)
            {
                p.Set(PHeaderText, HeaderText);
                // String Equals is ordinal and case-sensitive, so a colour of "black" differs from
                // "Black" and is written out.
                if (!Font.Equals(Default_Font))
                    p.Set(PFont, Font);
                if (!Size.Equals(Default_Size))
                    p.Set(PSize, Size);
                if (!ColorForground.Equals(Default_ColorForground))
                    p.Set(PColorForground, ColorForground);
                if (!ColorBackground.Equals(Default_ColorBackground))
                    p.Set(PColorBackground, ColorBackground);
            }
            // In image mode only IMAGE, WIDTH and HEIGHT are considered, so font and colour
            // changes are not stored and reload as their defaults.
            if (HeaderFooterType == HeaderFooterType.Image)
            {
                // Writing IMAGE is what makes the next Load choose image mode again.
                p.Set(PImageFile, ImageFile);
                if (!Width.Equals(Default_ImageSize))
                    p.Set(PWidth, Width);
                if (!Height.Equals(Default_ImageSize))
                    p.Set(PHeight, Height);
            }

            // Only the margin for the chosen side is stored. For a header with BottomMargin "25",
            // nothing is written for BOTTOMMARGIN, and after reload BottomMargin is "10" again.
            if (HeaderFooter == HeaderFooter.Header && !CenterMargin.Equals(Default_Margin))
                p.Set(PCenterMargin, CenterMargin);
            if (HeaderFooter == HeaderFooter.Footer && !BottomMargin.Equals(Default_Margin))
                p.Set(PBottomMargin, BottomMargin);
            // Center, the default, is left out, so an absent ALIGNMENT reloads as Center.
            if (HorizontalAlignment != Default_HorizontalAlignment)
                p.Set(PHorizontalAlignment, HorizontalAlignment);
        }

        #endregion
    }
}
