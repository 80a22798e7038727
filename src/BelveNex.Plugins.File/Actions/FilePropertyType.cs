/*
 * Lists the file and folder properties a caller can pick, each tagged through EnumMarkup with a
 * label key from R and a lowercase Parameter string.
 */
namespace BelveNex.Plugins.File.Actions
{
	using System.Xml.Serialization;
    using BelveNex.Resources.Plugins.File;
    using BelveNex.Plugins.Util;
	
	/// <summary>
	/// Members have no explicit values, so they number from 0 in declared order; inserting or
	/// reordering members changes the integer each name maps to.
	/// </summary>
	public enum FilePropertyType
	{
        //File Properties 
        [EnumMarkup( ResourceClass=typeof(R), LabelResource=R.EnumLabelFullName,  Parameter="fullname")]
        FullName,
        [EnumMarkup(ResourceClass = typeof(R),LabelResource=R.EnumLabelParent, Parameter = "parent")]
        Parent,
        [EnumMarkup( ResourceClass=typeof(R),LabelResource=R.EnumLabelFileName, Parameter = "filename")]
        FileName,
        [EnumMarkup( ResourceClass=typeof(R),LabelResource=R.EnumLabelExtension, Parameter = "extension")]
        Extension,
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = R.EnumLabelSize, Parameter = "size")]
        Size,
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = R.EnumLabelIsReadOnly, Parameter = "isreadonly")]
        IsReadOnly,
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = R.EnumLabelCreationTime, Parameter = "creationtime")]
        CreationTime,
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = R.EnumLabelLastAccessTime, Parameter = "lastaccesstime")]
        LastAccessTime,
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = R.EnumLabelLastWriteTime, Parameter = "lastwritetime")]
        LastWriteTime,
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = R.EnumLabelAttributes, Parameter = "attributes")]
        Attributes,
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = R.EnumLabelIsDirectory, Parameter = "isdirectory")]
        IsDirectory
	}
}
