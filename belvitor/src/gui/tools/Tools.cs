/*
 * Copies objects to and from DataTable rows by reflecting over their public properties, gives
 * small by-name getters and setters for properties and fields, and lists and extracts embedded
 * .rpt report resources. ToDataTable builds one column per property and one row per item.
 * ToDataObject and ToDataRow carry values back the other way. All three treat Nullable<T>
 * properties as their underlying type. GetAvailableReports turns resource names into display
 * names, and CopyResReportToFile writes a chosen resource to a new file on disk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;


using System.Runtime.InteropServices;

namespace belvitor.gui.tools
{
  //---------------------------------
  /// <summary>Helper class to create Custom DataTable<br></br>
  /// and Custom List (of T)</summary>
  class TableUtils
  {
    /// <summary>
    /// Converts List of T to a DataTable
    /// </summary>
    internal static DataTable ToDataTable(Type type, string pkField, IList alData)
    {
      // The table takes the type's simple name and gets one column per public property, in the
      // order GetProperties returns them; properties without a setter become read-only columns.
      DataTable table = new DataTable(type.Name);
      // Get the PropertyInfo
      PropertyInfo[] pis = type.GetProperties();
      foreach (PropertyInfo pi in pis)
      {
        // DataColumn does not accept Nullable<T>, so getValidPropType unwraps it; an int?
        // property, for example, becomes an int column.
        DataColumn colDef = new DataColumn(pi.Name, getValidPropType(pi.PropertyType));
        colDef.ReadOnly = !pi.CanWrite; 
        table.Columns.Add(colDef);
      }
      DataRow row;
      foreach (object dataItem in alData)
      {
        row = table.NewRow();
        foreach (PropertyInfo pi in pis)
        {
          object oVal = pi.GetValue(dataItem, null);
          // A null property value is stored as DBNull.Value, which is how the table marks a
          // missing value.
          row[pi.Name] = oVal != null ? oVal : DBNull.Value;
        }
        table.Rows.Add(row);
      }
      return table;
    }

    /// <summary>
    /// A non-generic type passes through and Nullable&lt;T&gt; yields T; any other generic type,
    /// such as List&lt;int&gt;, throws and aborts the whole conversion.
    /// </summary>
    private static Type getValidPropType(Type type)
    {
      if (!type.IsGenericType)
        return type;

      if (type.GetGenericTypeDefinition().Name.StartsWith("Nullable"))
        return type.GetGenericArguments()[0];

      throw new Exception("Invalid type, needs to be Nullable: " + type);
    }

    /// <summary>
    /// Converts DataRow to an Object of type T
    /// </summary>
    internal static Object ToDataObject(Type type, DataRow row)
    {
      if (type == null)
        return null;
        
      // The type needs a public parameterless constructor; with a null row, the newly built object
      // is returned with its default values.
      object data = type.GetConstructor(Type.EmptyTypes).Invoke(null);
      if (row == null)
        return data;
        
      foreach (DataColumn dataCol in row.Table.Columns)
      {
        string colName = dataCol.ColumnName;
        PropertyInfo tpi = type.GetProperty(colName);
        object val = row[dataCol];
        // DBNull cells are skipped, so the property keeps the value the constructor gave it.
        if (val == null || val.GetType().Equals(typeof(DBNull)))
          continue;
        if (!tpi.PropertyType.IsGenericType)
        {
          if (tpi.CanWrite)
            tpi.SetValue(data, val, null);
        }
        else
        {
          if (!tpi.PropertyType.GetGenericTypeDefinition().Name.StartsWith("Nullable"))
            throw new Exception("Invalid type, needs to be Nullable: " + tpi.PropertyType);
          // For long, int and DateTime, MinValue serves as a null marker; a cell holding
          // long.MinValue sets a long? property to null. Any other underlying type throws.
          Type nullType = tpi.PropertyType.GetGenericArguments()[0];
          if (nullType.Equals(typeof(long)))
          {
            if ((long)val == long.MinValue)
              val = null;
          }
          else if (nullType.Equals(typeof(int)))
          {
            if ((int)val == int.MinValue)
              val = null;
          }
          else if (nullType.Equals(typeof(DateTime)))
          {
            if ((DateTime)val == DateTime.MinValue)
              val = null;
          }
          else
          {
            throw new Exception("Unsupported typed Nullable: " + tpi.PropertyType.GetGenericArguments()[0]);
          }
          if (tpi.CanWrite)
            tpi.SetValue(data, val, null);
        }
      }
      return data;
    }


    /// <summary>
    /// Converts a populated Object into a DataRow
    /// </summary>
    internal static void ToDataRow(Object obj, DataRow row)
    {
      Type type = obj.GetType();
      foreach (PropertyInfo pi in type.GetProperties())
      {
        object o = pi.GetValue(obj, null);
        // The object's type must have a column for each public property. A value is assigned only
        // when it differs from the cell and the column is writable, so unchanged cells are not
        // rewritten.
        if (!row.Table.Columns[pi.Name].ReadOnly && !row[pi.Name].Equals(o == null ? DBNull.Value : o))
          row[pi.Name] = o == null ? DBNull.Value : o;
      }
    }
    
    /// <summary>
    /// Stamps the named property with the current local time and the named user property with the
    /// id; a null object does nothing.
    /// </summary>
    internal static void SetUserTimestamp(object obj, string timeProp, string userProp, long lUserID)
    {
      if (obj == null) return;
      Type type = obj.GetType();
      PropertyInfo tpi = type.GetProperty(timeProp);
      tpi.SetValue(obj, DateTime.Now, null);
      PropertyInfo upi = type.GetProperty(userProp);
      upi.SetValue(obj, lUserID, null);
    }

    //-----------------------------
    // Reflection
    //-----------------------------
    internal static bool IsPropExist(Type type, string propName)
    {
      PropertyInfo tpi = type.GetProperty(propName);
      return tpi != null;
    }
    
    /// <summary>
    /// Returns the name of the first property, in GetProperties order, whose name ends with the
    /// suffix, or null if none does.
    /// </summary>
    internal static string GetPropByNameEnd(Type type, string sPropNameEnd)
    {
      PropertyInfo[] piAll = type.GetProperties();
      for (int ii = 0; ii < piAll.Length; ii++)
      {
        if (piAll[ii].Name.EndsWith(sPropNameEnd))
          return piAll[ii].Name;
      }
      return null;
    }
    
    /// <summary>
    /// Finds public members only, and returns null for a null object or an unknown name; the
    /// setters below likewise do nothing in those cases.
    /// </summary>
    internal static object GetPropValue(object obj, string propName)
    {
      if (obj == null) return null;
      Type type = obj.GetType();
      PropertyInfo tpi = type.GetProperty(propName);
      if (tpi == null) return null;
      return tpi.GetValue(obj, null);
    }
    
    internal static void SetPropValue(object obj, string propName, object oVal)
    {
      if (obj == null) return;
      Type type = obj.GetType();
      PropertyInfo tpi = type.GetProperty(propName);
      if (tpi != null)
        tpi.SetValue(obj, oVal, null);
    }

    internal static bool IsFieldExist(Type type, string fieldName)
    {
      FieldInfo tfi = type.GetField(fieldName);
      return tfi != null;
    }
    
    internal static object GetFieldValue(object obj, string fieldName)
    {
      if (obj == null) return null;
      Type type = obj.GetType();
      FieldInfo tfi = type.GetField(fieldName);
      if (tfi == null) return null;
      return tfi.GetValue(obj);
    }
    
    internal static void SetFieldValue(object obj, string fieldName, object oVal)
    {
      if (obj == null) return;
      Type type = obj.GetType();
      FieldInfo tfi = type.GetField(fieldName);
      if (tfi != null)
        tfi.SetValue(obj, oVal);
    }
    
  }  //  class TableUtils

  
  /// <summary>
  /// Manage Crystal Reports (rpt) files
  /// </summary>
  class ReportUtils
  {
    /// <summary>
    /// Returns DictionaryEntry containing key = Display Name, value = resource or file name
    /// </summary>
    internal static Hashtable GetAvailableReports(string sReportSubdir, bool bLocaleOnly)
    {
      // The hashtable is keyed by display name, so Add throws when two resources reduce to the
      // same display name.
      Hashtable htRet = new Hashtable();
      string sLang = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
      string sPackage = "belvitor.gui.reports." + sReportSubdir;
      ArrayList alFiles = ResUtils.GetResourcesInPackage(sPackage, ".rpt");
      foreach (string sFullName in alFiles)
      {
        // Removes the package prefix with its dot, then the extension.
        string sResFileName = sFullName.Substring(sPackage.Length + 1);
        sResFileName = FileUtils.GetFileNameNoExt(sResFileName);
        if (bLocaleOnly)
        {
          // With bLocaleOnly, a name ending in another language's suffix is skipped, and a
          // matching one loses its last three characters; under UI language de, "Report_de"
          // becomes "Report".
          if (sResFileName.Length >= 3)
          {
            if (sResFileName[sResFileName.Length - 3] == '_' && 
                !sResFileName.Substring(sResFileName.Length - 2).Equals(sLang, StringComparison.InvariantCultureIgnoreCase))
              continue;
            else
              sResFileName = sResFileName.Substring(0, sResFileName.Length - 3);
          }
        }
        // A one-character prefix followed by an underscore is removed and the remaining
        // underscores become spaces, so "1_Sales_Total" becomes "Sales Total".
        if (sResFileName.Length >= 2 && sResFileName[1] == '_')
          sResFileName = sResFileName.Substring(2);
        sResFileName = sResFileName.Replace('_', ' ');
        htRet.Add(sResFileName, sFullName);
      }
      return htRet;
    }
    
    internal static string CopyResReportToFile(string sReportResName)
    {
      byte[] data = ResUtils.GetResourceBytes(sReportResName);
      // The file name comes from the current tick count, so each call writes a new file in the
      // user directory; the caller gets its path.
      string sRptFile = Globals.GetAppUserDir() + Path.DirectorySeparatorChar + DateTime.Now.Ticks.ToString() + ".rpt";
      File.WriteAllBytes(sRptFile, data);
      return sRptFile;
    }
    
  } // class ReportUtils
}
