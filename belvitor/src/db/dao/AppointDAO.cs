/*
 * Reads appointments. The date-range reader runs a query and then trims recurring entries in
 * memory to those with an occurrence in range; the other readers return all valid appointments or
 * a single record. Both list readers pass their results through Permissions.FilterPrivSensData.
 * The range reader then fills each appointment's apWrID list from one extra query in
 * FillAppointsWorkers.
 */
#region usings
using System;
using System.Collections;
using belvitor.db.model;
using belvitor.db.sql;
using belvitor.gui.tools;
using belvitor.gui.security;
#endregion

namespace belvitor.db.dao
{
    internal class AppointDAO
    {
        #region GetValidAppointsInDateRange
        /// <summary>
        /// Valid appointments visible to the user that take place between the two days (both included):
        /// simple ones overlapping the range, recurring ones with an occurrence in it. Workers (apWrID) filled.
        /// </summary>
        internal static ArrayList GetValidAppointsInDateRange(DateTime dtFrom, DateTime dtTill)
        {
            // The upper bound is midnight after dtTill: a dtTill of 17:30 on day D gives 00:00 on
            // day D+1, so all of day D falls before it.
            ArrayList list = BaseDAO.GetDataList(DmsDataSQL.sqlGetValidAppointsInDateRange, dtFrom.Date, dtTill.Date.AddDays(1));
            // Runs backwards so that RemoveAt does not shift items not yet visited.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                Appointment appoint = (Appointment)list[i];
                if (appoint.recurrence == null)
                    continue;
                // Simple appointments stay as the query returned them. A recurring one stays only
                // if its recurrence is valid and has an occurrence between the two dates.
                if (!appoint.recurrence.arValid || !AppointUtils.IsRecurrenceInDateRange(appoint.recurrence, dtFrom.Date, dtTill.Date))
                    list.RemoveAt(i);
            }
            // The permission filter's result replaces the list, so workers are filled only for the
            // appointments it kept.
            list = Permissions.FilterPrivSensData(list, "ap", belvitor.gui.main.ObjTypes.APPOINTMENTS);
            FillAppointsWorkers(list);
            return list;
        }
        #endregion GetValidAppointsInDateRange

        #region GetValidAppoints
        /// <summary>
        /// All valid appointments visible to the user (Outlook export).
        /// </summary>
        internal static ArrayList GetValidAppoints()
        {
            string hql = " from Appointment " +
                " where apValid<>0 " +
                " order by apStartTime, apSubject ";
            ArrayList list = BaseDAO.GetDataList(hql, null, null);
            return Permissions.FilterPrivSensData(list, "ap", belvitor.gui.main.ObjTypes.APPOINTMENTS);
        }
        #endregion GetValidAppoints

        #region FillAppointsWorkers
        // Just to be fast, all workers are read at one shot (single sql-select) and mapped to the appointments
        internal static void FillAppointsWorkers(ArrayList alAppoints)
        {
            if (alAppoints == null || alAppoints.Count == 0)
                return;
            // The appointment IDs are joined into the parenthesised list appended to the query;
            // the early return above keeps that list from being empty.
            string idList = StringUtils.ListToString(alAppoints, "apID");
            ArrayList alWorkerLinks = BaseDAO.GetDataList(DmsDataSQL.sqlGetValidAppointsToWorkers + "(" + idList + ")", null, null);
            foreach (Appointment appoint in alAppoints)
            {
                // Cleared first so that calling this again on the same objects does not pile up
                // IDs.
                appoint.apWrID.Clear();
            }
            foreach (AppointmentToWorker aw in alWorkerLinks)
            {
                // Links are matched by a linear scan; break stops at the first appointment with
                // that ID.
                foreach (Appointment appoint in alAppoints)
                {
                    if (aw.awApID != appoint.apID)
                        continue;
                    if (!appoint.apWrID.Contains(aw.awCoID))
                        appoint.apWrID.Add(aw.awCoID);
                    break;
                }
            }
        }
        #endregion FillAppointsWorkers

        #region GetAppointReminderTime
        internal static DateTime? GetAppointReminderTime(long lApID)
        {
            object oTime = BaseDAO.GetSingleData(DmsDataSQL.sqlGetAppointReminderTime, lApID, null);
            // Null when the query returns nothing; otherwise the boxed value is unboxed to
            // DateTime.
            return oTime == null ? (DateTime?)null : (DateTime)oTime;
        }
        #endregion GetAppointReminderTime

        #region GetAppointToWorker
        internal static AppointmentToWorker GetAppointToWorker(long lApID, long lCoID)
        {
            return (AppointmentToWorker)BaseDAO.GetSingleData(DmsDataSQL.sqlGetAppointToWorker, lApID, lCoID);
        }
        #endregion GetAppointToWorker

        #region GetValidAppointByExtID
        internal static Appointment GetValidAppointByExtID(string sExtType, string sExtID)
        {
            // MakeParams drops null arguments, so if sExtType is null, sExtID binds to the first
            // placeholder.
            return (Appointment)BaseDAO.GetSingleData(DmsDataSQL.sqlGetValidAppointByExtID, sExtType, sExtID);
        }
        #endregion GetValidAppointByExtID
    }
}
