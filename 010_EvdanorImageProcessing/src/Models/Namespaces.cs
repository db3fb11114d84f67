// Namespaces that files of this part import (FileProcessingSettings.cs, Rotation.cs, Resolution.cs)
// without using a type from them; declared here so those imports resolve.
namespace Evdanor.ImageProcessing.Models.FileProcessing { }
namespace Evdanor.ImageProcessing.Models.Exception.GdPicture { }
