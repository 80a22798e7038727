/*
 * Three mutable holders of settings: SignatureConstruct for a signature (a certificate file string
 * or a name and password, contact, location and reason text, an optional image, a rectangle and a
 * page), SplitContruct for a split by page, and StampContruct for text, image or document stamps
 * with styling, position, rotation and page selection. Every property is a direct get/set over a
 * private field, with no validation and no cross-checks between fields. The constructors empty
 * some of the strings, while the lists and one password string stay null and numbers, flags and
 * Actions-typed values start at their defaults.
 */
using System;
using System.Collections.Generic;

namespace BelveNex.Plugins.File.Constructs
{
    /// <summary>
    /// Construct for Sign Action
    /// </summary>
    public class SignatureConstruct
    {
        /// <summary>
        /// The constructor does not set this field, so it keeps its type's default value until
        /// assigned.
        /// </summary>
        private BelveNex.Plugins.File.Actions.SignatureType signaturetype;//SignatureType
        private string source;//SourceFilePath
        private string dest;//DestinationFilePath
        /// <summary>
        /// SignFile and SignName are independent strings; nothing here stops both or neither from
        /// being filled, and the constructor starts both empty.
        /// </summary>
        private string signfile;//With Certificate SelectCerfiticate.
        private string signname;//With signname
        /// <summary>
        /// Exposed through the property named Password; the constructor starts it as an empty
        /// string.
        /// </summary>
        private string signpwd;// With signname - Password
        private string signcontact;//Contact Information
        private string signlocation;//Location
        private string signreason;//Signing Reason
        /// <summary>
        /// Independent of signimage: this flag starts false while the path starts empty, and either
        /// can be changed without the other.
        /// </summary>
        private bool ISsignimage; // True, false
        private string signimage;// Signature Image path
        /// <summary>
        /// X, Y, Width and Height describe the rectangle and all start at 0, so a signature built
        /// without setting them has a zero-size rectangle at the origin; no unit is fixed here.
        /// </summary>
        private int x;
        private int y;
        private int width;
        private int height;
        /// <summary>
        /// Starts at 0; whether pages count from 0 or 1 is not decided in this class.
        /// </summary>
        private int page;
        private bool visible;
        /// <summary>
        /// Signature Type
        /// </summary>
        public BelveNex.Plugins.File.Actions.SignatureType SignatureType
        {
            get { return this.signaturetype; }
            set { this.signaturetype = value; }
        }
        /// <summary>
        /// Source file path
        /// </summary>
        public string Source
        {
            get { return this.source; }
            set { this.source = value; }
        }
        /// <summary>
        /// Destination file path
        /// </summary>
        public string Destination
        {
            get { return this.dest; }
            set { this.dest = value; }
        }
        /// <summary>
        /// Certificate file path
        /// </summary>
        public string SignFile
        {
            get { return this.signfile; }
            set { this.signfile = value; }
        }
        /// <summary>
        /// Sign Name
        /// </summary>
        public string SignName
        {
            get { return this.signname; }
            set { this.signname = value; }
        }
        /// <summary>
        /// SignName Password text value
        /// </summary>
        public string Password
        {
            get { return this.signpwd; }
            set { this.signpwd = value; }
        }
        /// <summary>
        /// Contact Information
        /// </summary>
        public string SignContact
        {
            get { return this.signcontact; }
            set { this.signcontact = value; }
        }
        /// <summary>
        /// Location Information
        /// </summary>
        public string SignLocation
        {
            get { return this.signlocation; }
            set { this.signlocation = value; }
        }
        /// <summary>
        /// Signing Reason
        /// </summary>
        public string SignReason
        {
            get { return this.signreason; }
            set { this.signreason = value; }
        }
        /// <summary>
        /// Is Sign with Image
        /// </summary>
        public bool ISSignImage
        {
            get { return this.ISsignimage; }
            set { this.ISsignimage = value; }
        }
        /// <summary>
        /// Sign image Path
        /// </summary>
        public string SignImage
        {
            get { return this.signimage; }
            set { this.signimage = value; }
        }
        /// <summary>
        /// Rectangular X
        /// </summary>
        public int X
        {
            get { return this.x; }
            set { this.x = value; }
        }
        /// <summary>
        /// Rectangular Y
        /// </summary>
        public int Y
        {
            get { return this.y; }
            set { this.y = value; }
        }
        /// <summary>
        /// Rectangular Width
        /// </summary>
        public int Width
        {
            get { return this.width; }
            set { this.width = value; }
        }
        /// <summary>
        ///Rectangular Height
        /// </summary>
        public int Height
        {
            get { return this.height; }
            set { this.height = value; }
        }
        /// <summary>
        /// Page of signature
        /// </summary>
        public int Page
        {
            get { return this.page; }
            set { this.page = value; }
        }
        
        /// <summary>
        /// Defaults to false because the constructor leaves it unset.
        /// </summary>
        public bool Visible
        {
            get { return this.visible; }
            set { this.visible = value; }
        }
        /// <summary>
        /// Create obj for SignatureConstruct class
        /// </summary>
        public SignatureConstruct()
        {
            // All nine string fields become empty strings, so none reads as null on a new
            // instance; SignatureType, both flags and the integers keep their defaults.
            Source = string.Empty;
            Destination = string.Empty;
            SignFile = string.Empty;
            SignName = string.Empty;
            Password = string.Empty;
            SignContact = string.Empty;
            SignLocation = string.Empty;
            SignReason = string.Empty;
            SignImage = string.Empty;
        }
    }

