/*
 * Holds the static helpers for TaltezoProduct values and product versions, and keeps no state
 * apart from one constant. The version lookup goes from GetProductVersion, which finds version.txt
 * in a folder or its parent, to GetProductVersionFromFile. That method hands .dll and .exe paths
 * to GetProductVersionFromExecutable and reads the first line of any other file. Parse turns text
 * into a product in three steps: it trims the text, matches a few named products against their
 * ToString spellings without whitespace, and then passes the text by prefix to private parsers
 * that split it with GetProductIDAndSuffix. The capability predicates are switch tables, some
 * built from IsSeapath, IsDPS, Is4D and Is5D, and GetNavEngineVersion reads its value from a
 * configuration file.
 */
using System;
using System.Diagnostics;
using System.IO;
using Taltezo.Services.Configuration;
using System.Windows.Forms;
using Taltezo.Services.AppFramework;
using Taltezo.Services.Conversion;

namespace Taltezo.Services.Utils {
	public static class TaltezoProductUtils {
		/// <summary>
		/// The file name looked for in the given folder and then in its parent.
		/// </summary>
		public const string VERSION_FILE_NAME = "version.txt";


		public static CaldeviaVersion GetProductVersion() {
			// The result depends on the working directory of the process, not on where the
			// assembly lives.
			return GetProductVersion(Directory.GetCurrentDirectory());
		}

		/// <summary>
		/// Accepts a folder or a file path. For a file, the folder that holds it is searched. When
		/// that folder has no version.txt, only the immediate parent is tried. A version.txt in the
		/// shared data folder is ignored. Every failure gives a default CaldeviaVersion, because
		/// exceptions are caught and traced here and are never thrown to the caller.
		/// </summary>
		public static CaldeviaVersion GetProductVersion(string folder) {
			CaldeviaVersion ret = new CaldeviaVersion();
			try {
				// Turns a file path into the folder that holds it, so the rest of the method only
				// handles folders.
				if (File.Exists(folder)) {
					folder = Path.GetDirectoryName(folder);
				}

				if (Directory.Exists(folder)) {
					string vdir = folder;
					string vfn = "";

					// Example: for a folder bin with no version.txt whose parent App has one, vdir
					// becomes App and App\version.txt is read. No folder above the parent is
					// tried.
					if (!File.Exists(Path.Combine(vdir, VERSION_FILE_NAME))) {
						DirectoryInfo parent = Directory.GetParent(vdir);
						if (parent != null) {
							vdir = parent.FullName;
						} else {
							// A root folder has no parent. The null value is caught by the check
							// below, which then returns the default.
							vdir = null;
						}
						// The parent exists but also lacks version.txt, so the default is returned
						// here.
						if (!String.IsNullOrEmpty(vdir) && !File.Exists(Path.Combine(vdir, VERSION_FILE_NAME))) {
							return ret; 
						}
					}

					// The check against the shared data folder is an exact ordinal string
					// comparison of the two paths.
					if (String.IsNullOrEmpty(vdir) || vdir.Equals(TaltezoPathUtil.CommonTaltezoData)) {
						return ret;
					}

					vfn = Path.Combine(vdir, VERSION_FILE_NAME);
					return GetProductVersionFromFile(vfn);
				}
				return ret;
			} catch (Exception ex) {
				Trace.WriteLine("Exception in TaltezoProductUtils.ProductVersion: " + ex.Message);
				return ret;
			}
		}

		/// <summary>
		/// Only the first line of the file is handed to CaldeviaVersion. A missing file or an empty
		/// path gives a default version.
		/// </summary>
		public static CaldeviaVersion GetProductVersionFromFile(string vfn) {
			if (!String.IsNullOrEmpty(vfn)) {
				// The extension test ignores case, so "App.EXE" and "lib.Dll" are also read from
				// their embedded version resource.
				if (Path.GetExtension(vfn).Equals(".dll", StringComparison.OrdinalIgnoreCase) || Path.GetExtension(vfn).Equals(".exe", StringComparison.OrdinalIgnoreCase)) {
					return GetProductVersionFromExecutable(vfn);
				} else {
					CaldeviaVersion ret = new CaldeviaVersion();
					if (File.Exists(vfn)) {
						using (FileStream fs = File.OpenRead(vfn)) {
							using (TextReader reader = new StreamReader(fs)) {
								// ReadLine returns null for an empty file, and that null is passed
								// on to the constructor.
								string line = reader.ReadLine();
								ret = new CaldeviaVersion(line);
							}
						}
					}
					return ret;
				}
			}
			return new CaldeviaVersion();
		}

