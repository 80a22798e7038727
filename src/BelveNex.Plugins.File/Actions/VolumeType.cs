/*
 * Chooses one volume or all volumes; no EnumMarkup attributes.
 */
namespace BelveNex.Plugins.File.Actions
{
    public enum VolumeType
    {
        OneVolume,
        AllVolumes
    }
}
