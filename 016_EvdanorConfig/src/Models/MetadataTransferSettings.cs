/*
 * Option bag whose constructor creates an empty HttpHeaders list, so headers can be added without
 * a null check.
 */
using System;
using System.Collections.Generic;
using static Evdanor.Models.Models.Workflow.WorkflowTypes;

namespace Evdanor.Config.Models
{
    [Serializable]
    public class MetadataTransferSettings
    {
        public MetadataTransferSettings()
        {
            HttpHeaders = new List<HttpHeader>();
        }

        public bool IsEnabled { get; set; }

        public bool EnablePreStartRequest { get; set; }

        public string BaseUrl { get; set; }

        public string Resource { get; set; }

        public List<HttpHeader> HttpHeaders { get; set; }

        [Obsolete]
        public List<DatevApiType> DatevApiTypes { get; set; }

        /// <summary>
        /// EnabledForTargets, like the obsolete DatevApiTypes, has no initialiser and is null on a
        /// new instance.
        /// </summary>
        public List<Target> EnabledForTargets { get; set; }
    }
}
