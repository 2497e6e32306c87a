// Stand-in for the LiquidTechnologies.Runtime XML data-binding runtime: its exception types.
using System;

namespace LiquidTechnologies.Runtime
{
    /// <summary>Base of the runtime's errors (e.g. no class exists to load an element into).</summary>
    public class LtException : Exception
    {
        public LtException(string message) : base(message) { }
        public LtException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>A value is read that is not set (optional value with its IsValid flag false).</summary>
    public class LtInvalidStateException : LtException
    {
        public LtInvalidStateException(string message) : base(message) { }
    }

    /// <summary>An XML document, or a value in it, does not fit the generated classes.</summary>
    public class LtValidationException : LtException
    {
        public LtValidationException(string message) : base(message) { }
        public LtValidationException(string message, Exception inner) : base(message, inner) { }
    }
}
