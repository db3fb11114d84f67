/*
 * A health message text paired with its severity type.
 */
using Evdanor.ApiClient.Models.Enums;

namespace Evdanor.ApiClient.Models;

public class DeviceHealth
{
    public string Message { get; set; }
    public HealthMessageType MessageType { get; set; }
}
