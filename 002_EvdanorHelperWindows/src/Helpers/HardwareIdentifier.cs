/*
 * Collects machine identification and hardware details from Windows WMI classes, the TPM and local
 * drives, and returns them either as a serial string or as a list of named key/value pairs. Two
 * private ReadInformationModel overloads do every WMI class read, each taking the first instance
 * that yields the requested properties, and the public methods map those raw property names to
 * prefixed keys. Serial numbers are cached in static fields shared by every instance, while the
 * hardware list is cached per instance. The single-property reader and the TPM and drive helpers
 * log their failures instead of throwing them.
 */
using Newtonsoft.Json;
using Evdanor.Helper.Windows.Interfaces;
using Evdanor.Logging;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;
using System.Globalization;
using System.Management;

namespace Evdanor.Helper.Windows.Helpers
{
  public class HardwareIdentifier : IHardwareIdentifier
  {
    /// <summary>
    /// Lazily created shared instance behind Instance, separate from any instance built with an
    /// injected logger.
    /// </summary>
    private static HardwareIdentifier            _instance;
    private readonly ILogger                     _log;
    /// <summary>
    /// Static, so a serial read by any instance is reused by all of them; an empty result is not
    /// treated as cached, so the next call reads WMI again.
    /// </summary>
    private static   string                      _serialNumber;
    private static   string                      _serialNumberOld;
    /// <summary>
    /// Result of the last GetHardwareInfos build; null until the first call.
    /// </summary>
    private          List<KeyValuePair<string, string>> _hardwareInfos;

    #region " ********************  Sonstiges  ******************** "
    public static HardwareIdentifier Instance => _instance ??= new HardwareIdentifier();

    public HardwareIdentifier()
    {
      _log = new Logger(LoggerType.Default, "", "");
    }

    public HardwareIdentifier(ILogger logger)
    {
      _log = logger ?? throw new Exception("ILogger not initialized!");
    }
    #endregion

    #region " ********************  Methoden  ******************** "

    /// <summary>
    /// Returns the serial number from the BIOS
    /// </summary>
    /// <returns>BIOS serial number</returns>
    public string GetHardwareSerialNumberOld()
    {
      if (!string.IsNullOrEmpty(_serialNumberOld))
      {
        return _serialNumberOld;
      }

      string result = ReadInformationModel("Win32_BaseBoard", "SerialNumber");
      // Chooses a fallback from the baseboard value: 'Default string' switches to the BIOS serial,
      // while 'Not Applicable', 'None' or an empty read (also what ReadInformationModel returns on
      // failure) switch to the processor id with its spaces removed.
      switch (result)
      {
      case "Default string":
        result = ReadInformationModel("Win32_BIOS", "SerialNumber");
        break;
      case "Not Applicable":
      case "None":
      case "":
        result = ReadInformationModel("Win32_Processor", "ProcessorId").Replace(" ", "");
        break;
      }

      // Keeps the first non-empty segment between slashes, e.g. '/ABC123/X' yields 'ABC123'.
      _serialNumberOld = result?.Split('/').First(s => !string.IsNullOrEmpty(s));

      return _serialNumberOld;
    }

    public string GetHardwareSerialNumber()
    {
      if (!string.IsNullOrEmpty(_serialNumber))
      {
        return _serialNumber;
      }

      // Reads only the BIOS serial, with no fallback; FirstOrDefault with ?. turns a value with no
      // non-empty segment into null, and Trim strips padding, e.g. ' XY12 /Z' yields 'XY12'.
      _serialNumber = ReadInformationModel("Win32_BIOS", "SerialNumber")?.Split('/').FirstOrDefault(s => !string.IsNullOrEmpty(s))?.Trim();

      return _serialNumber;
    }

