/*
 * Sets up a CustomData data source for one Appointment, linked through AppointmentCustomData and
 * its customData member.
 */
using belvitor.db.model;

namespace belvitor.gui.ds.appointments
{
    class AppointCustomDataDS : BaseDS
    {
        internal AppointCustomDataDS(Appointment appoint)
            : base(typeof(CustomData), "cd", "appointment", appoint)
        {
            //修改关联类型
            SetRelData(typeof(AppointmentCustomData), "acd", "customData");
        
        }
    }
}
