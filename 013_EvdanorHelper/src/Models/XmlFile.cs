/*
 * Keeps one object of type T in step with an XML file at a fixed path, using Serializer to convert
 * in both directions. FileValueObject caches the value last loaded or created.
 * CreateFileIfNotExists writes a new T only when the file is missing, Load replaces the cached
 * value from disk, and Save writes whatever object it is given.
 */
using System;
using System.IO;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Models
{
	public class XmlFile<T> : IXmlFile<T> where T : class, new()
	{
		private ILogger _log;
		private readonly string _xmlFileName;

		public T FileValueObject { get; set; }

		public XmlFile(ILogger log, string fileName)
		{
			_log = log;
			_xmlFileName = fileName;
		}

		public void CreateFileIfNotExists()
		{
			if (!File.Exists(_xmlFileName))
			{
				if (FileValueObject == null)
				{
					FileValueObject = new T();
				}

				Save(FileValueObject);
			}
		}

		public T Load()
		{
			Serializer serializer = new Serializer();
			// Unlike Save, Load lets errors from reading and parsing the file reach the caller.
			string content = File.ReadAllText(_xmlFileName);
			FileValueObject = serializer.Deserialize<T>(content);

			return FileValueObject;
		}

		public void Save(T configSettings)
		{
			try
			{
				String directoryName = Path.GetDirectoryName(_xmlFileName);
				// GetDirectoryName returns "" for a bare file name, so no folder is created and
				// the file goes to the working directory.
				if (directoryName != "" && !Directory.Exists(directoryName))
				{
					// A null directory name raises InvalidOperationException, which the first
					// catch rethrows, while every other failure is only logged.
					Directory.CreateDirectory(directoryName ?? throw new InvalidOperationException());
				}

				Serializer serializer = new Serializer();
				string serializedContent = serializer.Serialize<T>(configSettings);
				File.WriteAllText(_xmlFileName, serializedContent);
			}
			catch (InvalidOperationException)
			{
				throw;
			}
			catch (Exception e)
			{
				_log.Exception(e);
			}
		}
	}
}
