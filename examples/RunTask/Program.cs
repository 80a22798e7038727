/*
 * Reads a task file of AML steps, one per line, and for each line that is not blank or a '#'
 * comment it loads the step, prints its description and saved form, and runs it when its binder is
 * a compression binder or a PDF binder. Every step that is run shares one RuntimeContext, so
 * variables, datasets and sessions left by one step reach later ones and are printed at the end. A
 * step that throws is counted and reported, and the loop goes on with the next line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using BelveNex.Plugins;
using BelveNex.Plugins.File;
using BelveNex.Plugins.File.Binders.Compression;
using BelveNex.Plugins.File.Core;
using BelveNex.Plugins.File.Utility;
using BelveNex.Plugins.Types;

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
            // With no argument the task is sample.task beside the executable; GetFullPath turns a
            // relative argument into an absolute path before the working directory changes on the
            // next line.
            string task = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "sample.task"));
            // From here on, relative paths in the task lines and the certificate path resolve
            // against the task file's folder.
            Directory.SetCurrentDirectory(Path.GetDirectoryName(task));
            MakeCertificate("out/sample.pfx", "sample");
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
                    // Binders of any other kind are only loaded, described and saved, and are not
                    // run.
                    if (step.Binder is CompressBinder || step.Binder is DecompressBinder)
                    {
                        CompressionRuntime.Run((GenericBinder)step.Binder, runtime);
                        Console.WriteLine("ran:   " + step.Id);
                    }
                    else if (step.Binder.GetType().Namespace == "BelveNex.Plugins.File.Binders.PDFFile")
                    {
                        // Every binder class in the PDF binders namespace goes to PdfRuntime; one
                        // it cannot run makes it throw, and that is counted below like any other
                        // failure.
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
            foreach (KeyValuePair<string, string> variable in runtime.Variables)
                Console.WriteLine("variable " + variable.Key + " = " + variable.Value.Trim());
            foreach (KeyValuePair<string, DataSet> dataset in runtime.Datasets)
                foreach (object[] row in dataset.Value.Rows)
                    Console.WriteLine("dataset " + dataset.Key + ": " + string.Join(" | ", row));
            // The exit code is 1 when at least one step failed, e.g. nine good lines and one bad
            // line give 1.
            return failed == 0 ? 0 : 1;
        }

        /// <summary>
        /// The sample's signing certificate: a self-signed one, made once.
        /// </summary>
        private static void MakeCertificate(string pfx, string password)
        {
            // An existing file is kept as it is, whatever its password or validity.
            if (System.IO.File.Exists(pfx))
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(pfx));
            using (RSA rsa = RSA.Create(2048))
            using (X509Certificate2 certificate = new CertificateRequest("CN=Sample Signer", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1).CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1)))
                System.IO.File.WriteAllBytes(pfx, certificate.Export(X509ContentType.Pfx, password));
        }
    }
}