		public static CaldeviaVersion GetProductVersionFromExecutable(string exePath) {
			CaldeviaVersion product = new CaldeviaVersion();
			if (File.Exists(exePath)) {
				FileVersionInfo exeVersionInfo = FileVersionInfo.GetVersionInfo(exePath);
				// ProductVersion is tried first. FileVersion is used only when the product version
				// does not parse to a valid version. A missing file keeps the default.
				product = CaldeviaVersion.Parse(exeVersionInfo.ProductVersion);
				if (!product.IsValid) {
					product = CaldeviaVersion.Parse(exeVersionInfo.FileVersion);
				}
			}
			return product;
		}


		/// <summary>
		/// Each check covers a disjoint set, except that IsDPS includes SIMOPS, so SIMOPS gives
		/// "DPS_HMI". HMS products, Unknown and the named products such as FusionMRU match none of
		/// the checks and give "Unknown".
		/// </summary>
		public static string ConfigurationName(TaltezoProduct p) {
			if (IsSeapath(p)) {
				return "SeapathHMI";
			}
			if (IsSeadiff(p)) {
				return "SeadiffHMI";
			}
			if (IsDPS(p)) {
				return "DPS_HMI";
			}
			if (IsVMS(p)) {
				return "VMS";
			}
			if (IsMrc(p)) {
				return "MRC";
			}
			if (IsRadius(p)) {
				return "Radius";
			}
			return "Unknown";
		}

		public static string ToString(TaltezoProduct p) {
			return ToString(p, false);
		}

		public static string ToString(TaltezoProduct p, bool nowhitespace) {
			return ToString(p, nowhitespace, false);
		}

		/// <summary>
		/// With ignorePlus set, a Seapath plus variant is mapped to its base model before the
		/// switch. For example, Seapath311 gives "Seapath 310" instead of "Seapath 310+". The form
		/// without whitespace is the spelling that Parse accepts back for the named products.
		/// </summary>
		public static string ToString(TaltezoProduct p, bool nowhitespace, bool ignorePlus) {
			if (ignorePlus) {
				p = DowngradeProductFromPlus(p);
			}

			switch(p) {
			case TaltezoProduct.SIMOPS:
				return "SIMOPS";
			case TaltezoProduct.DPS:
				return "DPS";
			case TaltezoProduct.DPS4D:
				return nowhitespace ? "DPS4D" : "DPS 4D";
			case TaltezoProduct.DPS5D:
				return nowhitespace ? "DPS5D" : "DPS 5D";
			case TaltezoProduct.DPS232:
				return nowhitespace ? "DPS232" : "DPS 232";
			case TaltezoProduct.DPS200:
				return nowhitespace ? "DPS200" : "DPS 200";
			// The spaced form is the same as the one for DPS200, so only the form without
			// whitespace tells the two apart.
			case TaltezoProduct.DPS200_gg24:
				return nowhitespace ? "DPS200gg24" : "DPS 200";
			case TaltezoProduct.DPS132:
				return nowhitespace ? "DPS132" : "DPS 132";
			case TaltezoProduct.DPS122:
				return nowhitespace ? "DPS122" : "DPS 122";
			case TaltezoProduct.DPS110:
				return nowhitespace ? "DPS110" : "DPS 110";
			case TaltezoProduct.DPS112:
				return nowhitespace ? "DPS112" : "DPS 112";
			// Parse reads "DPS232R+" back as DPS232R, because the suffix "R+" is accepted there.
			case TaltezoProduct.DPS232R:
				return nowhitespace ? "DPS232R+" : "DPS 232R+";
			case TaltezoProduct.HMS100:
				return nowhitespace ? "HMS100" : "HMS 100";
			case TaltezoProduct.Seadiff:
				return nowhitespace ? "Seadiff" : "Seadiff";
			case TaltezoProduct.HMS200:
				return nowhitespace ? "HMS200" : "HMS 200";
			case TaltezoProduct.Seapath:
				return "Seapath";
			case TaltezoProduct.Seapath130:
				return nowhitespace ? "Seapath130" : "Seapath 130";
			case TaltezoProduct.Seapath131:
				return nowhitespace ? "Seapath131" : "Seapath 131";
			case TaltezoProduct.Seapath300:
				return nowhitespace ? "Seapath300" : "Seapath 300";
			// The value ending in 1 is the plus model, so the text shows the base number with a
			// '+'. Parse maps "Seapath300+" back to Seapath301.
			case TaltezoProduct.Seapath301:
				return nowhitespace ? "Seapath300+" : "Seapath 300+";
			case TaltezoProduct.Seapath310:
				return nowhitespace ? "Seapath310" : "Seapath 310";
			case TaltezoProduct.Seapath311:
				return nowhitespace ? "Seapath310+" : "Seapath 310+";
			case TaltezoProduct.Seapath320:
				return nowhitespace ? "Seapath320" : "Seapath 320";
			case TaltezoProduct.Seapath321:
				return nowhitespace ? "Seapath320+" : "Seapath 320+";
			case TaltezoProduct.Seapath330:
				return nowhitespace ? "Seapath330" : "Seapath 330";
			case TaltezoProduct.Seapath331:
				return nowhitespace ? "Seapath330+" : "Seapath 330+";
			case TaltezoProduct.Seapath340:
				return nowhitespace ? "Seapath340" : "Seapath 340";
			case TaltezoProduct.Seapath341:
				return nowhitespace ? "Seapath340+" : "Seapath 340+";
			case TaltezoProduct.VMM200:
				return nowhitespace ? "VMM200" : "VMM 200";
			case TaltezoProduct.MRC:
				return nowhitespace ? "MRC" : "MRC";
			case TaltezoProduct.Radius:
				return nowhitespace ? "Radius" : "Radius";
			case TaltezoProduct.FusionMRU:
				return nowhitespace ? "FusionMRU" : "Fusion MRU";
			case TaltezoProduct.SR_R_Plus:
				return nowhitespace ? "SR-R+" : "SR R+";
			case TaltezoProduct.SEAPATH_HMR:
				return nowhitespace ? "SeapathHMR" : "Seapath HMR";
			case TaltezoProduct.PipelineInspectionTool:
				return nowhitespace ? "PipelineInspectionTool" : "Pipeline Inspection Tool";
			case TaltezoProduct.DPControlPerformanceMonitor:
				return nowhitespace ? "DPControlPerformanceMonitor" : "DP Control Performance Monitor";
			case TaltezoProduct.Unknown:
				return "Taltezo";
			}
			// Reached for any enum value that has no case above.
			return "Taltezo";
		}

