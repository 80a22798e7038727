/*
 * Describes a set-attributes step by naming the file or folder target. It then adds one phrase for
 * each of the read-only, archive, system and hidden attributes that is switched on or off. A
 * private helper adds the filter options, and the binder's nested AttributesBinder appends its own
 * description last.
 */
using System.ComponentModel;
using BelveNex.Common.Logging;
using BelveNex.Common.ModuleDefinitions;
using BelveNex.Plugins.File.Binders.File;
using BelveNex.Resources.Plugins.File;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Activities.File
{
	/// <summary>
	/// The set_attributes id is tied to SetAttributesBinder, the type that both DescribeStep and
	/// the helper read from.
	/// </summary>
	[LegacyActivity(ActionTag = "AMSETATTRIBUTES")]
    [ActivityAttribute(Id = "set_attributes", BelongsTo = typeof(FileAction), BinderType = typeof(SetAttributesBinder))]
    [Plugins.ActivityMetadata(
       ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelSetAttributes",
       TitleResource = "ActivityTitleSetAttributes",
       HelpId = 1002816,
       KeywordsResource = "KeywordsFileSystemSetAttributes")]
	public class SetAttributesActivity : ActivityInfo
	{
		public override void DescribeStep(DescribeStepArgs args)
		{
			// A direct cast rather than as, so a binder of another type throws
			// InvalidCastException here.
			SetAttributesBinder buffer = (SetAttributesBinder)args.Binder;
            // Only FileModeOperation.File picks the file template; every other mode is described
            // with the folder template.
            bool isFile = (buffer.FileMode == FileModeOperation.File);

            if (isFile)
                args.Builder.AppendFormat(R.ActivitySDSetAttributes, buffer.Source);
            else
			    args.Builder.AppendFormat(R.ActivitySDSetAttributesFolder, buffer.Source);
			
			// Each attribute is a three-way choice: TurnOn and TurnOff each add their own phrase,
			// and any other SetAttrTypes value adds nothing for that attribute.
			if(buffer.ReadOnly == SetAttrTypes.TurnOn)
				args.Builder.Append(R.ActivitySDSetFileAttrReadOnlyOn);
			else if (buffer.ReadOnly == SetAttrTypes.TurnOff)
				args.Builder.Append(R.ActivitySDSetFileAttrReadOnlyOff);

            // The same three-way pattern repeats, so the phrases always come in read-only,
            // archive, system, hidden order.
            if (buffer.Archive == SetAttrTypes.TurnOn)
                args.Builder.Append(R.ActivitySDSetFileAttrArchiveOn);
            else if (buffer.Archive == SetAttrTypes.TurnOff)
                args.Builder.Append(R.ActivitySDSetFileAttrArchiveOff);

            if (buffer.System == SetAttrTypes.TurnOn)
                args.Builder.Append(R.ActivitySDSetFileAttrSystemOn);
            else if (buffer.System == SetAttrTypes.TurnOff)
                args.Builder.Append(R.ActivitySDSetFileAttrSystemOff);

            if (buffer.Hidden == SetAttrTypes.TurnOn)
                args.Builder.Append(R.ActivitySDSetFileAttrHiddenOn);
            else if (buffer.Hidden == SetAttrTypes.TurnOff)
                args.Builder.Append(R.ActivitySDSetFileAttrHiddenOff);

            //File Options
            //===================================================
            //Use Dataset
            if (!string.IsNullOrWhiteSpace(buffer.ResultDataset))
                args.Builder.AppendFormat(R.ActivitySDFileCreateDataset, buffer.ResultDataset, buffer.FileMode);
            //===================================================
            args.Builder.Append(GetFileOptionsVisualDescription(buffer));
                //===================================================
            args.Builder.Append(buffer.AttributesBinder.GetVisualDescription());
		}

        /// <summary>
        /// Collects the filter options into a fresh builder and returns the text, which
        /// DescribeStep appends after the optional dataset sentence. With no option set it returns
        /// an empty string, so nothing visible is added.
        /// </summary>
        private string GetFileOptionsVisualDescription(SetAttributesBinder binder)
        {
            var builder = new System.Text.StringBuilder();
            // Only the flag is checked here, and the common resource supplies the fixed wording.
            if (binder.IncludeSubFolders)
            {
                builder.Append(BelveNex.Resources.Plugins.Common.R.IncludeSubFolder);
            }
            // A null or empty ExcludeMask adds nothing; otherwise the mask text fills the common
            // ExcludeMask template.
            if (!string.IsNullOrEmpty(binder.ExcludeMask))
            {
                builder.Append(string.Format(BelveNex.Resources.Plugins.Common.R.ExcludeMask, binder.ExcludeMask));
            }
            // HasIfNewerThan decides whether to show the date filter at all, and IfNewerThan
            // describes itself, so the date wording comes from that object.
            if (binder.HasIfNewerThan)
            {
                builder.Append(string.Format(BelveNex.Resources.Plugins.Common.R.OnlyIfNewerThan,
                                             binder.IfNewerThan.GetVisualDescription()));
            }
            // The older-than check works the same way and is independent, so both date limits can
            // appear together.
            if (binder.HasIfOlderThan)
            {
                builder.Append(string.Format(BelveNex.Resources.Plugins.Common.R.OnlyIfOlderThan,
                                             binder.IfOlderThan.GetVisualDescription()));
            }

            // The order of the result is subfolders, exclude mask, newer-than, older-than.
            return builder.ToString();
        }
	}
}
