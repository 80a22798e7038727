/*
 * Settings object for a PDF extraction: page type, what to extract, an image format, a result
 * variable name, a destination path and a list of page numbers, all plain get/set properties.
 */
using System.Collections.Generic;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Constructs
{
    public class ExtractConstruct
    {
        private PageType _pageType;
        private ExtractPDF _extractPDF;
        private ImageFormate _imageFormate;
        private string _resultvariable;
        private string _pdfDestinationExtract;
        private List<int> _pageInt;

        public PageType PageType
        {
            get { return _pageType; }
            set { _pageType = value; }
        }

        public ExtractPDF ExtractPDF
        {
            get { return _extractPDF; }
            set { _extractPDF = value; }
        }

        public ImageFormate ImageFormate
        {
            get { return _imageFormate; }
            set { _imageFormate = value; }
        }

        public string ResultVariable
        {
            get { return _resultvariable; }
            set { _resultvariable = value; }
        }

        public string PDFDestinationExtract
        {
            get { return _pdfDestinationExtract; }
            set { _pdfDestinationExtract = value; }
        }

        /// <summary>
        /// Lower-case property name as declared; the list stays null until assigned, since the
        /// constructor creates nothing.
        /// </summary>
        public List<int> pageInt
        {
            get { return _pageInt; }
            set { _pageInt = value; }
        }

        public ExtractConstruct()
        {
            
        }
    }
}
