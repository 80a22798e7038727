/*
 * Per-format record for an archive operation. It combines capability flags and level ranges, which
 * FormatInfo fills per CompressionTypes value, with per-run values such as source, archive file,
 * destination, password, mask, relative path, chosen level and the file list. Every property maps
 * straight to one field without checks, and only Type and fileList are set by the constructor.
 */
using BelveNex.Plugins.File.Actions;
using System;
using System.Collections.Generic;

namespace BelveNex.Plugins.File.Constructs
{
    public class TypeConfig
    {
        private CompressionTypes type;
        private bool _irecsubdir;
        private bool _ipassword;
        private bool _imask;
        private bool _bappend;
        private bool _bcomplvl;
        private bool _brecsubdir;
        /// <summary>
        /// boverwrite, bnewer, bfolderstruct and bArchiveAttributeOff are never set by FormatInfo
        /// and start false.
        /// </summary>
        private bool _boverwrite;
        private bool _bnewer;
        /// <summary>
        /// Named without the underscore the other fields use; it backs the bfolderstruct property.
        /// </summary>
        private bool bfolderStruct;
        private bool _bArchiveAttributeOff;
        /// <summary>
        /// defaultlvl, minlvl and maxlvl hold the selectable level range, while actualmin and
        /// actualmax hold a second range; for Zip, FormatInfo sets default 2 within 0 to 4 against
        /// an actual 0 to 6.
        /// </summary>
        private int _defaultlvl;
        private int _minlvl;
        private int _maxlvl;
        private int _actualMin;
        private int _actualMax;
        /// <summary>
        /// complvl is set by neither FormatInfo nor the constructor, so it stays 0 until a caller
        /// assigns it.
        /// </summary>
        private int _complvl;
        private string _lvlDescription;
        private string _formatAttrib;
        private string _source;
        private string _archivefile;
        private string _destination;
        private string _password;
        private string _mask;
        /// <summary>
        /// Public field created in the constructor, so it is an empty list rather than null unless
        /// reassigned.
        /// </summary>
        public List<string> fileList;
        private string _relativePath;

        public CompressionTypes Type {
          get{ return type; }
            set{ type = value; }
        }

        public bool irecsubdir {
            get{ return _irecsubdir; }
            set{ _irecsubdir = value; }
        }

        public bool ipassword {
            get{ return _ipassword; }
            set{ _ipassword = value; }
        }

        public bool imask {
            get{ return _imask; }
            set{ _imask = value; }
        }
        public bool bappend {
            get{ return _bappend; }
            set{ _bappend = value; }
        }
        public bool bcomplvl {
            get{ return _bcomplvl; }
            set{ _bcomplvl = value; }
        }
        public bool brecsubdir {
            get{ return _brecsubdir; }
            set{ _brecsubdir = value; }
        }
        public bool boverwrite {
            get{ return _boverwrite; }
            set{ _boverwrite = value; }
        }
        public bool bnewer {
            get{ return _bnewer; }
            set{ _bnewer = value; }
        }
        public bool bfolderstruct {
            get{ return bfolderStruct; }
            set{ bfolderStruct = value; }
        }
        public bool bArchiveAttributeOff {
            get{ return _bArchiveAttributeOff; }
            set{ _bArchiveAttributeOff = value; }
        }
        public int defaultlvl {
            get{ return _defaultlvl; }
            set{ _defaultlvl = value; }
        }
        public int minlvl {
            get{ return _minlvl; }
            set{ _minlvl = value; }
        }
        public int maxlvl {
            get{ return _maxlvl; }
            set{ _maxlvl = value; }
        }
        public int actualmin {
            get{ return _actualMin; }
            set{ _actualMin = value; }
        }

        public int actualmax{
            get{ return _actualMax; }
            set{ _actualMax = value; }
        }
        public int complvl {
            get{ return _complvl; }
            set{ _complvl = value; }
        }
        public string lvlDescription {
            get{ return _lvlDescription; }
            set{ _lvlDescription = value; }
        }
        public string formatAttrib {
            get{ return _formatAttrib; }
            set{ _formatAttrib = value; }
        }
        public string source {
            get{ return _source; }
            set{ _source = value; }
        }
        public string archivefile {
            get{ return _archivefile; }
            set{ _archivefile = value; }
        }
        public string destination {
            get{ return _destination; }
            set{ _destination = value; }
        }
        public string password {
            get{ return _password; }
            set{ _password = value; }
        }
        public string mask {
            get{ return _mask; }
            set{ _mask = value; }
        }

        public string relativePath {
            get{ return _relativePath; }
            set{ _relativePath = value; }
        }

        /// <summary>
        /// Sets Type and a new empty fileList; all other strings stay null, flags false and numbers
        /// 0.
        /// </summary>
        public TypeConfig(CompressionTypes typename)
        {
            Type = typename;
            fileList = new List<string>();
        }
    }
}
