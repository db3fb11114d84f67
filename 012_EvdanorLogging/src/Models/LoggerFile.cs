/*
 * Pairs a Name with a Path string; both start as null.
 */
namespace Evdanor.Logging.Models
{
  public class LoggerFile
  {
    public string Name { get; set; }
    public string Path { get; set; }
  }
}
