using System;
using System.IO;

namespace Taltezo.HmiLib.VesselShape.Common
{
  /// <summary>
  /// Reads the whole local file once at construction; later reads are served from memory.
  /// </summary>
  public class FileSource : IExternalSource
  {
    private byte[] _byteBuffer;
    /// <summary>
    /// true, if file is a cliboard dump (->configuration typecode 200).  false, if a vessel image (->configuration typecode 700)
    /// </summary>
    private readonly bool _binary;

    public FileSource(String filePath, bool binary)
    {
        //We expects the process to pass either the full path, or specify "vessel.img" in the path name.
        filePath = RepairPath(filePath);
        // The check runs on the repaired path, so the message names the file actually looked for,
        // e.g. "SomeFolder\vessel.img".
        if (!File.Exists(filePath)) 
            throw new FileNotFoundException("Please check spelling and path for " + filePath, filePath);
        _binary = binary;
        using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
        {
          _byteBuffer = new byte[fileStream.Length];
          // The (Int32) cast limits files to below 2 GB.
          fileStream.Read(_byteBuffer, 0, (Int32)fileStream.Length);
        }
    }

    public Stream Stream
    {
      // A new stream per call, so callers never share a read position.
      get { return new MemoryStream(this._byteBuffer); }
    }

    public bool Serialize(Stream stream)
    {
      if (stream == null || !stream.CanWrite || this._byteBuffer == null)
        return false;
      bool result;
      try
      {
        stream.Write(this._byteBuffer, 0, this._byteBuffer.Length);
        result = true;
      }
      catch (IOException)
      {
          result = false;
      }
      return result;
    }

    /// <summary>
    /// true, if file is a cliboard dump (->configuration typecode 200).  false, if a vessel image (->configuration typecode 700)
    /// </summary>
    public bool Binary
    {
        get
        {
            return this._binary;
        }
    }

    /// <summary>
    /// Accepts endings like "vessel.img", "SomeFolder\vessel.img" and "buffer.scf". 
    /// </summary>
    private static string RepairPath(string filePath)
    {
        if (string.IsNullOrEmpty(Path.GetExtension((filePath))))
        {
            //We expects dithe process to pass either the full path, or te correct file name according to binary value.
            filePath = Path.Combine(filePath, "vessel.img");
        }
        // Forward slashes become backslashes for the local file system: "SomeFolder/vessel.img"
        // becomes "SomeFolder\vessel.img".
        return filePath.Replace('/', '\\');
    }
  }
}
