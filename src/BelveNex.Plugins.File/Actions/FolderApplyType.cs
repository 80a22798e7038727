namespace BelveNex.Plugins.File.Actions
{
	using System.Xml.Serialization;
	using FolderCopy =  global::BelveNex.Resources.Plugins.File.Folder.Copy;
	
	public enum FolderApplyType
	{
		FolderOnly,	
		Recursive
	}
}
