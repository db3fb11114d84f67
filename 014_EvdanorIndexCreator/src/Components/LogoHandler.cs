using Evdanor.IndexCreator.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.Logging.Interfaces;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.ImageProcessing.Models.Enums;
using System;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Evdanor.IndexCreator.Components
{
    public class LogoHandler : ILogoHandler
    {
        // private members
        private readonly IApp _app;
        private readonly ILogger _log;
        private readonly IFileWrapper _fileWrapper;
        private readonly IDirectoryWrapper _directoryWrapper;
        private readonly IImageConverter _imageConverter;

        public const string EXTENSION_FILTER = "Bilddateien (*.jpg;*.png;*.tif;*.svg)|*.jpg;*.jpeg;*.png;*.tif;*.tiff;*.svg|Alle Dateien (*.*)|*.*";
        private const int LOGO_DPI = 300;
        public static readonly string[] AllowedExtensions = { "jpg", "jpeg", "png", "tif", "tiff", "svg" };

        // public members
        public const int LOGO_MAX_WIDTH_PX = 1000;
        public const int LOGO_MAX_HEIGHT_PX = 500;


        /// <summary>
        /// Constructor
        /// </summary>
        public LogoHandler(IApp app, ILogger logger, IFileWrapper fileWrapper, IDirectoryWrapper directoryWrapper, IImageConverter imageConverter)
        {
            _app = app ?? throw new Exception("IApp not initialized!");
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _fileWrapper = fileWrapper ?? throw new Exception("IFileWrapper not initialized!");
            _directoryWrapper = directoryWrapper ?? throw new Exception("IDirectoryWrapper not initialized!");
            _imageConverter = imageConverter ?? throw new Exception("IImageConverter not initialized!");
        }


        /// <summary>
        /// Returns true if the path/file contains an allowed file extenstion 
        /// </summary>
        /// <param name="logoFile"></param>
        /// <returns></returns>
        public bool IsFileAllowed(string logoFile)
        {
            // Only the final extension counts and the dot is removed, so "Logo.PNG" matches "png";
            // jpeg and tiff, offered by the dialog filter, are accepted as well.
            var currentExtension = Path.GetExtension(logoFile).ToLower().Replace(".", "");
            return AllowedExtensions.Contains(currentExtension);
        }


        /// <summary>
        /// Handles the selected logo. Check rights first
        /// </summary>
        /// <param name="selectedLogoFile"></param>
        /// <param name="logoFile"></param>
        /// <returns></returns>
        public bool HandleSelectedLogo(string selectedLogoFile, out string logoFile)
        {
            // init
            logoFile = string.Empty;

            try
            {
                // temp file
                var tempTargetFile = GetLogoFileName("jpg", "temp");

                // convert logo file
                var success = ConvertSelectedLogo(selectedLogoFile, tempTargetFile);
                if (!success)
                {
                    return false;
                }

                logoFile = tempTargetFile;
            }
            catch (Exception e)
            {
                _log.Exception(e);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Util function that returns the logo filename from the config.xml
        /// </summary>
        /// <returns></returns>
        private string GetUserLogoNameFromConfig()
        {
            return _app.ConfigSettings.PdfSettings.LogoFile;
        }


        /// <summary>
        /// Util to return the correct 'logo' filename
        /// </summary>
        /// <param name="extension"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GetLogoFileName(string extension, string name = "logo")
        {
            // Accepts both "jpg" and ".jpg"; the check looks for any dot, not only a leading one.
            if (!extension.Contains("."))
            {
                extension = "." + extension;
            }

            return Path.Combine(GetLogoPath(), name + extension);
        }


        /// <summary>
        /// Returns default logo target path
        /// </summary>
        /// <returns></returns>
        public string GetLogoPath()
        {
            return _app.GetUserDir("Logo");
        }


        /// <summary>
        /// Checks access rights for logo folder
        /// </summary>
        public bool CheckLogoFolderRights()
        {
            try
            {
                // target file location
                var logoTargetPath = GetLogoPath();

                // create folder
                if (!_directoryWrapper.Exists(logoTargetPath))
                {
                    _directoryWrapper.CreateDirectory(logoTargetPath);
                }

                // check user rights to write to folder
                var tempFile = Path.Combine(logoTargetPath, "test.tmp");
                // A write-and-delete probe: folder rights are proven by actually writing, and any
                // failure is logged and reported as false.
                _fileWrapper.WriteAllText(tempFile, "null");
                if (_fileWrapper.Exists(tempFile))
                {
                    _fileWrapper.Delete(tempFile);
                }
            }
            catch (Exception e)
            {
                _log.Exception(e);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Converts the selected logo file to TIF and JPG
        /// </summary>
        /// <param name="logoFile"></param>
        /// <param name="targetFile"></param>
        /// <returns></returns>
        private bool ConvertSelectedLogo(string logoFile, string targetFile)
        {
            // convert svg from original to jpg temporary
            if (Path.GetExtension(logoFile).ToLower() == ".svg")
            {
                // An SVG is first rasterised into the target file, which then becomes the input of
                // the later resize; if rasterising fails, Bitmap below throws on the SVG.
                if (_imageConverter.ConvertSvg(logoFile, targetFile, FileExtension.Jpeg))
                {
                    logoFile = targetFile;
                }
            }

            // calculate output image ratio
            Int32 width, height;
            using (Image imp = new Bitmap(logoFile))
            {
                // Each side is clamped on its own, e.g. 2000×300 becomes 1000×300;
                // KeepAspectType.Width is passed to keep the ratio.
                height = imp.Height > LOGO_MAX_HEIGHT_PX ? LOGO_MAX_HEIGHT_PX : imp.Height;
                width = imp.Width > LOGO_MAX_WIDTH_PX ? LOGO_MAX_WIDTH_PX : imp.Width;
            }

            // convert image
            var success = _imageConverter.ConvertFile(logoFile, targetFile, FileExtension.Jpeg, LOGO_DPI, width, height, keepAspect: KeepAspectType.KeepWidth);
            _log.Result(success, "ConvertFile");

            return success;
        }


        /// <summary>
        /// Deletes alls logos in logo folder
        /// </summary>
        public void DeleteUserLogo()
        {
            // delete the old logo
            var currentLogo = GetUserLogo();
            // GetUserLogo returns null when there is no logo, and Exists is called with that null.
            if (_fileWrapper.Exists(currentLogo))
            {
                _fileWrapper.Delete(currentLogo);
            }
        }


        /// <summary>
        /// Moves logo from source to target
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public string MoveUserLogo(string source, string? targetName = null)
        {
            // get target file name
            if (targetName == null)
            {
                targetName = GetLogoFileName("jpg");
            }
            else
            {
                targetName = GetLogoFileName("jpg", targetName);
            }

            // remove old logo if exists
            if (_fileWrapper.Exists(targetName))
            {
                _fileWrapper.Delete(targetName);
            }
            _fileWrapper.Move(source, targetName);

            return targetName;
        }


        /// <summary>
        /// Deletes the temporary logo file in the logo folder
        /// </summary>
        public void DeleteTempLogo()
        {
            var tempLogo = GetLogoFileName("jpg", "temp");
            if (_fileWrapper.Exists(tempLogo))
            {
                _fileWrapper.Delete(tempLogo);
            }
        }


        /// <summary>
        /// Resores the old users logo, if it was deleted
        /// </summary>
        public void RestoreUserLogo()
        {
            var currentLogo = GetUserLogoNameFromConfig();
            if (string.IsNullOrEmpty(currentLogo))
            {
                return;
            }

            var restoreLogo = GetLogoFileName("jpg", "restore");
            // Restoring happens only when the configured logo is gone and a restore.jpg exists, so
            // a present logo is never overwritten.
            if (!_fileWrapper.Exists(currentLogo) && _fileWrapper.Exists(restoreLogo))
            {
                _fileWrapper.Move(restoreLogo, currentLogo);
            }
        }


        /// <summary>
        /// Returns the users current logo 
        /// </summary>
        /// <returns></returns>
        public string? GetUserLogo()
        {
            var currentLogo = GetUserLogoNameFromConfig();
            if (!string.IsNullOrEmpty(currentLogo) && _fileWrapper.Exists(currentLogo))
            {
                return currentLogo;
            }
            else
            {
                return null;
            }
        }
    }
}
