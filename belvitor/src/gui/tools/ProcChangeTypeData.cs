/*
 * Holds an ID and name pair for a proc change type, both settable; ToString returns only the name,
 * so anything displaying the object as text shows the name.
 */
namespace belvitor.gui.tools
{
  public class ProcChangeTypeData
  {
    private int pctTypeID;
    private string pctTypeName;

    public ProcChangeTypeData(int pctTypeID, string pctTypeName)
    {
      this.pctTypeID = pctTypeID;
      this.pctTypeName = pctTypeName;
    }

    public int PctTypeID
    {
      get { return pctTypeID; }
      set { pctTypeID = value; }
    }

    public string PctTypeName
    {
      get { return pctTypeName; }
      set { pctTypeName = value; }
    }

    public override string ToString()
    {
      return pctTypeName;
    }
  }
}
