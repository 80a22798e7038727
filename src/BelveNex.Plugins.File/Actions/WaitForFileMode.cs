/*
 * Conditions to wait on: a file appearing, disappearing, or changing. Each member has an R label
 * key and a lowercase Parameter, with "not_exist" using an underscore.
 */
namespace BelveNex.Plugins.File.Actions
{
    using BelveNex.Plugins.Util;
    using BelveNex.Resources.Plugins.File;
    using System.Xml.Serialization;

    public enum WaitForFileMode
    {
        [EnumMarkup( ResourceClass=typeof(R),LabelResource=R.EnumLabelFileExist,  Parameter="exist")]
        Exist,
        [EnumMarkup( ResourceClass=typeof(R), LabelResource=R.EnumLabelFileNotExist, Parameter="not_exist")]
        NotExist,
        [EnumMarkup( ResourceClass=typeof(R), LabelResource=R.EnumLabelFileChanged, Parameter="changed")]
        Changed
    }
}
