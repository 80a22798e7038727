/*
 * Holds a checksum step's file path, result variable name and hash algorithm, and moves them to
 * and from an AmlParam after the base binder handles its own part. A missing hash type loads as
 * CRC. The RFile and RResultVariable accessors throw MissingRequiredParameterException with the
 * parameter key when their value is null, empty or whitespace.
 */
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Binders.File
{
    public class CalculateFileChecksumBinder : GenericBinder
    {
        private const string PHashType = "HASHTYPE";
        private const string PFile = "FILE";
        private const string PResultVariable = "RESULTVARIABLE";

        private string _File;
        private string _ResultVariable;
        private CheckSumType _ChecksumAlgorithm;

        public string File
        {
            get
            {
                return _File;
            }

            set
            {
                _File = value;
                RaisePropertyChanged("File");
            }
        }
        public string ResultVariable
        {
            get
            {
                return _ResultVariable;
            }

            set
            {
                _ResultVariable = value;
                RaisePropertyChanged("ResultVariable");
            }
        }

        public CheckSumType ChecksumAlgorithm
        {
            get
            {
                return _ChecksumAlgorithm;
            }

            set
            {
                _ChecksumAlgorithm = value;
                RaisePropertyChanged("ChecksumAlgorithm");
            }
        }

        /// <summary>
        /// Blank counts as missing here, unlike checks that only reject null.
        /// </summary>
        public string RFile
		{
            get
            {
                if (string.IsNullOrWhiteSpace(File))
                    throw new MissingRequiredParameterException(PFile);
                return File;
            }
        }
        public string RResultVariable
		{
            get
            {
                if (string.IsNullOrWhiteSpace(ResultVariable))
                    throw new MissingRequiredParameterException(PResultVariable);
                return ResultVariable;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            // CRC is the fallback when no hash type is stored.
            ChecksumAlgorithm = p.GetEnum<CheckSumType>(PHashType, CheckSumType.CRC);
            File = p.GetString(PFile);
            ResultVariable = p.GetString(PResultVariable);
        }

        /// <summary>
        /// All three keys are always written, even when they are empty.
        /// </summary>
        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PFile, File);
            p.Set(PResultVariable, ResultVariable);
            p.Set(PHashType, ChecksumAlgorithm);
        }
    }

  
}
