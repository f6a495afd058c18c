/*
 * Reflection helpers for enums: reading attributes on a value's member, parsing strings into
 * values, turning values into display text, building number-to-text option maps, testing flag bits
 * and ordering boxed enums by number. Display text comes from Name via NameLookup, and ParseEnum
 * and Options reuse that text, so text shown from Name parses back to the same value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using CaltaNia.Extensions;

namespace CaltaNia.Common.Extensions
{
    public static class EnumExtensions
    {
        public static bool HasAttribute<TAttribute>(this Enum value)
            where TAttribute : Attribute
        {
            // ToString gives a member name only for a defined single value; a combination or an
            // undefined number finds no member, so the result is false.
            var memberInfo = value.GetType().GetMember(value.ToString());
            return memberInfo is { Length: > 0 } && Attribute.IsDefined(memberInfo[0], typeof(TAttribute));
        }

        public static T ParseEnum<T>(this string value) where T : struct, IConvertible
        {
            var type = typeof(T);
            // IsDefined with a string is case-sensitive; anything else goes to the loop, which
            // matches names ignoring case or the exact display text from Name, e.g. "Sym Gable"
            // for RoofKind.SymGable.
            if (Enum.IsDefined(type, value))
            {
                return (T)Enum.Parse(type, value, ignoreCase: true);
            }
            foreach (var t in type.GetEnumValues().Cast<T>())
            {
                if (0 == string.Compare(t.ToString(), value, StringComparison.OrdinalIgnoreCase) ||
                    t.Name() == value)
                {
                    return t;
                }
            }
            return (T)Enum.ToObject(type, 0);
        }

        public static string Name<T>(this T oEnumValue) where T : struct, IConvertible
        {
            string sEnumName;
            var type = typeof(T);
            // Defined values print as names, so only an undefined value prints as digits and takes
            // the else branch, keeping those digits.
            if (!int.TryParse(oEnumValue.ToString(), out var iEnumValue))
                sEnumName = oEnumValue.ToString()!;
            else
                sEnumName = Enum.GetName(type, iEnumValue) ?? oEnumValue.ToString()!;
            var enumName = (Enum)Enum.Parse(type, sEnumName);
            return NameLookup(sEnumName, type);
        }

        private static string NameLookup(string enumName, Type type)
        {
            // A non-empty DescriptionAttribute wins; otherwise the name is split into words, e.g.
            // "SingleSlopeLeft" becomes "Single Slope Left".
            string description;
            if (type.GetField(enumName) is { } field
                    && Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute { Description.Length: > 0 } attribute)
                description = attribute.Description;
            else
                description = enumName.ToSeparatedWords();
            return description;
        }
        public static IDictionary<int, string> Options<T>() where T : struct, IConvertible
        {
            return Options<T>(removeNone: false);
        }

        public static IDictionary<int, string> Options<T>(bool removeNone) where T : struct, IConvertible
        {
            // Keys are the Int32 of each value, so two members sharing one number make
            // ToDictionary throw; removeNone drops whichever member has number 0.
            return Enum.GetValues(typeof(T))
                .Cast<T>()
                .Where(e => !removeNone || Convert.ToInt32(e) != 0)
                .Select(e => new { Id = Convert.ToInt32(e), Value = e.Name() })
                .ToDictionary(x => x.Id, x => x.Value);
        }

        public static bool CheckFlag(this Enum targetVal, Enum checkVal)
        {
            var intTargetVal = Convert.ToInt32(targetVal);
            var intCheckVal = Convert.ToInt32(checkVal);

            // True when every bit of checkVal is set in targetVal, e.g. target 6 and check 2 gives
            // 6 & 2 = 2, so true. A zero checkVal is always true.
            return (intTargetVal & intCheckVal) == intCheckVal;
        }
        public static List<KeyValuePair<T, string>> GetEnumValuesWithDisplayNames<T>() where T : Enum
        {
            return typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(field => new KeyValuePair<T, string>(
                    (T)field.GetValue(null)!,
                    field.GetCustomAttribute<DisplayAttribute>()?.Name ?? field.Name
                )).ToList();
        }
        public static TAttribute? GetEnumAttribute<TEnum, TAttribute>(this TEnum enumValue)
            where TEnum : Enum
            where TAttribute : Attribute
        {
            var member = typeof(TEnum).GetMember(enumValue.ToString()).FirstOrDefault();

            return member?.GetCustomAttribute<TAttribute>();
        }
    }

    public class EnumNumericComparer : System.Collections.IComparer
    {
        public int Compare(object? x, object? y)
        {
            // Null on either side counts as equal; non-enum or mixed enum types throw.
            if (x == null || y == null)
                return 0;
            var type1 = x.GetType();
            var type2 = y.GetType();
            if (type1.IsEnum && type2.IsEnum && type1 == type2)
                return Convert.ToInt32(x).CompareTo(Convert.ToInt32(y));
            throw new ArgumentException("Both objects must be of the same enum type.");
        }
    }
}