		/// <summary>
		/// The same three products, DPS232R, Seadiff and SIMOPS, make up SupportsSeatrack and
		/// largely match IsRplus.
		/// </summary>
		public static bool SupportsRelPos(TaltezoProduct p) {
			switch(p) {
			case TaltezoProduct.DPS232R:
			case TaltezoProduct.Seadiff:
			case TaltezoProduct.SIMOPS:
					return true;
			default:
					return false;
			}
		}

		public static bool SupportsIMU(TaltezoProduct p) {
			// True for every Seapath model and for the 4D and 5D DPS receivers.
			return IsSeapath(p) || p == TaltezoProduct.DPS4D || p == TaltezoProduct.DPS5D;
		}

		public static bool DualGNSSReceivers(TaltezoProduct p) {
			return IsSeapath(p) || p == TaltezoProduct.DPS5D;
		}

		/// <summary>
		/// Of the Seapath models, only the generic Seapath and the 310 and 330 models with their
		/// plus variants are listed.
		/// </summary>
		public static bool SupportsL2(TaltezoProduct p) {
			switch (p) {
			case TaltezoProduct.DPS110:
			case TaltezoProduct.DPS112:
			case TaltezoProduct.DPS132:
			case TaltezoProduct.DPS232:
			case TaltezoProduct.DPS4D:
			case TaltezoProduct.DPS5D:
			case TaltezoProduct.DPS232R:
			case TaltezoProduct.Seapath:
			case TaltezoProduct.Seapath310:
			case TaltezoProduct.Seapath311:
			case TaltezoProduct.Seapath330:
			case TaltezoProduct.Seapath331:
			case TaltezoProduct.SIMOPS:
					return true;

			default:
				return false;
			}
		}

