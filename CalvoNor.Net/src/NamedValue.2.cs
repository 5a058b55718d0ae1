using System;

namespace CalvoNor.Net
{
    /// <summary>
    /// Datendefinition für einen benannten Wert
    /// </summary>
    internal class NamedValue
    {
         public String Name { get; private set; }

         public String Value { get; private set; }

         /// <summary>
         /// Both values are stored as given, and null is not rejected.
         /// </summary>
         public NamedValue(String name, String value)
         {
             Name = name;
             Value = value;
         }

		
	}
}
