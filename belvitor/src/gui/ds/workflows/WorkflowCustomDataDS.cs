using belvitor.db.model;

namespace belvitor.gui.ds.workflows {

    /// <summary>
    /// Datasource za učitavanje i pridruživanje custumdata u workflowe.
    /// </summary>
    internal class WorkflowCustomDataDS : BaseDS {

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="workflow">Workflow kojem se učitavaju custom data.</param>
        internal WorkflowCustomDataDS(Workflow workflow)
            : base(typeof(CustomData), "cd", "workflow", workflow) {
            // Custom data reaches the workflow through WorkflowCustomData ("wcd") link rows; no
            // OrderBy is set here, unlike contacts.
            this.SetRelData(typeof(WorkflowCustomData), "wcd", "customData");
        }//WorkflowCustomDataDS

    }
}//namespace belvitor.gui.ds.workflows
