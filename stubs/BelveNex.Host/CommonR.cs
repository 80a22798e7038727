// Stand-in for the BelveNex host: the shared resource strings of the plug-ins.
namespace BelveNex.Resources.Plugins.Common
{
    public static class R
    {
        public const string ExcludeMask = " Exclude files matching {0}.";
        public const string IncludeSubFolder = " Include subfolders.";
        public const string MatchCase = " Match case.";
        public const string OnlyIfExistAtDest = " Only if it exists at the destination.";
        public const string OnlyIfHidden = " Overwrite hidden files.";
        public const string OnlyIfNew = " Only if newer.";
        public const string OnlyIfNewerThan = " Only if newer than {0}.";
        public const string OnlyIfOlderThan = " Only if older than {0}.";
        public const string Overwrite = " Overwrite existing files.";
        public const string OverwriteReadOnly = " Overwrite read-only files.";
        public const string PreserverFolder = " Keep the folder structure.";
        public const string ResetArchieve = " Turn off the archive attribute.";
    }
}
