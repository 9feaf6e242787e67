/*
 * Provides the fixed set of startup choices as ID–name pairs with localized names. GetStartupTypes
 * builds a fresh list on every call, and GetStartupTypeName searches that list to turn an ID back
 * into its text.
 */
using System.Collections.Generic;

namespace belvitor.gui.tools
{
  public class StartupTypeData
  {
    private StartupType stupTypeID;
    private string stupTypeName;

    public StartupTypeData(StartupType stupTypeID, string stupTypeName) {
      this.stupTypeID = stupTypeID;
      this.stupTypeName = stupTypeName;
    }

    public StartupType StupTypeID {
      get => stupTypeID;
      set => stupTypeID = value;
    }

    public string StupTypeName {
      get => stupTypeName;
      set => stupTypeName = value;
    }

    /// <summary>
    /// Returning the name means any control that shows the object through ToString displays the
    /// localized text, while StupTypeID carries the value.
    /// </summary>
    public override string ToString() {
      return stupTypeName;
    }
  } // StartupTypeData

  internal class StartupUtils
  {
    /// <summary>
    /// The seven entries always come out in this order; each name is looked up afresh through
    /// LangUtils.GetResString, so a later call reflects the resources in effect at that time.
    /// </summary>
    internal static List<StartupTypeData> GetStartupTypes() {
      List<StartupTypeData> stupTypes = new List<StartupTypeData>();

      stupTypes.Add(new StartupTypeData(StartupType.STUP_NOTHING,
          LangUtils.GetResString("stupNothing")));

      stupTypes.Add(new StartupTypeData(StartupType.STUP_PROCESSES,
          LangUtils.GetResString("stupProcesses")));

      stupTypes.Add(new StartupTypeData(StartupType.STUP_CATEGORIES,
          LangUtils.GetResString("stupCategories")));
      
      stupTypes.Add(new StartupTypeData(StartupType.STUP_APPOINTMENTS,
          LangUtils.GetResString("stupAppointments")));
      
      stupTypes.Add(new StartupTypeData(StartupType.STUP_CONTACTS,
          LangUtils.GetResString("stupContacts")));

      stupTypes.Add(new StartupTypeData(StartupType.STUP_NEW_DOCUMENTS,
          LangUtils.GetResString("stupNewDocuments")));

      stupTypes.Add(new StartupTypeData(StartupType.STUP_UPCOMING_PROCS,
          LangUtils.GetResString("stupUpcomingProcs")));
      
      return stupTypes;
    }

    /// <summary>
    /// Rebuilds the whole list and scans it linearly, so every call repeats all seven resource
    /// lookups.
    /// </summary>
    internal static string GetStartupTypeName(StartupType stupType) {
      List<StartupTypeData> stupTypes = GetStartupTypes();
      foreach (StartupTypeData stupTypeD in stupTypes) {
        if (stupTypeD.StupTypeID == stupType) {
          return stupTypeD.StupTypeName;
        }
      }
      // An ID with no entry yields an empty string rather than null or an exception.
      return string.Empty;
    }
  } // StartupUtils
} // namespace
