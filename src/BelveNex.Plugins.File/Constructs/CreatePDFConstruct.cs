/*
 * Mutable settings object for PDF creation: input and output paths, literal text, a dataset name
 * and a DataTable, row and column values, font choice and size, four colors held as strings, four
 * margin values and page orientation. Every property is a plain field read and write, so no value
 * is validated or converted here.
 */
using BelveNex.Plugins.File.Actions;
using System.Data;

namespace BelveNex.Plugins.File.Constructs
{
    public class CreatePDFConstruct
    {
        private string _source;
        private string _destination;
        private string _text;
        private string _dataset;
        private ConvertFrom _convertFrom;
        private DataTable _dt;
        private int _row;
        private int _col;
        private bool _isSetFont;
        private string _font;
        private int _size;
        /// <summary>
        /// _CFF, _CBF, _CF and _CB back ColorForgroundFont, ColorBackgroundFont, ColorForground and
        /// ColorBackground in that order, and the colors stay as raw strings.
        /// </summary>
        private string _CFF;
        private string _CBF;
        private string _CF;
        private string _CB;
        /// <summary>
        /// Left, Top, Right and Bottom are unchecked ints, so negative values pass through
        /// unchanged; all four default to zero.
        /// </summary>
        private int _left;
        private int _top;
        private int _right;
        private int _bottom;

        /// <summary>
        /// Auto-property rather than a field-backed one like the rest; it defaults to false until
        /// set.
        /// </summary>
        public bool IsLandscape { get; set; }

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

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public string Dataset
        {
            get { return _dataset; }
            set { _dataset = value; }
        }

        public ConvertFrom ConvertFrom
        {
            get { return _convertFrom; }
            set { _convertFrom = value; }
        }

        /// <summary>
        /// The DataTable and the Dataset string are stored separately; setting one neither fills
        /// nor checks the other.
        /// </summary>
        public DataTable dt
        {
            get { return _dt; }
            set { _dt = value; }
        }

        public int Row
        {
            get { return _row; }
            set { _row = value; }
        }

        public int Col
        {
            get { return _col; }
            set { _col = value; }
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

        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public string ColorForgroundFont
        {
            get { return _CFF; }
            set { _CFF = value; }
        }

        public string ColorBackgroundFont
        {
            get { return _CBF; }
            set { _CBF = value; }
        }

        public string ColorForground
        {
            get { return _CF; }
            set { _CF = value; }
        }

        public string ColorBackground
        {
            get { return _CB; }
            set { _CB = value; }
        }

        public int Left
        {
            get { return _left; }
            set { _left = value; }
        }

        public int Top
        {
            get { return _top; }
            set { _top = value; }
        }

        public int Right
        {
            get { return _right; }
            set { _right = value; }
        }

        public int Bottom
        {
            get { return _bottom; }
            set { _bottom = value; }
        }

        /// <summary>
        /// Empty constructor: the strings and dt stay null, the numbers zero and both flags false.
        /// </summary>
        public CreatePDFConstruct()
        {
            
        }
    }
}
