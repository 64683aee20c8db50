/*
 * Contract for creating, updating and reading appointments and the reply changes attached to them,
 * plus paged lookup by consultant.
 */
using System.Collections.Generic;
using System.Linq;
using fenmeRen.Model;

namespace fenmeRen.Dao
{
    public interface IAppointmentDao
    {
        YAppointment CreateAppointment(YAppointment app);
        List<YAppointment> QueryUpcomingAppointments();
        bool UpdateAppointment(YAppointment app);
        YAppointment GetAppointmentById(int id);

        List<YAppointmentReply> GetAppointmentChangesByAppointmentId(int id);
        /// <summary>
        /// Takes a reply change but returns a YAppointment rather than the reply.
        /// </summary>
        YAppointment AddAppointmentChage(YAppointmentReply change);

        /// <summary>
        /// The from and size arguments page the consultant's appointments.
        /// </summary>
        List<YAppointment> QueryAppointmentsWithConsultantIdWithPaging(int consultantid, int from, int size);
    }
}
