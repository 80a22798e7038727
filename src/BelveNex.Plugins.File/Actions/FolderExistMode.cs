/*
 * Two folder-existence conditions, Exist and NotExist; NotExist's Parameter uses an underscore,
 * "not_exist", unlike the member name.
 */
namespace BelveNex.Plugins.File.Actions
{
	using System.Xml.Serialization;
	using BelveNex.Plugins.Util;
	using BelveNex.Resources.Plugins.File;
	
	public enum FolderExistMode
	{
        [EnumMarkup( ResourceClass=typeof(R),LabelResource=R.EnumLabelFolderExist,  Parameter="exist")]
		Exist,
        [EnumMarkup( ResourceClass=typeof(R),LabelResource=R.EnumLabelFolderNotExist,  Parameter="not_exist")]
		NotExist
	}
}
