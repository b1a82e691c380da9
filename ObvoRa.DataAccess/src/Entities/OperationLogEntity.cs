/*
 * Record of one logged operation, holding the application login, the Windows login and free-text
 * operation info under a 64-bit id.
 */
using System;
using System.ComponentModel.DataAnnotations;

using ObvoRa.Localization;

namespace ObvoRa.DataAccess.Entities
{
    public class OperationLogEntity
    {
        public Int64 OperationLogEntityId { get; set; }
        public string UserLogin { get; set; }
        public string UserWindowsLogin { get; set; }
        public string OperationInfo { get; set; }
    }
}
