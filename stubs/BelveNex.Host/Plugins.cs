// Stand-in for the BelveNex host: the plug-in base types, attributes and step arguments that the File plug-in calls.
using System;
using System.Collections.Generic;
using System.Text;

namespace BelveNex.Plugins
{
    /// <summary>The plug-in that the host loads.</summary>
    public abstract class PluginInfo
    {
        public virtual string Group
        {
            get { return string.Empty; }
        }
    }

    /// <summary>An action (an AML tag) and the activities that belong to it.</summary>
    public abstract class ActionInfo
    {
        private const string PSession = "SESSION";

        public virtual void DeclareExceptions(IList<BelveNexException> exceptions)
        {
        }

        public virtual string CryptPassphrase
        {
            get { return "BelveNex"; }
        }

        protected virtual Type[] GetActivityOrder()
        {
            return new Type[0];
        }

        /// <summary>The activity types in the order the action gives.</summary>
        public Type[] ActivityOrder
        {
            get { return GetActivityOrder(); }
        }

        public virtual string UpgradeAML(string strTagline, int MajorVersion, int MinorVersion, int ReleaseVersion)
        {
            return string.Empty;
        }

        public string GetSessionName(AmlParam p)
        {
            return p.GetString(PSession);
        }

        public void SetSessionName(AmlParam p, string name)
        {
            p.Set(PSession, name);
        }
    }

    public enum ActivityType
    {
        Normal,
        Branch,
        Loop
    }

    /// <summary>What the host gives an activity to describe a step.</summary>
    public class DescribeStepArgs
    {
        public DescribeStepArgs(object binder, AmlParam parameters)
        {
            Binder = binder;
            Parameters = parameters;
            Builder = new StringBuilder();
        }

        public object Binder { get; private set; }
        public AmlParam Parameters { get; private set; }
        public StringBuilder Builder { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActionAttribute : Attribute
    {
        public string Tag { get; set; }
        public Type DefaultActivity { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActionMetadataAttribute : Attribute
    {
        public Type ResourceClass { get; set; }
        public int HelpId { get; set; }
        public string TitleResource { get; set; }
        public string DescriptionResource { get; set; }
        public string KeywordsResource { get; set; }
        public string LicenseId { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Id { get; set; }
        public Type BelongsTo { get; set; }
        public Type BinderType { get; set; }
        public ActivityType Type { get; set; }
        public string DefaultAttribute { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityMetadataAttribute : Attribute
    {
        public Type ResourceClass { get; set; }
        public string LabelResource { get; set; }
        public string TitleResource { get; set; }
        public string KeywordsResource { get; set; }
        public string CategoryResource { get; set; }
        public bool CreatesSession { get; set; }
        public int HelpId { get; set; }
    }

    /// <summary>Maps an old AML tag (or a selector attribute) to the activity.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class LegacyActivityAttribute : Attribute
    {
        public string ActionTag { get; set; }
        public string Selector { get; set; }
    }

    /// <summary>The AML value and the label of an enum value.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumMarkupAttribute : Attribute
    {
        public string Parameter { get; set; }
        public string LabelResource { get; set; }
        public Type ResourceClass { get; set; }
    }
}
