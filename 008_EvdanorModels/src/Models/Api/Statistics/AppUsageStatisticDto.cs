/*
 * Describes one application session for usage statistics. It holds nullable start and exit times,
 * the application's name as text and as a nullable enum, its version and build, the client and OS
 * versions, and an environment string.
 */
using System;
using Evdanor.Models.Enums;

namespace Evdanor.Models.Models.Api.Statistics
{
    public class AppUsageStatisticDto
    {
        public DateTime? StartedOn { get; set; }
        
        public DateTime? ExitedOn { get; set; }
        
        public string ApplicationName { get; set; }
        
        public ApplicationName? ApplicationType { get; set; }
        
        public string ApplicationVersion { get; set; }
        
        public string ApplicationBuild { get; set; }
        
        public string ClientVersion { get; set; }
        
        public string OsVersion { get; set; }
        
        public string Environment { get; set; }
    }
}
