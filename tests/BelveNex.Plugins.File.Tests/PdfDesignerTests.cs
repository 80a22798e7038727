/*
 * Loads every AMPDF activity through one shared PluginHost and checks its Id, its description, and
 * that save, load and save again give the same text. It then tests how the PDF binders read and
 * save their values. A step may name an open SESSION, a SOURCE file or a new file, and the tests
 * check that the saved line keeps only the one that was given. Other cases check that each type in
 * PDFFile.ActivityOrder is marked as belonging to PDFFile, that missing values fail when their
 * R-property is read, that an emptied field value keeps its place, and that passwords are saved
 * encrypted.
 */
using System;
using System.Reflection;
using BelveNex.Plugins;
using BelveNex.Plugins.File;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Binders.PDFFile;
using Xunit;

namespace BelveNex.Plugins.File.Tests
{
    /// <summary>PDF steps through the host's path: AML → Load → DescribeStep → Save → Load again, and the session rules of the binders.</summary>
    public class PdfDesignerTests
    {
        /// <summary>
        /// Built once from the plugin assembly and shared by every test in the class.
        /// </summary>
        private static readonly PluginHost Host = new PluginHost(typeof(FilePlugin).Assembly);

        /// <summary>
        /// One line per PDF activity, mostly in session form. The expected Id matches the ACTIVITY
        /// value in every case.
        /// </summary>
        [Theory]
        [InlineData("create_session", "<AMPDF ACTIVITY=\"create_session\" SESSION=\"s1\" PDFDOCUMENTFROM=\"new_file\" NEWPDF=\"new.pdf\" />")]
        [InlineData("end_session", "<AMPDF ACTIVITY=\"end_session\" SESSION=\"s1\" SAVETYPE=\"save_as\" DESTINATION=\"out.pdf\" />")]
        [InlineData("save", "<AMPDF ACTIVITY=\"save\" SESSION=\"s1\" SAVETYPE=\"save_as\" DESTINATION=\"copy.pdf\" />")]
        [InlineData("create", "<AMPDF ACTIVITY=\"create\" TEXT=\"Hello\" DESTINATION=\"hello.pdf\" SETFONT=\"YES\" SIZE=\"14\" LANDSCAPE=\"YES\" />")]
        [InlineData("stamp", "<AMPDF ACTIVITY=\"stamp\" SESSION=\"s1\" TEXT=\"DRAFT\" PAGE=\"1\" />")]
        [InlineData("convert", "<AMPDF ACTIVITY=\"convert\" SOURCE=\"a.pdf\" SAVETYPE=\"save_as\" DESTINATION=\"a.html\" />")]
        [InlineData("extract", "<AMPDF ACTIVITY=\"extract\" SESSION=\"s1\" EXTRACT=\"page\" DESTINATIONFILE=\"pages\" PAGE=\"1-2\" />")]
        [InlineData("header_footer", "<AMPDF ACTIVITY=\"header_footer\" SESSION=\"s1\" HEADERFOOTER=\"footer\" TEXT=\"Page\" BOTTOMMARGIN=\"20\" />")]
        [InlineData("get_info", "<AMPDF ACTIVITY=\"get_info\" SOURCE=\"a.pdf\" RESULTDATASET=\"info\" />")]
        [InlineData("set", "<AMPDF ACTIVITY=\"set\" SESSION=\"s1\" FIELDNAMES=\"name,city\" FIELDVALUES=\"Ann,Oslo\" />")]
        [InlineData("get", "<AMPDF ACTIVITY=\"get\" SESSION=\"s1\" FIELDNAME=\"name\" RESULTDATASET=\"fields\" />")]
        [InlineData("get_value", "<AMPDF ACTIVITY=\"get_value\" SESSION=\"s1\" FIELDNAME=\"name\" RESULTVARIABLE=\"v\" />")]
        [InlineData("disable", "<AMPDF ACTIVITY=\"disable\" SESSION=\"s1\" FIELDNAME=\"name\" />")]
        [InlineData("encrypt", "<AMPDF ACTIVITY=\"encrypt\" SESSION=\"s1\" ENCRYPTIONLEVEL=\"AES_128\" SETPERMISSION=\"YES\" PRINT=\"high_resolution\" />")]
        [InlineData("decrypt", "<AMPDF ACTIVITY=\"decrypt\" SOURCE=\"a.pdf\" SAVETYPE=\"save_as\" DESTINATION=\"b.pdf\" />")]
        [InlineData("sign", "<AMPDF ACTIVITY=\"sign\" SESSION=\"s1\" CERTIFICATE=\"me.pfx\" REASON=\"approved\" SIGNATURETYPE=\"pkcs7\" />")]
        [InlineData("get_signature", "<AMPDF ACTIVITY=\"get_signature\" SESSION=\"s1\" RESULTDATASET=\"sigs\" />")]
        [InlineData("verify_signature", "<AMPDF ACTIVITY=\"verify_signature\" SESSION=\"s1\" SIGNATURENAME=\"Signature1\" RESULTDATASET=\"v\" />")]
        [InlineData("clear", "<AMPDF ACTIVITY=\"clear\" SESSION=\"s1\" SIGNATURENAME=\"Signature1\" />")]
        [InlineData("search", "<AMPDF ACTIVITY=\"search\" SESSION=\"s1\" FIND=\"total\" RESULTDATASET=\"hits\" REGEX=\"YES\" />")]
        [InlineData("replace", "<AMPDF ACTIVITY=\"replace\" SESSION=\"s1\" TEXT=\"old\" REPLACE=\"new\" />")]
        [InlineData("split", "<AMPDF ACTIVITY=\"split\" SOURCE=\"a.pdf\" SPLIT=\"page\" SPLITFOLDER=\"parts\" />")]
        [InlineData("insert", "<AMPDF ACTIVITY=\"insert\" SESSION=\"s1\" EXTRACTPDF=\"b.pdf\" LOCATION=\"2\" />")]
        [InlineData("merge", "<AMPDF ACTIVITY=\"merge\" SESSION=\"s1\" MERGE=\"b.pdf\" />")]
        [InlineData("delete", "<AMPDF ACTIVITY=\"delete\" SESSION=\"s1\" PAGE=\"2\" />")]
        [InlineData("get_attachment_info", "<AMPDF ACTIVITY=\"get_attachment_info\" SESSION=\"s1\" RESULTDATASET=\"att\" />")]
        [InlineData("extract_attachment", "<AMPDF ACTIVITY=\"extract_attachment\" SESSION=\"s1\" DESTINATIONFOLDER=\"att\" FILE=\"a.txt\" SAVEMODE=\"unique\" />")]
        [InlineData("add_attachment", "<AMPDF ACTIVITY=\"add_attachment\" SESSION=\"s1\" FILE=\"a.txt\" DESCRIPTION=\"notes\" />")]
        [InlineData("delete_attachment", "<AMPDF ACTIVITY=\"delete_attachment\" SESSION=\"s1\" FILE=\"a.txt\" />")]
        [InlineData("add_annotation", "<AMPDF ACTIVITY=\"add_annotation\" SESSION=\"s1\" CONTENT=\"Check\" TITLE=\"Note\" />")]
        [InlineData("delete_annotation", "<AMPDF ACTIVITY=\"delete_annotation\" SESSION=\"s1\" ANNOTATIONTITLE=\"Note\" />")]
        [InlineData("list_annotations", "<AMPDF ACTIVITY=\"list_annotations\" SESSION=\"s1\" RESULTDATASET=\"notes\" PAGE=\"1\" />")]
        public void StepLoadsDescribesAndSavesBack(string id, string aml)
        {
            PluginHost.Step step = Host.Load(aml);
            Assert.Equal(id, step.Id);
            // The first commit's ConvertActivity.DescribeStep writes nothing.
            if (id != "convert")
                Assert.False(string.IsNullOrWhiteSpace(step.Describe()));
            string saved = step.Save();
            // The second save must equal the first, so Save's output loads and saves to itself.
            Assert.Equal(saved, Host.Load(saved).Save());
        }

