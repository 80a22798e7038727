// Stand-in for the BelveNex host: the exceptions that the plug-in declares and raises.
using System;

namespace BelveNex.Plugins
{
    public class BelveNexException : Exception
    {
        public BelveNexException() { }
        public BelveNexException(string message) : base(message) { }
    }

    /// <summary>An error of an activity: its code (an enum value of the plug-in) and its message.</summary>
    public class ActivityException : BelveNexException
    {
        public ActivityException(Enum code, string message, params object[] args)
            : base(args == null || args.Length == 0 ? message : string.Format(message, args))
        {
            Code = code;
        }

        public Enum Code { get; private set; }
    }

    public class MissingRequiredParameterException : BelveNexException
    {
        public MissingRequiredParameterException() { }
        public MissingRequiredParameterException(string parameter) : base("Missing required parameter: " + parameter)
        {
            Parameter = parameter;
        }

        public string Parameter { get; private set; }
    }

    public class ActionNotSupportedException : BelveNexException
    {
        public ActionNotSupportedException() { }
        public ActionNotSupportedException(string message) : base(message) { }
    }

    public class VariableNotFoundException : BelveNexException
    {
        public VariableNotFoundException() { }
        public VariableNotFoundException(string name) : base(name) { }
    }

    public class VariableUpdateException : BelveNexException
    {
        public VariableUpdateException() { }
        public VariableUpdateException(string name) : base(name) { }
    }

    public class SessionInUseException : BelveNexException
    {
        public SessionInUseException() { }
        public SessionInUseException(string name) : base("Session in use: " + name) { }
    }

    public class SessionNotFoundException : BelveNexException
    {
        public SessionNotFoundException() { }
        public SessionNotFoundException(string name) : base("Session not found: " + name) { }
    }

    public class DatasetPopulationException : BelveNexException
    {
        public DatasetPopulationException() { }
        public DatasetPopulationException(string name) : base(name) { }
    }

    public class SyntaxException : BelveNexException
    {
        public SyntaxException() { }
        public SyntaxException(string message) : base(message) { }
    }

    public class DecryptionException : BelveNexException
    {
        public DecryptionException() { }
        public DecryptionException(string message) : base(message) { }
    }

    public class EncryptionException : BelveNexException
    {
        public EncryptionException() { }
        public EncryptionException(string message) : base(message) { }
    }
}
