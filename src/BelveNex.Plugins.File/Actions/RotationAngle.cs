/*
 * Lists page rotation options, each tagged with a label resource and a parameter string.
 */
namespace BelveNex.Plugins.File.Actions
{
    using BelveNex.Plugins.Util;
    using BelveNex.Resources.Plugins.File;
    using System.Xml.Serialization;

    /// <summary>
    /// Integer values follow declaration order, so Rotate180 casts to 2, not 180; only the
    /// Parameter strings hold the degree text.
    /// </summary>
    public enum RotationAngle
    {
        [EnumMarkup( ResourceClass=typeof(R),LabelResource=R.EnumLableNone,  Parameter="none")]
        None,
        [EnumMarkup( ResourceClass=typeof(R),LabelResource=R.EnumLableRotate90, Parameter="90")]
        Rotate90,
        [EnumMarkup( ResourceClass=typeof(R), LabelResource=R.EnumLableRotate180, Parameter="180")]
        Rotate180,
        [EnumMarkup( ResourceClass=typeof(R), LabelResource=R.EnumLableRotate270, Parameter="270")]
        Rotate270
    }
}
