/*
 * Holds the settings for stamping a PDF with text, an image or a page of another PDF, and maps
 * them between an AmlParam and bindable properties. Load first gives every setting a default. The
 * presence of the TEXT, IMAGE and PDF keys then overrides the stored STAMP type, so the last of
 * those keys found decides the type. Save always writes STAMP and the background flag, plus the
 * keys of the current stamp type. Position and rotation are saved only when they differ from their
 * defaults, and the page list only for a custom selection.
 */
using System;
using System.Windows;
using BelveNex.Plugins;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Binder that validates the user input for Stamp action
    /// </summary>
    public class StampBinder : SessionBinder
    {
        private const string PStampType = "STAMP";
        private const string PPDFSource = "SOURCE";
        private const string PPDFDestination = "DESTINATION";
        private const string PStampText = "TEXT";
        private const string PImageFile = "IMAGE";
        private const string PPDFFile = "PDF";
        private const string PPageNo = "PAGE";
        private const string PTop = "Y";
        private const string PLeft = "X";
        private const string PRotation = "ANGLE";
        private const string PWidth = "WIDTH";
        private const string PHeight = "HEIGHT";
        private const string PPageIndex = "PAGEINDEX";
        private const string PFont = "FONT";
        private const string PSize = "SIZE";
        private const string PColorForground = "FORGROUNDCOLOR";
        private const string PColorBackground = "BACKGROUNDCOLOR";
        private const string PIsBackground = "ISBACKGROUND";        

        private StampType _StampType;
        private string _StampText;        
        private string _ImageFile;
        private string _PDFFile;
        private PageType _PageType;
        private string _PageNo;
        private string _Top;
        private string _Left;
        private string _Width;
        private string _Height;
        private string _PageIndex;
        private string _Font;
        private string _ColorForground;
        private string _ColorBackground;
        private string _Size;
        private bool _IsBackground;
        private string _Rotation;
        private RotationAngle _RotationAngle;

        public StampType StampType
        {
            get { return this._StampType; }
            set
            {
                _StampType = value;
                RaisePropertyChanged("StampType");
            }
        }

        public string StampText
        {
            get { return this._StampText; }
            set
            {
                _StampText = value;
                RaisePropertyChanged("StampText");
            }
        }

        public string ImageFile
        {
            get { return this._ImageFile; }
            set
            {
                _ImageFile = value;
                RaisePropertyChanged("ImageFile");
            }
        }

        public string PDFFile
        {
            get { return this._PDFFile; }
            set
            {
                _PDFFile = value;
                RaisePropertyChanged("PDFFile");
            }
        }

        public PageType PageType
        {
            get { return _PageType; }
            set
            {
                _PageType = value;
                RaisePropertyChanged("PageType");
            }
        }

        public string PageNo
        {
            get { return this._PageNo; }
            set
            {
                _PageNo = value;
                RaisePropertyChanged("PageNo");
            }
        }

        public string Top
        {
            get { return this._Top; }
            set
            {
                _Top = value;
                RaisePropertyChanged("Top");
            }
        }

        public string Left
        {
            get { return this._Left; }
            set
            {
                _Left = value;
                RaisePropertyChanged("Left");
            }
        }

        public string Width
        {
            get { return this._Width; }
            set
            {
                _Width = value;
                RaisePropertyChanged("Width");
            }
        }

        public string Height
        {
            get { return this._Height; }
            set
            {
                _Height = value;
                RaisePropertyChanged("Height");
            }
        }

        public string PageIndex
        {
            get { return this._PageIndex; }
            set
            {
                _PageIndex = value;
                RaisePropertyChanged("PageIndex");
            }
        }

        public string Font
        {
            get { return this._Font; }
            set
            {
                _Font = value;
                RaisePropertyChanged("Font");
            }
        }

        public string ColorForground
        {
            get { return this._ColorForground; }
            set
            {
                _ColorForground = value;
                RaisePropertyChanged("ColorForground");
            }
        }

        public string ColorBackground
        {
            get { return this._ColorBackground; }
            set
            {
                _ColorBackground = value;
                RaisePropertyChanged("ColorBackground");
            }
        }

        public string Size
        {
            get { return this._Size; }
            set
            {
                _Size = value;
                RaisePropertyChanged("Size");
            }
        }

        public bool IsBackground
        {
            get { return this._IsBackground; }
            set
            {
                _IsBackground = value;
                RaisePropertyChanged("IsBackground");
            }
        }

        public string Rotation
        {
            get { return this._Rotation; }
            set
            {
                _Rotation = value;
                RaisePropertyChanged("Rotation");
            }
        }

        public RotationAngle RotationAngle
        {
            get { return this._RotationAngle; }
            set
            {
                _RotationAngle = value;
                RaisePropertyChanged("RotationAngle");
            }
        }

        /// <summary>
        /// Throws MissingRequiredParameterException with the TEXT key when no stamp text is set, as
        /// on a fresh binder loaded without a TEXT key.
        /// </summary>
        public string RStampText
        {
            get
            {
                if (StampText == null)
                    throw new MissingRequiredParameterException(PStampText);
                return StampText;
            }
        }

        /// <summary>
        /// Throws with the PDF key when no template PDF path is set.
        /// </summary>
        public string RPDFFile
        {
            get
            {
                if (PDFFile == null)
                    throw new MissingRequiredParameterException(PPDFFile);
                return PDFFile;
            }
        }

        public string RImageFile
        {
            get
            {
                if (ImageFile == null)
                    throw new MissingRequiredParameterException(PImageFile);
                return ImageFile;
            }
        }

        public string RPageNo
        {
            get
            {
                if (PageNo == null)
                    throw new MissingRequiredParameterException(PPageNo);
                return PageNo;
            }
        }

        /// <summary>
        /// Each numeric getter from here on uses int.TryParse on its string, so Load's fallbacks
        /// parse cleanly ("11" gives 11, "200" gives 200), while null, empty or decimal text such
        /// as "10.5" throws FormatException whose message is the matching key.
        /// </summary>
        public int RSize
        {
            get
            {
                int res;
                if (!int.TryParse(Size, out res))
                    throw new FormatException(PSize);
                return res;
            }
        }
        
        public int RPageIndex
        {
            get
            {
                int res;
                if (!int.TryParse(PageIndex, out res))
                    throw new FormatException(PPageIndex);
                return res;
            }
        }        

        public int RTop
        {
            get
            {
                int res;
                if (!int.TryParse(Top, out res))
                    throw new FormatException(PTop);
                return res;
            }
        }
        public int RWidth
        {
            get
            {
                int res;
                if (!int.TryParse(Width, out res))
                    throw new FormatException(PWidth);
                return res;
            }
        }

        public int RHeight
        {
            get
            {
                int res;
                if (!int.TryParse(Height, out res))
                    throw new FormatException(PHeight);
                return res;
            }
        }

        /// <summary>
        /// The fallback angle "45" parses to 45; a value like "-30" also parses since int.TryParse
        /// accepts a leading sign.
        /// </summary>
        public int RRotation
        {
            get
            {
                int res;
                if (!int.TryParse(Rotation, out res))
                    throw new FormatException(PRotation);
                return res;
            }
        }

        public int RLeft
        {
            get
            {
                int res;
                if (!int.TryParse(Left, out res))
                    throw new FormatException(PLeft);
                return res;
            }
        }



        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            // The stored STAMP value is only a starting point: the key checks below replace it
            // whenever TEXT, IMAGE or PDF is present.
            StampType = p.GetEnum<StampType>(PStampType);
            // On OS major version 6 or higher the font fallback is Segoe UI, otherwise Tahoma; the
            // font chosen here is also the fallback reused in the TEXT branch.
            if (System.Environment.OSVersion.Version.Major >= 6)
            {
                Font = p.GetString(PFont, "Segoe UI");
            }
            else
                Font = p.GetString(PFont, "Tahoma");

            // Defaults are set for every stamp type up front, so every field holds a value
            // whichever type ends up chosen.
            this.Size = p.GetString(PSize, "11");
            this.ColorForground = p.GetString(PColorForground, "Black");
            this.ColorBackground = p.GetString(PColorBackground, "White");
            PageIndex = p.GetString(PPageIndex, "1");
            this.Left = p.GetString(PLeft, "10");
            this.Top = p.GetString(PTop, "10");
            this.Rotation = p.GetString(PRotation, "45");           
            this.Width = p.GetString(PWidth, "200");
            this.Height = p.GetString(PHeight, "200");

            // Text stamp: re-reads the font settings, passing the font chosen above as the
            // fallback rather than a fixed name.
            if (p.Has(PStampText))
            {
                StampType = StampType.Text;
                StampText = p.GetString(PStampText);
                Font = p.GetString(PFont, Font);
                Size = p.GetString(PSize, "11");
                this.ColorForground = p.GetString(PColorForground, "Black");
                this.ColorBackground = p.GetString(PColorBackground, "White");
            }

            // An IMAGE key overrides a TEXT-based choice; a set with both TEXT and IMAGE loads as
            // ImageStamp, though StampText is still filled.
            if (p.Has(PImageFile))
            {
                ImageFile = p.GetString(PImageFile);
                this.Width = p.GetString(PWidth, "200");
                this.Height = p.GetString(PHeight, "200");
                StampType = StampType.ImageStamp;
            }


            // Checked last, so a PDF key wins over both TEXT and IMAGE; with all three present the
            // type ends as TemplatePDF.
            if (p.Has(PPDFFile))
            {
                PDFFile = p.GetString(PPDFFile);
                PageIndex = p.GetString(PPageIndex, "1");
                StampType = StampType.TemplatePDF;
            }

            // Position and angle are read again with the same fallbacks as above, so they hold the
            // stored value or the default for every stamp type.
            this.Left = p.GetString(PLeft, "10");
            this.Top = p.GetString(PTop, "10");
            this.Rotation = p.GetString(PRotation, "45");

            // Background placement falls back to true, and Save always writes the flag, so a
            // stored set keeps the choice explicitly.
            this.IsBackground = p.GetBoolean(PIsBackground, true);

            // PAGE present means a custom page list; absent means all pages.
            if (p.Has(PPageNo))
            {
                PageNo = p.GetString(PPageNo);
                PageType = PageType.Custom;
            }
            else
                PageType = PageType.All;
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            // STAMP is written alongside the type-specific key, but on load the presence of TEXT,
            // IMAGE or PDF decides the final type.
            p.Set(PStampType, this.StampType);

            // Only the current type's settings are written, so settings of the other types are
            // dropped when the type is switched and saved.
            if (StampType == StampType.Text)
            {
                p.Set(PStampText, this.StampText);
                // Each font setting is stored only when it differs from the literal here, and
                // Load's fallbacks supply "11", "Black" and "White" when a key is absent.
                if (!Font.Equals("Segoe UI"))
                {
                    p.Set(PFont, this.Font);
                }
                if (!Size.Equals("11"))
                {
                    p.Set(PSize, this.Size);
                }
                if (!ColorForground.Equals("Black"))
                {
                    p.Set(PColorForground, this.ColorForground);
                }
                if (!ColorBackground.Equals("White"))
                {
                    p.Set(PColorBackground, this.ColorBackground);
                }
            }

            if (StampType == StampType.ImageStamp)
            {
                p.Set(PImageFile, this.ImageFile);
                // Width and height are skipped at "200", which Load's fallback restores on the
                // next read.
                if (!Width.Equals("200"))
                {
                    p.Set(PWidth, this.Width);
                }
                if (!Height.Equals("200"))
                {
                    p.Set(PHeight, this.Height);
                }
            }


            if (StampType == StampType.TemplatePDF)
            {
                p.Set(PPDFFile, this.PDFFile);
                // A page index of "1" is omitted for the same reason.
                if (!PageIndex.Equals("1"))
                {
                    p.Set(PPageIndex, this.PageIndex);
                }                
            }

            // Position and rotation apply to every stamp type and are written only when they
            // differ from "10", "10" and "45"; for example X "10" with Y "50" stores only Y.
            if (!Left.Equals("10"))
            {
                p.Set(PLeft, this.Left);
            }
            if (!Top.Equals("10"))
            {
                p.Set(PTop, this.Top);
            }
            if (!Rotation.Equals("45"))
            {
                p.Set(PRotation, this.Rotation);
            }

            
            if (PageType == PageType.Custom)
            {
                p.Set(PPageNo, this.PageNo);
            }
            p.Set(PIsBackground, IsBackground);
        }
    }
}
