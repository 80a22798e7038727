/*
 * Settings object for text replacement in a PDF: search and replacement text, a regex flag, an
 * occurrence value, optional font settings with colors and size, and a page type with a page list.
 * All properties are plain fields with no checks.
 */
using System.Collections.Generic;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Constructs
{
    public class ReplaceTextConstruct
    {
        private string _searchText;
        private string _replaceText;
        /// <summary>
        /// Only a flag is stored; the search text is not compiled or checked as a pattern here.
        /// </summary>
        private bool _regex;
        /// <summary>
        /// Occurance is a string rather than a number, and nothing here parses it.
        /// </summary>
        private string _occurance;
        private bool _isSetFont;
        private string _font;
        private string _cF;
        private string _cB;
        private int _size;
        private PageType _pagetyoe;
        private List<int> _pagesint;

        public string SearchText
        {
            get { return _searchText; }
            set { _searchText = value; }
        }

        public string ReplaceText
        {
            get { return _replaceText; }
            set { _replaceText = value; }
        }

        public bool Regex
        {
            get { return _regex; }
            set { _regex = value; }
        }

        public string Occurance
        {
            get { return _occurance; }
            set { _occurance = value; }
        }

        public bool IsSetFont
        {
            get { return _isSetFont; }
            set { _isSetFont = value; }
        }

        public string Font
        {
            get { return _font; }
            set { _font = value; }
        }

        public string ColorForground
        {
            get { return _cF; }
            set { _cF = value; }
        }

        public string ColorBackground
        {
            get { return _cB; }
            set { _cB = value; }
        }

        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public PageType PageType
        {
            get { return _pagetyoe; }
            set { _pagetyoe = value; }
        }

        public List<int> pageInt
        {
            get { return _pagesint; }
            set { _pagesint = value; }
        }

        /// <summary>
        /// Empty constructor: the text fields and pageInt stay null, Size stays 0 and both flags
        /// false.
        /// </summary>
        public ReplaceTextConstruct()
        {
            
        }
    }
}
