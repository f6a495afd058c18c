/*
 * Extension helpers that turn enum values into display names and back. A display name is the
 * DescriptionAttribute text when set, else the member name split into words by ToSeparatedWords.
 * ParseEnum and Options both rely on Name for that text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace System {
    public static class EnumExtensions {
        public static T ParseEnum<T>(this string value)
            where T : struct, IConvertible {
            var type = typeof(T);
            // short cut for name match (strict or otherwise)
            if (Enum.IsDefined(type, value))
                return (T)Enum.Parse(type, value, true);

            // Falls back to a case-insensitive member name or an exact display-name match. With
            // neither, the value 0 of T is returned.
            foreach (var t in type.GetEnumValues().Cast<T>())
                if (String.Compare(t.ToString(), value, StringComparison.OrdinalIgnoreCase) == 0 ||
                    Name(t) == value)
                    return t;
            return (T)Enum.ToObject(type, 0);
        }


        public static string Name<T>(this T oEnumValue) where T : struct, IConvertible {
			int intEnumValue;
            string enumName;
            var enumType = typeof(T);
            // ToString of an undefined value is its number, so GetName finds no member and the
            // number itself becomes the name.
            if (!int.TryParse(oEnumValue.ToString(), out intEnumValue))
                enumName = oEnumValue.ToString();
            else
                enumName = Enum.GetName(enumType, intEnumValue) ?? oEnumValue.ToString();
            var gg = (Enum)Enum.Parse(enumType, enumName);
            return NameLookup(enumName, enumType);
        }

        static string NameLookup(string enumName, Type type) {
			var field = type.GetField(enumName);
            if (field == null)
                return enumName;
			var attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute == null || string.IsNullOrEmpty(attribute.Description) ? enumName.ToSeparatedWords() : attribute.Description;
        }


        public static IDictionary<int, string> Options<T>() 
            where T : struct, IConvertible {
            return Options<T>(false);
        }

        public static IDictionary<int, string> Options<T>(bool removeNone)
            where T : struct, IConvertible {
	        // Keys are the numeric values; removeNone drops the member equal to 0.
	        var option = Enum.GetValues(typeof(T))
		        .Cast<T>()
				.Where(e => !removeNone || Convert.ToInt32(e) != 0)
		        .Select(e => new { Id = Convert.ToInt32(e), Value = Name(e) })
		        .ToDictionary(x => x.Id, x => x.Value);
	        return option;
        }

        public static bool CheckFlag(this Enum targetVal, Enum checkVal) {
            // True when every bit of checkVal is set: 6 with 2 gives 6 & 2 = 2, which is true. A
            // checkVal of 0 is always true.
            return ((Convert.ToInt32(targetVal) & Convert.ToInt32(checkVal))) == Convert.ToInt32(checkVal);
        }

    }
}
