/*
 * Branding options. StyleSettings holds colours, logo, customer URL and per-application styles,
 * with its colour properties starting from the hex constants. ApplicationTitle holds two title
 * strings, and ApplicationSpecificStyle pairs an application type with an optional title.
 */
using System;
using System.Collections.Generic;
using Evdanor.Models.Enums.Api;

namespace Evdanor.Config.Models
{
    public class StyleSettings
    {

        #region public class Properties

        /// <summary>
        /// The AppContext property below is not initialised from this constant and starts at the
        /// enum's default value.
        /// </summary>
        public const AppContext DEFAULT_APP_CONTEXT = Models.AppContext.Evdanor;
        public const string DEFAULT_PRIMARY_COLOR = "#86BD28";
        public const string DEFAULT_PRIMARY_COLOR_DARK = "#4E8700";
        public const string DEFAULT_LETTER_COLOR = "#333333";

        public AppContext AppContext { get; set; }
        
        public string PrimaryColor { get; set; } = DEFAULT_PRIMARY_COLOR;
        public string PrimaryColorDark { get; set; } = DEFAULT_PRIMARY_COLOR_DARK;
        public string LetterColor { get; set; } = DEFAULT_LETTER_COLOR;
        public string LogoFileName { get; set; }
        /// <summary>
        /// CustomerUrl starts empty while LogoFileName starts null.
        /// </summary>
        public string CustomerUrl { get; set; } = string.Empty;

        /// <summary>
        /// Both dates stay null until set.
        /// </summary>
        public DateTime? ApiModificationDate { get; set; }
        public DateTime? ApiLastAccessDate { get; set; }

        /// <summary>
        /// Starts as an empty list so styles can be added directly.
        /// </summary>
        public List<ApplicationSpecificStyle> ApplicationStyles { get; set; } = new();

        #endregion

    }

    public class ApplicationTitle
    {
        public string Evdanor { get; set; }
        public string EvdanorTransfer { get; set; }
    }

    public class ApplicationSpecificStyle
    {
        public EvdanorApplicationType ApplicationType { get; set; }
        public string? Title { get; set; }

        public ApplicationSpecificStyle()
        {
            
        }

        public ApplicationSpecificStyle(EvdanorApplicationType applicationType) => ApplicationType = applicationType;
        /// <summary>
        /// Sets type and title together by tuple assignment.
        /// </summary>
        public ApplicationSpecificStyle(EvdanorApplicationType applicationType, string title) => (ApplicationType, Title) = (applicationType, title);
    }


}
