namespace Evdanor.Models.Enums
{
    /// <summary>
    /// TIFF compression chosen in the configuration, stored by name. BCCITT4 is only read from
    /// old configurations and turned into None.
    /// </summary>
    public enum TiffCompressionConfig
    {
        None = 0,
        Automatic = 1,
        BCCITT4 = 2,
        Lzw = 3,
        Zip = 4,
        TIFF_LZW = Lzw,
    }
}
