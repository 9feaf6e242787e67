using System;

namespace Extended.Windows.Forms {
    /// <summary>
    /// Points a string collection around several files eg attached
    /// </summary>
    public class MessageFilesEventArgs : EventArgs {
        string[] asFiles;
        /// <summary>
        /// The array is kept, not copied, so changes made to it by the caller or any handler show
        /// through Files.
        /// </summary>
        public MessageFilesEventArgs(String[] asFiles) {
            this.asFiles = asFiles;
        }
        /// <summary>
        /// Returns a string table containing file paths
        /// </summary>
        public String[] Files {
            get {
                return asFiles;
            }
            set {
                asFiles = value;
            }
        }

    }
}
