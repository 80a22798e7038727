/*
 * Holds the settings for splitting a PDF into a folder and maps them between an AmlParam and
 * bindable properties. SPLITFOLDER and SPLIT are always read and written. PAGE is read and written
 * only when the split type is Custom. RPage parses that page value into an int when the action
 * needs it.
 */
using System;
using BelveNex.Plugins;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Binder that validates the user input for Split action
    /// </summary>
    public class SplitBinder : SessionReaderBinder
    {
        private const string PPage = "PAGE";
        private const string PSplitType = "SPLIT";
        private const string PPDFDestinationSplitFolder = "SPLITFOLDER";
        private string _PDFDestinationSplitFolder;
        private SplitType _SplitType;
        private string _Page;

        public string PDFDestinationSplitFolder
        {
            get { return this._PDFDestinationSplitFolder; }
            set
            {
                _PDFDestinationSplitFolder = value;
                RaisePropertyChanged("PDFDestinationSplitFolder");
            }
        }

        public SplitType SplitType
        {
            get { return _SplitType; }
            set
            {
                _SplitType = value;
                RaisePropertyChanged("SplitType");
            }
        }

        public string Page
        {
            get { return this._Page; }
            set
            {
                _Page = value;
                RaisePropertyChanged("Page");
            }
        }

        public string RPDFDestinationSplitFolder
        {
            get
            {
                if (PDFDestinationSplitFolder == null)
                    throw new MissingRequiredParameterException(PPDFDestinationSplitFolder);
                return PDFDestinationSplitFolder;
            }
        }

        /// <summary>
        /// int.TryParse turns "5" into 5; null, empty or non-numeric text such as "5-7" throws
        /// FormatException with the PAGE key, which is what happens on a fresh binder whose split
        /// type is not Custom.
        /// </summary>
        public int RPage
        {
            get
            {
                int res;
                if (!int.TryParse(Page, out res))
                    throw new FormatException(PPage);
                return res;
            }
        }
        
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            PDFDestinationSplitFolder = p.GetString(PPDFDestinationSplitFolder);
            // The split type must be read before PAGE since it decides whether PAGE is read at
            // all.
            SplitType = p.GetEnum<SplitType>(PSplitType);
            if (SplitType == SplitType.Custom)
            {
                Page = p.GetString(PPage);
            }
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PPDFDestinationSplitFolder, this.PDFDestinationSplitFolder);
            p.Set(PSplitType, this.SplitType);
            // Non-custom types leave PAGE out, matching the test in Load.
            if (SplitType == SplitType.Custom)
            {
                p.Set(PPage, this.Page);
            }
        }
    }
}
