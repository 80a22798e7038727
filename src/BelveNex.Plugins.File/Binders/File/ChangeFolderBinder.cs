/*
 * Holds the folder for a change-folder step, loading and saving it under the FOLDER key, and
 * throws MissingRequiredParameterException from RFolder when it is blank.
 */
namespace BelveNex.Plugins.File.Binders.File
{
    public class ChangeFolderBinder : GenericBinder
    {
        private const string PFolder = "FOLDER";
        private string _Folder;

        public string Folder
        {
            get
            {
                return _Folder;
            }

            set
            {
                _Folder = value;
                RaisePropertyChanged("Folder");
            }
        }


        public string RFolder
		{
            get
            {
                if (string.IsNullOrWhiteSpace(Folder))
                    throw new MissingRequiredParameterException(PFolder);
                return Folder;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            // A blank stored value leaves Folder unchanged instead of clearing it.
            if (!string.IsNullOrWhiteSpace(p.GetString(PFolder)))
                Folder = p.GetString(PFolder);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PFolder, Folder);
        }
    }
}
