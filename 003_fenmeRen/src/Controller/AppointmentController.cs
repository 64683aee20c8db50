/*
 * Exposes appointment operations through one shared instance, forwarding each call to the
 * appointment DAO from DaoFactory and returning its result unchanged. Alongside, it tracks an
 * "appointment" Refresh event in FrontEndEventManager: adding a change adds the event,
 * NeedRefreshAppoinments checks for it, and QueryUpcomingAppointments hands it to PopEvent before
 * querying, so a screen can poll for pending changes and reload.
 */
using System;
using System.Collections.Generic;
using fenmeRen.CommonUtil;
using fenmeRen.Model;
using fenmeRen.Dao;
using fenmeRen.Config;
using Newtonsoft.Json;
using System.Net.Http;
using System.Threading.Tasks;
namespace fenmeRen.Controller
{
    public class AppointmentController
    {
        static AppointmentController instance = new AppointmentController();
        public static AppointmentController GetInstance()
        {
            return AppointmentController.instance;
        }

        public YAppointment CreateAppointment(YAppointment app)
        {
            return DaoFactory.GetAppointmentDao().CreateAppointment(app);
        }

        public List<YAppointment> QueryUpcomingAppointments()
        {
            FrontEndEventManager.GetInstance().PopEvent(new FrontEndEvent(FrontEndEventCode.Refresh, "appointment"));
            return DaoFactory.GetAppointmentDao().QueryUpcomingAppointments();
        }

        public Boolean UpdateAppointment(YAppointment app)
        {
            return DaoFactory.GetAppointmentDao().UpdateAppointment(app);
        }

        public YAppointment GetAppointmentById(int id)
        {
            return DaoFactory.GetAppointmentDao().GetAppointmentById(id);
        }

        public List<YAppointmentReply> GetAppointmentChangesByAppointmentId(int id)
        {
            return DaoFactory.GetAppointmentDao().GetAppointmentChangesByAppointmentId(id);
        }
        public YAppointment AddAppointmentChage(YAppointmentReply change)
        {
            // The event is added before the DAO call, so it stays recorded even if saving the
            // change throws.
            FrontEndEventManager.GetInstance().AddEvent(new FrontEndEvent(FrontEndEventCode.Refresh, "appointment"));
            return DaoFactory.GetAppointmentDao().AddAppointmentChage(change);
        }


        public Boolean NeedRefreshAppoinments()
        {
            return FrontEndEventManager.GetInstance().ContainsEvent(new FrontEndEvent(FrontEndEventCode.Refresh, "appointment"));

        }


        /// <summary>
        /// The body has no await, so the DAO query runs on the caller's thread and the returned
        /// task is already complete.
        /// </summary>
        public async Task<List<YAppointment>> QueryAppointmentsWithConsultantIdWithPaging(int consultantid, int from, int size)
        {
            return DaoFactory.GetAppointmentDao().QueryAppointmentsWithConsultantIdWithPaging(consultantid, from, size);
        }


    }
}
