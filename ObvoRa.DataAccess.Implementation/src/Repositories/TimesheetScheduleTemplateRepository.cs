/*
 * Repository for TimesheetScheduleTemplateEntity, inheriting user-stamped bulk inserts and the
 * skip of equal updates.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories { 

    public class TimesheetScheduleTemplateRepository : EntityWithDefaultFieldsRepository<TimesheetScheduleTemplateEntity> { 
    public TimesheetScheduleTemplateRepository(ITachoContext context) : base(context) { 
	} 
	}; 

}
