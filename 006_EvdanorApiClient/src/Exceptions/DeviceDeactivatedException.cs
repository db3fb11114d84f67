/*
 * Exception type that carries only a message, for a deactivated device.
 */
namespace Evdanor.ApiClient.Exceptions;

public class DeviceDeactivatedException(string message) : Exception(message);
