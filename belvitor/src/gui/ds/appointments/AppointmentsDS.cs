using System;
using System.Collections;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.tools;

namespace belvitor.gui.ds.appointments
{
	/// <summary>
	/// Shared functions related with appointments ...
	/// </summary>
	internal class AppointmentsDS
	{
		public AppointmentsDS()
		{}

		/// <summary>
		/// Adds a new link row on each call; it does not look for an existing link for the same
		/// pair.
		/// </summary>
		internal static void AddAppointWorker(long lApID, long lWrID)
		{
			AppointmentToWorker awNew = new AppointmentToWorker();

			awNew.awApID   = lApID;
			// The worker is stored as a contact ID, matching the coID values
			// FilterAppointsByWorkers compares.
			awNew.awCoID   = lWrID;
			awNew.awValid = true;
			TableUtils.SetUserTimestamp(awNew, "awAdded", "awAddedBy", Globals.loggedUserID);

			BaseDAO.SaveData(awNew);
		}

		internal static void DeleteAppointWorker(long lApID, long lWrID)
		{
			// The link is retired by clearing its valid flag and stamping it, not by deleting the
			// row.
			AppointmentToWorker awRec = AppointDAO.GetAppointToWorker(lApID, lWrID);

			if(awRec == null)
			{
				return; // not found to delete ...
			}

			awRec.awValid = false;
			TableUtils.SetUserTimestamp(awRec, "awDeleted", "awDeletedBy", Globals.loggedUserID);

			BaseDAO.SaveData(awRec);
		}

		/// <summary>
		/// Jeœli bKeepAppointsWithNoWorkers=true - Uwaga, nie usuwane z listy s¹ wizyty, dla których nie wybrano w ogóle pracowników (nie da siê okreœliæ pasuj¹cych pomimo filtrów)
		/// </summary>
		/// <param name="alAppoints"></param>
		/// <param name="alWorkers"></param>
		/// <param name="bKeepAppointsWithNoWorkers"></param> 
		internal static void FilterAppointsByWorkers(ArrayList alAppoints, IList alWorkers, bool bKeepAppointsWithNoWorkers)
		{
			IList alWorkerIDs = new ArrayList();

			foreach(Contact coWr in alWorkers)
			{
				alWorkerIDs.Add(coWr.coID);
			}

			// An empty worker list means no narrowing; every appointment stays, whatever
			// bKeepAppointsWithNoWorkers is.
			if(alWorkerIDs.Count == 0) // bez zawê¿enia ...
			{
				return;
			}

			// Walks backwards so RemoveAt does not shift entries that are still to be checked.
			for(int nI = alAppoints.Count - 1; nI >= 0; nI--)
			{
				Appointment appoint = (Appointment)alAppoints[nI];
	
				// When the flag is false, appointments with no workers are removed, since they
				// share no worker with the filter.
				if(bKeepAppointsWithNoWorkers && appoint.apWrID.Count == 0)
				{
					continue;
				}

				bool bCommonWorker = false;

				// For example, with workers {5}, an appointment with {3,5} stays and one with {3}
				// is removed.
				foreach(long lWrIDAp in appoint.apWrID)
				{
					if(alWorkerIDs.Contains(lWrIDAp))
					{
						bCommonWorker = true;
						break;
					}
				}

				if(!bCommonWorker) // zawê¿enie ...
				{
					alAppoints.RemoveAt(nI);
				}
			}
		}
	}
}
