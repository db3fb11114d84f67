/*
 * Pairs a version with a date-time, both kept as unparsed strings.
 */
using System;

namespace Evdanor.Config.Models
{
	public class LastFoundVersion
	{
		public string Version { get; set; }
		public string DateTime { get; set; }
	}
}
