using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.ds;
using belvitor.gui.tools;

namespace belvitor.gui.ds.appointments
{
	/// <summary>
	/// Class to handle appointment documents data.
	/// </summary>
	internal class AppointDocumentsDS : BaseDS
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="appoint"></param>
		internal AppointDocumentsDS(Appointment appoint) 
			: base(typeof(Document), "doc", "appointment", appoint)
		{
			// Documents are reached through AppointmentDocument link rows with prefix "ad", joined
			// on their "document" field.
			SetRelData(typeof(AppointmentDocument), "ad", "document");
		}

		/// <summary>
		/// Delete data from the database.
		/// </summary>
		/// <param name="data"></param>
		public override void DeleteData(object data)
		{
			base.DeleteData(data);
			// If the document is no longer valid after the base delete, it is also removed
			// entirely through DeleteDS.
			if (!((Document) data).docValid)
				DeleteDS.DeleteDocument((Document) data);
		}

		/// <summary>
		/// Add a relation entry for a document.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="parent"></param>
		internal static AppointmentDocument AddDocument(Document data,
			Appointment parent)
		{
			// Only the link row is created and saved here, stamped with the logged-in user; the
			// document itself is not saved.
			AppointmentDocument appointDoc = new AppointmentDocument();
			appointDoc.appointment = parent;
			appointDoc.document = data;
			appointDoc.adValid = true;
			TableUtils.SetUserTimestamp(appointDoc, "adAdded", "adAddedBy", Globals.loggedUserID);
			BaseDAO.SaveData(appointDoc);
			return appointDoc;
		}
	}
}
