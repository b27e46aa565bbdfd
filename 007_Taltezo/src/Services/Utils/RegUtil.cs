/*
 * Reads and writes values under HKEY_LOCAL_MACHINE and supervises external processes. RegUtil's
 * instance getters read through GetVal. Their overloads with a default write that default back
 * when the value is missing or unusable. RegUtil's static members resolve a cached application
 * name, open the SOFTWARE\Taltezo key for it, and copy or empty key trees. MonitoredApp is built
 * by Load or SetAppInfo and started by Start or Check. It then tracks its process's exit code in
 * AppExited, which sets State and ErrorCount.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;
using System.Security.Principal;
using System.Linq;
using System.IO;
using Taltezo.Services.Win32;
using System.Xml;
using System.ComponentModel;

namespace Taltezo.Services.Utils {
  public class RegUtil {

    public RegUtil() {
    }

    private object GetVal(string path, string name) {
      RegistryKey key;

      // The key is opened read-only, and a missing key or a missing value both give null. The key
      // is closed before returning.
      key = Registry.LocalMachine.OpenSubKey(path, false);
      if (key == null) {
        return (null);
      }
      object retval = key.GetValue(name);
      key.Close();
      return (retval);
    }

    private object GetVal(string path, string name, object defaultVal) {
      object val;

      val = GetVal(path, name);
      if (val == null) {
        // A missing value is written with the default. The default is returned only when that
        // write succeeded; otherwise null comes back.
        if (SetVal(path, name, defaultVal) == true) {
          return (defaultVal);
        }
      }
      return (val);
    }

    public string GetStringValue(string path, string name) {
      object val;

      val = GetVal(path, name);
      // A value of any other registry type, such as a DWORD, reads as null here.
      if (val is string) {
        return ((string)val);
      }
      else {
        return (null);
      }
    }

    public string GetStringValue(string path, string name, string defaultVal) {
      string val;

      val = GetStringValue(path, name);

      // Because a value of another type also reads as null, this overwrites it with the default
      // string.
      if (val == null) {
        if (SetStringValue(path, name, defaultVal) == true) {
          return (defaultVal);
        }
      }

      return (val);
    }

    public int GetDwordValue(string path, string name) {
      object val;

      val = GetVal(path, name);
      if (val is int) {
        return ((int)val);
      }
      else {
        // -1 stands for both "missing" and "not a DWORD", so a stored -1 cannot be told apart from
        // an absent value.
        return (-1);
      }
    }

    public int GetDwordValue(string path, string name, int defaultVal) {
      int val;

      val = GetDwordValue(path, name);
      // Example: a stored -1 with a default of 5 is overwritten with 5, and 5 is returned.
      if (val == -1) {
        if (SetDwordValue(path, name, defaultVal) == true) {
          return (defaultVal);
        }
      }

      return (val);
    }

    public string[] GetMultiStringValue(string path, string name) {
      object val;

      val = GetVal(path, name);
      // Only a multi-string value, which the registry returns as string[], passes this check.
      if (val is string[]) {
        return ((string[])val);
      }
      else {
        return (null);
      }
    }

    public bool SetVal(string path, string name, object val) {
      object oldVal;

      oldVal = GetVal(path, name);

      if (oldVal == null || oldVal != val) {
        try {
          RegistryKey key;
          // The key is opened writable, or created together with any missing parent keys. Only a
          // SecurityException is turned into false; other exceptions reach the caller.
          key = Registry.LocalMachine.OpenSubKey(path, true);
          if (key == null) {
            key = Registry.LocalMachine.CreateSubKey(path);
          }
          if (key != null) {
            key.SetValue(name, val);
            return (true);
          }
        }
        catch (System.Security.SecurityException) { }
      }

      return (false);
    }

    public bool SetStringValue(string path, string name, string val) {

      return (SetVal(path, name, val));
    }

    public bool SetDwordValue(string path, string name, int val) {
      return (SetVal(path, name, (object)val));
    }

    public bool SetMultiStringValue(string path, string name, string[] values) {
      return (SetVal(path, name, values));
    }

    public string[] GetSubKeys(string path) {
      RegistryKey key = null;
      try {
        // A missing key or any exception gives null, while an existing key with no subkeys gives
        // an empty array.
        key = Registry.LocalMachine.OpenSubKey(path);
        if (key != null) {
          return key.GetSubKeyNames();
        }
      }
      catch (System.Security.SecurityException) {
        key = null;
      }
      catch (Exception) { }
      return (null);
    }

    /// <summary>
    /// The cached application name is shared by all callers. It is set directly or filled by the
    /// first successful lookup.
    /// </summary>
    static string app_name;
    /// <summary>
    /// Opens SOFTWARE\Taltezo\&lt;system&gt;. A missing key is created only for write access; read
    /// access returns null. Any failure returns null.
    /// </summary>
    static RegistryKey OpenTaltezoKey(string system, bool writable) {
      RegistryKey k = null, newok;
      try {
        string s = @"SOFTWARE\Taltezo\" + system;
        k = Registry.LocalMachine.OpenSubKey(s, writable);
        if (k == null) {
          if (writable == false) {
            return null;
          }
          newok = Registry.LocalMachine.CreateSubKey(s);
          k = newok;
        }
      }
      catch (Exception) {
        k = null;
      }

      return k;
    }
    static RegistryKey OpenTaltezoKey(bool writable) {
      RegistryKey k = null;

      try {
        k = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Taltezo");
        if (k == null) {
          if (writable == true) {
            k = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Taltezo");
            k.Close();
          }
        }

        // Write access creates or opens the per-application key, and read access opens it
        // read-only, giving null when it is missing. Any exception gives null. The caller owns the
        // returned key and must close it.
        if (writable == true) {
          k = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Taltezo\" + ApplicationName);
        }
        else {
          k = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Taltezo\" + ApplicationName);
        }
      }
      catch (Exception) {
        if (k != null) {
          k.Close();
          k = null;
        }
      }

      return k;
    }

    public static string ApplicationName {
      get {
        string app;
        // The lookup runs again on each read while the cached name is empty, so a name that
        // appears later is still picked up. A non-empty name set through the setter is never
        // replaced.
        if (String.IsNullOrEmpty(app_name) && TryGetApp(out app)) {
          app_name = app;
        }
        return app_name;
      }
      set { app_name = value; }
    }

    /// <summary>
    /// Prefers TaltezoPathUtil's name, then falls back to the default value of SOFTWARE\Taltezo.
    /// Exceptions are absorbed, and the result is true only for a non-empty name.
    /// </summary>
    static bool TryGetApp(out string app) {
      RegistryKey k = null;
      app = "";

      try {
        app = TaltezoPathUtil.ApplicationName;
        if (String.IsNullOrEmpty(app)) {
          k = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Taltezo");
          if (k != null) {
            object o = k.GetValue("");
            if (o != null && o is string)
              app = o as string;
            k.Close();
          }
        }
      }
      catch { }
      return (app.Length > 0);
    }

    public static RegistryKey TaltezoRegistryKey {
      get {
        // Administrators get a writable key, created if needed. If the first attempt fails, the
        // parent is created and the open is retried once. Other users get a read-only key, which
        // is null when it does not exist.
        WindowsPrincipal wp = new WindowsPrincipal(WindowsIdentity.GetCurrent());
        if (wp.IsInRole(WindowsBuiltInRole.Administrator) == true) {
          RegistryKey k = OpenTaltezoKey(true);
          if (k == null) {
            k = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Taltezo");
            k.Close();
            return OpenTaltezoKey(true);
          }
          else {
            return k;
          }
        }
        else {
          return (OpenTaltezoKey(false));
        }
      }
    }

    public static void DeleteKeyValues(RegistryKey key) {
      string[] values;
      string[] subkeys;
      RegistryKey subkey;

      // Subkeys are emptied depth-first before DeleteSubKey, which fails on a key that still has
      // children. The passed key itself remains but ends empty and is closed here, so the caller
      // must not use it afterwards.
      subkeys = key.GetSubKeyNames();
      foreach (string s in subkeys) {
        subkey = key.OpenSubKey(s, true);
        DeleteKeyValues(subkey);
        key.DeleteSubKey(s);
      }
      values = key.GetValueNames();
      foreach (string s in values) {
        key.DeleteValue(s, false);
      }

      key.Close();
    }

    public static void CopyKey(RegistryKey fromKey, RegistryKey toKey) {
      string[] valueNames, subKeyNames;
      RegistryKey subKey, fromSubKey;

      try {
        /* Copy all values residing at this key */
        valueNames = fromKey.GetValueNames();
        // Values are copied before subkeys. Any exception ends the copy silently and leaves toKey
        // partly filled.
        foreach (string keyValueName in valueNames) {
          toKey.SetValue(keyValueName, fromKey.GetValue(keyValueName));
        }

        /* Copy all sub-keys */
        subKeyNames = fromKey.GetSubKeyNames();
        foreach (string subKeyName in subKeyNames) {
          // The subkey of toKey is created or opened and then filled recursively; both handles are
          // closed after the recursion.
          subKey = toKey.CreateSubKey(subKeyName);
          fromSubKey = fromKey.OpenSubKey(subKeyName);
          CopyKey(fromSubKey, subKey);
          subKey.Close();
          fromSubKey.Close();
        }
      }
      catch { }
    }
  }

  public class MonitoredApp : IDisposable {
    ProcessStartInfo _psi;
    Process _proc;
    MonitoredApplicationState _state;
    /// <summary>
    /// The number of exit-code-1 failures that still allow a restart; see RestartUponError.
    /// </summary>
    private int MaxErrorRestarts;
    /// <summary>
    /// When set, the process's Exited event is raised through this object, for instance onto a UI
    /// thread.
    /// </summary>
    ISynchronizeInvoke _synchObject;

    public MonitoredApp() {
      RestartInterval = 0;
      CommandLine = "";
      _proc = null;
      // State stays Undefined until SetAppInfo finds the executable.
      State = MonitoredApplicationState.Undefined;
    }

    //<SrcFile Name = "CaldeviaTowingApplication.exe" >
    //  <Path>C:\TaltezoApp\TowingApplication\bin </Path>
    //  <CommandLine > -GpsPort 1 -RefspPort 2 -FusionPort 3 </CommandLine>
    //    <RestartUponExit > true </RestartUponExit>
    //    <NofRestartsUponError > 2 </NofRestartsUponError >
    //    <RestartInterval > 10 </RestartInterval>
    //  </SrcFile>
    public static MonitoredApp Load(XmlNode node) {
      // Missing or unparsable elements fall back to no restart on exit, 0 error restarts and an
      // interval of 10. The interval is read only when the error restarts are above 0. Example:
      // the Name "Tool" becomes "Tool.exe". Null is returned unless the name and path are given
      // and the file exists. Load never marks the app as main.
      MonitoredApp ma = null;
      object attrib;
      string fileName = null;
      string path = null;
      string commandLine = null;
      bool restart = false;
      ushort restarts = 0;
      ushort restartIntv = 10;

      attrib = node.Attributes["Name"];
      if (attrib != null) {
        fileName = (attrib as XmlAttribute).InnerText;
        if (String.IsNullOrEmpty(Path.GetExtension(fileName))) {
          fileName += ".exe";
        }
      }

      path = XmlUtils.GetNodeText(node, "Path");
      commandLine = XmlUtils.GetNodeText(node, "CommandLine");
      string xmlVal = XmlUtils.GetNodeText(node, "RestartUponExit");
      if (!bool.TryParse(xmlVal, out restart))
        restart = false;
      xmlVal = XmlUtils.GetNodeText(node, "NofRestartsUponError");
      if (!ushort.TryParse(xmlVal, out restarts))
        restarts = 0;
      if (restarts > 0) {
        xmlVal = XmlUtils.GetNodeText(node, "RestartInterval");
        if (!ushort.TryParse(xmlVal, out restartIntv))
          restartIntv = 10;
      }
      if (!String.IsNullOrEmpty(fileName) && !String.IsNullOrEmpty(path) && File.Exists(Path.Combine(path, fileName))) {
        ma = new MonitoredApp();
        ma.SetAppInfo(Path.Combine(path, fileName), commandLine, false, restart, restarts, restartIntv);
      }

      return ma;
    }

    public void SetAppInfo(string path, string commandLine, bool isMain, bool restart, ushort maxRestarts, ushort restartInterval) {
      // A missing executable leaves every setting untouched, including State. With restart true, "
      // -restart" is appended, so "-GpsPort 1" becomes "-GpsPort 1 -restart". The working
      // directory is the executable's folder.
      if (File.Exists(path)) {
        _psi = new ProcessStartInfo() {
          ErrorDialog = false, WorkingDirectory = Path.GetDirectoryName(path),
          FileName = Path.GetFileName(path),
          Arguments = commandLine + (restart == true ? " -restart" : "")
        };
        Name = Path.GetFileNameWithoutExtension(path);
        State = MonitoredApplicationState.Init;
        IsMainApp = isMain;
        MaxErrorRestarts = maxRestarts;
        RestartInterval = restartInterval;
        RestartUponCompleted = restart;
        ErrorCount = 0;
      }
    }

    public ISynchronizeInvoke SynchronizingObject { set { _synchObject = value; } }
    public bool RestartUponCompleted { get; private set; }
    public string Name {get; private set; }
    public bool IsMainApp { get; private set; }
    public MonitoredApplicationState State { get; private set; }
    public int ExitCode {get; private set; }
    public int ErrorCount {get; private set; }

    public bool Start() {

      Process proc = _proc;
      // A new process is launched only when none is held; otherwise Start just reports whether the
      // held one is still alive.
      if (_proc == null) {
        _proc = new Process() {
          StartInfo = _psi, EnableRaisingEvents = true, SynchronizingObject = _synchObject
        };
        _proc.Exited += AppExited;
        proc = _proc;
        if (proc.Start()) {
          // For the main app, a 10 ms wait that ends without an exit means the process is up, and
          // its main window is brought to the top.
          if (IsMainApp && !proc.WaitForExit(10)) {
            User32.BringWindowToTop(proc.MainWindowHandle);
          }
          State = MonitoredApplicationState.Running;
        }
      }
      try {
        return !proc.HasExited;
      }
      catch (InvalidOperationException) {
        // The exit handler has already released the process, so it has ended.
        return false;
      }
    }

    public MonitoredApplicationState Check() {
      return Check(true);
    }

    public MonitoredApplicationState Check(bool startIfNotRunning) {

      if (startIfNotRunning) {
        // Before anything is started, a running process whose name matches Name case-insensitively
        // is adopted and its exit handler is wired, so no second copy is launched.
        if (_proc == null || State != MonitoredApplicationState.Running) {
          Process p = Process.GetProcesses().ToList().Where(p1 => p1.ProcessName.Equals(Name, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
          if (p != null) {
            System.Diagnostics.Trace.WriteLine(String.Format("Connecting to {0} (already running)", Name), "MonitoredApplicationState.Check()");


            _proc = p;
            _proc.SynchronizingObject = _synchObject;
            _proc.EnableRaisingEvents = true;
            _proc.Exited += AppExited;
            State = MonitoredApplicationState.Running;
          }
        }

        // Only Init triggers a start. Completed, Error and Stopped are returned as they are,
        // leaving any restart decision to the code that reads State.
        if (State == MonitoredApplicationState.Init) { // process has been stopped/isn't running
          Trace.WriteLine(String.Format("Starting {0}", Name), "MonitoredApplicationState.Check()");
          Start();
        }
      }
      return State;
    }

    private void AppExited(object sender, EventArgs e) {

      // Only events from the held process are handled. Exit code 0 gives Completed, 1 gives Error
      // and increments ErrorCount, and any other code gives Stopped. Completed and Stopped both
      // reset ErrorCount.
      if (sender == _proc) { // event from _proc
        ExitCode = _proc.ExitCode;
        switch (_proc.ExitCode) {
          case 0: 
            State = MonitoredApplicationState.Completed;
            ErrorCount = 0;
            break;
          case 1: 
            State = MonitoredApplicationState.Error;
            ErrorCount += 1;
            break;
          default:
            State = MonitoredApplicationState.Stopped;
            ErrorCount = 0;
            break;
        }
        // After this, _proc is null, so Start launches a new process and Check searches for a
        // running one again.
        _proc.Dispose();
        _proc = null;
      }
      else if (sender is Process) { // event from other process ?
        Process p = sender as Process;
        Trace.WriteLine(String.Format("{0} got AppExited event from unexpected source {1}", _proc.StartInfo.FileName, p.StartInfo.FileName));
      }
    }

    public bool Stop(int timeout) {

      Process proc = _proc;
      if (proc == null)
        return true;
      // The handler is detached before the kill, so this exit does not pass through AppExited, and
      // State, ExitCode and the held process stay as they were. The result is true when the
      // process ends within timeout milliseconds.
      proc.Exited -= AppExited;
      proc.Kill();
      if (proc.WaitForExit(timeout))
        return true;
      else
        return (proc.HasExited);
    }

    public ProcessStartInfo StartInfo { get { return _psi; } }

    public string CommandLine { get; set; }
    public ushort RestartInterval { get; set; }
    /// <summary>
    /// Example: with a limit of 2, this stays true after 0, 1 or 2 errors and turns false on the
    /// third.
    /// </summary>
    public bool RestartUponError { get { return ErrorCount <= MaxErrorRestarts; } }

    public void Dispose() {
      // Only the held process handle is disposed; a running process is not stopped.
      if (_proc != null) {
        _proc.Dispose();
      }
      _proc = null;
    }
  }
}
