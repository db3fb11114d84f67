/*
 * Converts files and strings to and from Base64 text. The file methods read or write the whole
 * file in one call. The text methods pair up through UTF-8: GenerateStreamFromString writes the
 * string with a StreamWriter, whose default encoding is UTF-8, and Base64DecodeText reads the
 * bytes back as UTF-8.
 */
using System;
using System.IO;
using System.Text;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Helpers;

public class Base64Helper : IBase64Helper
{
    public Base64Helper(ILogger logger)
    {
        _log = logger ?? throw new System.Exception("ILogger not initialized!");
    }
    #region IBase64Helper

    /// <summary>
    /// The whole file is read into memory at once. Convert.ToInt32 throws OverflowException for
    /// files larger than Int32.MaxValue bytes.
    /// </summary>
    public string Base64EncodeFile(string file)
    {
        _log?.Info("Base64EncodeFile( file: '" + file + "' )");

        string base64String;
        using (System.IO.FileStream fileStream = new(file, System.IO.FileMode.Open, System.IO.FileAccess.Read))
        {
            using (System.IO.BinaryReader reader = new(fileStream))
            {
                base64String = Convert.ToBase64String(reader.ReadBytes(Convert.ToInt32(fileStream.Length)));
            }
        }

        return base64String;
    }

    /// <summary>
    /// FileMode.Create overwrites an existing file. Invalid Base64 throws FormatException before
    /// the file is opened, so nothing is written in that case.
    /// </summary>
    public void Base64DecodeFile(string encodedFileContent, string file)
    {
        _log?.Info($"Base64DecodeFile( encodedFileContent.length: {encodedFileContent.Length}, file: '{file}' )");

        byte[] documentBytes = Convert.FromBase64String(encodedFileContent);
        using (FileStream stream = new(file, FileMode.Create))
        {
            using (BinaryWriter writer = new(stream))
            {
                writer.Write(documentBytes);
            }
        }
    }

    /// <summary>
    /// Example: "Hi" becomes the bytes 0x48 0x69, which encode to "SGk=".
    /// </summary>
    public string Base64EncodeText(string value)
    {
        string encoded;
        using (Stream stream = GenerateStreamFromString(value))
        {
            using (BinaryReader reader = new(stream))
            {
                encoded = Convert.ToBase64String(reader.ReadBytes(Convert.ToInt32(stream.Length)));
            }
        }

        return encoded;
    }

    public string Base64DecodeText(string encoded)
    {
        byte[] encodedByteArray = Convert.FromBase64String(encoded);
        return Encoding.UTF8.GetString(encodedByteArray);
    }

    #endregion .. IBase64Helpers ..

    #region Private Methods

    /// <summary>
    /// The writer is only flushed, not disposed, because disposing it would also close the memory
    /// stream being returned. The position is rewound to 0 so the reader starts at the first byte.
    /// </summary>
    private Stream GenerateStreamFromString(string s)
    {
        MemoryStream stream = new MemoryStream();
        StreamWriter writer = new StreamWriter(stream);
        writer.Write(s);
        writer.Flush();
        stream.Position = 0;
        return stream;
    }

    #endregion .. Private Methods ..

    private readonly ILogger _log;
}
