/*
 * Exercises the appointment controller singleton end to end. Each test creates an appointment
 * through NewAppointment, then drives replies, updates and queries on it and checks status
 * strings, acceptance flags and list membership. Every test shares the one controller from
 * GetInstance, so each uses its own consultant id (9001 to 9005) to keep per-consultant queries
 * apart. The student id is always 100.
 */
using System;
using System.Linq;
using fenmeRen.Controller;
using fenmeRen.Model;
using Xunit;

namespace valraRex.Tests
{
	public class AppointmentTests
	{
		static YAppointment NewAppointment(int consultantId, bool byStudent)
		{
			var app = new YAppointment { StudentId = 100, ConsultantId = consultantId, Content = "essay review" };
			// The creator decides which side starts out accepted. For example, byStudent true sets
			// CreatedById to 100, and the tests then expect StudentAccept true and
			// ConsultantAccept false.
			app.CreatedById = byStudent ? app.StudentId : consultantId;
			return AppointmentController.GetInstance().CreateAppointment(app);
		}

		[Fact]
		public void StudentBooksAndConsultantAccepts()
		{
			var controller = AppointmentController.GetInstance();
			var app = NewAppointment(9001, true);

			Assert.Equal("pending", app.Status);
			Assert.True(app.StudentAccept);
			Assert.False(app.ConsultantAccept);
			Assert.Contains(app, controller.QueryUpcomingAppointments());
			// Single holds only because consultant 9001 is used by no other test; page 0 of size 5
			// would otherwise return more than one.
			Assert.Same(app, controller.QueryAppointmentsWithConsultantIdWithPaging(9001, 0, 5).Result.Single());

			var accepted = controller.AddAppointmentChage(new YAppointmentReply { AppointmentId = app.Id, FromUserId = 9001, Action = "accept" });
			Assert.Equal("accepted", accepted.Status);
			Assert.True(accepted.ConsultantAccept);
			Assert.Single(controller.GetAppointmentChangesByAppointmentId(app.Id));
		}

		[Fact]
		public void ConsultantCreatedAppointmentIsAcceptedOnTheConsultantSide()
		{
			var app = NewAppointment(9002, false);
			Assert.True(app.ConsultantAccept);
			Assert.False(app.StudentAccept);
		}

		[Theory]
		[InlineData("reject", "rejected")]
		[InlineData("cancel", "cancelled")]
		[InlineData("propose", "updated")]
		public void ChangeActionsSetTheStatus(string action, string status)
		{
			var app = NewAppointment(9003, true);
			var changed = AppointmentController.GetInstance().AddAppointmentChage(new YAppointmentReply { AppointmentId = app.Id, FromUserId = 100, Action = action });
			Assert.Equal(status, changed.Status);
		}

		[Fact]
		public void UpdateChangesAKnownAppointmentOnly()
		{
			var controller = AppointmentController.GetInstance();
			var app = NewAppointment(9004, true);
			var update = new YAppointment { Id = app.Id, Content = "new time", Status = "updated", StudentAccept = true };

			Assert.True(controller.UpdateAppointment(update));
			Assert.Equal("new time", controller.GetAppointmentById(app.Id).Content);
			// Id -1 matches no created appointment, so the update reports false and the lookup
			// gives null.
			Assert.False(controller.UpdateAppointment(new YAppointment { Id = -1 }));
			Assert.Null(controller.GetAppointmentById(-1));
		}

		[Fact]
		public void AChangeAsksForARefreshUntilTheListIsRead()
		{
			var controller = AppointmentController.GetInstance();
			var app = NewAppointment(9005, true);
			controller.AddAppointmentChage(new YAppointmentReply { AppointmentId = app.Id, FromUserId = 100, Action = "propose" });
			// The propose change raises the refresh flag, and reading the upcoming list clears it,
			// so these checks must stay in this order.
			Assert.True(controller.NeedRefreshAppoinments());
			controller.QueryUpcomingAppointments();
			Assert.False(controller.NeedRefreshAppoinments());
		}
	}
}