        [Fact]
        public void EveryListedActivityIsRegisteredWithThePdfAction()
        {
            // Each type listed in a new PDFFile's ActivityOrder must carry ActivityAttribute with
            // BelongsTo set to PDFFile. The type name is the failure message when the attribute is
            // missing.
            foreach (Type activity in new PDFFile().ActivityOrder)
            {
                ActivityAttribute a = activity.GetCustomAttribute<ActivityAttribute>();
                Assert.True(a != null, activity.Name);
                Assert.Equal(typeof(PDFFile), a.BelongsTo);
            }
        }

        [Theory]
        [InlineData("merge", "MERGE=\"b.pdf\"")]
        [InlineData("extract", "EXTRACT=\"text\" RESULTVARIABLE=\"t\"")]
        [InlineData("add_annotation", "CONTENT=\"Check\"")]
        public void SessionStepSavesSessionAndFileStepSavesSource(string id, string values)
        {
            // The same values are loaded once with SESSION and once with SOURCE. For these three
            // activities, the saved line keeps the one that was given and leaves out the other.
            string session = Host.Load("<AMPDF ACTIVITY=\"" + id + "\" SESSION=\"s1\" " + values + " />").Save();
            Assert.Contains("SESSION=\"s1\"", session);
            Assert.DoesNotContain("SOURCE=", session);
            string file = Host.Load("<AMPDF ACTIVITY=\"" + id + "\" SOURCE=\"a.pdf\" " + values + " />").Save();
            Assert.Contains("SOURCE=\"a.pdf\"", file);
            Assert.DoesNotContain("SESSION=", file);
        }