    /// <summary>
    /// Holds a split type, source, password, destination, a single page number, a page type and a
    /// list of page numbers; Page and PageNo are separate fields, and nothing links them to
    /// PageType or SplitType.
    /// </summary>
    public class SplitContruct
    {
        private BelveNex.Plugins.File.Actions.SplitType splitType;
        private string source;
        /// <summary>
        /// The constructor does not initialise this field, so unlike Source and Destination it
        /// reads as null until assigned.
        /// </summary>
        private string password;
        private string destination;
        private int page;
        private BelveNex.Plugins.File.Actions.PageType pagetype;
        /// <summary>
        /// Stays null until a list is assigned, so code reading PageNo must assign it or check for
        /// null before iterating or adding; the setter stores the same List instance the getter
        /// returns, so changes through either reference are visible through both.
        /// </summary>
        private List<int> pageno;
        public BelveNex.Plugins.File.Actions.SplitType SplitType
        {
            get { return this.splitType; }
            set { this.splitType = value; }
        }
        public string Source
        {
            get { return this.source; }
            set { this.source = value; }
        }
        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }
        public string Destination
        {
            get { return this.destination; }
            set { this.destination = value; }
        }
        public int Page
        {
            get { return this.page; }
            set { this.page = value; }
        }
        public BelveNex.Plugins.File.Actions.PageType PageType
        {
            get { return this.pagetype; }
            set { this.pagetype = value; }
        }
        public List<int> PageNo
        {
            get { return this.pageno; }
            set { this.pageno = value; }
        }

        public SplitContruct()
            {
                // Sets only Source and Destination to empty strings; Password and PageNo stay
                // null, and Page stays 0.
                Source = string.Empty;
                Destination = string.Empty;
            }   
        
    }
    /// <summary>
    /// Holds a stamp's content (text, an image file, or a PDFFile with a page index), styling
    /// strings and numbers, a position rectangle, two rotation values and a page selection, all
    /// stored as independent fields.
    /// </summary>
    public class StampContruct
    {
        private BelveNex.Plugins.File.Actions.StampType stampType;
        private string source;
        private string destination;
        private string stampText;
        private string imageFile;
        private string pdfFile;
        /// <summary>
        /// Starts at 0; this class neither ties it to PDFFile nor checks it against any page count.
        /// </summary>
        private int pageIndex;
        private string font;
        private string colorForeground;
        private string colorbackground;
        private int size;
        /// <summary>
        /// Rotate, an int, and RotationAngle are two separate fields with nothing linking them
        /// here, so setting one leaves the other at its default.
        /// </summary>
        private int rotate;
        private bool background;
        /// <summary>
        /// Top, Left, Width and Height start at 0 and are stored without range checks.
        /// </summary>
        private int top;
        private int left;
        private int width;
        private int height;
        private BelveNex.Plugins.File.Actions.PageType pagetype;
        /// <summary>
        /// Like PageNo in SplitContruct, this list is left null by the constructor and is exposed
        /// through pageInt, so it must be assigned before items are added or read.
        /// </summary>
        private List<int> pageint;
        private BelveNex.Plugins.File.Actions.RotationAngle rotationAngle;
        public BelveNex.Plugins.File.Actions.StampType StampType
        {
            get { return this.stampType; }
            set { this.stampType = value; }
        }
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
        public string StampText
        {
            get { return this.stampText; }
            set { this.stampText = value; }
        }
        public string ImageFile
        {
            get { return this.imageFile; }
            set { this.imageFile = value; }
        }
        public string PDFFile
        {
            get { return this.pdfFile; }
            set { this.pdfFile = value; }
        }
        public int PageIndex
        {
            get { return this.pageIndex; }
            set { this.pageIndex = value; }
        }
        public string Font
        {
            get { return this.font; }
            set { this.font = value; }
        }
        public string ColorForground
        {
            get { return this.colorForeground; }
            set { this.colorForeground = value; }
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
        public int Rotate
        {
            get { return this.rotate; }
            set { this.rotate = value; }
        }
        public bool Background
        {
            get { return this.background; }
            set { this.background = value; }
        }
        public int Top
        {
            get { return this.top; }
            set { this.top = value; }
        }
        public int Left
        {
            get { return this.left; }
            set { this.left = value; }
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
        public BelveNex.Plugins.File.Actions.PageType PageType
        {
            get { return this.pagetype; }
            set { this.pagetype = value; }
        }
        public List<int> pageInt
        {
            get { return this.pageint; }
            set { this.pageint = value; }
        }
        public BelveNex.Plugins.File.Actions.RotationAngle RotationAngle
        {
            get { return this.rotationAngle; }
            set { this.rotationAngle = value; }
        }
        public StampContruct()
        {
            // Empties the eight string fields; pageInt stays null, the integers stay 0, Background
            // stays false, and the three Actions-typed values keep their type defaults.
            Source = string.Empty;
            Destination = string.Empty;
            StampText = string.Empty;
            ImageFile = string.Empty;
            PDFFile = string.Empty;
            Font = string.Empty;
            ColorForground = string.Empty;
            ColorBackground = string.Empty;
            
        }
    }
}
