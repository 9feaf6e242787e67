/*
 * Holds one update step: the source and target version strings, script and class names for a data
 * database and a repository database, and a message to display. Equality and hashing use only
 * VersionFrom, so a set or hashtable keeps one step per starting version.
 */
namespace belvitor.db.updater {
    /// <summary>
    /// Sadrzi informacije o SQL skripti za update.
    /// </summary>
    internal class VersionContainer {

        private string versionFrom;
        private string versionTo;
        private string scriptDbData;
        private string scriptDbRepo;
        private string classDbData;
        private string classDbRepo;
        private string displayMessage;

        public string VersionFrom { get { return versionFrom; } set { versionFrom = value; } }

        public string VersionTo { get { return versionTo; } set { versionTo = value; } }

        public string ScriptDbData { get { return scriptDbData; } set { scriptDbData = value; } }

        public string ScriptDbRepo { get { return scriptDbRepo; } set { scriptDbRepo = value; } }

        public string ClassDbData { get { return classDbData; } set { classDbData = value; } }

        public string ClassDbRepo { get { return classDbRepo; } set { classDbRepo = value; } }

        public string DisplayMessage { get { return displayMessage; } set { displayMessage = value; } }


        public override string ToString() {
            return versionFrom + "->" + versionTo;
        }

        /// <summary>
        /// A step from "1.2" to "1.3" equals one from "1.2" to "2.0" because VersionTo is ignored.
        /// </summary>
        public override bool Equals(object obj) {
            return (obj != null) && (obj is VersionContainer) && ((VersionContainer)obj).VersionFrom.Equals(VersionFrom);
        }

        /// <summary>
        /// Matches Equals by hashing versionFrom alone, which must be set before the object is
        /// hashed.
        /// </summary>
        public override int GetHashCode() {
            return versionFrom.GetHashCode();
        }
    }
}//namespace belvitor.db.updater
