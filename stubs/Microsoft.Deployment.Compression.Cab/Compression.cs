// Stand-in for WiX DTF Microsoft.Deployment.Compression (not served): the level enum and progress args that CompClient names.
using System;

namespace Microsoft.Deployment.Compression
{
    public enum CompressionLevel { None = 0, Min = 1, Normal = 6, Max = 10 }

    public class ArchiveProgressEventArgs : EventArgs { }
}
