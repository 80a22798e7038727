// Stand-in for WPF's System.Windows.Media.DoubleCollection (a list of doubles), the one WPF type that CompressBinder holds.
using System.Collections.Generic;

namespace System.Windows.Media
{
    public class DoubleCollection : List<double>
    {
    }
}