    /// <summary>
    /// Returns the hardware information
    /// </summary>
    /// <returns>Key/value pairs of the collected hardware information</returns>
    public List<KeyValuePair<string, string>> GetHardwareInfos(bool includeTpm = false)
    {
      _log.Info( $"GetHardwareInfos( includeTpm: {includeTpm} )" );
      // The cached list is returned only when TPM data is not requested; includeTpm true always
      // rebuilds it, and the rebuilt list, TPM entries included, becomes the cache for later
      // calls.
      if (_hardwareInfos != null && !includeTpm)
      {
        return _hardwareInfos;
      }

      // A new list is assigned rather than the old one cleared, so a list handed out earlier keeps
      // its contents.
      _hardwareInfos = [];

      // Each lookup below expects ReadInformationModel to have returned the named property; output
      // keys are prefixed with the WMI class so they stay unique in one flat list.
      List<KeyValuePair<string, string>> _win32_BIOS = ReadInformationModel("Win32_BIOS", ["SerialNumber", "Manufacturer"]);
      _hardwareInfos.Add(new KeyValuePair<string, string>("BiosSerialNumber", _win32_BIOS.First(k => k.Key == "SerialNumber").Value));
      _hardwareInfos.Add(new KeyValuePair<string, string>("BiosManufacturer", _win32_BIOS.First(k => k.Key == "Manufacturer").Value));

      List<KeyValuePair<string, string>> _win32_Processor = ReadInformationModel("Win32_Processor", ["Name", "SystemName", "ProcessorId", "NumberOfCores", "NumberOfLogicalProcessors", "VirtualizationFirmwareEnabled" ]);
      _hardwareInfos.Add(new KeyValuePair<string, string>("ProcessorName", _win32_Processor.First(k => k.Key == "Name").Value));
      _hardwareInfos.Add(new KeyValuePair<string, string>("ProcessorSystemName", _win32_Processor.First(k => k.Key == "SystemName").Value));
      _hardwareInfos.Add(new KeyValuePair<string, string>("ProcessorProcessorId", _win32_Processor.First(k => k.Key == "ProcessorId").Value));
      _hardwareInfos.Add(new KeyValuePair<string, string>("ProcessorNumberOfCores", _win32_Processor.First(k => k.Key == "NumberOfCores").Value));
      _hardwareInfos.Add(new KeyValuePair<string, string>("ProcessorNumberOfLogicalProcessors", _win32_Processor.First(k => k.Key == "NumberOfLogicalProcessors").Value));
      _hardwareInfos.Add(new KeyValuePair<string, string>("ProcessorVirtualizationFirmwareEnabled", _win32_Processor.First(k => k.Key == "VirtualizationFirmwareEnabled").Value));

      List<KeyValuePair<string, string>> _win32_ComputerSystem = ReadInformationModel("Win32_ComputerSystem", ["TotalPhysicalMemory", "BootupState"]);

      _hardwareInfos.Add(new KeyValuePair<string, string>("ComputerSystemTotalPhysicalMemory", _win32_ComputerSystem.First(k => k.Key == "TotalPhysicalMemory").Value));
      _hardwareInfos.Add(new KeyValuePair<string, string>("ComputerSystemBootupState",         _win32_ComputerSystem.First(k => k.Key == "BootupState").Value));

      List<KeyValuePair<string, string>> _win32_VideoController = ReadInformationModel("Win32_VideoController", ["Name"]);
      _hardwareInfos.Add(new KeyValuePair<string, string>("VideoControllerName", _win32_VideoController.First(k => k.Key == "Name").Value));

      List<KeyValuePair<string, string>> _win32_DiskDrive = ReadInformationModel("Win32_DiskDrive", ["Model"]);
      _hardwareInfos.Add(new KeyValuePair<string, string>("DiskDriveModel", _win32_DiskDrive.First(k => k.Key == "Model").Value));

      // Uses the single-property reader, so a failed read adds an empty string instead of
      // throwing.
      _hardwareInfos.Add(new KeyValuePair<string, string>("OperatingSystemCaption", ReadInformationModel("Win32_OperatingSystem", "Caption")));

      if (includeTpm && TryGetTpmVersion(out string tpmVersion))
        _hardwareInfos.Add(new KeyValuePair<string, string>("TpmSpecVersion", tpmVersion));
      // The firmware version is added whenever it can be read, whatever includeTpm is.
      if (TryGetTpmVersionLib(out string tpmLibVersion))
        _hardwareInfos.Add(new KeyValuePair<string, string>("TpmFirmwareVersion", tpmLibVersion));


      // Only drives C and D are probed; a drive that is missing or not ready adds no entries.
      string[] drives = ["C", "D"];
      foreach (string drive in drives)
      {
        List<KeyValuePair<string, string>> result = TryGetDriveInfos(drive);
        _hardwareInfos.AddRange(result);
      }

      return _hardwareInfos;
    }

    /// <summary>
    /// Returns four prefixed entries for a ready drive, such as 'C-Name' and 'C-TotalSize', and
    /// otherwise an empty list, with any exception logged.
    /// </summary>
    private List<KeyValuePair<string, string>> TryGetDriveInfos(string driveChar)
    {
      List<KeyValuePair<string, string>> hardwareInfos = [];
      try
      {
        DriveInfo drive = new (driveChar);
        if (drive.IsReady)
        {
          // The cast makes the division floating point instead of integer: 50 GB free of 200 GB
          // gives 25.
          double percentFreeDiskSpace = (float)drive.AvailableFreeSpace / drive.TotalSize * 100;
          hardwareInfos.Add(new KeyValuePair<string, string>(driveChar + "-Name", drive.Name));
          hardwareInfos.Add(new KeyValuePair<string, string>(driveChar + "-TotalSize", drive.TotalSize.ToString()));
          hardwareInfos.Add(new KeyValuePair<string, string>(driveChar + "-AvailableFreeSpace", drive.AvailableFreeSpace.ToString()));
          // Invariant culture keeps '.' as the decimal separator whatever the machine locale.
          hardwareInfos.Add(new KeyValuePair<string, string>(driveChar + "-FreeSpacePercent", percentFreeDiskSpace.ToString(CultureInfo.InvariantCulture)));
        }
      }
      catch (Exception e)
      {
        _log.Exception(e);
      }
      return hardwareInfos;
    }

