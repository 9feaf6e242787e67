/*
 * Holds a numeric message type ID paired with a display name; both are settable after
 * construction, and ToString returns only the name, so list controls display the name.
 */
namespace belvitor.gui.tools {
  public class MessageTypeData
  {
    private int msgTypeID;
    private string msgTypeName;

    public MessageTypeData(int msgTypeID, string msgTypeName) {
      this.msgTypeID = msgTypeID;
      this.msgTypeName = msgTypeName;
    }

    public int MsgTypeID {
      get => msgTypeID;
      set => msgTypeID = value;
    }

    public string MsgTypeName {
      get => msgTypeName;
      set => msgTypeName = value;
    }

    public override string ToString() {
      return msgTypeName;
    }
  } // MessageTypeData
} // namespace
