/*
 * Names fixed piece sizes, from floppy disk through CD and DVD kinds, plus Other; each member
 * carries an R label key and a Parameter string.
 */
namespace BelveNex.Plugins.File.Actions
{
    using BelveNex.Plugins.Util;
	using System.Xml.Serialization;
	using BelveNex.Resources.Plugins.File;
	
	public enum FileSplitPieceSizeType
	{
		[EnumMarkup(ResourceClass=typeof(R), LabelResource=R.EnumLabelFloppyDisk, Parameter = "floppy")]
		FloppyDisk,
        /// <summary>
        /// The CD members' Parameter strings carry a minute count, "cdr74min" and "cdr80min", which
        /// the member names shorten.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = R.EnumLabelCDR74, Parameter = "cdr74min")]
		CDR74,
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = R.EnumLabelCDR80, Parameter = "cdr80min")]
		CDR80,
        [EnumMarkup(ResourceClass=typeof(R), LabelResource=R.EnumLabelDVDSingleLayer, Parameter = "dvdsinglelayer")]
		DVDSingleLayer,
        [EnumMarkup( ResourceClass=typeof(R),LabelResource=R.EnumLabelDVDDoubleLayer, Parameter = "dvddoublelayer")]
		DVDDoubleLayer,
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = R.EnumLabelOther, Parameter = "other")]
		Other
	}
}
