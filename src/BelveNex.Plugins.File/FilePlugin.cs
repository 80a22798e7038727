using BelveNex.Plugins.File.Actions;
using BelveNex.Resources.Plugins.File;


namespace BelveNex.Plugins.File
{
    /// <summary>
    /// Application Plug-in to Perform File operation.
    /// </summary>
    /// 

    public class FilePlugin : PluginInfo
    {
        /// <summary>
        /// Plug-in Group which will Display in the Palatte Window.
        /// </summary>
        public override string Group
        {
            get
            {
                // The palette group name is read from the plugin's resource class, not from fixed
                // text.
                return R.PluginGroup;
            }
        }
    }
}
