using System.Linq;
using System.Text.RegularExpressions;
using EnterpriseDT.Net.Ftp;

namespace Taltezo.Services.FtpUtilities
{
  /// <summary>
  /// Lists the files of a folder on the FTP server whose names match a pattern such as
  /// "*.png" (* any text, ? one character), in the caller's session.
  /// </summary>
  public class FtpFileListWorker : FtpBackgroundWorker
  {
    private readonly FTPConnection _session;
    private readonly string _directory;
    private readonly Regex _pattern;
    private FTPFile[] _files = new FTPFile[0];

    public FtpFileListWorker(FTPConnection session, string directory, string pattern, string title, bool silent)
      : base(title, silent)
    {
      _session = session;
      _directory = directory;
      _pattern = new Regex("^" + Regex.Escape(string.IsNullOrEmpty(pattern) ? "*" : pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
    }

    /// <summary>Runs the listing; empty when it failed.</summary>
    public FTPFile[] GetFileList()
    {
      RunWorkerSynchronous();
      return _files;
    }

    protected override FtpBackgroundWorkerResult Run(BackgroundThreadReporter progress)
    {
      FtpResult = FtpBackgroundWorkerResult.FailedToSetDirectory;
      _files = _session.GetFileInfos(_directory).Where(f => !f.Dir && _pattern.IsMatch(f.Name)).ToArray();
      return FtpBackgroundWorkerResult.Success;
    }
  }
}
