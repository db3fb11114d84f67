/*
 * Groups the data of a Windows upgrade check into four sections: facts about the device, the
 * installed Windows, what is available, and the check results. The top-level class creates every
 * section eagerly, so a fresh instance has no null sections.
 */
using System;
using Evdanor.Helper.Models.Enums.Windows;

namespace Evdanor.Helper.Models;

public class WindowsUpdatesCompatibility
{
	public WindowsDeviceInformation WindowsDeviceInformation { get; set; } = new WindowsDeviceInformation();
	public CurrentWindowsInformation CurrentWindowsInformation { get; set; } = new CurrentWindowsInformation();
	public AvailableWindowsInformation AvailableWindowsInformation { get; set; } = new AvailableWindowsInformation();
	public CompatibilityCheckInformation CompatibilityCheckInformation { get; set; } = new CompatibilityCheckInformation();
}

public class WindowsDeviceInformation
{
	public int DeviceId { get; set; }
	public string? HardwareId { get; set; }
	public DateTime? LastSeen { get; set; }

	public string? OsCaption { get; set; }
	public string? OsVersion { get; set; }
	public string? ProcessorName { get; set; }

	public ulong PhysicalMemory { get; set; }

	public string? TpmVersion { get; set; }
	public string? TpmFirmwareVersion { get; set; }

	public string? BootUpState { get; set; }
}

public class CurrentWindowsInformation
{
	/// <summary>
	/// Enum and DateTime properties are not nullable. Unset, they hold the enum's zero value and
	/// DateTime.MinValue.
	/// </summary>
	public WindowsEdition CurrentWindowsEdition { get; set; }
	public WindowsEditionExtension CurrentWindowsEditionExtension { get; set; }
	public WindowsVersion CurrentWindowsVersion { get; set; }
	public DateTime CurrentWindowsEol { get; set; }
}

public class AvailableWindowsInformation
{
	public WindowsEdition AvailableWindowsEdition { get; set; }
	/// <summary>
	/// Unlike the sections, this array starts as null until it is assigned.
	/// </summary>
	public WindowsVersion[] AvailableWindowsVersions { get; set; }
	public AvailableUpdateProcess AvailableUpdateProcess { get; set; }
	public DateTime AvailableWindowsEol { get; set; }
}

public class CompatibilityCheckInformation
{
	/// <summary>
	/// Nullable so that a result not set yet (null) differs from a check that failed (false).
	/// </summary>
	public bool? IsSystemCompatible { get; set; }
	public bool? IsUpdateRequired { get; set; }
	public bool? IsUpgradeRequired { get; set; }
	public bool? IsProcessorCompatible { get; set; }
	public bool? IsTpm20Enabled { get; set; }
	public bool? IsUefiEnabled { get; set; }
	public bool? IsRamSufficient { get; set; }

	/// <summary>
	/// Leaves all seven results null. The other constructor sets every one of them.
	/// </summary>
	public CompatibilityCheckInformation()
	{
	}
	
	public CompatibilityCheckInformation(bool isSystemCompatible, bool isUpdateRequired, bool isUpgradeRequired, bool isProcessorCompatible, bool isTpm20Enabled, bool isUefiEnabled, bool isRamSufficient)
	{
		IsSystemCompatible = isSystemCompatible;
		IsUpdateRequired = isUpdateRequired;
		IsUpgradeRequired = isUpgradeRequired;
		IsProcessorCompatible = isProcessorCompatible;
		IsTpm20Enabled = isTpm20Enabled;
		IsUefiEnabled = isUefiEnabled;
		IsRamSufficient = isRamSufficient;
	}

	/// <summary>
	/// Null results print as empty text, for example "IsTpm20Enabled: ,".
	/// </summary>
	public override string ToString()
	{
		return $"CompatibilityCheckInformation - IsSystemCompatible: {IsSystemCompatible}, " +
		       $"IsUpdateRequired: {IsUpdateRequired}, " +
		       $"IsUpgradeRequired: {IsUpgradeRequired}, " +
		       $"IsProcessorCompatible: {IsProcessorCompatible}, " +
		       $"IsTpm20Enabled: {IsTpm20Enabled}, " +
		       $"IsUefiEnabled: {IsUefiEnabled}, " +
		       $"IsRamSufficient: {IsRamSufficient}";
	}
}
