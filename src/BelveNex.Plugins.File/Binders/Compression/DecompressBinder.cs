/*
 * Holds the settings of an archive-extraction step and moves them to and from an AmlParam under
 * fixed keys. Load reads the archive path, destination, compression type, an encrypted password,
 * and the overwrite, folder-structure and exclusion settings. Save writes them back and encrypts
 * the password through the context. Setting Type looks up that type's configuration and updates
 * ipassword, so the password flag follows whichever type was assigned last. RArchiveFile and
 * RDestination return the same values as ArchiveFile and Destination but throw when those are
 * null.
 */
using System;
using System.Text;

using BelveNex.Plugins;
using BelveNex.Plugins.File;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Constructs;

namespace BelveNex.Plugins.File.Binders.Compression
{
    public class DecompressBinder : GenericBinder
    {
        /// <summary>
        /// Keys under which the values are stored in the AmlParam; Load and Save must use the same
        /// key for each value or the value is lost on a round trip.
        /// </summary>
        private const string ParamArchiveFile = "ARCHIVEFILE";
        private const string ParamDestination = "DESTINATION";
        private const string ParamCompressionType = "TYPE";
        private const string ParamPassword = "PASSWORD";

        public const string PExcludeMask = "EXCLUDE";
        public const string PExcludeRegularExpression = "RE";
        public const string POverwriteIfExist = "OVERWRITE";
        public const string PPreserveFolderStructure = "CREATEFOLDERS";


        string _ArchiveFile;
        string _Destination;
        CompressionTypes _Type;
        string _ExcludeMask;
        bool _ExcludeRegularExpression;

        bool _PreserveFolderStructure;
        bool _OverwriteIfExist;

        /// <summary>
        /// Whether the current compression type takes a password. LoadPreCondition copies it from
        /// that type's TypeConfig; it is not loaded from the parameters.
        /// </summary>
        bool _ipassword;

        string _Password;

        bool _bAppend;
        bool _bSubfolder;
        bool _bOverwrite;
        string _Mask;
        bool _bFolderStruct;

        /// <summary>
        /// Reads the configuration for the current Type from a new FormatInfo's dic and copies its
        /// ipassword flag. It assigns through the ipassword property, so a change notification is
        /// raised as well.
        /// </summary>
        private void LoadPreCondition()
        {
            FormatInfo fi = new FormatInfo();
            TypeConfig tc = fi.dic[Type];
            ipassword = tc.ipassword;
        }

        public string ArchiveFile
        {
            get { return _ArchiveFile; }
            set { _ArchiveFile = value; RaisePropertyChanged("ArchiveFile"); }
        }

        public string Destination
        {
            get { return _Destination; }
            set { _Destination = value; RaisePropertyChanged("Destination"); }
        }

        public CompressionTypes Type
        {
            get { return _Type; }
            // LoadPreCondition runs before the notification, so listeners of Type already see the
            // matching ipassword.
            set { _Type = value; LoadPreCondition(); RaisePropertyChanged("Type"); }
        }

        public string ExcludeMask
        {
            get { return _ExcludeMask; }
            set { _ExcludeMask = value; RaisePropertyChanged("ExcludeMask"); }
        }

        public bool ExcludeRegularExpression
        {
            get { return _ExcludeRegularExpression; }
            set { _ExcludeRegularExpression = value; RaisePropertyChanged("ExcludeRegularExpression"); }
        }

        public bool PreserveFolderStructure
        {
            get { return _PreserveFolderStructure; }
            set { _PreserveFolderStructure = value; }
        }

        public bool OverwriteIfExist
        {
            get { return _OverwriteIfExist; }
            set { _OverwriteIfExist = value; }
        }

        public bool ipassword
        {
            get { return _ipassword; }
            set { _ipassword = value; RaisePropertyChanged("ipassword"); }
        }

        public string Password
        {
            get { return _Password; }
            set { _Password = value; RaisePropertyChanged("Password"); }
        }

        public bool bAppend
        {
            get { return _bAppend; }
            set { _bAppend = value; }
        }

        public bool bSubfolder
        {
            get { return _bSubfolder; }
            set { _bSubfolder = value; }
        }

        public bool bOverwrite
        {
            get { return _bOverwrite; }
            set { _bOverwrite = value; }
        }

        public string Mask
        {
            get { return _Mask; }
            set { _Mask = value; }
        }

        public bool bFolderStruct
        {
            get { return _bFolderStruct; }
            set { _bFolderStruct = value; }
        }

        /// <summary>
        /// Required - The extraction destination.
        /// </summary>
        public string RDestination
        {
            get
            {
                // Only null counts as missing here; an empty string is returned as is.
                if (Destination == null) throw new MissingRequiredParameterException(ParamDestination);
                return Destination;
            }
        }

        /// <summary>
        /// Required - The archive file path.
        /// </summary>
        public string RArchiveFile
        {
            get
            {
                if (ArchiveFile == null) throw new MissingRequiredParameterException(ParamArchiveFile);
                return ArchiveFile;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            //load all properties related to this action
            ArchiveFile = p.GetString(ParamArchiveFile);
            Destination = p.GetString(ParamDestination);
            // Type is set before the password is read, which also refreshes ipassword for the
            // loaded type.
            Type = p.GetEnum<CompressionTypes>(ParamCompressionType, false);
            // The password is read only when there is a context to decrypt it and the stored value
            // is non-empty; otherwise Password keeps what it held before Load.
            if (context != null && !string.IsNullOrEmpty(p.GetString(ParamPassword)))
            {
                try
                {
                    string lPassword = p.GetString(ParamPassword);
                    Password = context.Decrypt(lPassword);
                }
                catch (DecryptionException)
                {
                    // A value that fails to decrypt becomes an empty Password, so a later Save
                    // writes no password key at all.
                    Password = "";
                }
            }
            OverwriteIfExist = p.GetBoolean(POverwriteIfExist);
            PreserveFolderStructure = p.GetBoolean(PPreserveFolderStructure, true);
            ExcludeMask = p.GetString(PExcludeMask);
            // The regular-expression flag is read only when a mask exists. With no mask it keeps
            // its earlier value, which matches Save, where both keys are written only together.
            if (!string.IsNullOrEmpty(ExcludeMask))
                ExcludeRegularExpression = p.GetBoolean(PExcludeRegularExpression);
        }

        public override void Save(AmlParam p, IContext context)
        {
            //save all properties related to this action
            p.Set(ParamArchiveFile, ArchiveFile);
            p.Set(ParamDestination, Destination);
            p.Set(ParamCompressionType, Type, false);
            // A null or empty Password writes nothing. A non-empty one is stored only in encrypted
            // form, and an EncryptionException reaches the caller.
            if (!string.IsNullOrEmpty(Password))
            {
                try
                {
                    p.Set(ParamPassword, context.Encrypt(Password));
                }
                catch (EncryptionException) { throw; }
            }
            p.Set(POverwriteIfExist, OverwriteIfExist);
            p.Set(PPreserveFolderStructure, PreserveFolderStructure, true);
            if (!string.IsNullOrEmpty(ExcludeMask))
            {
                p.Set(PExcludeMask, ExcludeMask);
                p.Set(PExcludeRegularExpression, ExcludeRegularExpression);
            }
        }
    }
}
