/*
 * Computes lowercase hex MD5 digests of files, strings and byte arrays, and uses them to write and
 * check ".md5" sidecar files. A sidecar sits in the same directory as the file, shares the file's
 * base name, and holds one line of the form "digest *filename". ValidateFile hashes the file again
 * and reads that line back. It passes only if both the file name and the digest match. All hashing
 * goes through one shared MD5 instance.
 */
namespace Taltezo.Services.Security
{
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Security.Cryptography;
	using System.Text;

	using Taltezo.Services.Conversion;


	public static class MD5Utils
	{
		/// <summary>
		/// One shared MD5 instance serves every call; each hash is computed while holding a lock
		/// on it.
		/// </summary>
		static readonly MD5 _md5;

		static MD5Utils()
		{
			if (_md5 == null)
				_md5 = MD5.Create();
		}

		public static bool CreateMD5File(string archive_path)
		{
			FileInfo fi = new FileInfo(archive_path);
			return CreateMD5File(fi);
		}

		public static bool CreateMD5File(FileInfo fi)
		{
			try
			{
				string md5 = GetMD5(fi);
				// The sidecar name drops the file's extension, so "data.zip" gets "data.md5".
				string md5_fn = Path.Combine(Path.GetDirectoryName(fi.FullName), Path.GetFileNameWithoutExtension(fi.Name) + ".md5");
				if (File.Exists(md5_fn))
					File.Delete(md5_fn);
				using (FileStream fs = File.Create(md5_fn))
				{
					using (TextWriter tw = new StreamWriter(fs))
					{
						// ReadMD5File later splits this line on '*' to recover the digest and the
						// file name.
						tw.WriteLine("{0} *{1}", md5, fi.Name);
					}
				}
				return true;
			}
			catch
			{
				// An exception from hashing, deleting or writing is reported as false.
				return false;
			}
		}


		public static string MD5PathFromPath(string fn)
		{
			if (!string.IsNullOrEmpty(fn))
			{
				// Builds the same path as CreateMD5File; null or empty input gives "".
				return Path.Combine(Path.GetDirectoryName(fn), Path.GetFileNameWithoutExtension(fn) + ".md5");
			}
			else return "";
		}


		public static bool ValidateFile(string fn)
		{
			return ValidateFile(fn, MD5PathFromPath(fn));
		}

		public static bool ValidateFile(string fn, string md5fn)
		{
			FileInfo fi = new FileInfo(fn);
			string actual_md5 = GetMD5(fi);
			// GetMD5 returns null when the file does not exist.
			if (string.IsNullOrEmpty(actual_md5))
			{
				Trace.WriteLine(string.Format("Failed to get MD5 checksum from {0}", fi.Name));
				return false;
			}

			string md5, expected_fn;
			if (!ReadMD5File(md5fn, out expected_fn, out md5))
			{
				Trace.WriteLine(string.Format("Failed to read MD5 checksum from {0}", Path.GetFileName(md5fn)));
				return false;
			}

			// The name is compared ignoring case, but the digest must match exactly; both sides
			// are lowercase hex from MD5HashToString.
			return (fi.Name.Equals(expected_fn, StringComparison.OrdinalIgnoreCase) && actual_md5.Equals(md5));
		}

		private static bool ReadMD5File(string md5fn, out string fn, out string md5)
		{
			fn = "";
			md5 = "";
			try
			{
				using (FileStream fs = File.OpenRead(md5fn))
				{
					using (TextReader tr = new StreamReader(fs))
					{
						// Only the first line is read. For "3f2a *data.zip" the split gives "3f2a
						// " and "data.zip", which are then trimmed. A line with fewer than two
						// fields yields false.
						string[] fields = tr.ReadLine().Split("*".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
						if (fields.Length > 1)
						{
							md5 = fields[0].Trim();
							fn = fields[1].Trim();
							return true;
						}
					}
				}

				return false;
			}
			catch
			{
				return false;
			}
		}

		public static string GetMD5(FileInfo fi)
		{
			string md5 = null;
			if (File.Exists(fi.FullName))
			{
				FileStream fs = fi.OpenRead();
				byte[] hash;
				// The lock lets only one caller at a time compute a hash with the shared instance.
				lock (_md5)
					hash = _md5.ComputeHash(fs);
				fs.Close();
				md5 = MD5HashToString(hash);
			}
			return md5;
		}

		public static string GetMD5(string buf)
		{
			if (!string.IsNullOrEmpty(buf))
				return GetMD5(Strings.StringToSxByteBuffer(buf));

			return null;
		}


		public static string GetMD5(byte[] buf)
		{
			string md5 = null;
			// An empty array gives null instead of a digest.
			if (buf.Length > 0)
			{
				byte[] hash;
				lock (_md5)
					hash = _md5.ComputeHash(buf);
				md5 = MD5HashToString(hash);
			}
			return md5;
		}

		static string MD5HashToString(byte[] hash)
		{
			// Each byte becomes two lowercase hex digits, so 0x0a gives "0a" and a 16-byte hash
			// gives 32 characters.
			StringBuilder md5 = new StringBuilder(hash.Length * 2);
			foreach (byte b in hash)
			{
				md5.AppendFormat("{0:x2}", b);
			}
			return md5.ToString();
		}
	}
}
