/*
 * Whether a PDF session works on an existing file or a new file; the Parameter strings are
 * "existing_file" and "new_file".
 */
namespace BelveNex.Plugins.File.Actions
{
    using BelveNex.Resources.Plugins.File;
    using BelveNex.Plugins.Util;
    using System.Xml.Serialization;

    public enum PDFSessionType
    {
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = R.EnumLableExistingFile, Parameter = "existing_file")]
        ExistingFile,
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = R.EnumLableNewFile, Parameter = "new_file")]
        NewFile
    }
}
