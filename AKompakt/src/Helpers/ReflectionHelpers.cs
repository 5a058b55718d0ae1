using System;
using System.ComponentModel;
using System.Reflection;

namespace AKompakt.Helpers
{
    public static class ReflectionHelpers
    {
        /// <summary>
        /// Returns the text of the member's Description attribute, or the member name when it has none.
        /// </summary>
        public static string Description(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            var attribute = field?.GetCustomAttribute<DescriptionAttribute>();
            return attribute != null ? attribute.Description : value.ToString();
        }
    }
}
