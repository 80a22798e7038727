/*
 * Moves the settings of a PDF encryption step between an AmlParam and bindable properties. Both
 * passwords go through the context's Decrypt on Load and its Encrypt on Save, so the parameters
 * hold the encrypted form. The permission group is loaded and saved only when SETPERMISSION is
 * true. That group holds the permission password and the print, change and copy rights. When
 * SETPERMISSION is false, the group is neither read nor written, and those properties keep
 * whatever values they already had. Load falls back to AES256, no print, no change and text copy.
 */
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Action binder for encrypt: the open password, the level and, with SETPERMISSION, the permission password and
    /// what it allows (the values of EncryptionConstruct). Passwords are saved encrypted.
    /// </summary>
    public class EncryptBinder : SessionBinder
    {
        #region Constants

        private const string POpenPassword = "OPENPASSWORD";
        private const string PPermissionPassword = "PERMISSIONPASSWORD";
        private const string PEncryptionLevel = "ENCRYPTIONLEVEL";
        private const string PIsSetPermission = "SETPERMISSION";
        private const string PPrintAllow = "PRINT";
        private const string PChangeAllow = "CHANGE";
        private const string PCopyAllow = "COPY";

        #endregion

        #region Data

        private string _OpenPassword;
        private string _PermissionPassword;
        private EncryptionLevel _EncryptionLevel;
        private bool _IsSetPermission;
        private PrintAllow _PrintAllow;
        private ChangeAllow _ChangeAllow;
        private CopyAllow _CopyAllow;

        #endregion

        #region Properties

        public string OpenPassword
        {
            get { return _OpenPassword; }
            set
            {
                _OpenPassword = value;
                RaisePropertyChanged("OpenPassword");
            }
        }

        public string PermissionPassword
        {
            get { return _PermissionPassword; }
            set
            {
                _PermissionPassword = value;
                RaisePropertyChanged("PermissionPassword");
            }
        }

        public EncryptionLevel EncryptionLevel
        {
            get { return _EncryptionLevel; }
            set
            {
                _EncryptionLevel = value;
                RaisePropertyChanged("EncryptionLevel");
            }
        }

        public bool IsSetPermission
        {
            get { return _IsSetPermission; }
            set
            {
                _IsSetPermission = value;
                RaisePropertyChanged("IsSetPermission");
            }
        }

        public PrintAllow PrintAllow
        {
            get { return _PrintAllow; }
            set
            {
                _PrintAllow = value;
                RaisePropertyChanged("PrintAllow");
            }
        }

        public ChangeAllow ChangeAllow
        {
            get { return _ChangeAllow; }
            set
            {
                _ChangeAllow = value;
                RaisePropertyChanged("ChangeAllow");
            }
        }

        public CopyAllow CopyAllow
        {
            get { return _CopyAllow; }
            set
            {
                _CopyAllow = value;
                RaisePropertyChanged("CopyAllow");
            }
        }

        #endregion

        #region Wrapped Properties

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if property is empty
        /// Password to open the encrypted PDF
        /// </summary>
        public string ROpenPassword
        {
            get
            {
                // Only null throws. Load leaves OpenPassword untouched when OPENPASSWORD is
                // missing or empty, so on a fresh binder that case reaches this throw.
                if (OpenPassword == null)
                    throw new MissingRequiredParameterException(POpenPassword);
                return OpenPassword;
            }
        }

        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            string encrypted = p.GetString(POpenPassword);
            // A missing or empty value skips Decrypt entirely and leaves the property as it was,
            // instead of decrypting an empty string.
            if (!string.IsNullOrEmpty(encrypted))
                OpenPassword = context.Decrypt(encrypted);
            // AES256 is the level used when ENCRYPTIONLEVEL is absent.
            EncryptionLevel = p.GetEnum<EncryptionLevel>(PEncryptionLevel, EncryptionLevel.AES256);
            IsSetPermission = p.GetBoolean(PIsSetPermission, false);
            // The permission keys are read only under this flag. A parameter set with
            // SETPERMISSION false ignores any PRINT, CHANGE, COPY or PERMISSIONPASSWORD it may
            // contain.
            if (IsSetPermission)
            {
                encrypted = p.GetString(PPermissionPassword);
                if (!string.IsNullOrEmpty(encrypted))
                    PermissionPassword = context.Decrypt(encrypted);
                PrintAllow = p.GetEnum<PrintAllow>(PPrintAllow, PrintAllow.None);
                ChangeAllow = p.GetEnum<ChangeAllow>(PChangeAllow, ChangeAllow.None);
                // Copy falls back to Text, while print and change fall back to None.
                CopyAllow = p.GetEnum<CopyAllow>(PCopyAllow, CopyAllow.Text);
            }
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // An empty password is not written at all, which matches Load: Load only decrypts a
            // non-empty value.
            if (!string.IsNullOrEmpty(OpenPassword))
                p.Set(POpenPassword, context.Encrypt(OpenPassword));
            // The level is written even when it equals the AES256 fallback.
            p.Set(PEncryptionLevel, EncryptionLevel, false);
            if (IsSetPermission)
            {
                // SETPERMISSION is written only when true. When false it is omitted, and Load's
                // fallback of false restores the same state.
                p.Set(PIsSetPermission, IsSetPermission);
                if (!string.IsNullOrEmpty(PermissionPassword))
                    p.Set(PPermissionPassword, context.Encrypt(PermissionPassword));
                // Each right is written even when it equals its Load fallback.
                p.Set(PPrintAllow, PrintAllow, false);
                p.Set(PChangeAllow, ChangeAllow, false);
                p.Set(PCopyAllow, CopyAllow, false);
            }
        }

        #endregion
    }
}
