/*
 * Binds the settings of a delete-annotation step, where the deletion mode is encoded by which keys
 * are present rather than by a stored flag. Load chooses removal by title when ANNOTATIONTITLE
 * exists, otherwise all annotations. It chooses a custom page selection when PAGE exists,
 * otherwise all pages. Save writes those keys only for the matching modes, so a saved mode loads
 * back the same. The R-prefixed getters report a value that the chosen mode needs but that was
 * never supplied.
 */
using BelveNex.Common.Constants;
using BelveNex.Common.Converters;
using BelveNex.Plugins.File.Actions;
using System;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// This class provides configuration data binding for Delete Annotation Action Reader.
    /// </summary>
    public class DeleteAnnotationBinder : SessionExistingFileBinder
    {
        #region --- Private Members ---

        private AnnotationType _AnnotationType;
        private RemoveAnnotations _RemoveAnnotationType;
        private string _AnnotationTitle;
        private PageType _PageType;
        private string _PageNo;

        #endregion

        #region --- Private Constants ---

        private const string PPageNo = "PAGE";
        private const string PAnnotationTitle = "ANNOTATIONTITLE";
        private const string PAnnotationType = "ANNOTATIONTYPE";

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

        public RemoveAnnotations RemoveAnnotationType
        {
            get { return _RemoveAnnotationType; }
            set 
            {
                _RemoveAnnotationType = value; 
                RaisePropertyChanged("RemoveAnnotationType");
            }
        }

        public string AnnotationTitle
        {
            get { return _AnnotationTitle; }
            set 
            {
                _AnnotationTitle = value; 
                RaisePropertyChanged("AnnotationTitle");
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
            get { return _PageNo; }
            set
            {
                _PageNo = value;
                RaisePropertyChanged("PageNo");
            }
        }

        /// <summary>
        /// Throws MissingRequiredParameterException naming the key when no title was loaded or set;
        /// an empty string passes.
        /// </summary>
        public string RAnnotationTitle
        {
            get
            {
                if (AnnotationTitle == null) throw new MissingRequiredParameterException(PAnnotationTitle);
                return AnnotationTitle;
            }
        }

        /// <summary>
        /// The same null check applies to the page text, which is returned unparsed.
        /// </summary>
        public string RPageNo
        {
            get
            {
                if (PageNo == null) throw new MissingRequiredParameterException(PPageNo);
                return PageNo;
            }
        }

        #endregion

        #region -- Public Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // AnnotationType is read with Text as its default and is always written back by Save.
            AnnotationType = p.GetEnum<AnnotationType>(PAnnotationType, AnnotationType.Text);

            // Presence of the key, not its value, selects AnnotTitle mode, so an empty title still
            // means removal by title.
            if (p.Has(PAnnotationTitle))
            {
                AnnotationTitle = p.GetString(PAnnotationTitle);
                RemoveAnnotationType = RemoveAnnotations.AnnotTitle;
            }
            else
                RemoveAnnotationType = RemoveAnnotations.All;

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

            p.Set(PAnnotationType, AnnotationType);
            // Switching RemoveAnnotationType to All drops the title key on save, even if
            // AnnotationTitle still holds text.
            if (RemoveAnnotationType == RemoveAnnotations.AnnotTitle)
            {
                p.Set(PAnnotationTitle, AnnotationTitle);
            }

            // Only a Custom page type writes PAGE, so PageType All saves no key and loads back as
            // All.
            if (PageType == PageType.Custom)
            {
                p.Set(PPageNo, PageNo, false);
            }
        }

        #endregion
    }
}
