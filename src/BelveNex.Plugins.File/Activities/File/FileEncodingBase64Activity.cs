/*
 * Registers the Base64 file encode/decode activity under FileAction, with FileEncodingBase64Binder
 * as its binder, and builds its step description. DescribeStep picks one of four format strings by
 * direction and by file or folder mode, and fills it with source, encoding and destination. It
 * then appends a fragment for each active file option and finally the attribute filter's own
 * description. The order of these appends fixes the order of the text shown.
 */
using System;
using System.Text;
using System.Xml.Serialization;

using BelveNex.Core;
using BelveNex.Core.Attributes;
using BelveNex.Core.AMX;
using R = BelveNex.Resources.Plugins.File.R;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Binders.File;
using F = BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Activities.File
{
    [ActivityMetadata(
        LabelResource = "ActivityLabelFileEncodingBase64",
        TitleResource = "ActivityTitleFileEncodingBase64",
        KeywordsResource = "KeywordsFileEncryptionBase64",
        CategoryResource = "CategoryFile",
        HelpId = 1002822,
        ResourceClass = typeof(R))]
    [Activity(
     Id = "File_Encryption_Base64",
        BelongsTo = typeof(FileAction),
        BinderType = typeof(FileEncodingBase64Binder))]
    public class FileEncodingBase64Activity : ActivityInfo
    {
        #region Private Methods
        /// <summary>
        /// Concatenates localized fragments for the binder's file options in a fixed order. Returns
        /// an empty string when no option is set.
        /// </summary>
        private String GetFileOptionsVisualDescription(FileEncodingBase64Binder binder)
        {
            StringBuilder sb = new StringBuilder();
            //of the special configs
            if (binder.IncludeSubFolders)
            {
                sb.Append(BelveNex.Resources.Plugins.Common.R.IncludeSubFolder);
                // The folder-structure fragment can only follow the subfolder fragment;
                // PreserveFolderStructure set on its own adds nothing.
                if (binder.PreserveFolderStructure)
                {
                    sb.Append(BelveNex.Resources.Plugins.Common.R.PreserverFolder);
                }
            }
            // The four overwrite refinements are described only under OverwriteIfExist, matching
            // how the binder loads and saves them only when overwrite is on. For example,
            // OverwriteNewer true with OverwriteIfExist false adds nothing.
            if (binder.OverwriteIfExist)
            {
                sb.Append(BelveNex.Resources.Plugins.Common.R.Overwrite);
                if (binder.OverwriteIfAtDestination)
                {
                    sb.Append(BelveNex.Resources.Plugins.Common.R.OnlyIfExistAtDest);
                }
                if (binder.OverwriteNewer)
                {
                    sb.Append(BelveNex.Resources.Plugins.Common.R.OnlyIfNew);
                }
                if (binder.OverwriteReadOnly)
                {
                    sb.Append(BelveNex.Resources.Plugins.Common.R.OverwriteReadOnly);
                }
                if (binder.OverwriteHidden)
                {
                    sb.Append(BelveNex.Resources.Plugins.Common.R.OnlyIfHidden);
                }
            }
            if (binder.ResetArchiveFlag)
            {
                sb.Append(BelveNex.Resources.Plugins.Common.R.ResetArchieve);
            }
            // A null or empty mask adds nothing; otherwise the mask is inserted into the
            // ExcludeMask format. The ExcludeRegularExpression flag is not part of the
            // description.
            if (!String.IsNullOrEmpty(binder.ExcludeMask))
            {
                sb.Append(String.Format(BelveNex.Resources.Plugins.Common.R.ExcludeMask, binder.ExcludeMask));
            }
            // Each date limit is described only when its Has flag is set, using that
            // DateTimeBinder's own description of its expression.
            if (binder.HasIfNewerThan)
            {
                sb.Append(String.Format(BelveNex.Resources.Plugins.Common.R.OnlyIfNewerThan, binder.IfNewerThan.GetVisualDescription()));
            }
            if (binder.HasIfOlderThan)
            {
                sb.Append(String.Format(BelveNex.Resources.Plugins.Common.R.OnlyIfOlderThan, binder.IfOlderThan.GetVisualDescription()));
            }
            return sb.ToString();
        }
        #endregion

        #region ActivityInfo Methods
        #region methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            FileEncodingBase64Binder binder = (args.Binder as FileEncodingBase64Binder);
            StringBuilder s = args.Builder;
            // Decode gets its own wording; Encode and any other EncodingAction value share the
            // encode wording through the default label.
            switch (binder.Action)
            {
                case EncodingAction.Decode:
                    // FileModeOperation.File selects the file wording and any other mode the
                    // folder wording. binder.Base64Encoding is formatted by its enum member name,
                    // for example UTF8.
                    if (binder.FileMode == FileModeOperation.File)
                        s.Append(String.Format(BelveNex.Resources.Plugins.File.R.ActivitySDFileEncoding64DecodeStringFormatFileAction,
                            binder.Source, binder.Base64Encoding, binder.Destination));
                    else
                        s.Append(String.Format(BelveNex.Resources.Plugins.File.R.ActivitySDFileEncoding64DecodeStringFormatFolderAction,
                         binder.Source, binder.Base64Encoding, binder.Destination));
                    break;
                case EncodingAction.Encode:
                default:
                    if (binder.FileMode == FileModeOperation.File)
                        s.Append(String.Format(BelveNex.Resources.Plugins.File.R.ActivitySDFileEncoding64EncodeStringFormatFileAction,
                            binder.Source, binder.Base64Encoding, binder.Destination));
                    else
                        s.Append(String.Format(BelveNex.Resources.Plugins.File.R.ActivitySDFileEncoding64EncodeStringFormatFolderAction,
                            binder.Source, binder.Base64Encoding, binder.Destination));
                    break;
            }
            // add the options
            s.Append(this.GetFileOptionsVisualDescription(binder));

            //add the attribute filter description
            s.Append(binder.AttributesBinder.GetVisualDescription());
        }
        #endregion
        #endregion
    }
}
