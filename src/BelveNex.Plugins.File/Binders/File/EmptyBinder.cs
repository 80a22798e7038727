/*
 * Holds two on/off options, confirmation and progress display, and stores them in an AmlParam on
 * top of what the base binder loads and saves.
 */
using System;

using BelveNex.Plugins;

using BelveNex.Plugins.File.Actions;
namespace BelveNex.Plugins.File.Binders.File
{
    /// <summary>
    /// Indicates the binder of EmptyAction
    /// </summary>
    public class EmptyBinder : GenericBinder
    {


        public const string ParamShowConfirmation = "SHOWCONFIRMATION";
        public const string ParamShowProgressUI = "SHOWPROGRESSUI";


        bool _Confirmation;
        bool _Progress;

        public bool Confirmation
        {
            get { return _Confirmation; }
            set { _Confirmation = value; RaisePropertyChanged("Confirmation"); }
        }

        public bool Progress
        {
            get { return _Progress; }
            set { _Progress = value; RaisePropertyChanged("Progress"); }
        }


        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // Flags are only switched on here. A missing or false key leaves a flag as it was, so
            // an instance loaded twice keeps an earlier true.
            if (p.GetBoolean(ParamShowConfirmation))
            {
                Confirmation = true;
            }
            if (p.GetBoolean(ParamShowProgressUI))
            {
                Progress = true;
            }
        }


        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            // Each option is written as the text yes, and only when it is on, so an option that is
            // off leaves no key.
            if (Confirmation) p.Set(ParamShowConfirmation, "yes");
            if (Progress) p.Set(ParamShowProgressUI, "yes");
        }
    }

}
