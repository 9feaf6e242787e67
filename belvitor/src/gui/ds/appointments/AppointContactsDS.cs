using belvitor.db.model;
using belvitor.gui.tools;

namespace belvitor.gui.ds.appointments
{
	/// <summary>
	/// Klasa BaseDS dostarcza metody do wykonywania podstawowch operacji na danych (nadpisuje je typu DataProvider)
	/// </summary>
	internal class AppointContactsDS : BaseDS
	{
		/// <summary>
		/// Contacts of one appointment, reached through the AppointmentContact link rows ("ac"
		/// prefix).
		/// </summary>
		internal AppointContactsDS(Appointment appoint) : base(typeof(Contact), "co", "appointment", appoint)
		{
			// Setup many-to-many relation data ...
			SetRelData(typeof(AppointmentContact), "ac", "contact");

			// User default ordering ...
			OrderBy = "coFirstName, coLastName, coCompanyName";
		}
	}
}
