/*
 * Holds the settings for replacing text in a PDF and maps them between an AmlParam and bindable
 * properties. Search text, replacement, the regex flag and the font flag are always stored. The
 * page list is stored only for a custom page selection, and the occurrence count only when it is
 * non-empty. Font name, size and colors are stored only when the font flag is set, and each only
 * when it differs from its default. Load gives every font field a value whether or not the flag is
 * set. The R-prefixed getters turn the stored strings into required or numeric values for the
 * action.
 */
using System;
using System.Windows;
using BelveNex.Plugins;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Binder that validates the user input for Replace action
    /// </summary>
    public class ReplaceTextBinder : SessionBinder
    {
        private const string PSearchText = "TEXT";
        private const string PReplaceText = "REPLACE";
        private const string PPageNo = "PAGE";
        private const string PPageType = "PAGETYPE";
        private const string POccurance = "OCCURRENCES";
        private const string PIsSetFont = "SETFONT";
        private const string PFont = "FONT";
        private const string PSize = "SIZE";
        private const string PColorForground = "FOREGROUNDCOLOR";
        private const string PColorBackground = "BACKGROUNDCOLOR";
        private const string PRegularExpression = "REGEX";

        private string _SearchText;
        private string _ReplaceText;        
        private bool _RegularExpression;
        private PageType _PageType;
        private string _PageNo;
        /// <summary>
        /// Kept as text for binding; ROccurance converts it to an int on demand.
        /// </summary>
        private string _Occurance;
        private bool _IsSetFont;
        private string _Font;
        private string _ColorForground;
        private string _ColorBackground;
        private string _Size;

        public string SearchText
        {
            get { return this._SearchText; }
            set
            {
                _SearchText = value;
                RaisePropertyChanged("SearchText");
            }
        }

        public string ReplaceText
        {
            get { return this._ReplaceText; }
            set
            {
                _ReplaceText = value;
                RaisePropertyChanged("ReplaceText");
            }
        }

        public bool RegularExpression
        {
            get { return this._RegularExpression; }
            set
            {
                _RegularExpression = value;
                RaisePropertyChanged("RegularExpression");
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

        public string Occurance
        {
            get { return this._Occurance; }
            set
            {
                _Occurance = value;
                RaisePropertyChanged("Occurance");
            }
        }

        public bool IsSetFont
        {
            get { return this._IsSetFont; }
            set
            {
                _IsSetFont = value;
                RaisePropertyChanged("IsSetFont");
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

        /// <summary>
        /// Throws MissingRequiredParameterException with the TEXT key when no search text is set;
        /// an empty string passes.
        /// </summary>
        public string RSearchText
        {
            get
            {
                if (SearchText == null)
                    throw new MissingRequiredParameterException(PSearchText);
                return SearchText;
            }
        }

        public string RReplaceText
        {
            get
            {
                if (ReplaceText == null)
                    throw new MissingRequiredParameterException(PReplaceText);
                return ReplaceText;
            }
        }

        /// <summary>
        /// Converts the occurrence count with int.TryParse: "2" gives 2, while a null or empty
        /// count or text such as "all" throws FormatException with the OCCURRENCES key as its
        /// message.
        /// </summary>
        public int ROccurance
        {
            get
            {
                int res;
                if (!int.TryParse(Occurance, out res))
                    throw new FormatException(POccurance);
                return res;
            }
        }

        /// <summary>
        /// Same parsing rule for the font size; the "11" fallback from Load parses to 11.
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

        public string RPageNo
        {
            get
            {
                if (PageNo == null)
                    throw new MissingRequiredParameterException(PPageNo);
                return PageNo;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            SearchText = p.GetString(PSearchText);
            ReplaceText = p.GetString(PReplaceText);
            // false is the fallback for the regex flag.
            RegularExpression = p.GetBoolean(PRegularExpression, false);
            // The font fallback depends on the OS major version: 6 or higher gives Segoe UI, lower
            // versions give Tahoma.
            if (System.Environment.OSVersion.Version.Major >= 6)
            {
                Font = p.GetString(PFont, "Segoe UI");
            }
            else
                Font = p.GetString(PFont, "Tahoma");

            // Size and colors fall back to "11", "Black" and "White", the same literals Save
            // compares against before writing.
            this.Size = p.GetString(PSize, "11");
            this.ColorForground = p.GetString(PColorForground, "Black");
            this.ColorBackground = p.GetString(PColorBackground, "White");
            if (p.Has(PPageNo))
            {
                PageNo = p.GetString(PPageNo);
                PageType = PageType.Custom;
            }
            else
                PageType = PageType.All;
            // Read with no fallback, so ROccurance throws whenever the value read here is not an
            // integer.
            Occurance = p.GetString(POccurance);
            IsSetFont = p.GetBoolean(PIsSetFont, false);
            // With the font flag set, the font settings are read again, this time with Segoe UI as
            // the font fallback whatever the OS version.
            if (IsSetFont)
            {
                Font = p.GetString(PFont, "Segoe UI");
                Size = p.GetString(PSize, "11");
                this.ColorForground = p.GetString(PColorForground, "Black");
                this.ColorBackground = p.GetString(PColorBackground, "White");
            }
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PSearchText, this.SearchText);
            p.Set(PReplaceText, this.ReplaceText);
            p.Set(PRegularExpression, RegularExpression);

            if (PageType == PageType.Custom)
            {
                p.Set(PPageNo, this.PageNo);
            }

            // A null or empty occurrence count leaves the key out.
            if (!string.IsNullOrEmpty(Occurance))
            {
                p.Set(POccurance, this.Occurance);
            }

            p.Set(PIsSetFont, IsSetFont);

            // Font settings are written only when the flag is on, and each only when it differs
            // from the literal compared here; for example Size "14" is written while "11" is not,
            // and Load's fallback restores the omitted values.
            if (IsSetFont)
            {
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
        }
    }
}