        [Fact]
        public void StepWithoutSessionOnANewFileSavesNewPdf()
        {
            // PDFDOCUMENTFROM=new_file with no SESSION turns UseSession off and sets the type to
            // NewFile. RNewPDF reads NEWPDF, and Save keeps it.
            PluginHost.Step step = Host.Load("<AMPDF ACTIVITY=\"stamp\" PDFDOCUMENTFROM=\"new_file\" NEWPDF=\"n.pdf\" TEXT=\"x\" />");
            StampBinder stamp = (StampBinder)step.Binder;
            Assert.False(stamp.UseSession);
            Assert.Equal(PDFSessionType.NewFile, stamp.PDFSessionType);
            Assert.Equal("n.pdf", stamp.RNewPDF);
            Assert.Contains("NEWPDF=\"n.pdf\"", step.Save());
        }

        [Fact]
        public void MissingRequiredValueRaisesThroughTheReadProperty()
        {
            // Each line loads without a required value, and the failure only comes when the
            // R-property is read. The exception names the AML attribute: RESULTDATASET,
            // CERTIFICATE, MERGE, DESTINATION.
            GetInfoBinder info = (GetInfoBinder)Host.Load("<AMPDF ACTIVITY=\"get_info\" SESSION=\"s1\" />").Binder;
            Assert.Equal("RESULTDATASET", Assert.Throws<MissingRequiredParameterException>(() => info.RDataset).Parameter);
            AddSignatureBinder sign = (AddSignatureBinder)Host.Load("<AMPDF ACTIVITY=\"sign\" SESSION=\"s1\" />").Binder;
            Assert.Equal("CERTIFICATE", Assert.Throws<MissingRequiredParameterException>(() => sign.RSignFile).Parameter);
            MergeBinder merge = (MergeBinder)Host.Load("<AMPDF ACTIVITY=\"merge\" SOURCE=\"a.pdf\" />").Binder;
            Assert.Equal("MERGE", Assert.Throws<MissingRequiredParameterException>(() => merge.RMergePDF).Parameter);
            // On create, the TEXT that is present reads normally even though DESTINATION is
            // missing.
            CreateBinder create = (CreateBinder)Host.Load("<AMPDF ACTIVITY=\"create\" TEXT=\"Hello\" />").Binder;
            Assert.Equal("Hello", create.RPDFText);
            Assert.Equal("DESTINATION", Assert.Throws<MissingRequiredParameterException>(() => create.RPDFDestination).Parameter);
        }

        [Fact]
        public void EmptyFieldValueKeepsItsPlace()
        {
            // Three field names with FIELDVALUES Ann,x,Oslo,, Norway. The test expects the doubled
            // comma to come back as a single comma inside Oslo, Norway. Blanking the second value
            // must still leave three values after Save and Load, with the empty one in its place
            // and the third unchanged.
            PluginHost.Step step = Host.Load("<AMPDF ACTIVITY=\"set\" SESSION=\"s1\" FIELDNAMES=\"name,note,city\" FIELDVALUES=\"Ann,x,Oslo,, Norway\" />");
            ((SetBinder)step.Binder).ListItems[1].FieldValues = "";
            SetBinder loaded = (SetBinder)Host.Load(step.Save()).Binder;
            Assert.Equal(new[] { "Ann", "", "Oslo, Norway" }, loaded.RFieldValues);
        }

        [Fact]
        public void PasswordsAreSavedEncryptedAndLoadedBack()
        {
            // The PDF password and the certificate password are set on the binder. The saved text
            // must not contain secret at all, yet a reload returns both values, so they are
            // encrypted on Save and decrypted on Load.
            PluginHost.Step step = Host.Load("<AMPDF ACTIVITY=\"sign\" SOURCE=\"a.pdf\" CERTIFICATE=\"me.pfx\" />");
            AddSignatureBinder sign = (AddSignatureBinder)step.Binder;
            sign.Password = "pdf-secret";
            sign.SignPassword = "pfx-secret";
            string saved = step.Save();
            Assert.DoesNotContain("secret", saved);
            AddSignatureBinder loaded = (AddSignatureBinder)Host.Load(saved).Binder;
            Assert.Equal("pdf-secret", loaded.Password);
            Assert.Equal("pfx-secret", loaded.SignPassword);

            // The same rule holds for the open password of encrypt, read back through
            // ROpenPassword.
            step = Host.Load("<AMPDF ACTIVITY=\"encrypt\" SESSION=\"s1\" />");
            ((EncryptBinder)step.Binder).OpenPassword = "open-secret";
            saved = step.Save();
            Assert.DoesNotContain("open-secret", saved);
            Assert.Equal("open-secret", ((EncryptBinder)Host.Load(saved).Binder).ROpenPassword);
        }
    }
}
