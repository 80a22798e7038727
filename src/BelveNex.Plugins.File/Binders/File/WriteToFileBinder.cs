/*
 * Keeps the settings for writing text data to a file and maps them to and from AmlParam keys. Load
 * fills the properties from parameter keys, using ANSI as the default encoding and append as the
 * default write mode. Save writes FILE and DATA every time; the other keys are written only when
 * they differ from those defaults or are non-empty. RFile is the checked accessor that throws
 * MissingRequiredParameterException when the file path is blank.
 */
namespace BelveNex.Plugins.File.Binders.File {
    using System;
    using System.Data;
    using Actions;
    using Common.Dataset;
    using Common.Plugins;
    using Binding;

    public class WriteToFileBinder: GenericBinder {
        private const string PEncoding = "ENCODING";
        private const string PFile = "FILE";
        private const string PAppend = "APPEND";
        private const string PMode = "MODE";
        private const string PSource = "SOURCE";
        private const string PDest = "DEST";
        private const string PDataset = "RESULTDATASET";
        private const string PAttrFilter = "ATTRFILTER";
        private const string PDataToWrite = "DATA";
        private const string PResultVariable = "RESULTVARIABLE";

        /// <summary>
        /// REPLACE, EOT, BACKSPACE and NP are carried as plain strings; this binder only stores
        /// them and does not interpret them.
        /// </summary>
        private const string PReplace = "REPLACE";
        private const string PEOT = "EOT";
        private const string PBackspace = "BACKSPACE";
        private const string PNP = "NP";

        private FileModifyType _FileModify;

        public FileModifyType FileModify
        {
            get { return _FileModify; }
            set { _FileModify = value;
                RaisePropertyChanged("FileModify");
            }
        }

        private string _File;

        public string File
        {
            get { return _File; }
            set { _File = value;
                RaisePropertyChanged("File");
            }
        }

        private string _DataToWrite;

        public string DataToWrite
        {
            get { return _DataToWrite; }
            set { _DataToWrite = value; RaisePropertyChanged("DataToWrite"); }
        }

        private FileEncodingType _EncodingType;

        public FileEncodingType EncodingType
        {
            get { return _EncodingType; }
            set { _EncodingType = value; RaisePropertyChanged("EncodingType"); }
        }


        private string _ResultVariable;

        public string ResultVariable
        {
            get { return _ResultVariable; }
            set { _ResultVariable = value; RaisePropertyChanged("ResultVariable"); }
        }

        private string _Replace;

        public string Replace
        {
            get { return _Replace; }
            set { _Replace = value; RaisePropertyChanged("Replace"); }
        }

        private string _EOT;

        public string EOT
        {
            get { return _EOT; }
            // The notification name comes from the PEOT constant, whose text equals the property
            // name; the same holds for NP below, so changing either constant also changes the
            // notified name.
            set { _EOT = value; RaisePropertyChanged(PEOT); }
        }

        private string _Backspace;

        public string Backspace
        {
            get { return _Backspace; }
            set { _Backspace = value; RaisePropertyChanged("Backspace"); }
        }

        private string _NP;

        public string NP
        {
            get { return _NP; }
            set { _NP = value; RaisePropertyChanged(PNP); }
        }


        public string RFile
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.File))
                    throw new MissingRequiredParameterException(PFile);
                return this.File;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            EncodingType = p.GetEnum<FileEncodingType>(PEncoding, FileEncodingType.ANSI, false);
            this.File = p.GetString(PFile);
            DataToWrite = p.GetString(PDataToWrite);
            // Only an APPEND key that is present and false selects Overwrite; a missing APPEND key
            // means Append.
            if (p.Has(PAppend) && !p.GetBoolean(PAppend))
            {
                FileModify = FileModifyType.Overwrite;
            }
            else
            {
                FileModify = FileModifyType.Append;
            }
            ResultVariable = p.GetString(PResultVariable);

            Replace = p.GetString(PReplace);
            EOT = p.GetString(PEOT);
            Backspace = p.GetString(PBackspace);
            NP = p.GetString(PNP);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // FILE and DATA are set unconditionally, even when null or empty.
            p.Set(PFile, File);
            p.Set(PDataToWrite, DataToWrite);

            // ANSI is left out because Load falls back to it when ENCODING is absent.
            if (EncodingType != FileEncodingType.ANSI)
                p.Set(PEncoding, EncodingType);
            // Overwrite is recorded as APPEND "no", and Append writes no key, which matches Load
            // treating a missing APPEND as Append.
            if (FileModify == FileModifyType.Overwrite)
                p.Set(PAppend, "no");
            if (!String.IsNullOrEmpty(ResultVariable))
                p.Set(PResultVariable, ResultVariable);
            // The optional strings are skipped when null or empty, so their keys are simply absent
            // from the saved parameters.
            if (!String.IsNullOrEmpty(Replace))
                p.Set(PReplace, Replace);
            if (!String.IsNullOrEmpty(EOT))
                p.Set(PEOT, EOT);
            if (!String.IsNullOrEmpty(Backspace))
                p.Set(PBackspace, Backspace);
            if (!String.IsNullOrEmpty(NP))
                p.Set(PNP, NP);
        }
    }
}
