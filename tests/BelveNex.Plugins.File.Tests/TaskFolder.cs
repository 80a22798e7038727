using System;
using System.IO;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Binders.Compression;
using BelveNex.Plugins.File.Core;
using BelveNex.Plugins.File.Utility;

namespace BelveNex.Plugins.File.Tests
{
    /// <summary>A folder of its own for each test, and steps run from their AML as the start runs them.</summary>
    public abstract class TaskFolder : IDisposable
    {
        /// <summary>
        /// Loaded once from the plugin's assembly and shared by every test.
        /// </summary>
        protected static readonly PluginHost Host = new PluginHost(typeof(FilePlugin).Assembly);
        protected readonly RuntimeContext Runtime = new RuntimeContext();
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own temp folder.
        /// </summary>
        private readonly string _dir = Directory.CreateTempSubdirectory("task").FullName;

        public void Dispose()
        {
            // Recursive, so files the test left behind go too.
            Directory.Delete(_dir, true);
        }

        protected string P(string path)
        {
            return Path.Combine(_dir, path);
        }

        protected void Run(string aml)
        {
            GenericBinder binder = (GenericBinder)Host.Load(aml).Binder;
            // Compression steps have their own runtime; every other step goes to PdfRuntime.
            if (binder is CompressBinder || binder is DecompressBinder)
                CompressionRuntime.Run(binder, Runtime);
            else
                PdfRuntime.Run(binder, Runtime);
        }

        /// <summary>A password as the PDF action keeps it in AML.</summary>
        protected static string Encrypted(string password)
        {
            return new Context(new PDFFile()).Encrypt(password);
        }
    }
}
