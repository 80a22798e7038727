using System;
using System.IO;
using BelveNex.Plugins;
using BelveNex.Plugins.File;
using BelveNex.Plugins.File.Binders.Compression;
using BelveNex.Plugins.File.Core;
using BelveNex.Plugins.File.Utility;

namespace RunTask
{
    /// <summary>
    /// Plays the host's part for a task file: one AML step a line; each is loaded, described, saved back and, for
    /// the actions whose work the plug-in holds itself, run.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string task = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "sample.task");
            Directory.SetCurrentDirectory(Path.GetDirectoryName(Path.GetFullPath(task)));
            PluginHost host = new PluginHost(typeof(FilePlugin).Assembly);
            RuntimeContext runtime = new RuntimeContext();
            int failed = 0;
            foreach (string line in System.IO.File.ReadAllLines(task))
            {
                if (string.IsNullOrWhiteSpace(line) || line.TrimStart().StartsWith("#"))
                    continue;
                try
                {
                    PluginHost.Step step = host.Load(line);
                    Console.WriteLine("step:  " + step.Describe().Trim());
                    Console.WriteLine("saved: " + step.Save());
                    if (step.Binder is CompressBinder || step.Binder is DecompressBinder)
                    {
                        CompressionRuntime.Run((GenericBinder)step.Binder, runtime);
                        Console.WriteLine("ran:   " + step.Id);
                    }
                    else if (step.Binder.GetType().Namespace == "BelveNex.Plugins.File.Binders.PDFFile")
                    {
                        PdfRuntime.Run((GenericBinder)step.Binder, runtime);
                        Console.WriteLine("ran:   " + step.Id);
                    }
                }
                catch (Exception ex)
                {
                    failed++;
                    Console.WriteLine("error: " + ex.GetType().Name + ": " + ex.Message);
                }
            }
            return failed == 0 ? 0 : 1;
        }
    }
}
