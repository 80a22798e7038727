// Stand-in for the BelveNex host: finds a step's action and activity in a plug-in, loads its binder, describes and saves it.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using BelveNex.Core;

namespace BelveNex.Plugins
{
    public class PluginHost
    {
        private readonly Type[] _types;

        public PluginHost(Assembly plugin)
        {
            _types = plugin.GetTypes();
        }

        private ActionInfo ActionOf(Type activity)
        {
            ActivityAttribute a = activity.GetCustomAttribute<ActivityAttribute>();
            Type action = a != null && a.BelongsTo != null ? a.BelongsTo
                : _types.First(t => typeof(ActionInfo).IsAssignableFrom(t) && !t.IsAbstract && ((ActionInfo)Activator.CreateInstance(t)).ActivityOrder.Contains(activity));
            return (ActionInfo)Activator.CreateInstance(action);
        }

        /// <summary>Upgrades a legacy line, finds its action and activity, and loads the step's binder.</summary>
        public Step Load(string amlLine)
        {
            AmlParam p = new AmlParam(amlLine);
            Type activity = _types.FirstOrDefault(t => t.GetCustomAttributes<LegacyActivityAttribute>().Any(l => string.Equals(l.ActionTag, p.Tag, StringComparison.OrdinalIgnoreCase)));
            ActionInfo action;
            if (activity != null)
            {
                action = ActionOf(activity);
                string upgraded = action.UpgradeAML(amlLine.Trim(), 0, 0, 0);
                if (!string.IsNullOrEmpty(upgraded))
                    p = new AmlParam(upgraded);
            }
            else
            {
                Type actionType = _types.First(t => string.Equals(t.GetCustomAttribute<ActionAttribute>()?.Tag, p.Tag, StringComparison.OrdinalIgnoreCase));
                action = (ActionInfo)Activator.CreateInstance(actionType);
                string upgraded = action.UpgradeAML(amlLine.Trim(), 0, 0, 0);
                if (!string.IsNullOrEmpty(upgraded))
                    p = new AmlParam(upgraded);
                // Without ACTIVITY, TYPE names the activity only where its LegacyActivity has Selector = "type" (the loops).
                string id = p.GetString("ACTIVITY");
                bool byType = string.IsNullOrEmpty(id);
                string name = byType ? p.GetString("TYPE") : id;
                activity = _types.FirstOrDefault(t => string.Equals(t.GetCustomAttribute<ActivityAttribute>()?.Id, name, StringComparison.OrdinalIgnoreCase)
                        && (!byType || t.GetCustomAttributes<LegacyActivityAttribute>().Any(l => l.Selector == "type")) && ActionOf(t).GetType() == actionType)
                    ?? (byType ? actionType.GetCustomAttribute<ActionAttribute>().DefaultActivity : null);
                if (activity == null)
                    throw new ActionNotSupportedException(id);
            }
            Step step = new Step(action, (ActivityInfo)Activator.CreateInstance(activity), p);
            step.Binder = Activator.CreateInstance(activity.GetCustomAttribute<ActivityAttribute>().BinderType);
            Call(step.Binder, "Load", p, step.Context);
            return step;
        }

        internal static void Call(object binder, string method, AmlParam p, IContext context)
        {
            try
            {
                binder.GetType().GetMethod(method, new[] { typeof(AmlParam), typeof(IContext) }).Invoke(binder, new object[] { p, context });
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        public class Step
        {
            internal Step(ActionInfo action, ActivityInfo activity, AmlParam parameters)
            {
                Action = action;
                Activity = activity;
                Parameters = parameters;
                Context = new Context(action);
            }

            public ActionInfo Action { get; private set; }
            public ActivityInfo Activity { get; private set; }
            public AmlParam Parameters { get; private set; }
            public IContext Context { get; private set; }
            public object Binder { get; internal set; }

            public string Id
            {
                get { return Activity.GetType().GetCustomAttribute<ActivityAttribute>().Id; }
            }

            public string Describe()
            {
                string text = Activity.GetStepDescription(Parameters);
                if (text != null)
                    return text;
                DescribeStepArgs args = new DescribeStepArgs(Binder, Parameters);
                Activity.DescribeStep(args);
                return args.Builder.ToString();
            }

            /// <summary>The AML that the binder writes: the action's tag with the activity's id.</summary>
            public string Save()
            {
                AmlParam p = new AmlParam(Action.GetType().GetCustomAttribute<ActionAttribute>().Tag.ToUpperInvariant());
                p.Set("ACTIVITY", Id);
                PluginHost.Call(Binder, "Save", p, Context);
                return p.ToString();
            }
        }
    }
}
