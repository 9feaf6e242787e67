using System;
using System.Windows.Forms;

namespace belvitor.gui.components
{
	/// <summary>
	/// input text box result
	/// </summary>
	public class InputBoxResult
	{
        /// <summary>
        /// defaults to false, so a new result is not OK
        /// </summary>
        public bool OK;
        public string Text;
    }

	/// <summary>
	/// validation args
	/// </summary>
    public class InputBoxValidatingArgs : EventArgs
    {
        /// <summary>
        /// text box content
        /// </summary>
        public string Text;

        public string Message;

        /// <summary>
        /// defaults to false until something sets it
        /// </summary>
        public bool Cancel;
    }
}
