/*
 * Holds one appointment request between a student and a consultant, with its message, proposed
 * time range, status text and each side's acceptance.
 */
using System;

namespace fenmeRen.Model
{
    public class YAppointment
    {
        public YAppointment()
        {
        }

        public int Id
        {
            get;
            set;
        }

        public int StudentId
        {
            get;
            set;
        }

        public int ConsultantId
        {
            get;
            set;
        }

        public int CreatedById
        {
            get;
            set;
        }

        public DateTime CreatedDtUtc
        {
            get;
            set;
        }

        public string Content
        {
            get;
            set;
        }

        /// <summary>
        /// Paired with AppointmentToDtUtc to give the proposed slot; YAppointmentReply carries a
        /// pair of fields with the same names.
        /// </summary>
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

        public string Status
        {
            get;
            set;
        }

        /// <summary>
        /// StudentAccept and ConsultantAccept are set separately, and Status is a string that
        /// nothing here derives from them.
        /// </summary>
        public bool StudentAccept
        {
            get;
            set;
        }

        public bool ConsultantAccept
        {
            get;
            set;
        }
    }
}
