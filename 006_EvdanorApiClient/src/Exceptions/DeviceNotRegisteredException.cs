/*
 * Exception type that carries only a message, for an unregistered device.
 */
namespace Evdanor.ApiClient.Exceptions;

public class DeviceNotRegisteredException(string message) : Exception(message);
