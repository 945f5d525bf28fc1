/*
 * Converts between enum values and the text of their Description attributes, in both directions.
 * ToDescriptionString falls back to the member name when a member has no attribute.
 * GetValueFromDescription returns the first public static field of T whose description matches,
 * and throws ArgumentException when none does.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Ixtelin.Troubleshoort.Common
{
    /// <summary>
    /// Maps an enum value to its Description attribute and back.
    /// </summary>
    public static class MyStringDescription
    {
        public static string ToDescriptionString(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            return field.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
        }

        public static T GetValueFromDescription<T>(string description)
        {
            foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                // The string == here is ordinal and case-sensitive. A member without the attribute
                // gives null, so a null description matches the first such member.
                if (field.GetCustomAttribute<DescriptionAttribute>()?.Description == description)
                {
                    return (T)field.GetValue(null);
                }
            }
            throw new ArgumentException($"No {typeof(T).Name} value is described as '{description}'.", nameof(description));
        }
    }
}
