/*
 * Read-only pair of name and value strings set once by the constructor; neither is checked, so
 * either may be null or empty.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace CalvoNor.Net
{
    [ExcludeFromCodeCoverage]
    internal class NamedValue
    {
        #region Properties

        public String Name { get; private set; }
        public String Value { get; private set; }

        #endregion

        #region Konstruktoren

        public NamedValue(string name, string value)
        {
            Name = name;
            Value = value;
        }

        #endregion

    }
}
