/*
 * Static helpers for zero padding and regex validation, plus reflection over enum types. The enum
 * helpers find an enum by name in the loaded assemblies and map members to and from their
 * Description or EnumMember attribute text.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace Evdanor.Helper.Helpers;

public static class CommonHelper
{
  /// <summary>
  /// Pads to five digits by branching on magnitude. For example, 42 gives "00042", while 12345 and
  /// larger numbers are returned unchanged.
  /// </summary>
  [Obsolete("kann man auch schreiben mit ${number:00000}")]
  public static string AddLeadingZeroes(long number)
  {
    var result = string.Empty;
    if (number < 10)
    {
      result = "0000" + System.Convert.ToString(number);
    }
    else if (number < 100)
    {
      result = "000" + System.Convert.ToString(number);
    }
    else if (number < 1000)
    {
      result = "00" + System.Convert.ToString(number);
    }
    else if (number < 10000)
    {
      result = "0" + System.Convert.ToString(number);
    }
    else
    {
      result = System.Convert.ToString(number);
    }
    return result;
  }

  /// <summary>
  /// Needs the namespace-qualified, case-sensitive name, e.g. "MyNs.Color". Non-enum types with
  /// that name are skipped and the search continues. The first enum found is returned, and null
  /// means none was found.
  /// </summary>
  public static Type GetEnumType(string enumName)
  {
    foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
    {
      var type = asm.GetType(enumName);
      if (type == null)
      {
        continue;
      }
      if (type.IsEnum)
      {
        return type;
      }
    }
    return null;
  }

  /// <summary>
  /// A member with a DescriptionAttribute matches only on its description text, and any other
  /// member matches only on its name. With no match the method returns default(T), which is the
  /// enum's zero value, so a miss cannot be told apart from a member equal to 0.
  /// </summary>
  public static T GetValueFromDescription<T>(string description)
  {

    var type = typeof(T);

    if (!type.IsEnum)
    {
      throw new InvalidOperationException();
    }

    foreach (var field in type.GetFields())
    {
      if (System.Attribute.GetCustomAttribute(field,
            typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
      {
        if (attribute.Description == description)
        {
          return (T)field.GetValue(null);
        }
      }
      else
      {
        if (field.Name == description)
        {
          return (T)field.GetValue(null);
        }
      }
    }
    return default;
  }

  /// <summary>
  /// Returns null for a value that is not a single defined member, such as an undefined number or a
  /// combination of flags. It also returns null for a member without a DescriptionAttribute.
  /// </summary>
  public static string GetDescription(Enum value)
  {
    var type = value.GetType();

    var name = System.Enum.GetName(type, value);
    if (name == null)
    {
      return null;
    }

    var field = type.GetField(name);
    if (field == null)
    {
      return null;
    }

    if (System.Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attr)
    {
      return attr.Description;
    }

    return null;
  }

  /// <summary>
  /// Parses the pattern by matching it against an empty input, and a parse error surfaces as
  /// ArgumentException. Null or empty patterns count as invalid.
  /// </summary>
  public static bool IsValidRegex(string pattern)
  {
    if (string.IsNullOrEmpty(pattern))
    {
      return false;
    }

    try
    {
      Regex.Match("", pattern);
    }
    catch (ArgumentException)
    {
      return false;
    }
    return true;
  }

  /// <summary>
  /// enumVal.ToString() must name a member; otherwise GetMember returns an empty array and
  /// memInfo[0] throws. A member without an EnumMemberAttribute yields null.
  /// </summary>
  public static string GetEnumMemberAttrValue(Type enumType, object enumVal)
  {
    var memInfo = enumType.GetMember(enumVal.ToString());
    var attr = memInfo[0].GetCustomAttributes(false);
    var value = attr.OfType<EnumMemberAttribute>().FirstOrDefault();
    return value?.Value;
  }
}
