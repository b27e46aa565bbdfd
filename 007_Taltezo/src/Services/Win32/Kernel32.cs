using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.Win32.SafeHandles;

namespace Taltezo.Services.Win32
{
	/// <summary>
	/// The kernel32.dll calls the framework makes: named events and INI profile files. Where
	/// kernel32 is absent (Mono on Linux) the same calls are served by reading and writing the INI
	/// file here, and by the stand-in for kernel32 named events below: the runtime's named
	/// EventWaitHandle, which Mono keeps private to the process, stays the local face that the
	/// caller sets, waits on and resets; a manual-reset one is joined to the same name in the other
	/// processes of this machine by a POSIX named semaphore "/taltezo.NAME" that only counts raises
	/// (posted, never waited on). One background thread per event sets the event when another
	/// process moved the count, and posts the count for each raise of this process. Those raises are
	/// learned from IpcEvent, the one user of these events: its poll is the one waiter that sees
	/// every set, so a set is counted when the poll raises EventRaised for it (a thread waiting
	/// beside the poll would miss the sets the poll resets first). A raise the thread passed in
	/// itself is not counted again, so no signal echoes back.
	/// </summary>
	public static class Kernel32
	{
		private static readonly bool Windows = Environment.OSVersion.Platform == PlatformID.Win32NT;

