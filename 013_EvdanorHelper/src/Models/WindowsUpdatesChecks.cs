/*
 * Models a list of required hotfixes. Each hotfix pairs an operating system with a KB name, read
 * from the JSON keys "OS" and "KB".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evdanor.Helper.Models;

public class WindowsUpdatesChecks
{
	public List<RequiredHotfix> RequiredHotfixes { get; set; }

	public WindowsUpdatesChecks()
	{
		// Starts as an empty list so callers can add items without a null check.
		RequiredHotfixes = new();
	}
}

public class RequiredHotfix
{
	[JsonProperty("OS")] public string OperatingSystem { get; set; }

	[JsonProperty("KB")] public string HotfixKbName { get; set; }

	public override string ToString()
	{
		return $"RequiredHotfix - OS: '{OperatingSystem}', KB: '{HotfixKbName}'";
	}
}
