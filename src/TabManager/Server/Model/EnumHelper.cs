/*
 * Extension helpers that read attributes on enum members; GetAttributeDescription uses
 * GetAttributeOfType to get the DescriptionAttribute text, or an empty string when there is none.
 */
using System;
using System.ComponentModel;

namespace TabManager.Model
{
    public static class EnumHelper
    {
        public static T GetAttributeOfType<T>(this Enum enumVal) where T : System.Attribute
        {
            var type = enumVal.GetType();
            var memInfo = type.GetMember(enumVal.ToString());
            // Takes only the first T declared directly on the member, because inherit is false;
            // returns null when there is none.
            var attributes = memInfo[0].GetCustomAttributes(typeof(T), false);
            return (attributes.Length > 0) ? (T)attributes[0] : null;
        }

        public static string GetAttributeDescription(this Enum enumValue)
        {
            var attribute = GetAttributeOfType<DescriptionAttribute>(enumValue);
            return attribute != null ? attribute.Description : string.Empty;
        }
    }
}
