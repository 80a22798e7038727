/*
 * Registers the archive verification activity under CompressionAction, with VerifyBinder as its
 * binder. It declares the compression errors the activity can raise and builds the step's readable
 * description. DescribeStep always begins with the archive path. It then adds a sentence saying
 * where the result is stored. That sentence comes from the binder's values when either result
 * target is filled, and otherwise from which parameter keys are present.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Collections;
using System.Windows;

using BelveNex.Core;
using BelveNex.Core.Attributes;
using R = BelveNex.Resources.Plugins.File.R;
using BelveNex.Plugins.File.Binders.Compression;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.Binders.ExceptionBinders;
using BelveNex.Core.ExceptionHandler;

using AMX;


using BelveNex.Core.AMX;
using BelveNex.Utilities;


namespace BelveNex.Plugins.File.Activities.Compression
{
    [ActivityMetadata(
        LabelResource = "ActivityLabelCompressionVerify",
        TitleResource = "ActivityTitleCompressionVerify",
        KeywordsResource = "KeywordsCompressionVerify",
        CategoryResource = "CategoryCompression",
        HelpId = 1001553,
        ResourceClass = typeof(R))]
    [Activity(
        Id = "verify_compression",
        BelongsTo = typeof(CompressionAction),
        BinderType = typeof(VerifyBinder))]
    public class VerifyActivity : ActivityInfo
    {

        #region Methods
        /// <summary>
        /// Adds the base class's exceptions first, then one ActivityException per compression error
        /// code, each paired with its localized message from R.
        /// </summary>
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            base.DeclareExceptions(exceptions);

            exceptions.Add(new ActivityException(CompErrors.ActionNotSupported, BelveNex.Resources.Plugins.File.R.ErrorActionNotSupported));
            exceptions.Add(new ActivityException(CompErrors.ArchiveIsBusy, BelveNex.Resources.Plugins.File.R.ErrorArchiveIsBusy));
            exceptions.Add(new ActivityException(CompErrors.ArchiveNotExist, BelveNex.Resources.Plugins.File.R.ErrorArchiveNotExist));
            exceptions.Add(new ActivityException(CompErrors.CouldNotExtractFile, BelveNex.Resources.Plugins.File.R.ErrorCouldNotExtractFile));
            exceptions.Add(new ActivityException(CompErrors.CouldNotOpenArchive, BelveNex.Resources.Plugins.File.R.ErrorCouldNotOpenArchive));
            exceptions.Add(new ActivityException(CompErrors.CouldNotReadArchive, BelveNex.Resources.Plugins.File.R.ErrorCouldNotReadArchive));
            exceptions.Add(new ActivityException(CompErrors.DirectoryNotExist, BelveNex.Resources.Plugins.File.R.ErrorDirectoryNotExist));
            exceptions.Add(new ActivityException(CompErrors.FileNotFound, BelveNex.Resources.Plugins.File.R.ErrorFileNotFound));
            exceptions.Add(new ActivityException(CompErrors.InvalidArchive, BelveNex.Resources.Plugins.File.R.ErrorInvalidArchive));
            exceptions.Add(new ActivityException(CompErrors.InvalidCompression, BelveNex.Resources.Plugins.File.R.ErrorInvalidCompression));
            exceptions.Add(new ActivityException(CompErrors.InvalidPassword, BelveNex.Resources.Plugins.File.R.ErrorInvalidPassword));
            exceptions.Add(new ActivityException(CompErrors.NoFileDecompressed, BelveNex.Resources.Plugins.File.R.ErrorNoFileDecompressed));
            exceptions.Add(new ActivityException(CompErrors.AccessDenied, BelveNex.Resources.Plugins.File.R.ErrorAccessDenied));
        }
		public override void DescribeStep(DescribeStepArgs args)
		{
			VerifyBinder binder = args.Binder as VerifyBinder;
			StringBuilder s = args.Builder;
            // The archive path always leads the description, whether or not a result target is
            // set.
            s.AppendFormat(R.ActivitySDCompressionVerify, binder.ArchiveFile);


            // True when the binder holds a non-blank result variable or dataset; in that case the
            // branch below describes the step from the binder's values.
            if(binder.IsRequiredParameterFilled)
            {
                // When both targets are filled, one combined sentence is used. When only one is
                // filled, only that target's sentence is appended.
                if (!string.IsNullOrWhiteSpace(binder.ResultVariable) && !string.IsNullOrWhiteSpace(binder.ResultDataset))
                {
                    s.AppendFormat(R.ActivitySDCompressionVerifyStoreVarAndDs, binder.ResultVariable, binder.ResultDataset);
                }
                else
                {
                    if(!string.IsNullOrWhiteSpace(binder.ResultVariable))
                        s.AppendFormat(R.ActivitySDCompressionVerifyStoreVar, binder.ResultVariable);

                    if(!string.IsNullOrWhiteSpace(binder.ResultDataset))
                        s.AppendFormat(R.ActivitySDCompressionVerifyStoreDs, binder.ResultDataset);

                }


            }
            else
            {
                // Reached only when both binder values are null or blank, so the choice rests on
                // the raw parameter keys. If neither key is present, doVarAndDS is set. If a key
                // is present with a blank binder value, onlyVar or onlyDS is set.
                bool doVarAndDS = (!args.Parameters.Has(VerifyBinder.PResultVariable) && !args.Parameters.Has(VerifyBinder.PResultDataset));
                bool onlyVar = ((args.Parameters.Has(VerifyBinder.PResultVariable) && String.IsNullOrWhiteSpace(binder.ResultVariable)));
                // Example: with no RESULTVARIABLE or RESULTDATASET key, doVarAndDS is true and the
                // variable sentence is appended with the blank variable name. With only
                // RESULTDATASET present, only onlyDS holds and only the dataset sentence is
                // appended.
                bool onlyDS = (args.Parameters.Has(VerifyBinder.PResultDataset) && String.IsNullOrWhiteSpace(binder.ResultDataset));

                //added conditional checking for selecting only one option
                if (doVarAndDS  ||  onlyVar)
                    s.AppendFormat(R.ActivitySDCompressionVerifyStoreVar, binder.ResultVariable);

                // Checked independently of the variable case, so when both keys are present with
                // blank values, both the variable sentence and the dataset sentence are appended.
                if (onlyDS)
                    s.AppendFormat(R.ActivitySDCompressionVerifyStoreDs, binder.ResultDataset);
            }

		}
        #endregion Methods


    }
}
