/*
 * Holds a processor's manufacturer, brand and model strings, set either one by one or all at once
 * through the three-argument constructor.
 */
using System;

namespace Evdanor.Helper.Models
{
	public class ProcessorInformation
	{
		public String Manufacturer { get; set; }
		public String Brand { get; set; }
		public String Model { get; set; }

		public ProcessorInformation()
		{
		}

		public ProcessorInformation(String manufacturer, String brand, String model)
		{
			Manufacturer = manufacturer;
			Brand = brand;
			Model = model;
		}
	}
}
