/*
 * Two plain mutable holders of values: FileConstruct carries source and destination strings with a
 * numeric result, error text and entry details such as modified time, size, a directory flag and
 * attribute text, while FilterConstruct carries an exclude mask with matching and date options.
 * Every property is a direct get/set over a private field with no validation, so any value is
 * stored as given, including a negative size or contradictory flags. The two constructors differ
 * only in which strings they replace with empty strings; every other field starts at its type
 * default.
 */
using System;

namespace BelveNex.Plugins.File.Constructs
{
    public class FileConstruct
    {
        private string source;
        private string destination;
        /// <summary>
        /// Starts at 0, and this class gives no value a special meaning; whatever code fills it
        /// decides which numbers mean success or failure.
        /// </summary>
        private int result;
        private string error;
        /// <summary>
        /// Stays at DateTime.MinValue until assigned, because the constructor leaves it alone, so
        /// an unset time can only be told apart by comparing with MinValue.
        /// </summary>
        private DateTime modifiedDate;
        private long size;
        private bool isDirectory;
        private string attribute;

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
        public int Result
        {
            get { return this.result; }
            set { this.result = value; }
        }
        public string Error
        {
            get { return this.error; }
            set { this.error = value; }
        }
        public DateTime ModifiedDate
        {
            get { return this.modifiedDate; }
            set { this.modifiedDate = value; }
        }
        public long Size
        {
            get { return this.size; }
            set { this.size = value; }
        }
        public bool IsDirectory
        {
            get { return this.isDirectory; }
            set { this.isDirectory = value; }
        }
        public string Attribute
        {
            get { return this.attribute; }
            set { this.attribute = value; }
        }

        /// <summary>
        /// Replaces the null defaults of the four string fields with empty strings, so callers can
        /// read them without null checks; Result, Size, ModifiedDate and IsDirectory keep 0, 0,
        /// DateTime.MinValue and false.
        /// </summary>
        public FileConstruct()
        {
            Source = string.Empty;
            Destination = string.Empty;
            Attribute = string.Empty;
            Error = string.Empty;
        }
    }
    //FilterConstruct for Filter attributes
    public class FilterConstruct
    {
        private string excludemask;
        private bool regularexpression;
        private bool subfolder;
        private bool onlyfolders;
        /// <summary>
        /// OnlyFolders and BothFileandFolder are independent flags, and this class lets both be
        /// true at once without choosing between them.
        /// </summary>
        private bool bothfileandfolder;
        private bool isolder;
        private bool isnewer;
        /// <summary>
        /// Both date bounds stay at DateTime.MinValue unless assigned, and nothing here ties them
        /// to IsOlder or IsNewer, so setting a flag without its date leaves MinValue in place.
        /// </summary>
        private DateTime olderdatetime;
        private DateTime newerdatetime;
        private bool matchcase;
        /// <summary>
        /// For Exclude Mask
        /// </summary>
        public string ExcludeMask
        {
            get { return this.excludemask; }
            set { this.excludemask = value; }
        }
        /// <summary>
        /// With Regular Expression (True / false)
        /// </summary>
        public bool RegularExpression
        {
            get { return this.regularexpression; }
            set { this.regularexpression = value; }
        }
        /// <summary>
        /// With Sub-Folder (True / false)
        /// </summary>
        public bool SubFolder
        {
            get { return this.subfolder; }
            set { this.subfolder = value; }
        }
        /// <summary>
        /// Only Folders (True / False)
        /// </summary>
        public bool OnlyFolders
        {
            get { return this.onlyfolders; }
            set { this.onlyfolders = value; }
        }
        /// <summary>
        /// Both File and folder (True / False)
        /// </summary>
        public bool BothFileandFolder
        {
            get { return this.bothfileandfolder; }
            set { this.bothfileandfolder = value; }
        }
        /// <summary>
        /// Is Older (True/False)
        /// </summary>
        public bool IsOlder
        {
            get { return this.isolder; }
            set { this.isolder = value; }
        }
        /// <summary>
        /// Is Newer (True /False)
        /// </summary>
        public bool IsNewer
        {
            get { return this.isnewer; }
            set { this.isnewer = value; }
        }
        /// <summary>
        /// OlderDateTime
        /// </summary>
        public DateTime OlderDateTime
        {
            get { return this.olderdatetime; }
            set { this.olderdatetime = value; }
        } 
        /// <summary>
        /// NewerDateTime
        /// </summary>
        public DateTime NewerDateTime
        {
            get { return this.newerdatetime; }
            set { this.newerdatetime = value; }
        } 
        /// <summary>
        /// Matchcase
        /// </summary>
        public bool MatchCase
        {
            get { return this.matchcase; }
            set { this.matchcase = value; }
        } 
        /// <summary>
        /// Constructor of FilterConstruct class
        /// </summary>
        public FilterConstruct()
        {
            // Only ExcludeMask is set, to an empty string; every flag starts false and both dates
            // start at DateTime.MinValue, so a new filter has every option switched off.
            ExcludeMask = string.Empty;
        }

    }
}
