/*
 * Settings object for PDF encryption: an open password, a permission password, an encryption
 * level, a flag for applying permissions, and print, change and copy allowance values, all as
 * unchecked get/set properties.
 */
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Constructs
{
    public class EncryptionConstruct
    {
        private string _openPassword;
        private string _permissionPassword;
        private EncryptionLevel _encryptionlevel;
        private bool _isSetPermission;
        private PrintAllow _printAllow;
        private ChangeAllow _changeAllow;
        private CopyAllow _copyAllow;

        public string OpenPassword
        {
            get { return _openPassword; }
            set { _openPassword = value; }
        }

        public string PermissionPassword
        {
            get { return _permissionPassword; }
            set { _permissionPassword = value; }
        }

        public EncryptionLevel EncryptionLevel
        {
            get { return _encryptionlevel; }
            set { _encryptionlevel = value; }
        }

        /// <summary>
        /// The three allowance properties are stored whatever this flag holds; the class does not
        /// tie them together.
        /// </summary>
        public bool IsSetPermission
        {
            get { return _isSetPermission; }
            set { _isSetPermission = value; }
        }

        public PrintAllow PrintAllow
        {
            get { return _printAllow; }
            set { _printAllow = value; }
        }

        public ChangeAllow ChangeAllow
        {
            get { return _changeAllow; }
            set { _changeAllow = value; }
        }

        public CopyAllow CopyAllow
        {
            get { return _copyAllow; }
            set { _copyAllow = value; }
        }

        /// <summary>
        /// Leaves both passwords null and every enum at its zero value.
        /// </summary>
        public EncryptionConstruct()
        {
            
        }
    }
}
