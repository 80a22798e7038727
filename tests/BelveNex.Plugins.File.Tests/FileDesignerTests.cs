/*
 * Checks that file-system and compression AML lines load into the right step, describe themselves
 * and save in a stable form, and checks the binder rules behind that. One PluginHost built from
 * the plugin's assembly serves every test. A test loads a line, then reads the Step's Id,
 * Describe, Save, Binder, Parameters or Context. The round trip is judged by saving, loading the
 * saved text and saving again, which must give identical text. Separate tests cover legacy element
 * names, unknown activities, missing required values, passwords, and how yes/no and delimiter
 * values are read.
 */
using System;
using BelveNex.Plugins;
using BelveNex.Plugins.File;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Binders.Compression;
using BelveNex.Plugins.File.Binders.File;
using Xunit;

namespace BelveNex.Plugins.File.Tests
{
    /// <summary>File-system and compression steps through the host's path: AML → Load → DescribeStep → Save → Load again.</summary>
    public class FileDesignerTests
    {
        /// <summary>
        /// Static, so the host is built once from the assembly and shared by every test in the
        /// class.
        /// </summary>
        private static readonly PluginHost Host = new PluginHost(typeof(FilePlugin).Assembly);

        /// <summary>
        /// Covers each AMFILESYSTEM activity and the three AMCOMPRESSION ones. The optional third
        /// value is a fragment the saved line must still contain, used here for SIZE on split_file.
        /// set_attributes appears twice, once with an empty ATTRIBUTES value. The second compress
        /// line has no ACTIVITY and must still load as compress.
        /// </summary>
        [Theory]
        [InlineData("copy", "<AMFILESYSTEM ACTIVITY=\"copy\" SOURCE=\"in/*.txt\" DEST=\"out\" OVERWRITE=\"YES\" ISNEWER=\"YES\" />")]
        [InlineData("move", "<AMFILESYSTEM ACTIVITY=\"move\" SOURCE=\"a.txt\" DEST=\"b\" SUBFOLDERS=\"YES\" KEEPFOLDERSTRUCT=\"YES\" />")]
        [InlineData("delete", "<AMFILESYSTEM ACTIVITY=\"delete\" SOURCE=\"*.tmp\" EXCLUDE=\"keep*\" ISOLDERTHAN=\"2020-01-01\" />")]
        [InlineData("rename", "<AMFILESYSTEM ACTIVITY=\"rename\" SOURCE=\"a.txt\" DEST=\"b.txt\" />")]
        [InlineData("get", "<AMFILESYSTEM ACTIVITY=\"get\" SOURCE=\"a.txt\" RESULTVARIABLE=\"v\" FILEPROPERTY=\"size\" />")]
        [InlineData("set_attributes", "<AMFILESYSTEM ACTIVITY=\"set_attributes\" SOURCE=\"a.txt\" ATTRIBUTES=\"+R\" />")]
        [InlineData("set_attributes", "<AMFILESYSTEM ACTIVITY=\"set_attributes\" SOURCE=\"a.txt\" ATTRIBUTES=\"\" />")]
        [InlineData("touch", "<AMFILESYSTEM ACTIVITY=\"touch\" SOURCE=\"a.txt\" />")]
        [InlineData("empty", "<AMFILESYSTEM ACTIVITY=\"empty\" SHOWCONFIRMATION=\"YES\" />")]
        [InlineData("read_file", "<AMFILESYSTEM ACTIVITY=\"read_file\" File=\"a.txt\" RESULTVARIABLE=\"v\" POSITION=\"5\" MAXBYTES=\"10\" />")]
        [InlineData("write_file", "<AMFILESYSTEM ACTIVITY=\"write_file\" FILE=\"a.txt\" DATA=\"hello\" />")]
        [InlineData("get_checksum", "<AMFILESYSTEM ACTIVITY=\"get_checksum\" FILE=\"a.txt\" HASHTYPE=\"md5\" RESULTVARIABLE=\"h\" />")]
        [InlineData("get_metadata", "<AMFILESYSTEM ACTIVITY=\"get_metadata\" FILE=\"a.txt\" RESULTDATASET=\"ds\" />")]
        [InlineData("concatenate_files", "<AMFILESYSTEM ACTIVITY=\"concatenate_files\" FILEA=\"a.txt\" FILEB=\"b.txt\" CONCATENATEDFILE=\"c.txt\" />")]
        [InlineData("split_file", "<AMFILESYSTEM ACTIVITY=\"split_file\" FILE=\"a.bin\" DEST=\"parts\" SIZETYPE=\"other\" SIZE=\"2\" BYTETYPE=\"mb\" />", "SIZE=\"2\"")]
        [InlineData("join_files", "<AMFILESYSTEM ACTIVITY=\"join_files\" FILE=\"parts/a.bin.001\" DESTINATION=\"out\" />")]
        [InlineData("wait_for_file", "<AMFILESYSTEM ACTIVITY=\"wait_for_file\" FILE=\"a.txt\" MODE=\"exist\" />")]
        [InlineData("dataset_to_csv", "<AMFILESYSTEM ACTIVITY=\"dataset_to_csv\" DESTINATION=\"a.csv\" RESULTDATASET=\"ds\" DELIMITER=\"tabulation\" />")]
        [InlineData("csv_to_dataset", "<AMFILESYSTEM ACTIVITY=\"csv_to_dataset\" SOURCE=\"a.csv\" RESULTDATASET=\"ds\" />")]
        [InlineData("file_exist", "<AMFILESYSTEM ACTIVITY=\"file_exist\" FILE=\"a.txt\" />")]
        [InlineData("folder_exist", "<AMFILESYSTEM ACTIVITY=\"folder_exist\" FOLDER=\"dir\" />")]
        [InlineData("COMPAREFILES", "<AMFILESYSTEM ACTIVITY=\"COMPAREFILES\" FILEA=\"a.txt\" FILEB=\"b.txt\" />")]
        [InlineData("FOLDER", "<AMFILESYSTEM ACTIVITY=\"FOLDER\" FOLDER=\"dir\" RESULTVARIABLE=\"f\" />")]
        [InlineData("FILECONTENTS", "<AMFILESYSTEM ACTIVITY=\"FILECONTENTS\" FILE=\"a.txt\" RESULTVARIABLE=\"line\" />")]
        [InlineData("create_folder", "<AMFILESYSTEM ACTIVITY=\"create_folder\" FOLDER=\"dir\" />")]
        [InlineData("change_folder", "<AMFILESYSTEM ACTIVITY=\"change_folder\" FOLDER=\"dir\" />")]
        [InlineData("synchronize_folders", "<AMFILESYSTEM ACTIVITY=\"synchronize_folders\" FOLDER1=\"a\" FOLDER2=\"b\" />")]
        [InlineData("File_Encryption_Base64", "<AMFILESYSTEM ACTIVITY=\"File_Encryption_Base64\" SOURCE=\"a.txt\" DEST=\"b.txt\" />")]
        [InlineData("compress", "<AMCOMPRESSION ACTIVITY=\"compress\" SOURCE=\"in\" ARCHIVEFILE=\"a.tar\" TYPE=\"tar\" SUBFOLDERS=\"YES\" EXCLUDE=\"{old}*\" />")]
        [InlineData("compress", "<AMCOMPRESSION SOURCE=\"in/*.txt\" ARCHIVEFILE=\"out/a.zip\" TYPE=\"zip\" />")]
        [InlineData("decompress", "<AMCOMPRESSION ACTIVITY=\"decompress\" ARCHIVEFILE=\"a.7z\" DESTINATION=\"out\" TYPE=\"7zip\" />")]
        [InlineData("verify_compression", "<AMCOMPRESSION ACTIVITY=\"verify_compression\" ARCHIVEFILE=\"a.zip\" RESULTVARIABLE=\"ok\" />")]
        public void StepLoadsDescribesAndSavesBack(string id, string aml, string kept = null)
        {
            PluginHost.Step step = Host.Load(aml);
            // The expected Id is compared as written, so uppercase ids such as COMPAREFILES and
            // FOLDER must come back with that case.
            Assert.Equal(id, step.Id);
            Assert.False(string.IsNullOrWhiteSpace(step.Describe()));
            string saved = step.Save();
            // The saved text is compared with itself after a reload, not with the input line. Save
            // may therefore normalise the line, but its output must load and save to the same
            // text.
            Assert.Equal(saved, Host.Load(saved).Save());
            // When no fragment is given, the check uses an empty string, which every string
            // contains, so the check only constrains the split_file case.
            Assert.Contains(kept ?? "", saved);
        }

