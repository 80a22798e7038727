/*
 * Three-state choice for an attribute: leave it, turn it on, or turn it off. Each carries an R
 * label key and an unseparated lowercase Parameter.
 */
using System.Xml.Serialization;
using BelveNex.Plugins.Util;
using AR= BelveNex.Resources.Plugins.File;
namespace BelveNex.Plugins.File.Actions
{

    public enum SetAttrTypes
    {
        [EnumMarkup( ResourceClass=typeof(AR::R),LabelResource=AR::R.EnumLabelDoNotModify, Parameter="donotmodify")]
        DoNotModify,
        [EnumMarkup(ResourceClass = typeof(AR::R), LabelResource = AR::R.EnumLabelTurnOn, Parameter="turnon")]
        TurnOn,
        [EnumMarkup( ResourceClass=typeof(AR::R),LabelResource=AR::R.EnumLabelTurnOff,  Parameter="turnoff")]
        TurnOff
    }
}
