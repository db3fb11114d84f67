// Stand-in for Tpm2Lib (Microsoft TPM 2.0 Software Stack, NuGet Microsoft.TSS), which no registry here serves.
// Holds only the members 002_EvdanorHelperWindows (HardwareIdentifier.TryGetTpmVersionLib) calls.
// It talks to no TPM: connecting to the TPM Base Services device throws PlatformNotSupportedException,
// and no capability data is ever produced.

namespace Tpm2Lib
{
  /// <summary>Stand-in: the TPM Base Services (TBS) device of Windows.</summary>
  public class TbsDevice : IDisposable
  {
    public TbsDevice(bool hasRM = true)
    {
    }

    /// <summary>Stand-in: the TBS device is not available, so this always throws.</summary>
    public void Connect()
    {
      throw new PlatformNotSupportedException("Tpm2Lib stand-in: the TPM Base Services device is not available.");
    }

    public void Dispose()
    {
    }
  }

  /// <summary>Stand-in: TPM 2.0 command interface over a device.</summary>
  public class Tpm2
  {
    private readonly TbsDevice _device;

    public Tpm2(TbsDevice device)
    {
      _device = device;
    }

    /// <summary>Stand-in: TPM2_GetCapability; there is no TPM, so this always throws.</summary>
    public byte GetCapability(Cap capability, uint property, uint propertyCount, out ICapabilitiesUnion capabilityData)
    {
      capabilityData = null;
      throw new PlatformNotSupportedException("Tpm2Lib stand-in: no TPM is available.");
    }
  }

  /// <summary>Stand-in: TPM_CAP (value as in the TPM 2.0 specification).</summary>
  public enum Cap : uint
  {
    TpmProperties = 0x00000006
  }

  /// <summary>Stand-in: TPM_PT (value as in the TPM 2.0 specification, PT_FIXED + 11).</summary>
  public enum Pt : uint
  {
    FirmwareVersion1 = 0x0000010B
  }

  /// <summary>Stand-in: the union of capability data returned by GetCapability.</summary>
  public interface ICapabilitiesUnion
  {
  }

  /// <summary>Stand-in: TPML_TAGGED_TPM_PROPERTY.</summary>
  public class TaggedTpmPropertyArray : ICapabilitiesUnion
  {
    public TaggedProperty[] tpmProperty;
  }

  /// <summary>Stand-in: TPMS_TAGGED_PROPERTY.</summary>
  public class TaggedProperty
  {
    public Pt property;
    public uint value;
  }
}
