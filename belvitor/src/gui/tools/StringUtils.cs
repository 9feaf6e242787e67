/*
 * Converts between strings and bytes, joins lists into comma-separated text, maps booleans to and
 * from "t"/"f", and wraps base64 encoding. The methods share no state. Each pair of conversions
 * uses matching encodings: Default with Default, and UTF-8 with UTF-8.
 */
using System;
using System.Text;
using System.Collections;

namespace belvitor.gui.tools {
	internal class StringUtils
	{
		/// <summary>
		/// Encoding.Default is the platform's default encoding, not UTF-8. A null or empty array
		/// gives an empty string.
		/// </summary>
		internal static string BytesToString(byte[] btData) {
			if (btData == null || btData.Length == 0) {
				return String.Empty;
			} 
      return System.Text.Encoding.Default.GetString(btData);
		}

		/// <summary>
		/// Has no null guard: unlike BytesToString, a null string makes GetBytes throw
		/// ArgumentNullException.
		/// </summary>
		internal static byte[] StringToBytes(string sData) {
      return System.Text.Encoding.Default.GetBytes(sData);
		}

		internal static string BytesToStringUtf8(byte[] btData) {
			if (btData == null || btData.Length == 0) {
				return String.Empty;
			} 
			return System.Text.Encoding.UTF8.GetString(btData);
		}

    /// <summary>
    /// Only a null or empty array is guarded. An offset or length outside the array makes GetString
    /// throw ArgumentOutOfRangeException.
    /// </summary>
    internal static string BytesToStringUtf8(byte[] btData, int iOfs, int iLen)
    {
      if (btData == null || btData.Length == 0) {
        return String.Empty;
      } 
      return System.Text.Encoding.UTF8.GetString(btData, iOfs, iLen);
    }

    internal static byte[] StringToBytesUtf8(string sData)
		{
			return System.Text.Encoding.UTF8.GetBytes(sData);
		}

    /// <summary>
    /// Convert list to a string of comma-separated ids; string ids are quoted.
    /// </summary>
    /// <remarks>
    /// Values in list should be numbers or strings.
    /// </remarks>
    internal static string ListToString(ArrayList alID) {
      if (alID == null || alID.Count == 0) {
        return String.Empty;
      }
      
      StringBuilder sb = new StringBuilder();
      // Only string items are quoted, and items are joined with a bare comma. For example, a list
      // holding 1, "a" and 2 gives 1,'a',2.
      foreach (object ind in alID) {
        if (sb.Length > 0) {
          sb.Append(",");
        }
        if (ind is string) {
          sb.Append("'");
        }
        sb.Append(ind);
        if (ind is string) {
          sb.Append("'");
        }
      }

      return sb.ToString();
    }
    
    internal static string ListToString(string[] asData) {
      if (asData == null || asData.Length == 0) {
        return String.Empty;
      }
      
      StringBuilder sb = new StringBuilder();
      foreach (string sData in asData) {
        if (sb.Length > 0) {
          // Unlike the ArrayList overload, this one joins with a comma and a space and quotes
          // every item. For example, "a" and "b" give 'a', 'b'.
          sb.Append(", ");
        }
        sb.Append("'");
        sb.Append(sData);
        sb.Append("'");
      }

      return sb.ToString();
    }
    
    internal static string ListToString(ArrayList alData, string sPropID) {
      if (alData == null || alData.Count == 0) {
        return String.Empty;
      }
      
      StringBuilder sb = new StringBuilder();
      long lData;
      foreach (object objData in alData) {
        if (sb.Length > 0) {
          sb.Append(",");
        }
        // Unboxing requires the property value to be a boxed long. A boxed int, or any other type,
        // throws InvalidCastException, and null throws NullReferenceException.
        lData = (long)TableUtils.GetPropValue(objData, sPropID);
        sb.Append(lData);
      }

      return sb.ToString();
    }
    
    /// <summary>
    /// Collects the distinct property values in first-seen order, using Equals through Contains.
    /// Empty or null input returns an empty list, never null.
    /// </summary>
    internal static ArrayList ListToList(ArrayList alData, string sPropID) {
      ArrayList alOut = new ArrayList();
      if (alData == null || alData.Count == 0) {
        return alOut;
      }
      
      object objProp;
      foreach (object objData in alData) {
        objProp = TableUtils.GetPropValue(objData, sPropID);
        if (!alOut.Contains(objProp)) {
          alOut.Add(objProp);
        }
      }

      return alOut;
    }

    internal static bool StringToBool(string sBool) {
      // Only the first character counts, ignoring case: "True", "t" and "tomato" give true, while
      // null, "" and "yes" give false.
      return (sBool != null && sBool.Length > 0 && sBool.ToLower()[0] == 't');
    }

    internal static string BoolToString(bool bValue) {
      if (!bValue) {
        return "f";
      }
      // "t" and "f" round-trip through StringToBool.
      return "t";
    }

    internal static string EncodeBase64(string str)
		{
      try {
        if (str == null || str.Length == 0) {
          return String.Empty;
        }
        // For example, "hi" becomes the bytes 0x68 0x69, which encode to "aGk=".
        byte[] data = System.Text.Encoding.UTF8.GetBytes(str);
        return System.Convert.ToBase64String(data);
      }
      catch (Exception ex) {
        throw new Exception("Exception in base64 encode", ex);
      }
		}

		internal static string DecodeBase64(string str)
		{
      try {
        if (str == null || str.Length == 0) {
          return String.Empty;
        }
        // Malformed base64 throws FormatException here, and the catch below rethrows it wrapped as
        // the inner exception.
        byte[] data = System.Convert.FromBase64String(str);
        return System.Text.Encoding.UTF8.GetString(data);
      }
      catch (Exception ex) {
        throw new Exception("Exception in base64 decode", ex);
      }
		}
  } // StringUtils
}
