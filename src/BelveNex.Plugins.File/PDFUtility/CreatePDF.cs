/*
 * Converts plain text, HTML text, a text or HTML file, or an HTML file into a PDF saved at
 * cConstruct.Destination, using Aspose.Pdf. The constructor sets the Aspose license, so it is in
 * place before any conversion runs. CreatePDFFrom picks a branch by ConvertFrom and builds the
 * document with the construct's margins and, for text, its optional font, then saves it. IsBinary
 * serves the File branch by deciding whether a file with an unknown extension can be read as plain
 * text.
 */
using Aspose.Pdf;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Constructs;
using System;
using System.Diagnostics;
using System.IO;

namespace BelveNex.Plugins.File.PDFUtility
{
    public class CreatePDF
    {
        public CreatePDF()
        {
            // The license file is loaded each time an instance is built, before CreatePDFFrom can
            // be called on it.
            License license = new License();
            license.SetLicense("Aspose.Total.lic");
            license.Embedded = true;
        }

        public void CreatePDFFrom(CreatePDFConstruct cConstruct)
        {
            #region convert from text
            // The four ConvertFrom checks are separate ifs whose conditions exclude each other, so
            // at most one branch runs; for any other value nothing is built and no file is saved.
            if (cConstruct.ConvertFrom == ConvertFrom.Text)
            {
                Aspose.Pdf.Generator.Pdf pdf = new Aspose.Pdf.Generator.Pdf();
                Aspose.Pdf.Generator.Section section = pdf.Sections.Add();
                Aspose.Pdf.Generator.MarginInfo marginInfo= new Aspose.Pdf.Generator.MarginInfo();
                
                // Margins from the construct are cast to float; the same four assignments repeat
                // in each branch, and the HTML-file branch sets them on the load options instead.
                marginInfo.Top = (float)cConstruct.Top;
                marginInfo.Bottom = (float)cConstruct.Bottom;
                marginInfo.Left = (float)cConstruct.Left;
                marginInfo.Right = (float)cConstruct.Right;

                section.PageInfo.Margin = marginInfo;

                // Font settings are applied twice, once on the section's TextInfo and again on the
                // text paragraph, where IsUnicode is also turned on; the background colour is set
                // in both places.
                if (cConstruct.IsSetFont)
                {
                    Aspose.Pdf.Generator.TextInfo textInfo = new Aspose.Pdf.Generator.TextInfo();
                    textInfo.FontName = cConstruct.Font;
                    textInfo.Color = new Aspose.Pdf.Generator.Color(cConstruct.ColorForgroundFont);
                    textInfo.BackgroundColor = new Aspose.Pdf.Generator.Color(cConstruct.ColorBackgroundFont);
                    textInfo.FontSize = (float)cConstruct.Size;
                    section.TextInfo = textInfo;
                }

                // The whole Text string becomes one paragraph, unlike the File branch, which makes
                // one paragraph per line.
                Aspose.Pdf.Generator.Text text = new Aspose.Pdf.Generator.Text(cConstruct.Text);
                if (cConstruct.IsSetFont)
                {
                    Aspose.Pdf.Generator.TextInfo textInfo = new Aspose.Pdf.Generator.TextInfo();
                    textInfo.FontName = cConstruct.Font;
                    textInfo.Color = new Aspose.Pdf.Generator.Color(cConstruct.ColorForgroundFont);
                    textInfo.BackgroundColor = new Aspose.Pdf.Generator.Color(cConstruct.ColorBackgroundFont);
                    textInfo.FontSize = (float)cConstruct.Size;
                    text.TextInfo = textInfo;
                    text.TextInfo.IsUnicode = true;
                }

                section.Paragraphs.Add(text);
                pdf.Save(cConstruct.Destination);
            }
            #endregion

            #region convert from html text
            if (cConstruct.ConvertFrom == ConvertFrom.HTMLText)
            {
                Aspose.Pdf.Generator.Pdf pdf = new Aspose.Pdf.Generator.Pdf();
                Aspose.Pdf.Generator.Section section = pdf.Sections.Add();

                Aspose.Pdf.Generator.MarginInfo marginInfo = new Aspose.Pdf.Generator.MarginInfo();
                marginInfo.Top = (float)cConstruct.Top;
                marginInfo.Bottom = (float)cConstruct.Bottom;
                marginInfo.Left = (float)cConstruct.Left;
                marginInfo.Right = (float)cConstruct.Right;

                section.PageInfo.Margin = marginInfo;
                Aspose.Pdf.Generator.Text text = new Aspose.Pdf.Generator.Text(cConstruct.Text);
                // IsHtmlTagSupported makes the text be read as HTML; no font settings are applied
                // in this branch, even when IsSetFont is true.
                text.IsHtmlTagSupported = true;
                section.Paragraphs.Add(text);
                pdf.Save(cConstruct.Destination);
            }
            #endregion

            #region convert from text file
            if (cConstruct.ConvertFrom == ConvertFrom.File)
            {
                Aspose.Pdf.Generator.Pdf pdf = new Aspose.Pdf.Generator.Pdf();
                Aspose.Pdf.Generator.Section section = pdf.Sections.Add();
                Aspose.Pdf.Generator.MarginInfo marginInfo = new Aspose.Pdf.Generator.MarginInfo();
                
                marginInfo.Top = (float)cConstruct.Top;
                marginInfo.Bottom = (float)cConstruct.Bottom;
                marginInfo.Left = (float)cConstruct.Left;
                marginInfo.Right = (float)cConstruct.Right;

                section.PageInfo.Margin = marginInfo;

                string source = cConstruct.Source;
                // Path.GetExtension returns an empty string for a source with no extension, and
                // such a file then goes through the binary test.
                string extension = Path.GetExtension(source);

                // it is text file  or doesn't have known extension
                if (extension.Equals(".txt", StringComparison.InvariantCultureIgnoreCase) || (extension.Equals(".html", StringComparison.InvariantCultureIgnoreCase) == false && IsBinary(source) == false))
                {
                    StreamReader reader = new StreamReader(source);
                    // The do-while adds a paragraph before the first Peek, so at least one line is
                    // read; each line becomes its own paragraph, with the font applied but no
                    // background colour.
                    do
                    {
                        Aspose.Pdf.Generator.Text text = new Aspose.Pdf.Generator.Text(reader.ReadLine());
                        if (cConstruct.IsSetFont)
                        {
                            Aspose.Pdf.Generator.TextInfo textInfo = new Aspose.Pdf.Generator.TextInfo();
                            textInfo.FontName = cConstruct.Font;
                            textInfo.Color = new Aspose.Pdf.Generator.Color(cConstruct.ColorForgroundFont);
                            textInfo.FontSize = (float)cConstruct.Size;
                            text.TextInfo = textInfo;
                        }
                        section.Paragraphs.Add(text);
                    } while (reader.Peek() != -1);
                    reader.Close();
                }

                // it is text html text
                if (extension.Equals(".html", StringComparison.InvariantCultureIgnoreCase))
                {
                    // An .html file is read whole and added as one HTML paragraph; no font
                    // settings are applied to it.
                    StreamReader reader = System.IO.File.OpenText(cConstruct.Source);
                    Aspose.Pdf.Generator.Text text = new Aspose.Pdf.Generator.Text(section, reader.ReadToEnd());
                    reader.Close();
                    text.IsHtmlTagSupported = true;
                    section.Paragraphs.Add(text);                    
                }

                // Save runs even when neither reader branch applied, so a binary file with an
                // unknown extension still gives a PDF with an empty section.
                pdf.Save(cConstruct.Destination);
            }
            #endregion

            #region convert from html file

            if (cConstruct.ConvertFrom == ConvertFrom.HTMLFile)
            {
                // The source's folder is passed to HtmlLoadOptions as its base path, and the path
                // is rebuilt from that folder plus the file name before loading.
                string folder = Path.GetDirectoryName(cConstruct.Source);
                Aspose.Pdf.HtmlLoadOptions loadOptions = new Aspose.Pdf.HtmlLoadOptions(folder);
                loadOptions.PageInfo.Margin.Top = (float)cConstruct.Top;
                loadOptions.PageInfo.Margin.Bottom = (float)cConstruct.Bottom;
                loadOptions.PageInfo.Margin.Left = (float)cConstruct.Left;
                loadOptions.PageInfo.Margin.Right = (float)cConstruct.Right;

                Aspose.Pdf.Document document = new Aspose.Pdf.Document(System.IO.Path.Combine(folder, Path.GetFileName(cConstruct.Source)), loadOptions);
                document.Save(cConstruct.Destination);
            }
            #endregion
        }

        private bool IsBinary(string path)
        {
            bool result = false;

            try
            {
                using (var reader = new StreamReader(path))
                {
                    int i;
                    // The file is read as text one character at a time, stopping at the first
                    // control character that is not whitespace; tab, carriage return and line feed
                    // do not mark a file as binary, a null character does, and a file with neither
                    // is read to the end and reported as text.
                    while ((i = reader.Read()) != -1)
                    {
                        if (char.IsControl((char)i) == true && char.IsWhiteSpace((char)i) == false)
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + " --- " + ex.StackTrace);
                // The exception is written to debug output and rethrown unchanged, so a missing or
                // locked source fails the whole CreatePDFFrom call.
                throw;
            }
            return result;
        }
    }
}