    /// <summary>
    /// Returns the property from the first WMI instance whose value converts to a string; a null or
    /// unreadable value throws inside the loop, is logged, and the next instance is tried. An empty
    /// string comes back if no instance succeeds or the class cannot be read.
    /// </summary>
    private string ReadInformationModel(string wmiClass, string wmiProperty)
    {
      string result = "";

      try
      {
        ManagementClass wmi  = new ManagementClass(wmiClass);

        foreach (ManagementObject managementObject in wmi.GetInstances())
        {
          try
          {
            result = managementObject[wmiProperty].ToString();
            break;
          }
          catch (Exception e)
          {
            _log.Error("[HardwareIdentifierError] Could not retrieve " + wmiProperty + ".");
            _log.Exception(e);
          }
        }
      }
      catch (Exception e)
      {
        _log.Exception(e);
      }

      return result;
    }

    /// <summary>
    /// Takes every requested property from the first instance where all of them convert; unlike the
    /// single-property overload, errors creating the class or enumerating its instances reach the
    /// caller.
    /// </summary>
    private List<KeyValuePair<string, string>> ReadInformationModel(string wmiClass, List<string> wmiProperties)
    {
      List<KeyValuePair<string, string>> result = [];
      ManagementClass wmi  = new ManagementClass(wmiClass);

      foreach (ManagementObject managementObject in wmi.GetInstances())
      {
        try
        {
          foreach (string wmiProperty in wmiProperties)
          {
            // Keys are the raw WMI property names, which GetHardwareInfos looks up by name.
            result.Add(new KeyValuePair<string, string>(wmiProperty, managementObject[wmiProperty].ToString()));
          }
          break;
        }
        catch (Exception e)
        {
          _log.Exception(e);
        }
      }

      return result;
    }

    /// <summary>
    /// Queries Win32_Tpm in its security namespace and reports the SpecVersion of the first
    /// instance that has one; returns false with an empty string when no instance has it or the
    /// query raises a ManagementException.
    /// </summary>
    public bool TryGetTpmVersion(out string tpmVersion)
    {
      tpmVersion = string.Empty;
      try
      {
        var searcher = new ManagementObjectSearcher(@"root\CIMV2\Security\MicrosoftTpm", "SELECT * FROM Win32_Tpm");
        foreach (ManagementObject wmiData in searcher.Get())
        {
          var val = wmiData["SpecVersion"];
          if (val != null)
          {
            tpmVersion = val.ToString() ?? "";
            return true;
          }
        }

      }
      catch (ManagementException e)
      {
        _log.Fatal("Error on load TPM-Information " + e.Message);
        _log.Exception(e);
      }
      return false;
    }

    public bool TryGetTpmVersionLib(out string tpmLibVersion)
    {
      tpmLibVersion = string.Empty;
      try
      {
        // Connect must succeed before Tpm2 commands are sent, and the using declaration disposes
        // the device on every exit path.
        using var tpm = new Tpm2Lib.TbsDevice(true);
        tpm.Connect();

        // Requests one TPM property starting at FirmwareVersion1, so the result holds at most that
        // property.
        new Tpm2Lib.Tpm2(tpm).GetCapability(
            Tpm2Lib.Cap.TpmProperties,                       // Property type
            (uint)Tpm2Lib.Pt.FirmwareVersion1,               // start value
            1,                                               // count
            out Tpm2Lib.ICapabilitiesUnion propertyUnion);   // Value read

        if (propertyUnion is Tpm2Lib.TaggedTpmPropertyArray properties)
        {
          foreach (var p in properties.tpmProperty)
          {
            if (p.property == Tpm2Lib.Pt.FirmwareVersion1)
            {
              uint v = p.value;

              // Decoding (rule for manufacturer-specific format)
              int major_high = (int)(v >> 24) & 0xFF;
              int major_low  = (int)(v >> 16) & 0xFF;
              int minor      = (int)(v >> 8) & 0xFF;
              int build      = (int)(v & 0xFF);

              // The two high bytes form major*100 + low: v = 0x01020304 (16909060) gives high 1,
              // low 2, minor 3, build 4, so 'TPM Firmware Version: 16909060 (102.3.4)'.
              tpmLibVersion = $"TPM Firmware Version: {v} ({major_high*100 + major_low}.{minor}.{build})";
              return true;
            }
          }
        }

        return false;
      }
      catch (Exception ex)
      {
        // Any exception is logged and reported as false with an empty string.
        _log.Exception(ex);
        return false;
      }

    }
    #endregion
  }
}
