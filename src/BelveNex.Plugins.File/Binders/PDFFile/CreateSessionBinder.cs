/*
 * Moves the settings of a create-PDF-session action between an AmlParam store and bindable
 * properties, in both directions. Load reads the session name and session type first, then reads
 * only the keys that belong to that type: a source path and password for an existing file, or a
 * target path and overwrite flag for a new one. Save follows the same branching, so keys of the
 * other type are not written. The password is held decrypted in memory, passing through
 * context.Decrypt on load and context.Encrypt on save. Setters raise change notifications, and the
 * R-prefixed getters throw when a required value is null.
 */
using System;

using BelveNex.Core;
using BelveNex.Core.Exceptions;
using BelveNex.Core.Binders;
using BelveNex.Core.Helpers;
using BelveNex.Interfaces;
using BelveNex.Plugins.Model;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.Base;


namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Action binder for create session
    /// </summary>
    public class CreateSessionBinder : GenericBinder
    {
        /// <summary>
        /// Keys under which each value is stored in the AmlParam; the R-getters also pass them as
        /// the name of the missing parameter.
        /// </summary>
        private const string PExistingPDF = "SOURCE";
        private const string PNewPDF = "NEWPDF";
        private const string PPDFSessionType = "PDFDOCUMENTFROM";
        private const string PPassword = "PASSWORD";
        private const string PPDFExist = "overwrite";

        private PDFSessionType _PDFSessionType;
        private String _ExistingPDF;
        private String _Password;
        private String _NewPDF;
        private bool _PDFExist;

        public PDFSessionType PDFSessionType
        {
            get { return _PDFSessionType; }
            set
            {
                this._PDFSessionType = value;
                this.RaisePropertyChanged("PDFSessionType");
            }
        }

        public String ExistingPDF
        {
            get { return _ExistingPDF; }
            set
            {
                this._ExistingPDF = value;
                this.RaisePropertyChanged("ExistingPDF");
            }
        }

        public String Password
        {
            get { return _Password; }
            set
            {
                this._Password = value;
                this.RaisePropertyChanged("Password");
            }
        }

        public String NewPDF
        {
            get { return _NewPDF; }
            set
            {
                this._NewPDF = value;
                this.RaisePropertyChanged("NewPDF");
            }
        }

        public bool PDFExist
        {
            get { return _PDFExist; }
            set
            {
                this._PDFExist = value;
                this.RaisePropertyChanged("PDFExist");
            }
        }

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if property is empty
        /// Existing PDF PAth
        /// </summary>
        public String RExistingPDF
        {
            get
            {
                // Only null counts as missing here, so an empty string path is returned as is.
                if (this.ExistingPDF == null)
                    throw new MissingRequiredParameterException(CreateSessionBinder.PExistingPDF);
                return this.ExistingPDF;
            }
        }

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if property is empty
        /// New PDF Path
        /// </summary>
        public String RNewPDF
        {
            get
            {
                if (this.NewPDF == null)
                    throw new MissingRequiredParameterException(CreateSessionBinder.PNewPDF);
                return this.NewPDF;
            }
        }

        #region minimal implementation
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // The session name is read through the action info helper rather than through a key of
            // this binder.
            this.SessionName = context.Info.Action.GetSessionName(p);
            // The type is read before the branches below because it decides which other keys are
            // read at all.
            this.PDFSessionType = p.GetEnum<PDFSessionType>(PPDFSessionType, false);

            // Fields of the type that is not selected are not cleared and keep whatever values
            // they held before this Load.
            if (PDFSessionType == PDFSessionType.ExistingFile)
            {
                ExistingPDF = p.GetString(CreateSessionBinder.PExistingPDF);
                String encrypted = p.GetString(CreateSessionBinder.PPassword);
                // A null or empty stored value skips Decrypt, so Password keeps its previous
                // value.
                if (!String.IsNullOrEmpty(encrypted))
                    this.Password = context.Decrypt(encrypted);
            }
            if (PDFSessionType == PDFSessionType.NewFile)
            {
                this.NewPDF = p.GetString(CreateSessionBinder.PNewPDF);
                this.PDFExist = p.GetBoolean(CreateSessionBinder.PPDFExist);
            }
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            context.Info.Action.SetSessionName(p, this.SessionName);
            p.Set(PPDFSessionType, this.PDFSessionType, false);

            // Only the keys of the current type are written, mirroring Load.
            if (PDFSessionType == PDFSessionType.ExistingFile)
            {
                p.Set(CreateSessionBinder.PExistingPDF, this.ExistingPDF);
                // No password key is written when Password is null or empty, which matches the
                // empty check that skips decryption in Load.
                if (!String.IsNullOrEmpty(Password))
                    p.Set(CreateSessionBinder.PPassword, context.Encrypt(this.Password));
            }
            if (PDFSessionType == PDFSessionType.NewFile)
            {
                p.Set(CreateSessionBinder.PNewPDF, this.NewPDF);
                p.Set(CreateSessionBinder.PPDFExist, this.PDFExist);
            }
        }
        #endregion
    }
}
