/*
 * Numeric error codes for PDF operations, with every value set explicitly between 45011 and 45043
 * and none repeated.
 */
using System.Xml.Serialization;

namespace BelveNex.Plugins.File.Actions
{
    public enum PDFError
    {
        /// <summary>
        /// Because every value is explicit, reordering or inserting members never shifts an
        /// existing code.
        /// </summary>
        PageNoNotValid = 45011,
        PageDeleteNotValid = 45012,
        PageMergeNotValid = 45013,
        ExtractTextNotValid = 45014,
        ExtractPageNotValid = 45015,
        ExtractImageNotValid = 45016,
        StampTextError = 45017, 
        StampImageError = 45018,
        StampPDFError = 45019,
        AddHeaderFooterTextError = 45020,
        AddHeaderFooterImageError = 45021,
        PageDeleteError = 45022,
        ExtractTextError = 45023,
        ExtractPageError = 45024,
        ExtractImageError = 45025,
        PageMergeError = 45026,
        ReplaceTextError = 45027,
        SearchTextError = 45028,
        SplitError = 45029,
        SplitLessFileError = 45030,
        EncryptFileError = 45031,
        DecryptFileError = 45032,
        SignPDFError = 45033,
        /// <summary>
        /// 45043 is out of sequence here; position in the list has no effect, only the assigned
        /// number counts.
        /// </summary>
        VerifyPDFError = 45043,
        ClearPDFError = 45034,
        InsertPDFError = 45035,
        AcroFormPDFError = 45036,
        AcroFormFlattenPDFError = 45037,
        AcroFormFillPDFError = 45038,
        AcroFormFillFieldnotExist = 45039,
        SessionNotValid = 45040,
        FileAlreadyExist=45041,
        /// <summary>
        /// The next unused code is 45044, since 45043 is already taken by VerifyPDFError above.
        /// </summary>
        CreatePDFError=45042
    }
}
