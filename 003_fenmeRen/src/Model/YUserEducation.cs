/*
 * Describes one education entry for a user, tied to the user by UserId. It combines school and
 * major ids, free-text school location details and study dates.
 */
namespace fenmeRen.Model
{
    using System;
    using System.Runtime.CompilerServices;

    public class YUserEducation
    {
        public YUserEducation()
        {
        }

        public int Id { get; set; }

        public int UserId { get; set; }

        public int EduTypeId { get; set; }

        /// <summary>
        /// Both dates are nullable, so a missing start or end is stored as null rather than as a
        /// default date.
        /// </summary>
        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public string Degree { get; set; }

        /// <summary>
        /// Null here stays distinct from false, so an unanswered flag is not read as a no.
        /// </summary>
        public bool? IsGraduated { get; set; }

        public bool? IsValidated { get; set; }

        public string SchoolName { get; set; }

        public string SchoolCountry { get; set; }

        public string SchoolState { get; set; }

        public string SchoolCity { get; set; }

        public string Address { get; set; }

        public string MajorName { get; set; }

        public int MajorId { get; set; }

        public int SchoolId { get; set; }
    }
}
