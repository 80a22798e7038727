/*
 * Options for ending a PDF session: do not save, save, or save as. Parameter strings use
 * underscores, and the trailing comma after SaveAs is legal C#.
 */
using System.Xml.Serialization;
using BelveNex.Plugins.Util;
using AR = BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Actions
{

    public enum PDFEndSessionSaveMini
    {
        [EnumMarkup( ResourceClass=typeof(AR::R), LabelResource=AR::R.EnumLableDoNotSave,Parameter = "do_not_save")]
        DoNotSave,
        [EnumMarkup(ResourceClass = typeof(AR::R), LabelResource = AR::R.EnumLableSave, Parameter = "save")]
        Save,
        [EnumMarkup(ResourceClass = typeof(AR::R), LabelResource = AR::R.EnumLableSaveAs, Parameter = "save_as")]
        SaveAs,
    }
}