        /// <summary>
        /// Older element names load as the matching activity. The saved line gains or renames a
        /// value: copy gains KEEPFOLDERSTRUCT, split_file saves DESTINATION as DEST, and get keeps
        /// MODE for the volume query.
        /// </summary>
        [Theory]
        [InlineData("<AMFILECOPY SOURCE=\"a\" DEST=\"b\" SUBFOLDERS=\"YES\" />", "copy", "KEEPFOLDERSTRUCT=\"YES\"")]
        [InlineData("<AMSPLITFILE FILE=\"a\" DESTINATION=\"parts\" />", "split_file", "DEST=\"parts\"")]
        [InlineData("<AMGETFILEINFO MODE=\"volume\" DRIVENAME=\"C\" DRIVEINFO=\"size\" />", "get", "MODE=\"volume\"")]
        public void LegacyLineIsUpgradedToItsActivity(string legacy, string id, string expected)
        {
            PluginHost.Step step = Host.Load(legacy);
            Assert.Equal(id, step.Id);
            Assert.Contains(expected, step.Save());
        }

        [Fact]
        public void UnknownActivityIsRefused()
        {
            // A known element with an ACTIVITY that is not registered fails at Load rather than
            // later, and the message names the activity.
            ActionNotSupportedException ex = Assert.Throws<ActionNotSupportedException>(() => Host.Load("<AMFILESYSTEM ACTIVITY=\"copy_all\" SOURCE=\"a.txt\" DEST=\"b\" />"));
            Assert.Contains("copy_all", ex.Message);
        }

