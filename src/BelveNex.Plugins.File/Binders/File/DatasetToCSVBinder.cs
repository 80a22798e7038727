/*
 * Holds the settings of a step that writes a dataset to a CSV file: the destination path, the
 * dataset name, the header-row flag, the delimiter and the overwrite flag. The DELIMITER key holds
 * either a delimiter enum name or custom delimiter text, and Load tells the two apart by reading
 * the key both as an enum and as a string. Comma is the default and is not written.
 */
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Binders.File
{
    public class DatasetToCSVBinder : GenericBinder
    {
        /// <summary>
        /// Source holds the destination file path and is stored under the DESTINATION key.
        /// </summary>
        private const string PSource = "DESTINATION";
        private const string PDataset = "RESULTDATASET";
        private const string PIsRowHeader = "INCLUDECOLUMNNAMES";
        private const string PDelimiter = "DELIMITER";
        private const string PFileExist = "overwrite";

        private string _Source;
        private string _Dataset;
        private bool _FileExist;
        /// <summary>
        /// Column names are written by default, which matches the true fallback used in Load.
        /// </summary>
        private bool _IsRowHeader = true;
        private CSVDelimiters _Delimiter;
        private string _CustomDelimiter;

        public string Source
        {
            get
            {
                return _Source;
            }

            set
            {
                _Source = value;
                RaisePropertyChanged("Source");
            }
        }
        public string Dataset
        {
            get
            {
                return _Dataset;
            }

            set
            {
                _Dataset = value;
                RaisePropertyChanged("Dataset");
            }
        }
        public bool FileExist
		{
            get
            {
                return _FileExist;
            }

            set
            {
                _FileExist = value;
                RaisePropertyChanged("FileExist");
            }
        }

        public bool IsRowHeader
        {
            get
            {
                return _IsRowHeader;
            }

            set
            {
                _IsRowHeader = value;
                RaisePropertyChanged("IsRowHeader");
            }
        }

        public CSVDelimiters Delimiter
        {
            get
            {
                return _Delimiter;
            }

            set
            {
                _Delimiter = value;
                RaisePropertyChanged("Delimiter");
            }
        }

        public string CustomDelimiter
        {
            get
            {
                return _CustomDelimiter;
            }

            set
            {
                _CustomDelimiter = value;
                RaisePropertyChanged("CustomDelimiter");
            }
        }

        public string RSource
		{
            get
            {
                if (string.IsNullOrWhiteSpace(Source))
                    throw new MissingRequiredParameterException(PSource);
                return Source;
            }
        }
        public string RDataset
		{
            get
            {
                if (string.IsNullOrWhiteSpace(Dataset))
                    throw new MissingRequiredParameterException(PDataset);
                return Dataset;
            }
        }
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            Source = p.GetString(PSource);
            Dataset = p.GetString(PDataset);
            IsRowHeader = p.GetBoolean(PIsRowHeader, true);
            Delimiter = p.GetEnum<CSVDelimiters>(PDelimiter, CSVDelimiters.Comma);
            
            // The same key is read again as plain text, because it may hold custom delimiter text
            // instead of an enum name.
            string customDelimiter = p.GetString(PDelimiter);

            // A Comma or Custom result together with non-empty stored text is taken as a custom
            // delimiter, with that text as its value; other enum results keep their value.
            if ((Delimiter == CSVDelimiters.Comma || Delimiter == CSVDelimiters.Custom) && !string.IsNullOrEmpty(customDelimiter))
            {
                Delimiter = CSVDelimiters.Custom;
                CustomDelimiter = customDelimiter;
            }
            FileExist = p.GetBoolean(PFileExist);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PSource, Source);
            p.Set(PDataset, Dataset);
            p.Set(PIsRowHeader, IsRowHeader, true);

            // Comma is omitted because Load falls back to it.
            if (Delimiter != CSVDelimiters.Comma)
            {
                p.Set(PDelimiter, Delimiter);
            }
            // For Custom, the same key is written again with the delimiter text, and that text is
            // what Load's string check turns back into Custom.
            if (Delimiter == CSVDelimiters.Custom)
            {
                p.Set(PDelimiter, CustomDelimiter);
            }
            
            // The overwrite flag is always saved, under the lowercase key "overwrite".
            p.Set(PFileExist, FileExist);
        }
    }

  
}
