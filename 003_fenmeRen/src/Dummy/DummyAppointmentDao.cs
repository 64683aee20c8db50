/*
 * Keeps appointments and their change history in memory for one instance. Creating an appointment
 * assigns an id and marks the creator's side as accepted. Each change is appended to a list kept
 * per appointment, keyed by the id as a string, and its action then moves the stored appointment's
 * status. Updates and changes alter the stored objects in place, so references handed out earlier
 * see them.
 */
using System;
using System.Collections.Generic;
using fenmeRen.Model;
using fenmeRen.Dao;

namespace fenmeRen.Dummy
{
	public class DummyAppointmentDao : IAppointmentDao
	{
		private List<fenmeRen.Model.YAppointment> apps = new List<YAppointment>();
		private Dictionary<String, List<YAppointmentReply> > appchanges = new Dictionary<string, List<YAppointmentReply>>();
		public DummyAppointmentDao ()
		{
		}

	    /// <summary>
	    /// Static, so ids count up from 5 across every instance: the first appointment gets 5, the
	    /// next gets 6.
	    /// </summary>
	    private static int maxId=5;

		public YAppointment CreateAppointment(YAppointment app)
		{
			app.Id=maxId++;
			// The creator is taken to have agreed. If CreatedById equals StudentId the student
			// side is accepted; otherwise the consultant side is.
			if (app.CreatedById == app.StudentId) {
			      app.StudentAccept = true;
			} else {
			      app.ConsultantAccept = true;
			}
			app.Status = "pending";
			apps.Add (app);
           return app;
		}


		public List<YAppointment> QueryUpcomingAppointments()
		{
		  	return apps;
		}

		
		public bool UpdateAppointment(YAppointment app)
		{
          // Only the time window, content, status and accept flags are copied; the stored ids and
          // participants are kept.
          var existing = apps.Find(t => t.Id == app.Id);
          if (existing != null) {
          
				existing.AppointmentFromDtUtc = app.AppointmentFromDtUtc;
				existing.AppointmentToDtUtc = app.AppointmentToDtUtc;
				existing.Content = app.Content;
				existing.Status = app.Status;
				existing.StudentAccept = app.StudentAccept;
				existing.ConsultantAccept = app.ConsultantAccept;

				return true;
          }
         	return false;
		}
		
		public YAppointment GetAppointmentById(int id)
		{
          return apps.Find(t => t.Id == id);
		}

		public List<YAppointmentReply> GetAppointmentChangesByAppointmentId(int id)
		{
			if(appchanges.ContainsKey(id+""))
				return appchanges[id+""];
           
			// The new empty list is stored before it is returned, so entries the caller adds to it
			// persist.
			appchanges[id+""] = new List<YAppointmentReply>();
			return appchanges[id+""];
		}
		
		
		public YAppointment AddAppointmentChage(YAppointmentReply change)
		{
			var changes = GetAppointmentChangesByAppointmentId(change.AppointmentId);
			changes.Add (change);
		
			var app = GetAppointmentById(change.AppointmentId);
           		
			// Unknown actions leave the status unchanged. For accept, a sender whose id is not
			// StudentId counts as the consultant.
			if(change.Action == "reject")
					app.Status = "rejected";
			else if(change.Action == "cancel")
					app.Status = "cancelled";
			else if(change.Action == "propose")
					app.Status = "updated";
			else if(change.Action == "accept")
			{
				if(change.FromUserId == app.StudentId){
					app.StudentAccept =true;
				}else{
                    app.ConsultantAccept = true;
				}
                app.Status = "accepted";
			}

            return app;
		}
		
		
		public List<YAppointment> QueryAppointmentsWithConsultantIdWithPaging(int consultantid, int from, int size)
		{
     	  	return apps.FindAll(t => t.ConsultantId == consultantid);
		}

	
	}
}
