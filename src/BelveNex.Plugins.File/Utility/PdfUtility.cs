/*
 * Produces and inspects PDF documents through Aspose.Pdf. CreatePdfFrom builds a one-page document
 * with the construct's margins and orientation. It fills that page from plain text, HTML text, or
 * a text or HTML file, or it renders an HTML file with its own loader, and saves the result to the
 * construct's destination. ListAllFields and ListAllAttachments read names out of an existing PDF.
 * GetSelectedAttachments merges a file list with two forms of selection into a list of flags.
 * IsBinary decides whether a file without a .txt or .html extension is read as text.
 */
using Aspose.Pdf;
using BelveNex.Common.Constants;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Constructs;
using BelveNex.Plugins.File.Utility;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace BelveNex.Plugins.File.Utility
{
    public class PdfUtility : PdfBase
    {

        #region -- Public Methods --

        /// <summary>
        /// Create new PDF file from the specified construct(.txt, .html or plain text)
        /// </summary>
        /// <param name="cConstruct">Construct which contains option to convert to PDF</param>
        public void CreatePdfFrom(CreatePDFConstruct cConstruct)
        {
            using Document pdfDocument = new Document();

            // The page and margin built here serve the Text, HTMLText and File cases; the HTMLFile
            // case loads a separate document and reuses only the margin.
            Aspose.Pdf.Page pageDoc = pdfDocument.Pages.Add();
            MarginInfo margin = new MarginInfo
            {
                Top = cConstruct.Top,
                Bottom = cConstruct.Bottom,
                Left = cConstruct.Left,
                Right = cConstruct.Right
            };
            pageDoc.PageInfo.IsLandscape = cConstruct.IsLandscape;
            pageDoc.PageInfo.Margin = margin;

            switch (cConstruct.ConvertFrom)
            {
                case ConvertFrom.Text:
                    Aspose.Pdf.Text.TextFragment txtFrag = new Aspose.Pdf.Text.TextFragment(cConstruct.Text);
                    // Font name, size and both colours are applied only when IsSetFont is true;
                    // otherwise the fragment keeps Aspose's default text state.
                    if (cConstruct.IsSetFont)
                    {
                        txtFrag.TextState.Font = Aspose.Pdf.Text.FontRepository.FindFont(cConstruct.Font);
                        txtFrag.TextState.FontSize = cConstruct.Size;
                        txtFrag.TextState.ForegroundColor = Aspose.Pdf.Color.Parse(cConstruct.ColorForgroundFont);
                        txtFrag.TextState.BackgroundColor = Aspose.Pdf.Color.Parse(cConstruct.ColorBackgroundFont);
                    }
                    pageDoc.Paragraphs.Add(txtFrag);
                    pdfDocument.Save(cConstruct.Destination);
                    break;

                case ConvertFrom.HTMLText:
                    Aspose.Pdf.HtmlFragment htmlFrag = new Aspose.Pdf.HtmlFragment(cConstruct.Text);
                    pageDoc.Paragraphs.Add(htmlFrag);
                    pdfDocument.Save(cConstruct.Destination);
                    break;

                case ConvertFrom.File:
                    string ext = Path.GetExtension(cConstruct.Source);
                    // A .txt extension always means text. Any other extension except .html is read
                    // as text when IsBinary finds no non-whitespace control character. Extensions
                    // compare case-insensitively, so "NOTES.TXT" counts, and "run.log" holding
                    // only letters, tabs and newlines is read line by line.
                    if(string.Equals(ext, ".txt", StringComparison.InvariantCultureIgnoreCase) || (!string.Equals(ext, ".html", StringComparison.InvariantCultureIgnoreCase) && !IsBinary(cConstruct.Source)))
                    {
                        using TextReader txtReader = new StreamReader(cConstruct.Source);
                        // Each line becomes its own text fragment and paragraph, styled as in the
                        // Text case; the loop stops when Peek reports the end of the stream.
                        do
                        {
                            Aspose.Pdf.Text.TextFragment txtFrag1 = new Aspose.Pdf.Text.TextFragment(txtReader.ReadLine());
                            if (cConstruct.IsSetFont)
                            {
                                txtFrag1.TextState.Font = Aspose.Pdf.Text.FontRepository.FindFont(cConstruct.Font);
                                txtFrag1.TextState.FontSize = cConstruct.Size;
                                txtFrag1.TextState.ForegroundColor = Aspose.Pdf.Color.Parse(cConstruct.ColorForgroundFont);
                                txtFrag1.TextState.BackgroundColor = Aspose.Pdf.Color.Parse(cConstruct.ColorBackgroundFont);
                            }
                            pageDoc.Paragraphs.Add(txtFrag1);
                        }
                        while (txtReader.Peek() != -1);
                        txtReader.Close();
                    }
                    else if (string.Equals(ext, ".html", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // An .html file is read whole and added as a single HTML fragment, so
                        // markup that spans lines stays together.
                        using (StreamReader sr = System.IO.File.OpenText(cConstruct.Source))
                        {
                            Aspose.Pdf.HtmlFragment htmlFrag1 = new Aspose.Pdf.HtmlFragment(sr.ReadToEnd());
                            pageDoc.Paragraphs.Add(htmlFrag1);
                        }
                    }
                    pdfDocument.Save(cConstruct.Destination);
                    break;

                case ConvertFrom.HTMLFile:
                    // Load HTML file
                    var baseFolder = Path.GetDirectoryName(Path.GetFullPath(cConstruct.Source)) + Path.DirectorySeparatorChar;
                    // The base folder, built with a trailing separator, lets HtmlLoadOptions
                    // resolve relative resources against the source's directory; the file is then
                    // opened by name inside that folder.
                    var loadOptions = new HtmlLoadOptions(baseFolder)
                        {
                            PageInfo = { Margin = margin }
                        };
                    // Landscape is produced by swapping the A4 width and height in the load
                    // options, because this branch saves a separate document rather than the page
                    // configured above.
                    if(cConstruct.IsLandscape)
                    {
                        loadOptions.PageInfo.Width = PageSize.A4.Height;
                        loadOptions.PageInfo.Height = PageSize.A4.Width;
                    }

                    using (var doc = new Document(Path.Combine(baseFolder, Path.GetFileName(cConstruct.Source)), loadOptions))
                        doc.Save(cConstruct.Destination); // Save as PDF
                    break;
            }
        }

        /// <summary>
        /// List all field from pdf. It can be used for autocomplete in the aml binder.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public List<string> ListAllFields(string fileName)
        {
            // The Form facade is closed once ToList has copied the names, so the returned list
            // does not depend on the open form.
            Aspose.Pdf.Facades.Form form = new Aspose.Pdf.Facades.Form(fileName);
            List<string> fieldList = form.FieldNames.ToList();
            form.Close();
            return fieldList;
        }

        /// <summary>
        /// List all attachments from pdf.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public List<string> ListAllAttachments(string fileName)
        {
            // Names come first from the document's embedded files, then from file-attachment
            // annotations page by page. The order follows the document, and duplicate names are
            // not removed.
            List<string> attachments = new List<string>();
            using Document pdfDocument = new Document(fileName);

            // Add attachement from EmbeddedFileCollection
            foreach (var attachement in pdfDocument.EmbeddedFiles)
            {
                attachments.Add(attachement.UnicodeName);
            }

            foreach (Aspose.Pdf.Page a_page in pdfDocument.Pages)
            {
                // Add attachement from Annotations Collection
                foreach (Aspose.Pdf.Annotations.Annotation annot in a_page.Annotations.Where(a => a.AnnotationType == Aspose.Pdf.Annotations.AnnotationType.FileAttachment))
                {
                    attachments.Add(((Aspose.Pdf.Annotations.FileAttachmentAnnotation)annot).File.UnicodeName);
                }
            }
            //Dispose the document
            if (pdfDocument != null) 
                pdfDocument.Dispose();
            return attachments;
        }

        /// <summary>
        /// Get the selected attachments
        /// </summary>
        /// <param name="fileList">List of files to save as attachment</param>
        /// <param name="selectedWithIndexesList">list of selected files with indexes</param>
        /// <param name="txtboxFilesTxt">A text box list of selected files, separated by ,</param>
        /// <returns>A ordered list of selected attachments</returns>
        public List<Tuple<string, bool>> GetSelectedAttachments(List<string> fileList, List<Tuple<string, int>> selectedWithIndexesList, string txtboxFilesTxt)
        {
            // Returns one (file, selected) pair per entry of fileList, in its order. Index
            // selections win for the position they name, and leftover text-box names mark the
            // first unmarked files with that name. For example, files [a, b, a], indexes [(a,2)]
            // and text "a,b" give (a,false), (b,true), (a,true).
            List<Tuple<string, bool>> returnList = new List<Tuple<string, bool>>();
            // The text box is split on commas without trimming, so names must match exactly: " b"
            // differs from "b".
            List<string> txtBoxSelectedList = string.IsNullOrEmpty(txtboxFilesTxt) ? new List<string>() : txtboxFilesTxt?.Split(',').ToList();
            if (selectedWithIndexesList == null)
            {
                selectedWithIndexesList = new List<Tuple<string, int>>();
            }
            List<Tuple<string, int>> ItemsToRemove = new List<Tuple<string, int>>();
            // An indexed selection counts only if its name is also in the text box. Each such
            // match consumes one occurrence of the name, so the second pass does not count it
            // again.
            foreach (Tuple<string, int> fileWithIndex in selectedWithIndexesList)
            {
                if (txtBoxSelectedList.Contains(fileWithIndex.Item1))
                {
                    ItemsToRemove.Add(new Tuple<string, int>(fileWithIndex.Item1, fileWithIndex.Item2));
                    txtBoxSelectedList.Remove(fileWithIndex.Item1);
                }
            }

            // A null or empty fileList yields an empty list whatever the selections.
            if (fileList != null && fileList.Count != 0)
            {
                int i = 0;
                foreach (string file in fileList)
                {
                    // The index i is the file's position in fileList, matched against the index
                    // stored with each confirmed selection.
                    Tuple<string, int> itemOfInterest = ItemsToRemove.Find(f => f.Item2 == i);
                    if (itemOfInterest == null)
                    {
                        returnList.Add(new Tuple<string, bool>(file, txtBoxSelectedList.Contains(file)));
                        // Remove takes out a single occurrence, so a name typed once marks only
                        // one file with that name.
                        txtBoxSelectedList.Remove(file);
                    }
                    else
                    {
                        returnList.Add(new Tuple<string, bool>(file, true));
                    }
                    i++;
                }
            }

            return returnList;
        }

        #endregion

        #region -- Private Methods --

        private bool IsBinary(string path)
        {
            // Reads characters until the first control character that is not whitespace. Tabs,
            // carriage returns and line feeds pass, while a null character marks the file as
            // binary, and an empty file counts as text.
            bool isBinaryFile = false;
            try
            {
                using (StreamReader reader = new StreamReader(path))
                {
                    int character;
                    while ((character = reader.Read()) != -1)
                    {
                        if (char.IsControl((char)character) && !char.IsWhiteSpace((char)character))
                        {
                            isBinaryFile = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors such as a missing file are written to debug output and rethrown, so
                // CreatePdfFrom fails instead of picking a file type.
                Debug.WriteLine(e.Message + " --- " + e.StackTrace);
                throw;
            }

            return isBinaryFile;
        }

        #endregion

    }
}
