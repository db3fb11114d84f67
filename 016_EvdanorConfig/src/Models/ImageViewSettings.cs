/*
 * Optional width and height; null means no size was given.
 */
namespace Evdanor.Config.Models
{
	public class ImageViewSettings
	{
		public int? Width { get; set; }

		public int? Height { get; set; }
	}
}
