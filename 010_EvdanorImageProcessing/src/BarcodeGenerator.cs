/*
 * Keeps a logger, which must be non-null or the constructor throws an Exception.
 */
using Evdanor.Logging.Interfaces;

namespace Evdanor.ImageProcessing;

public class BarcodeGenerator
{
    private readonly ILogger _log;

    public BarcodeGenerator(ILogger logger)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
    }
}
