/*
 * Holds branding values for a device: a name, an optional modification time, a primary colour, a
 * logo path, an application title and a customer link.
 */
using System;
using System.Data.Common;

namespace Evdanor.Models.Models.Api
{
    public class DeviceStyle
    {
        public string? Name { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string? PrimaryColor { get; set; }
        public string? LogoFilePath { get; set; }
        public string? ApplicationTitle { get; set; }
        public string? CustomerUrl { get; set; }

        /// <summary>
        /// Prints all six values on one line; a null date or string prints as empty quotes.
        /// </summary>
        public override string ToString()
        {
            return $"DeviceStyle ( Name: '{Name}', ModificationDate: '{ModificationDate}', PrimaryColor: '{PrimaryColor}', LogoFilePath: '{LogoFilePath}', ApplicationTitle: '{ApplicationTitle}', CustomerUrl: '{CustomerUrl}' )";
        }
    }
}