		[DllImport("kernel32.dll", EntryPoint = "CreateEvent", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern SafeWaitHandle NativeCreateEvent(IntPtr attributes, bool manualReset, bool initialState, string name);

		[DllImport("kernel32.dll", EntryPoint = "OpenEvent", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern SafeWaitHandle NativeOpenEvent(uint desiredAccess, bool inheritHandle, string name);

		[DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Auto)]
		private static extern uint NativeGetPrivateProfileString(string section, string key, string defaultValue, StringBuilder result, uint size, string fileName);

		[DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString", CharSet = CharSet.Auto)]
		private static extern bool NativeWritePrivateProfileString(string section, string key, string value, string fileName);

		[DllImport("libc")]
		private static extern IntPtr sem_open(string name, int oflag, int mode, uint value);

		[DllImport("libc")]
		private static extern int sem_post(IntPtr sem);

		[DllImport("libc")]
		private static extern int sem_getvalue(IntPtr sem, out int value);

		[DllImport("libc")]
		private static extern int sem_close(IntPtr sem);

		/// <summary>Events opened here stay referenced so their handles live on.</summary>
		private static readonly List<EventWaitHandle> managedEvents = new List<EventWaitHandle>();

		public static int GetLastError()
		{
			return Marshal.GetLastWin32Error();
		}

		public static SafeWaitHandle CreateEvent(IntPtr attributes, bool manualReset, bool initialState, string name)
		{
			if (Windows) return NativeCreateEvent(attributes, manualReset, initialState, name);
			bool created;
			EventWaitHandle evt = new EventWaitHandle(initialState, manualReset ? EventResetMode.ManualReset : EventResetMode.AutoReset, name, out created);
			IntPtr sem = created && manualReset && name != null ? sem_open(SemaphoreName(name), 0x40 /* O_CREAT */, 0x1B6 /* 0666 */, 0) : IntPtr.Zero;
			if (sem != IntPtr.Zero) Share(evt, sem, name);
			lock (managedEvents) managedEvents.Add(evt);
			return evt.SafeWaitHandle;
		}

		/// <summary>
		/// An event of that name that no process of this machine created gives an invalid handle.
		/// </summary>
		public static SafeWaitHandle OpenEvent(uint desiredAccess, bool inheritHandle, string name)
		{
			if (Windows) return NativeOpenEvent(desiredAccess, inheritHandle, name);
			EventWaitHandle evt;
			if (!EventWaitHandle.TryOpenExisting(name, out evt))
			{
				IntPtr sem = sem_open(SemaphoreName(name), 0, 0, 0);
				if (sem == IntPtr.Zero)
					return new SafeWaitHandle(IntPtr.Zero, false);
				evt = new EventWaitHandle(false, EventResetMode.ManualReset, name);
				Share(evt, sem, name);
			}
			lock (managedEvents) managedEvents.Add(evt);
			return evt.SafeWaitHandle;
		}

		private static string SemaphoreName(string name)
		{
			return "/taltezo." + name.Replace('/', '_');
		}

		/// <summary>Starts the thread that joins the local event to the count of raises.</summary>
		private static void Share(EventWaitHandle evt, IntPtr sem, string name)
		{
			object gate = new object();
			bool passedIn = false;   // the event was set for another process's raise, not yet raised here
			int seen;
			sem_getvalue(sem, out seen);
			Thread watcher = new Thread(() =>
			{
				// Waits for the IpcEvent under construction to be cached, then hears its raises.
				Taltezo.Services.Ipc.IpcEvent.GetEvent(name).EventRaised += delegate
				{
					lock (gate)
					{
						if (passedIn)
							passedIn = false;
						else
						{
							sem_post(sem);   // raised in this process: count it for the others
							seen++;          // a post of theirs in between shows as a move
						}
					}
				};
				try
				{
					while (!evt.SafeWaitHandle.IsClosed)
					{
						Thread.Sleep(10);
						lock (gate)
						{
							int now;
							sem_getvalue(sem, out now);
							// One raise passed in at a time; raises meanwhile merge into it.
							if (now != seen && !passedIn)
							{
								seen = now;
								passedIn = true;
								evt.Set();
							}
						}
					}
				}
				catch (ObjectDisposedException)
				{
				}
				sem_close(sem);
			});
			watcher.IsBackground = true;
			watcher.Start();
		}

		/// <summary>
		/// Copies the value of key in section (or defaultValue when absent) into result, at most
		/// size - 1 characters, and returns the number copied.
		/// </summary>
		public static uint GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder result, uint size, string fileName)
		{
			if (Windows) return NativeGetPrivateProfileString(section, key, defaultValue, result, size, fileName);
			string value = defaultValue ?? "";
			List<string> lines = ReadLines(fileName);
			int at = FindKey(lines, section, key);
			if (at >= 0)
				value = lines[at].Substring(lines[at].IndexOf('=') + 1).Trim();
			if (value.Length > size - 1)
				value = value.Substring(0, (int)size - 1);
			result.Length = 0;
			result.Append(value);
			return (uint)value.Length;
		}

		/// <summary>
		/// Sets key in section to value, adding the section and key where absent; a null value
		/// removes the key.
		/// </summary>
		public static bool WritePrivateProfileString(string section, string key, string value, string fileName)
		{
			if (Windows) return NativeWritePrivateProfileString(section, key, value, fileName);
			try
			{
				List<string> lines = ReadLines(fileName);
				int at = FindKey(lines, section, key);
				if (at >= 0)
				{
					if (value == null) lines.RemoveAt(at);
					else lines[at] = key + "=" + value;
				}
				else if (value != null)
				{
					int sec = FindSection(lines, section);
					if (sec < 0)
					{
						lines.Add("[" + section + "]");
						lines.Add(key + "=" + value);
					}
					else
					{
						int end = sec + 1;
						while (end < lines.Count && !lines[end].TrimStart().StartsWith("[")) end++;
						while (end > sec + 1 && lines[end - 1].Trim().Length == 0) end--;
						lines.Insert(end, key + "=" + value);
					}
				}
				File.WriteAllLines(fileName, lines.ToArray());
				return true;
			}
			catch (IOException) { return false; }
			catch (UnauthorizedAccessException) { return false; }
		}

		private static List<string> ReadLines(string fileName)
		{
			return File.Exists(fileName) ? new List<string>(File.ReadAllLines(fileName)) : new List<string>();
		}

		private static int FindSection(List<string> lines, string section)
		{
			for (int i = 0; i < lines.Count; i++)
			{
				string l = lines[i].Trim();
				if (l.StartsWith("[") && l.EndsWith("]") && string.Equals(l.Substring(1, l.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
					return i;
			}
			return -1;
		}

		private static int FindKey(List<string> lines, string section, string key)
		{
			int sec = FindSection(lines, section);
			if (sec < 0) return -1;
			for (int i = sec + 1; i < lines.Count && !lines[i].TrimStart().StartsWith("["); i++)
			{
				int eq = lines[i].IndexOf('=');
				if (eq > 0 && string.Equals(lines[i].Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
					return i;
			}
			return -1;
		}
	}
}
