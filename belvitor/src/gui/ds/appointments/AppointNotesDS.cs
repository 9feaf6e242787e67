using belvitor.db.model;

namespace belvitor.gui.ds.appointments {
    /// <summary>
    /// Datasource za učitavanje obavijesti koje su pridružene appointmentu.
    /// </summary>
    internal class AppointNotesDS : BaseDS {

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="appoint">Appointment kojem se dodaju obavijesti.</param>
        internal AppointNotesDS(Appointment appoint)
            : base(typeof(Note), "nt", "appointment", appoint) {
            // Notes are tied to the appointment through AppointmentNote rows, aliased "an", not
            // directly.
            this.SetRelData(typeof(AppointmentNote), "an", "note");
        }//AppointNotesDS


    }
}//namespace belvitor.gui.ds.appointments
