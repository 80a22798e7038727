/*
 * Holds the settings of the archive verification step: archive path, compression type, optional
 * password, and the variable and dataset that receive the result. Load reads them from an
 * AmlParam, and Save writes them back. Both pass the password through the IContext to decrypt or
 * encrypt it, and Save removes keys whose values are blank. Setting Type refreshes ipassword from
 * that compression type's configuration. The R-prefixed getters hand values to run-time code and
 * throw MissingRequiredParameterException when a value is null.
 */
using BelveNex.Utilities;
using BelveNex.Utilities.UI;
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI.Controls;
using System;
using System.Windows;
using BelveNex.Core;
using BelveNex.Plugins;
using BelveNex.Core.Attributes;
using R = BelveNex.Resources.Plugins.File.R;
using BelveNex.Plugins.File.Constructs;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Binders.Compression
{
    public class VerifyBinder : GenericBinder
    {
        #region Constants

        //normal param constants
        private const string PArchiveFile = "ARCHIVEFILE";
        private const string PCompressionType = "TYPE";
        private const string PPassword = "PASSWORD";
        /// <summary>
        /// Public because VerifyActivity checks these keys on the raw parameters when neither
        /// result target holds a value.
        /// </summary>
        public const string PResultVariable = "RESULTVARIABLE";
        public const string PResultDataset = "RESULTDATASET";

        #endregion


        #region Private Members

        private String _ArchiveFile;
        private CompressionTypes _Type;
        private String _ResultVariable;
        private String _ResultDataset;
        /// <summary>
        /// Whether the current compression type is configured to take a password. It is filled by
        /// LoadPreCondition through the Type setter, not read by Load.
        /// </summary>
        private bool _ipassword;
        private String _Password;
        
        

        #endregion

        #region Binding Properties


        #region PreConditional
        /// <summary>
        /// Builds a fresh FormatInfo on each call, looks up the current Type in its dic, and copies
        /// that type's ipassword setting into this binder.
        /// </summary>
        private void LoadPreCondition()
        {
            FormatInfo formatinfo = new FormatInfo();
            TypeConfig aTypeConfig = formatinfo.dic[this.Type];
            this.ipassword = aTypeConfig.ipassword;
        }
        #endregion


        public String ArchiveFile
        {
            get { return this._ArchiveFile; }
            set
            {
                this._ArchiveFile = value;
                RaisePropertyChanged("ArchiveFile");
            }
        }

        public CompressionTypes Type
        {
            get { return this._Type; }
            set
            {
                this._Type = value;
                // Runs before the Type notification, so ipassword and its own change notice are
                // already updated when listeners hear of the new Type.
                LoadPreCondition();
                RaisePropertyChanged("Type");
            }
        }

        public String ResultVariable
        {
            get { return this._ResultVariable; }
            set
            {
                this._ResultVariable = value;
                RaisePropertyChanged("ResultVariable");
            }
        }

        public String ResultDataset
        {
            get { return this._ResultDataset; }
            set
            {
                this._ResultDataset = value;
                RaisePropertyChanged("ResultDataset");
            }
        }

        
        public bool ipassword
        {
            get { return _ipassword; }
            set
            {
                _ipassword = value;
                RaisePropertyChanged("ipassword");
            }
        }

        public String Password
        {
            get { return this._Password; }
            set
            {
                this._Password = value;
                RaisePropertyChanged("Password");
            }
        }
        #endregion

        #region Runtime Getters

        public String RArchiveFile
        {
            get
            {
                // Only null counts as missing; an empty string is returned as is.
                if (ArchiveFile == null) throw new MissingRequiredParameterException(PArchiveFile);
                return this.ArchiveFile;
            }
        }
        public String RResultVariable
        {
            get
            {
                // As with RArchiveFile, a null value throws while an empty one passes; Load
                // defaults this value to an empty string.
                if (this.ResultVariable == null) throw new MissingRequiredParameterException(PResultVariable);
                return this.ResultVariable;
            }
        }

        public String RResultDataset
        {
            get
            {
                if (this.ResultDataset == null) throw new MissingRequiredParameterException(PResultDataset);
                return this.ResultDataset;
            }
        }

        #endregion Runtime Getters

        #region Binder Methods
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            this.ArchiveFile = p.GetString(VerifyBinder.PArchiveFile);
            // The result targets default to an empty string when their keys are absent, whereas
            // ArchiveFile is read without a default.
            this.ResultVariable = p.GetString(VerifyBinder.PResultVariable,String.Empty);
            this.ResultDataset = p.GetString(VerifyBinder.PResultDataset,String.Empty);
            // Type is assigned after the plain string values; its setter runs LoadPreCondition,
            // which sets ipassword for the loaded type.
            this.Type = p.GetEnum<CompressionTypes>(VerifyBinder.PCompressionType);
            
            // The password is read only when a context exists to decrypt it and the stored
            // ciphertext is non-empty; otherwise Password keeps its current value.
            if (context != null && !string.IsNullOrEmpty(p.GetString(VerifyBinder.PPassword)))
            {
                try
                {
                    string ciphertext = p.GetString(VerifyBinder.PPassword);
                    this.Password = context.Decrypt(ciphertext);
                }
                catch (DecryptionException)
                {
                    // A ciphertext that fails to decrypt leaves an empty password, so a later Save
                    // unsets PASSWORD instead of writing it again.
                    this.Password = "";
                }
            }
        }
        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PArchiveFile, this.ArchiveFile);
            // Blank result targets are unset rather than written, so a key left from an earlier
            // save is removed; VerifyActivity's key checks see this result.
            if (!String.IsNullOrWhiteSpace(this.ResultVariable)) p.Set(PResultVariable, this.ResultVariable);
            else p.Unset(PResultVariable);
            if (!String.IsNullOrWhiteSpace(this.ResultDataset)) p.Set(PResultDataset, this.ResultDataset);
            else p.Unset(PResultDataset);
            p.Set(VerifyBinder.PCompressionType, this.Type, false);
            // Only a non-empty password is encrypted through the context and stored. An encryption
            // failure is rethrown to the caller, and an empty password unsets the key.
            if (!string.IsNullOrEmpty(this.Password))
            {
                try
                {
                    string ciphertext = context.Encrypt(Password);
                    p.Set(VerifyBinder.PPassword, ciphertext);
                }
                catch (EncryptionException)
                {
                    // in theory this shouldn't happen
                    throw;
                }
            }
            else p.Unset(VerifyBinder.PPassword);

        }

        /// <summary>
        /// True when at least one result target is non-blank. VerifyActivity uses it to choose
        /// between describing the step from the binder values and from the raw keys.
        /// </summary>
        public bool IsRequiredParameterFilled
        {
            get
            {
                return   !String.IsNullOrWhiteSpace(this.ResultVariable) || !String.IsNullOrWhiteSpace(this.ResultDataset) ;
            }
        }

        #endregion Loading and saving
    }
}
