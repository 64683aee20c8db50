/*
 * Pairs a consultant with the times of the last contact and the next appointment; both are
 * non-nullable, so an unset time reads as DateTime's default.
 */
using System;

namespace fenmeRen.Model
{
    public class YMyConsultant
    {
        public YMyConsultant()
        {
        }

        public YConsultant TheConsultant
        {
            get;
            set;
        }

        public DateTime LastContactDtUtc
        {
            get;
            set;
        }

        public DateTime NextAppointmentDtUtc
        {
            get;
            set;
        }
    }
}
