/*
 * Plain settings object for an AcroForm operation: source and destination paths, a field object, a
 * single field name, a page type with a page-number list, and separate lists of field names and
 * values, all exposed as get/set properties with no checks.
 */
using System;
using System.Collections.Generic;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Constructs
{
    public class AcroFormContruct
    {
        private string _source;
        private string _destination;
        private AcroFormFileds _acroFormFileds;
        private string _fieldName;
        private PageType _pageType;
        private List<int> _pageno;
        /// <summary>
        /// FieldNames and FieldValues are independent lists; nothing here keeps them the same
        /// length or pairs them by index.
        /// </summary>
        private List<string> _textfieldname;
        private List<string> _textfieldvalue;
        private bool _isSetFeature;

        public string Source
        {
            get { return _source; }
            set { _source = value; }
        }

        public string Destination
        {
            get { return _destination; }
            set { _destination = value; }
        }

        public AcroFormFileds AcroFormFileds
        {
            get { return _acroFormFileds; }
            set { _acroFormFileds = value; }
        }

        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }

        public PageType PageType
        {
            get { return _pageType; }
            set { _pageType = value; }
        }

        public List<int> PageNo
        {
            get { return _pageno; }
            set { _pageno = value; }
        }

        public List<string> FieldNames
        {
            get { return _textfieldname; }
            set { _textfieldname = value; }
        }

        public List<string> FieldValues
        {
            get { return _textfieldvalue; }
            set { _textfieldvalue = value; }
        }

        public bool IsSetFeature
        {
            get { return _isSetFeature; }
            set { _isSetFeature = value; }
        }

        /// <summary>
        /// Only Source and FieldName start as empty strings; Destination, AcroFormFileds and the
        /// three lists stay null and IsSetFeature stays false until assigned.
        /// </summary>
        public AcroFormContruct()
        {
            this.Source = String.Empty;
            this.FieldName = String.Empty;
        }
    }
}