		/// <summary>
		/// A blacklist: every other value gives true, including Unknown and the named products.
		/// </summary>
		public static bool SupportsIALA(TaltezoProduct p) {
			if (p == TaltezoProduct.Seadiff || IsSeapath(p)) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// The generic Seapath, Seapath130 and Seapath131 are not in this list, although the
		/// numbered 300-series models are.
		/// </summary>
		public static bool SupportsSbas (TaltezoProduct p) {
			switch(p) {
			case TaltezoProduct.DPS110:
			case TaltezoProduct.DPS112:
			case TaltezoProduct.DPS122:
			case TaltezoProduct.DPS132:
			case TaltezoProduct.DPS200:
			case TaltezoProduct.DPS232:
			case TaltezoProduct.DPS4D:
			case TaltezoProduct.DPS5D:
			case TaltezoProduct.DPS232R:
			case TaltezoProduct.Seapath300:
			case TaltezoProduct.Seapath301:
			case TaltezoProduct.Seapath310:
			case TaltezoProduct.Seapath311:
			case TaltezoProduct.Seapath320:
			case TaltezoProduct.Seapath321:
			case TaltezoProduct.Seapath330:
			case TaltezoProduct.Seapath331:
			case TaltezoProduct.Seadiff:
			case TaltezoProduct.SIMOPS:
					return true;
			default:
					return false;
			}
		}

		public static bool SupportsSeatrack(TaltezoProduct p) {
			switch(p) {
			case TaltezoProduct.DPS232R:
			case TaltezoProduct.Seadiff:
			case TaltezoProduct.SIMOPS:
					return true;
			default:
					return false;
			}
		}

		/// <summary>
		/// Only the Seapath 300, 310, 320 and 330 models and their plus variants. Seapath340 and
		/// Seapath341 are not listed.
		/// </summary>
		public static bool SupportsHeave(TaltezoProduct p) {
			switch(p) {
			case TaltezoProduct.Seapath300:
			case TaltezoProduct.Seapath301:
			case TaltezoProduct.Seapath310:
			case TaltezoProduct.Seapath311:
			case TaltezoProduct.Seapath320:
			case TaltezoProduct.Seapath321:
			case TaltezoProduct.Seapath330:
			case TaltezoProduct.Seapath331:
					return true;
			default:
					return false;
			}
		}

		/// <summary>
		/// The default is true, so every value except DPS232R gives true, including Unknown.
		/// </summary>
		public static bool SupportsRTK(TaltezoProduct p) {
			switch(p) {
			case TaltezoProduct.DPS232R:
					return false;
			default:
					return true;
			}
		}

		/// <summary>
		/// Gives the same set as DualGNSSReceivers: every Seapath and DPS5D.
		/// </summary>
		public static bool SupportsDualReceivers(TaltezoProduct p) {
			return Is5D(p) || IsSeapath(p);
		}

		public static bool ExpandableMainView(TaltezoProduct p) {
			// The conditional operator binds more loosely than &&, so this reads as (IsDPS(p) && p
			// != SIMOPS) ? false : true. DPS232 gives false, while SIMOPS and Seapath300 give
			// true.
			return IsDPS(p) && p != TaltezoProduct.SIMOPS ? false : true;
		}

		public static bool LowerRightViewLocked(TaltezoProduct p) {
			return !ExpandableMainView(p);
		}

		/// <summary>
		/// Every Seapath model, plus DPS110, DPS112, DPS4D and DPS5D.
		/// </summary>
		public static bool LinuxNavEngine(TaltezoProduct p) {
			if (IsSeapath(p)) {
				return true;
			}
			switch(p) {
			case TaltezoProduct.DPS110:
			case TaltezoProduct.DPS112:
			case TaltezoProduct.DPS4D:
			case TaltezoProduct.DPS5D:
					return true;
			}
			return false;
		}

		public static bool IsRadius(TaltezoProduct p) {
			return p == TaltezoProduct.Radius;
		}

		public static bool IsMrc(TaltezoProduct p) {
			return p == TaltezoProduct.MRC;
		}

		public static bool IsSeadiff(TaltezoProduct p) {
			return p == TaltezoProduct.Seadiff;
		}

		public static bool IsVMS(TaltezoProduct p) {
			switch(p) {
			case TaltezoProduct.VMM200:
					return true;
			}
			return false;
		}

		public static bool IsHMS(TaltezoProduct p) {
			switch(p) {
			case TaltezoProduct.HMS100:
			case TaltezoProduct.HMS200:
					return true;
			}
			return false;
		}

		public static bool IsDPS(TaltezoProduct p) {
			switch(p) {
			case TaltezoProduct.DPS:
			case TaltezoProduct.DPS110:
			case TaltezoProduct.DPS112:
			case TaltezoProduct.DPS122:
			case TaltezoProduct.DPS132:
			case TaltezoProduct.DPS200_gg24:
			case TaltezoProduct.DPS200:
			case TaltezoProduct.DPS232:
			case TaltezoProduct.DPS4D:
			case TaltezoProduct.DPS5D:
			case TaltezoProduct.DPS232R:
			case TaltezoProduct.SIMOPS:
					return true;
			}
			return false;
		}
        
        public static bool IsDARPS(TaltezoProduct p) {
            return false;
	    }

		/// <summary>
		/// A DARPS unit that takes its frequency from another; there is no DARPS product in this list.
		/// </summary>
		public static bool IsDARPSSlave(TaltezoProduct p) {
			return false;
		}

		/// <summary>
		/// DPS receivers can take a second receiver as heading link (enabled in its own context).
		/// </summary>
		public static bool SupportsHeadingLink(TaltezoProduct p) {
			return IsDPS(p);
		}

		/// <summary>
		/// No product here runs more than one correction library of the same kind at once.
		/// </summary>
		public static bool SupportsMultipleDrametixLibraries(TaltezoProduct p) {
			return false;
		}

		public static bool SupportsGlonass(TaltezoProduct p) {
			switch(p) {
			case TaltezoProduct.DPS112:
			case TaltezoProduct.DPS200_gg24:
			case TaltezoProduct.DPS200:
			case TaltezoProduct.DPS232:
			case TaltezoProduct.DPS4D:
			case TaltezoProduct.DPS5D:
			case TaltezoProduct.DPS232R:
			case TaltezoProduct.Seapath320:
			case TaltezoProduct.Seapath321:
			case TaltezoProduct.Seapath330:
			case TaltezoProduct.Seapath331:
			case TaltezoProduct.SIMOPS:
					return true;
			}
			return false;
		}

		public static bool SupportsExternalSggLibs(TaltezoProduct p) {
			switch (p) {
			case TaltezoProduct.DPS4D:
			case TaltezoProduct.DPS5D:
				return true;
			}
			return false;
		}

		public static bool IsSeapath(TaltezoProduct p) {
			switch(p) {
			case TaltezoProduct.Seapath:
			case TaltezoProduct.Seapath130:
			case TaltezoProduct.Seapath131:
			case TaltezoProduct.Seapath300:
			case TaltezoProduct.Seapath301:
			case TaltezoProduct.Seapath310:
			case TaltezoProduct.Seapath311:
			case TaltezoProduct.Seapath320:
			case TaltezoProduct.Seapath321:
			case TaltezoProduct.Seapath330:
			case TaltezoProduct.Seapath331:
			case TaltezoProduct.Seapath340:
			case TaltezoProduct.Seapath341:
					return true;
			}
			return false;
		}

		/// <summary>
		/// The plus variants are the model numbers ending in 1, from 301 to 341.
		/// </summary>
		public static bool IsSeapathPlus(TaltezoProduct p) {
			switch(p) {
			case TaltezoProduct.Seapath301:
			case TaltezoProduct.Seapath311:
			case TaltezoProduct.Seapath321:
			case TaltezoProduct.Seapath331:
			case TaltezoProduct.Seapath341:
					return true;
			}
			return false;
		}

		public static bool IsRplus(TaltezoProduct p) {
			return p == TaltezoProduct.DPS232R || p == TaltezoProduct.SIMOPS;
		}

		/// <summary>
		/// Counts DPS4D, DPS5D and MRC as well as the Seapath plus variants.
		/// DowngradeProductFromPlus only maps the Seapath ones.
		/// </summary>
		public static bool IsPlus(TaltezoProduct p) {
			return p == TaltezoProduct.DPS4D || p == TaltezoProduct.DPS5D || IsSeapathPlus(p) || p == TaltezoProduct.MRC;
		}

		public static bool HasRemotePU(TaltezoProduct p) {
			// Is4D already covers DPS4D and DPS5D, so the result is true for those two and for
			// every Seapath model.
			return Is4D(p) || Is5D(p) || IsSeapath(p);
		}

		/// <summary>
		/// Includes DPS5D and the whole Seapath 300 series, but not the generic Seapath, Seapath130
		/// or Seapath131.
		/// </summary>
		public static bool Is4D(TaltezoProduct p) {
			switch(p) {
			case TaltezoProduct.DPS4D:
			case TaltezoProduct.DPS5D:
			case TaltezoProduct.Seapath300:
			case TaltezoProduct.Seapath301:
			case TaltezoProduct.Seapath310:
			case TaltezoProduct.Seapath311:
			case TaltezoProduct.Seapath320:
			case TaltezoProduct.Seapath321:
			case TaltezoProduct.Seapath330:
			case TaltezoProduct.Seapath331:
			case TaltezoProduct.Seapath340:
			case TaltezoProduct.Seapath341:
					return true;
			default:
					return false;
			}
		}

		public static bool Is5D(TaltezoProduct p) {
			switch(p) {
			case TaltezoProduct.DPS5D:
					return true;
			}
			return false;
		}

		public static bool IsXD(TaltezoProduct p) {
			switch(p) {
			case TaltezoProduct.DPS4D:
			case TaltezoProduct.DPS5D:
					return true;
			}
			return false;
		}

		/// <summary>
		/// This is a property of the model, separate from SupportsRTK. Only the Seapath 310, 330
		/// and 340 models and their plus variants are listed.
		/// </summary>
		public static bool IsRTK(TaltezoProduct p) {
			switch(p) {
			case TaltezoProduct.Seapath310:
			case TaltezoProduct.Seapath311:
			case TaltezoProduct.Seapath330:
			case TaltezoProduct.Seapath331:
			case TaltezoProduct.Seapath340:
			case TaltezoProduct.Seapath341:
					return true;
			}
			return false;
		}

		public static bool IsSIMOPS(TaltezoProduct product) {
			return product == TaltezoProduct.SIMOPS;
		}


		/// <summary>
		/// Each Seapath plus variant maps to the number one lower. Every other value, including
		/// DPS4D and MRC, comes back unchanged.
		/// </summary>
		public static TaltezoProduct DowngradeProductFromPlus(TaltezoProduct product) {
			switch(product) {
			case TaltezoProduct.Seapath301:
					return TaltezoProduct.Seapath300;
			case TaltezoProduct.Seapath311:
					return TaltezoProduct.Seapath310;
			case TaltezoProduct.Seapath321:
					return TaltezoProduct.Seapath320;
			case TaltezoProduct.Seapath331:
					return TaltezoProduct.Seapath330;
			case TaltezoProduct.Seapath341:
					return TaltezoProduct.Seapath340;
			}
			return product;
		}

		/// <summary>
		/// Splits a trimmed string into its leading run of digits and the trimmed rest. For
		/// example, " 232 R+" gives id 232 and suffix "R+". The result is false when the string has
		/// no leading digits, because an empty substring does not parse, or when TryParse cannot
		/// read the digits, for example when they overflow Int32. The out values are reset even
		/// when false is returned.
		/// </summary>
		private static bool GetProductIDAndSuffix(string typestr, out int id, out string suffix) {
			typestr = typestr.Trim();
			id = 0;
			suffix = "";
			int d = 0;
			for (; d < typestr.Length && char.IsNumber(typestr[d]); d++) {
				// Searching forward
			}
			int i;
			if (Int32.TryParse(typestr.Substring(0, d), out i)) {
				id = i;
				if (d < typestr.Length) {
					suffix = typestr.Substring(d).Trim();
				}
				return true;
			}
			return false;
		}

		private static TaltezoProduct ParseDPSProduct(string s) {
			if (s.StartsWith("dps", StringComparison.OrdinalIgnoreCase)) {
				int id;
				string suf;
				// The first three characters are dropped, whatever their case. "DPS 4D" leaves "
				// 4D", which gives id 4 and suffix "D". "DPS" on its own leaves nothing and ends
				// as Unknown, not as DPS.
				if (GetProductIDAndSuffix(s.Substring(3), out id, out suf)) {
					switch (id) {
					case 4:
						// Only the first suffix character is checked, so "DPS4Dx" also gives
						// DPS4D.
						if (!String.IsNullOrEmpty(suf) && char.ToLower(suf[0]) == 'd') {
							return TaltezoProduct.DPS4D;
						}
						break;
					case 5:
						if (!String.IsNullOrEmpty(suf) && char.ToLower(suf[0]) == 'd') {
							return TaltezoProduct.DPS5D;
						}
						break;
                    case 110:
                        if (String.IsNullOrEmpty(suf))
                            return TaltezoProduct.DPS110;
                        break;
					case 112:
						if (String.IsNullOrEmpty(suf)) {
							return TaltezoProduct.DPS112;
						}
						break;
					case 122:
						if (String.IsNullOrEmpty(suf)) {
							return TaltezoProduct.DPS122;
						}
						break;
					case 132:
						if (String.IsNullOrEmpty(suf)) {
							return TaltezoProduct.DPS132;
						}
						break;
					case 200:
						if (String.IsNullOrEmpty(suf)) {
							return TaltezoProduct.DPS200;
						} else if (char.ToLower(suf[0]) == 'o' || char.ToLower(suf[0]) == 'g') {
							return TaltezoProduct.DPS200_gg24;
						}
						break;
					case 232:
						if (String.IsNullOrEmpty(suf)) {
							return TaltezoProduct.DPS232;
						} else {
							// Only "R" or "r", optionally followed by a single literal '+', is
							// accepted. "DPS232 R +" has the three-character suffix "R +" and
							// gives Unknown.
							if (char.ToLower(suf[0]) == 'r' && (suf.Length == 1 || (suf.Length == 2 && suf[1] == '+'))) {
								return TaltezoProduct.DPS232R;
							}
						}
						break;
					}
				}
			} else {
				return TaltezoProduct.DPS;
			}
			// Reached for any number not listed and for a suffix a listed number does not allow.
			return TaltezoProduct.Unknown;
		}

		private static TaltezoProduct ParseSIMOPS(string s) {
			if (s.Equals("simops", StringComparison.OrdinalIgnoreCase)) {
				return TaltezoProduct.SIMOPS;
			}
			return TaltezoProduct.Unknown;
		}

		private static TaltezoProduct ParseSeapathProduct(string s) {

			if (s.IndexOf("seapath", StringComparison.OrdinalIgnoreCase) >= 0) {
				string[] parts = s.Split(" ".ToCharArray());
				// A leading word "Unlicensed" before "Seapath" is removed, so "Unlicensed Seapath
				// 330" is parsed as "Seapath 330".
				if (parts[0].Equals("unlicensed", StringComparison.OrdinalIgnoreCase) && parts[1].Equals("seapath", StringComparison.OrdinalIgnoreCase)) {
					s = s.Substring("unlicensed".Length).Trim();
				}

				// After that step, the text must begin with "seapath". Text that only contains it
				// further on, such as "My Seapath", gives Unknown.
				if (s.StartsWith("seapath", StringComparison.OrdinalIgnoreCase)) {
					int id;
					string suf;
					string t = null;
					int i = s.IndexOf("seapath", StringComparison.OrdinalIgnoreCase);
					if (i >= 0) {
						t = s.Substring(i + "seapath".Length).Trim();
					}
					// Nothing after the word gives the generic Seapath. Text that is not a number,
					// such as "SeapathX", gives Unknown through GetProductIDAndSuffix.
					if (!String.IsNullOrEmpty(t)) {
						if (GetProductIDAndSuffix(t, out id, out suf)) {
							switch (id) {
							case 130:
								if (String.IsNullOrEmpty(suf)) {
									return TaltezoProduct.Seapath130;
								}
								break;
							case 131:
								if (String.IsNullOrEmpty(suf)) {
									return TaltezoProduct.Seapath131;
								}
								break;
							case 300:
								if (String.IsNullOrEmpty(suf)) {
									return TaltezoProduct.Seapath300;
								} else if ((suf.Length == 1 && suf[0] == '+') || suf.Equals("plus", StringComparison.OrdinalIgnoreCase)) {
									return TaltezoProduct.Seapath301;
								}
								break;
							case 301:
								if (String.IsNullOrEmpty(suf)) {
									return TaltezoProduct.Seapath301;
								}
								break;
							case 310:
								if (String.IsNullOrEmpty(suf)) {
									return TaltezoProduct.Seapath310;
								} else if ((suf.Length == 1 && suf[0] == '+') || suf.Equals("plus", StringComparison.OrdinalIgnoreCase)) {
									return TaltezoProduct.Seapath311;
								}
								break;
							case 311:
								if (String.IsNullOrEmpty(suf)) {
									return TaltezoProduct.Seapath311;
								}
								break;
							case 320:
								if (String.IsNullOrEmpty(suf)) {
									return TaltezoProduct.Seapath320;
								} else if ((suf.Length == 1 && suf[0] == '+') || (suf.Equals("plus", StringComparison.OrdinalIgnoreCase))) {
									return TaltezoProduct.Seapath321;
								}
								break;
							case 321:
								if (String.IsNullOrEmpty(suf)) {
									return TaltezoProduct.Seapath321;
								}
								break;
							case 330:
								if (String.IsNullOrEmpty(suf)) {
									return TaltezoProduct.Seapath330;
								} else if ((suf.Length == 1 && suf[0] == '+') || suf.Equals("plus", StringComparison.OrdinalIgnoreCase)) {
									return TaltezoProduct.Seapath331;
								}
								break;
							case 331:
								if (String.IsNullOrEmpty(suf)) {
									return TaltezoProduct.Seapath331;
								}
								break;
							case 340:
								if (String.IsNullOrEmpty(suf)) {
									return TaltezoProduct.Seapath340;
								} else if ((suf.Length == 1 && suf[0] == '+') || suf.Equals("plus", StringComparison.OrdinalIgnoreCase)) {
									return TaltezoProduct.Seapath341;
								}
								break;
							case 341:
								if (String.IsNullOrEmpty(suf)) {
									return TaltezoProduct.Seapath341;
								}
								break;
							}
						}
					} else {
						return TaltezoProduct.Seapath;
					}
				}
			}
			return TaltezoProduct.Unknown;
		}

		/// <summary>
		/// Only "VMM200" or "VMM 200" is accepted. Any other number or suffix gives Unknown.
		/// </summary>
		private static TaltezoProduct ParseVMMProduct(string s) {
			if (s.StartsWith("vmm", StringComparison.OrdinalIgnoreCase)) {
				string t = s.Substring(3);
				string suf;
				int id;
				if (GetProductIDAndSuffix(t, out id, out suf)) {
					switch (id) {
					case 200:
						if (String.IsNullOrEmpty(suf)) {
							return TaltezoProduct.VMM200;
						}
						break;
					}
				}
			}
			return TaltezoProduct.Unknown;
		}

		private static TaltezoProduct ParseSeadiffProduct(string s) {
			// An exact match, ignoring case. Parse sends any text starting with "seadiff" here, so
			// "Seadiff2" gives Unknown.
			if (s.Equals("seadiff", StringComparison.OrdinalIgnoreCase)) {
				return TaltezoProduct.Seadiff;
			}
			return TaltezoProduct.Unknown;
		}

		/// <summary>
		/// Accepts "HMS100" or "HMS200", with optional spaces after the prefix, and no suffix.
		/// </summary>
		private static TaltezoProduct ParseHMSProduct(string s) {
			if (s.StartsWith("hms", StringComparison.OrdinalIgnoreCase)) {
				string t = s.Substring(3);
				string suf;
				int id;
				if (GetProductIDAndSuffix(t, out id, out suf)) {
					switch (id) {
					case 100:
						if (String.IsNullOrEmpty(suf)) {
							return TaltezoProduct.HMS100;
						}
						break;
					case 200:
						if (String.IsNullOrEmpty(suf)) {
							return TaltezoProduct.HMS200;
						}
						break;
					}
				}
			}
			return TaltezoProduct.Unknown;
		}

		private static TaltezoProduct ParseMRCProduct(string s) {
			// A prefix match, so any text that starts with "MRC" gives MRC.
			if (s.StartsWith("MRC", StringComparison.OrdinalIgnoreCase)) {
				return TaltezoProduct.MRC;
			}
			return TaltezoProduct.Unknown;
		}

		private static TaltezoProduct ParseRadiusProduct(string s) {
			// A prefix match, like the MRC parser.
			if (s.StartsWith("Radius", StringComparison.OrdinalIgnoreCase)) {
				return TaltezoProduct.Radius;
			}
			return TaltezoProduct.Unknown;
		}

		public static TaltezoProduct Parse(string s) {
			// Null, empty or whitespace-only text gives Unknown.
			if (!String.IsNullOrEmpty(s)) {
				s = s.Trim();
				// These values are matched first, against their spelling without whitespace and
				// ignoring case. For example, "SeapathHMR" contains "seapath" and would otherwise
				// reach ParseSeapathProduct, which gives Unknown for the rest "HMR". Spaced forms
				// such as "Fusion MRU" do not match here and fall through to Unknown.
				foreach (TaltezoProduct named in new[] { TaltezoProduct.FusionMRU, TaltezoProduct.SR_R_Plus, TaltezoProduct.SEAPATH_HMR, TaltezoProduct.PipelineInspectionTool, TaltezoProduct.DPControlPerformanceMonitor }) {
					if (String.Equals(s, ToString(named, true, false), StringComparison.OrdinalIgnoreCase)) {
						return named;
					}
				}
				if (s.StartsWith("dps", StringComparison.OrdinalIgnoreCase)) {
					return ParseDPSProduct(s);
				} else if (s.StartsWith("vmm", StringComparison.OrdinalIgnoreCase)) {
					return ParseVMMProduct(s);
				} else if (s.StartsWith("hms", StringComparison.OrdinalIgnoreCase)) {
					return ParseHMSProduct(s);
				} else if (s.IndexOf("seapath", StringComparison.OrdinalIgnoreCase) >= 0) {
					return ParseSeapathProduct(s);
				} else if (s.ToLower().StartsWith("seadiff", StringComparison.OrdinalIgnoreCase)) {
					return ParseSeadiffProduct(s);
				} else if (s.ToLower().StartsWith("mrc", StringComparison.OrdinalIgnoreCase)) {
					return ParseMRCProduct(s);
				} else if (s.ToLower().StartsWith("simops", StringComparison.OrdinalIgnoreCase)) {
					return ParseSIMOPS(s);
				} else if (s.ToLower().StartsWith("radius", StringComparison.OrdinalIgnoreCase)) {
					return ParseRadiusProduct(s);
				}
			}
			return TaltezoProduct.Unknown;
		}

		public static string GetNavEngineVersion(TaltezoProduct product) {
			string s = "n/a";
			// The configuration is disposed when the block ends. The keys are tried in order and
			// the first non-empty value is used.
			using (IConfiguration config = new ApplicationFileConfiguration(ApplicationInformation.DetailedAppInfoConfigName)) {
				string version = config.GetString("NavEngine version", "");
				if (String.IsNullOrEmpty(version)) {
					version = config.GetString("Processing SW version", "");
					if (String.IsNullOrEmpty(version)) {
						version = config.GetString("Engine Version", "");
					}
				}
				if (!String.IsNullOrEmpty(version)) {
					s = version;
				}
			}
			// Gives "n/a" when none of the three keys has a value.
			return s;
		}
    }
}
