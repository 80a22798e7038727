/*
 * This runs the console entry point from inside the test folder with a relative task path and
 * expects exit code 0.
 */
using System.IO;
using Xunit;

namespace BelveNex.Plugins.File.Tests
{
    /// <summary>The start run as a user runs it, from a folder of their own.</summary>
    public class StartTests : TaskFolder
    {
        [Fact]
        public void TaskGivenByRelativePathIsFound()
        {
            Directory.CreateDirectory(P("tasks"));
            System.IO.File.WriteAllText(P("tasks/one.task"), "<AMFILESYSTEM ACTIVITY=\"touch\" SOURCE=\"a.txt\" />");
            string current = Directory.GetCurrentDirectory();
            // P("") is the test folder itself. The current directory is process-wide, so finally
            // restores it even when Main throws.
            Directory.SetCurrentDirectory(P(""));
            try
            {
                Assert.Equal(0, RunTask.Program.Main(new[] { "tasks/one.task" }));
            }
            finally
            {
                Directory.SetCurrentDirectory(current);
            }
        }
    }
}
