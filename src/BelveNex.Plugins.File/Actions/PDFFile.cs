/*
 * Declares the PDF action: its metadata, the exceptions its activities may report, and the
 * sequence of its activity types. Two static helpers convert between a string array and one
 * comma-delimited string. In that string, %name% tokens are copied unchanged, "%%" is a literal
 * percent sign, a comma inside an item is doubled, and an empty item is written as two double
 * quotes. ExpandString reads the format that ContractString writes.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using BelveNex.Plugins.File.Activities.PDFAction;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Actions
{
    /// <summary>
    /// Links the action to tag "ampdf" and makes ExtractActivity its default activity; that type
    /// also appears in the list returned by GetActivityOrder.
    /// </summary>
    [ActionMetadata(
        ResourceClass = typeof(R),
        HelpId = 1004200,
        TitleResource = "ActionTitlePDF",
        DescriptionResource = "ActionDescriptionPDF1",
        KeywordsResource = "KeywordsPDF",
        LicenseId = "5CC15AF0-A135-49AA-AB42-32C0292F22C1")]
    [Action(
        Tag = "ampdf",
        DefaultActivity = typeof(ExtractActivity))]
    public class PDFFile : ActionInfo
    {
        #region PM

        public const string PmItems = "FIELDNAMES";
        public const string PmValues = "FIELDVALUES";
        public const string PmSyntax = "FIELDSYNTAXES";

        /// <summary>
        /// Encodes each item separately, then joins the encoded items with single commas. For
        /// example, ["a,b", "%x,y%"] gives "a,,b" and "%x,y%", so the result is "a,,b,%x,y%".
        /// </summary>
        public static string ContractString(string [] strings)
        {
            List<string> result = new List<string>();

            foreach (string s in strings)
            {
                // Hides "%%" as a NUL character so the token regex cannot pair an escaped percent
                // sign with a real delimiter; the NULs are turned back into "%%" when the item is
                // added to the result.
                string s2 = s.Replace("%%", "\0");

                MatchCollection mc = Regex.Matches(s2, @"%[^%]*%", RegexOptions.IgnoreCase);
                int index = 0;
                List<string> stuffs = new List<string>();
                foreach (Match match in mc)
                {
                    // Text between the previous token and this one is the only part whose commas
                    // get doubled; the token itself is added unchanged.
                    string tmp = s2.Substring(index, match.Index - index);
                    stuffs.Add(tmp.Replace(",", ","+","));
                    stuffs.Add(match.Value);
                    index = match.Index + match.Length;
                }

                // Picks up the text after the last token, or the whole item when it has no token.
                if (index < s2.Length)
                {
                    string tmp = s2.Substring(index);
                    stuffs.Add(tmp.Replace(",", ","+","));
                }

                // An empty item is written as "": two commas in a row stand for a comma inside an item.
                result.Add(s.Length == 0 ? "\"\"" : string.Concat(stuffs).Replace("\0","%%"));
            }

            // Items are joined with single commas, so a single comma separates items and a double
            // comma stands for a literal comma.
            return string.Join(",", result.ToArray());
        }

        /// <summary>
        /// Rebuilds the items by marking doubled commas, then splitting only the text outside
        /// tokens on single commas.
        /// </summary>
        public static string[] ExpandString(string delimited)
        {
            // Null, empty or whitespace-only input returns an empty array rather than one blank
            // item.
            if(string.IsNullOrWhiteSpace(delimited))return new string[0];
            string s = delimited.Replace("%%", "\0");

            MatchCollection mc = Regex.Matches(s, @"%[^%]*%", RegexOptions.IgnoreCase);
            int index = 0;
            List<string> stuffs = new List<string>();
            foreach (Match match in mc)
            {
                string tmp = s.Substring(index, match.Index - index);
                stuffs.Add(tmp.Replace("\0", "%%").Replace(",,", "\0"));
                stuffs.Add(match.Value.Replace("\0", "%%"));
                index = match.Index + match.Length;
            }

            if (index < s.Length)
            {
                string tmp = s.Substring(index);
                stuffs.Add(tmp.Replace("\0", "%%").Replace(",,", "\0"));
            }

            List<string> result = new List<string>();
            // The list starts with one empty item so that the first piece has an item to append
            // to.
            result.Add("");

            foreach (string stuff in stuffs)
            {
                // A piece starting with a single "%" is a token and is appended whole, so commas
                // inside something like %x,y% never split an item.
                if (Regex.IsMatch(stuff, @"^%(?!%)"))
                {
                    result[result.Count - 1] += stuff;
                }
                else
                {
                    // For "a,,b,%x,y%" the text piece is "a\0b,". Splitting it gives "a\0b" and
                    // "", so the list becomes ["a,b", ""], and the token then completes the second
                    // item as "%x,y%".
                    string[] temp = stuff.Split(new char[] { ',' });
                    result[result.Count - 1] += temp[0].Replace("\0", ",");
                    for (int i = 1; i < temp.Length; i++) result.Add(temp[i].Replace("\0", ","));
                }
            }

            // Turns the two-quote placeholder for an empty item back into an empty string.
            for (int i = 0; i < result.Count; i++) if (result[i] == "\"\"") result[i] = "";
            return result.ToArray();
        }

        #endregion PM

        /// <summary>
        /// Calls the base class first, then adds the general exception types, then the PDF-specific
        /// ones.
        /// </summary>
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            base.DeclareExceptions(exceptions);
            exceptions.Add(new ActionNotSupportedException());
            exceptions.Add(new MissingRequiredParameterException());
            exceptions.Add(new VariableNotFoundException());
            exceptions.Add(new VariableUpdateException());
            exceptions.Add(new SessionInUseException());
            exceptions.Add(new SessionNotFoundException());
            exceptions.Add(new DatasetPopulationException());
            exceptions.Add(new SyntaxException());

            // Each ActivityException pairs a PDFError code with its resource message.
            exceptions.Add(new ActivityException(PDFError.SessionNotValid, R.SessionNotValid));
            exceptions.Add(new ActivityException(PDFError.FileAlreadyExist, R.ErrorFileAlreadyExist));
            exceptions.Add(new ActivityException(PDFError.EncryptFileError, R.EncryptFileError));
            exceptions.Add(new ActivityException(PDFError.SignPDFError, R.SignPDFError));
            exceptions.Add(new ActivityException(PDFError.AcroFormPDFError, R.AcroFormPDFError));
            exceptions.Add(new ActivityException(PDFError.AcroFormFillPDFError, R.AcroFormFillPDFErrors));
            exceptions.Add(new ActivityException(PDFError.PageNoNotValid, R.PageNoNotValid));
            exceptions.Add(new ActivityException(PDFError.StampTextError, R.StampTextError));
            exceptions.Add(new ActivityException(PDFError.PageMergeNotValid, R.PageMergeNotValid));
            exceptions.Add(new ActivityException(PDFError.ExtractTextError, R.ExtractTextError));
            exceptions.Add(new ActivityException(PDFError.ExtractImageError, R.ExtractImageError));
            exceptions.Add(new ActivityException(PDFError.ExtractPageError, R.ExtractPageError));
            exceptions.Add(new ActivityException(PDFError.SplitError, R.SplitError));

        }

        /// <summary>
        /// Returns the 29 activity types of this action in a fixed sequence to the base class;
        /// moving an entry changes that sequence.
        /// </summary>
        protected override Type[] GetActivityOrder()
        {
            return new Type[]{
                typeof(CreateSessionActivity),
                typeof(EndSessionActivity),            
                typeof(SaveActivity),
                typeof(CreateActivity),
                typeof(StampActivity),
                typeof(ConvertActivity),                
                typeof(ExtractActivity),
                typeof(AddHeaderFooterActivity),
                typeof(GetPDFInformationActivity),
                typeof(SetActivity),
                typeof(GetActivity),
                typeof(GetFieldValueActivity),
                typeof(FlattenActivity),
                typeof(EncryptActivity),
                typeof(DecryptActivity),
                typeof(AddSignatureActivity),
                typeof(GetSignatureActivity),
                typeof(VerifySignatureActivity),
                typeof(ClearSignatureActivity),
                typeof(SearchTextActivity),
                typeof(ReplaceTextActivity),
                typeof(SplitActivity),
                typeof(InsertActivity),
                typeof(MergeActivity),
                typeof(DeleteActivity),
                typeof(GetAttachmentInformationActivity),
                typeof(ExtractPDFAttachmentsActivity),
                typeof(AddPDFAttachmentsActivity),
                typeof(DeletePDFAttachmentsActivity)
            };
        }
    }
}
