/*
 * Internal pair of compress and decompress calls, each given TypeConfig and a context.
 */
using BelveNex.Plugins.File.Constructs;

namespace BelveNex.Plugins.File.Core
{
    interface ICompression
    {
        void compress(TypeConfig args, IRuntimeContext context);
        void decompress(TypeConfig args, IRuntimeContext context);
    }
}
