/*
 * Holds one reply to an appointment, linked through AppointmentId to YAppointment.Id, with a time
 * range, message, sender and action text.
 */
using System;

namespace fenmeRen.Model
{
    public class YAppointmentReply
    {
        public YAppointmentReply()
        {
        }

        public int Id
        {
            get;
            set;
        }

        public int AppointmentId
        {
            get;
            set;
        }

        public DateTime AppointmentFromDtUtc
        {
            get;
            set;
        }

        public DateTime AppointmentToDtUtc
        {
            get;
            set;
        }

        public string Message
        {
            get;
            set;
        }

        public int FromUserId
        {
            get;
            set;
        }

        public string Action
        {
            get;
            set;
        }

        /// <summary>
        /// Spelled CreateDtUtc, unlike CreatedDtUtc in YAppointment, so code that maps fields by
        /// name must use this spelling.
        /// </summary>
        public DateTime CreateDtUtc
        {
            get;
            set;
        }
    }
}
