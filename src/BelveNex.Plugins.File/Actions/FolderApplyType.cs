/*
 * Selects FolderOnly or Recursive application, with no EnumMarkup attributes attached.
 */
namespace BelveNex.Plugins.File.Actions
{
	using System.Xml.Serialization;
	
	public enum FolderApplyType
	{
		FolderOnly,	
		Recursive
	}
}
