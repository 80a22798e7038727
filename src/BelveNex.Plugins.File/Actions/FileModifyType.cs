/*
 * Plain enum with Overwrite as 0 and Append as 1, and no markup.
 */
namespace BelveNex.Plugins.File.Actions
{
    public enum FileModifyType
    {
        Overwrite,
        Append
    }
}
