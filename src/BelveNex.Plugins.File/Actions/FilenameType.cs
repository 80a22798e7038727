/*
 * Two plain choices, Original or Different, with no EnumMarkup attributes.
 */
namespace BelveNex.Plugins.File.Actions
{
	public enum FilenameType
	{
		Original,
		Different
	}
}