        [Fact]
        public void MissingRequiredValueRaisesThroughTheReadProperty()
        {
            // Load accepts a copy line with no DEST. The gap only shows when RDestination is read,
            // and the exception names the AML attribute DEST. The compress line without SOURCE
            // behaves the same way.
            CopyBinder copy = (CopyBinder)Host.Load("<AMFILESYSTEM ACTIVITY=\"copy\" SOURCE=\"a\" />").Binder;
            Assert.Equal("a", copy.RSource);
            MissingRequiredParameterException ex = Assert.Throws<MissingRequiredParameterException>(() => copy.RDestination);
            Assert.Equal("DEST", ex.Parameter);
            CompressBinder compress = (CompressBinder)Host.Load("<AMCOMPRESSION ACTIVITY=\"compress\" ARCHIVEFILE=\"a.zip\" />").Binder;
            Assert.Throws<MissingRequiredParameterException>(() => compress.RSource);
        }

        [Fact]
        public void CompressPasswordIsSavedAndLoadedBack()
        {
            // The password must survive Save and a second Load.
            PluginHost.Step step = Host.Load("<AMCOMPRESSION ACTIVITY=\"compress\" SOURCE=\"in\" ARCHIVEFILE=\"a.zip\" PASSWORD=\"secret\" />");
            Assert.Equal("secret", ((CompressBinder)step.Binder).Password);
            Assert.Equal("secret", ((CompressBinder)Host.Load(step.Save()).Binder).Password);
        }

        [Fact]
        public void ClearedVerifyPasswordIsNotKept()
        {
            // Setting the password to an empty string and saving into the step's own Parameters
            // must leave no password behind, so the reloaded binder reports null, not an empty
            // string.
            PluginHost.Step step = Host.Load("<AMCOMPRESSION ACTIVITY=\"verify_compression\" ARCHIVEFILE=\"a.zip\" RESULTVARIABLE=\"ok\" PASSWORD=\"secret\" />");
            VerifyBinder verify = (VerifyBinder)step.Binder;
            Assert.Equal("secret", verify.Password);
            verify.Password = "";
            // Save writes into step.Parameters, whose text is loaded again as a fresh step.
            verify.Save(step.Parameters, step.Context);
            Assert.Null(((VerifyBinder)Host.Load(step.Parameters.ToString()).Binder).Password);
        }

        [Fact]
        public void PasswordThatCannotBeEncryptedFailsTheSave()
        {
            // The compress, decompress and verify binders each hold a password, and each is saved
            // into a fresh AmlParam through a context whose Encrypt throws. The
            // EncryptionException must come out of Save.
            GenericBinder compress = (GenericBinder)Host.Load("<AMCOMPRESSION ACTIVITY=\"compress\" SOURCE=\"in\" ARCHIVEFILE=\"a.zip\" PASSWORD=\"secret\" />").Binder;
            GenericBinder decompress = (GenericBinder)Host.Load("<AMCOMPRESSION ACTIVITY=\"decompress\" ARCHIVEFILE=\"a.zip\" DESTINATION=\"out\" PASSWORD=\"secret\" />").Binder;
            GenericBinder verify = (GenericBinder)Host.Load("<AMCOMPRESSION ACTIVITY=\"verify_compression\" ARCHIVEFILE=\"a.zip\" RESULTVARIABLE=\"ok\" PASSWORD=\"secret\" />").Binder;
            Assert.Throws<EncryptionException>(() => compress.Save(new AmlParam("AMCOMPRESSION"), new NoKeyContext()));
            Assert.Throws<EncryptionException>(() => decompress.Save(new AmlParam("AMCOMPRESSION"), new NoKeyContext()));
            Assert.Throws<EncryptionException>(() => verify.Save(new AmlParam("AMCOMPRESSION"), new NoKeyContext()));
        }

