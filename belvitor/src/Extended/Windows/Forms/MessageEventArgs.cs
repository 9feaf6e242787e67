/*
 * Event arguments that pair a rich text box holding a message with a linked object of any type,
 * both supplied at construction and replaceable later through read-write properties.
 */
using System;

namespace Extended.Windows.Forms {

    /// <summary>
    /// Points a message and its linked object
    /// </summary>
    public class MessageEventArgs : EventArgs {

        private System.Windows.Forms.RichTextBox _rtbMessage = null;
        private Object _linkObj = null;
        /// <summary>
        /// Neither argument is checked, so either property may hand back null.
        /// </summary>
        public MessageEventArgs(System.Windows.Forms.RichTextBox rtbMessage, Object linkObj) {
            _rtbMessage = rtbMessage;
            _linkObj = linkObj;
        }

        public System.Windows.Forms.RichTextBox RtbMessage {
            get { return _rtbMessage; }
            set { _rtbMessage = value; }

        }

        public Object LinkObj {
            get { return _linkObj; }
            set { _linkObj = value; }
        }

    }
}
