/*
 * Base ISingleUpdate that subclasses override to describe and run one update step against the data
 * and repository sessions. Description and script names default to empty strings, and running does
 * nothing.
 */
using System;

using NHibernate;

namespace belvitor.gui.custom.updater
{
    //
    // single update
    //
    public class BaseSingleUpdate : ISingleUpdate
    {
        /// <summary>
        /// Subclasses must override this, because the base version throws and so does ToString,
        /// which calls it.
        /// </summary>
        public virtual string GetSingleUpdateName()
        {
            throw new Exception("GetSingleUpdateName() is not implemented.");
        }

        public virtual string GetSingleUpdateDescription()
        {
            return String.Empty;
        }

        public virtual string GetUpdateDataScriptName()
        {
            return String.Empty;
        }

        public virtual string GetUpdateRepoScriptName()
        {
            return String.Empty;
        }

        /// <summary>
        /// Left empty by default, so an update that only supplies script names performs no code
        /// step.
        /// </summary>
        public virtual void RunSingleUpdate(ISession sessData, ISession sessRepo)
        {
        }

        #region Some common
        public override string ToString()
        {
            return GetSingleUpdateName();
        }
        #endregion
    }
}