        /// <summary>A host whose encryption fails.</summary>
        private class NoKeyContext : IContext
        {
            /// <summary>
            /// Info is null because these tests only need Encrypt to fail and Decrypt to return the
            /// text unchanged.
            /// </summary>
            public ContextInfo Info
            {
                get { return null; }
            }

            /// <summary>
            /// Throws on every call, so any Save that encrypts a password fails.
            /// </summary>
            public string Encrypt(string text)
            {
                throw new EncryptionException("no key");
            }

            public string Decrypt(string text)
            {
                return text;
            }
        }

        [Fact]
        public void BooleanValuesAreReadForWhatTheySay()
        {
            // Yes/no values are read for their meaning, not just their presence. APPEND=YES gives
            // Append, lowercase no gives Overwrite, and SHOWCONFIRMATION=NO gives false.
            Assert.Equal(FileModifyType.Append, ((WriteToFileBinder)Host.Load("<AMFILESYSTEM ACTIVITY=\"write_file\" FILE=\"a\" DATA=\"d\" APPEND=\"YES\" />").Binder).FileModify);
            Assert.Equal(FileModifyType.Overwrite, ((WriteToFileBinder)Host.Load("<AMFILESYSTEM ACTIVITY=\"write_file\" FILE=\"a\" DATA=\"d\" APPEND=\"no\" />").Binder).FileModify);
            Assert.False(((EmptyBinder)Host.Load("<AMFILESYSTEM ACTIVITY=\"empty\" SHOWCONFIRMATION=\"NO\" />").Binder).Confirmation);
        }

        [Fact]
        public void ReadWholeFileIsDescribedAsSuch()
        {
            // Without POSITION the text must start with ActivitySDReadFromFile, filled with the
            // file and the variable name. With POSITION=5 it must start with
            // ActivitySDReadFromFileFully, filled with the file and 5.
            string whole = Host.Load("<AMFILESYSTEM ACTIVITY=\"read_file\" File=\"a.txt\" RESULTVARIABLE=\"v\" />").Describe();
            string part = Host.Load("<AMFILESYSTEM ACTIVITY=\"read_file\" File=\"a.txt\" RESULTVARIABLE=\"v\" POSITION=\"5\" />").Describe();
            Assert.StartsWith(string.Format(BelveNex.Resources.Plugins.File.R.ActivitySDReadFromFile, "a.txt", "v"), whole);
            Assert.StartsWith(string.Format(BelveNex.Resources.Plugins.File.R.ActivitySDReadFromFileFully, "a.txt", "5"), part);
        }

        [Fact]
        public void CustomDelimiterIsKeptApartFromNamedOnes()
        {
            // The pipe is none of the named delimiters, so it becomes Custom with the character
            // itself kept in CustomDelimiter. Saving writes the character back.
            PluginHost.Step csv = Host.Load("<AMFILESYSTEM ACTIVITY=\"dataset_to_csv\" DESTINATION=\"a.csv\" RESULTDATASET=\"ds\" DELIMITER=\"|\" />");
            Assert.Equal(CSVDelimiters.Custom, ((DatasetToCSVBinder)csv.Binder).Delimiter);
            Assert.Equal("|", ((DatasetToCSVBinder)csv.Binder).CustomDelimiter);
            Assert.Contains("DELIMITER=\"|\"", csv.Save());
            // The file-contents loop uses its own Delimiters enum, and the name comma maps to
            // Delimiters.Comma.
            PluginHost.Step loop = Host.Load("<AMFILESYSTEM ACTIVITY=\"FILECONTENTS\" FILE=\"a.txt\" DELIMITER=\"comma\" />");
            Assert.Equal(Delimiters.Comma, ((LoopFileContentBinder)loop.Binder).Delimiter);
        }
    }
}
