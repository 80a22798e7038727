/*
 * A single mutable holder, HeaderFooterContruct, gathers the values for placing text or an image:
 * source and destination strings, the text, an image file string, font and two colour strings,
 * integer size, dimensions and four margins, plus three values typed from the Actions namespace.
 * Each property is a plain get/set over its private field with no checks, so negative or
 * out-of-range numbers are stored unchanged. The constructor turns the seven strings into empty
 * strings; the integers start at 0 and the three Actions-typed values at their type defaults.
 */
namespace BelveNex.Plugins.File.Constructs
{
    public class HeaderFooterContruct
    {
        private string source;
        private string destination;
        private string headertext;
        private string imagefile;
        private string font;
        /// <summary>
        /// Colours are kept as free-form strings that this class never parses, so their format is
        /// whatever the reading code expects.
        /// </summary>
        private string colorforground;
        private string colorbackground;
        private int size;
        private int width;
        private int height;
        /// <summary>
        /// The four margins, like size, width and height, are plain ints with no unit or range
        /// enforced here, and all start at 0.
        /// </summary>
        private int leftmargin;
        private int centermargin;
        private int rightmargin;
        private int bottommargin;
        /// <summary>
        /// The constructor does not assign these three fields, so each keeps the default value of
        /// its type until set.
        /// </summary>
        private BelveNex.Plugins.File.Actions.HeaderFooter headerfooter;
        private BelveNex.Plugins.File.Actions.HeaderFooterType hftype;
        private BelveNex.Plugins.File.Actions.HorizontalAlignment horizontalalignment;
        public string Source
        {
            get { return this.source; }
            set { this.source = value; }
        }
        public string Destination
        {
            get { return this.destination; }
            set { this.destination = value; }
        }
        public string HeaderText
        {
            get { return this.headertext; }
            set { this.headertext = value; }
        }
        public string ImageFile
        {
            get { return this.imagefile; }
            set { this.imagefile = value; }
        }
        public string Font
        {
            get { return this.font; }
            set { this.font = value; }
        }
        public string ColorForground
        {
            get { return this.colorforground; }
            set { this.colorforground = value; }
        }
        public string ColorBackground
        {
            get { return this.colorbackground; }
            set { this.colorbackground = value; }
        }
        public int Size
        {
            get { return this.size; }
            set { this.size = value; }
        }
        public int Width
        {
            get { return this.width; }
            set { this.width = value; }
        }
        public int Height
        {
            get { return this.height; }
            set { this.height = value; }
        }
        public int LeftMargin
        {
            get { return this.leftmargin; }
            set { this.leftmargin = value; }
        }
        public int CenterMargin
        {
            get { return this.centermargin; }
            set { this.centermargin = value; }
        }
        public int RightMargin
        {
            get { return this.rightmargin; }
            set { this.rightmargin = value; }
        }
        public int BottomMargin
        {
            get { return this.bottommargin; }
            set { this.bottommargin = value; }
        }
        public BelveNex.Plugins.File.Actions.HeaderFooter HeaderFooter
        {
            get { return this.headerfooter; }
            set { this.headerfooter = value; }
        }
        public BelveNex.Plugins.File.Actions.HeaderFooterType HFType
        {
            get { return this.hftype; }
            set { this.hftype = value; }
        }
        public BelveNex.Plugins.File.Actions.HorizontalAlignment HorizontalAlignment
        {
            get { return this.horizontalalignment; }
            set { this.horizontalalignment = value; }
        }

        /// <summary>
        /// Because only the strings are initialised, an unset string reads as an empty string
        /// rather than null, while an unset number reads as 0.
        /// </summary>
        public HeaderFooterContruct()
        {
            Source = string.Empty;
            Destination = string.Empty;
            HeaderText = string.Empty;
            ImageFile = string.Empty;
            Font = string.Empty;
            ColorForground = string.Empty;
            ColorBackground = string.Empty;
        }
    }
}
