// Stand-in for the BelveNex host: the activity base type.
using System.Collections.Generic;
using BelveNex.Plugins;

namespace BelveNex.Core
{
    /// <summary>An activity of an action: declares its exceptions and describes its step.</summary>
    public abstract class ActivityInfo
    {
        public virtual void DeclareExceptions(IList<BelveNexException> exceptions)
        {
        }

        public virtual void DescribeStep(DescribeStepArgs args)
        {
        }

        /// <summary>The step's text when the activity builds it from the AML itself; null otherwise.</summary>
        public virtual string GetStepDescription(AmlParam p)
        {
            return null;
        }
    }
}
