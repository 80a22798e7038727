/*
 * Lists five image formats, JPEG, PNG, BMP, TIFF and GIF, each mapped to an R label key and a
 * lowercase Parameter name.
 */
namespace BelveNex.Plugins.File.Actions
{
    using System.Xml.Serialization;
    using BelveNex.Plugins.Util;
    using BelveNex.Resources.Plugins.File;

    /// <summary>
    /// Values run 0 to 4 in declared order; appending keeps existing numbers stable.
    /// </summary>
    public enum ImageFormate
    {
        [EnumMarkup( ResourceClass=typeof(R), LabelResource=R.EnumLableJPEG,  Parameter="jpeg")]
        JPEG,
        [EnumMarkup( ResourceClass=typeof(R),LabelResource=R.EnumLablePNG,  Parameter="png")]
        PNG,
        [EnumMarkup( ResourceClass=typeof(R),LabelResource=R.EnumLableBMP,  Parameter="bmp")]
        BMP,
        [EnumMarkup( ResourceClass=typeof(R), LabelResource=R.EnumLableTIFF, Parameter="tiff")]
        TIFF,
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = R.EnumLableGIF, Parameter = "gif")]
        GIF
    }
}
