/*
 * Classifies a firmware or configuration image held in a byte array and pulls out the hardware
 * target and version text embedded in it. ValidateFile tries its tests in a fixed order, and the
 * first test that succeeds decides the type: eight-byte prefixes at offset 0, then an exact 320
 * KiB size, then a "VERSION," text record, then a line-by-line text check. On a prefix match it
 * sets the two application base addresses and passes the file to GetRxApplicationInfo. That method
 * uses Locate and IsMatch to find ASCII marker strings and reads the text that follows them. The
 * public string and base-address fields are the shared output, so callers read them after
 * ValidateFile returns; GetSoftwareVersion and bCheckBootloader then work from those results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace PribeTro.FileValidation
{
    /// <summary>
    /// Validates the supplied firmware file using known application signatures and the embedded
    /// application information.  The value returned by ValidateFile gives the type of
    /// file identified.  For known application types, the sHardwareTarget and sSoftwareVersion fields
    /// will hold the embedded application information.
    /// </summary>
    public class FileValidator
    {
        /// <summary>
        /// Result of ValidateFile: the prefix path yields PXA1 through IMX6, the file size yields
        /// P400, the VERSION record yields the first four values, and the line check yields
        /// ConfigFile; _filetype_unknown comes back when no test succeeds or a parse throws.
        /// </summary>
        public enum filetype
        {
            _filetype_miniVector,
            _filetype_vs331,
            _filetype_VA320,
            _filetype_A326,
            _filetype_PXA1,
            _filetype_DRG2,
            _filetype_MX31,
            _filetype_OMAP,
            _filetype_SITA,
            _filetype_IMX6,
            _filetype_ConfigFile,
            _filetype_P400,
            _filetype_unknown
        }
        /// <summary>
        /// checkFileSignature compares each of these six arrays with the first eight bytes of the
        /// file. All six share their first four bytes and differ in the last four, so at most one
        /// of them can match a given file.
        /// </summary>
        byte[] pxaSignature = { 0x00, 0x00, 0x00, 0xEA, 0x50, 0x58, 0x41, 0x31 };
        byte[] dragonballSignature = { 0x00, 0x00, 0x00, 0xEA, 0x44, 0x52, 0x47, 0x32 };
        byte[] mx31Signature = { 0x00, 0x00, 0x00, 0xEA, 0x4D, 0x58, 0x33, 0x31 };
        byte[] omapSignature = { 0x00, 0x00, 0x00, 0xEA, 0x4F, 0x4D, 0x41, 0x50 };
        byte[] sitaraSignature = { 0x00, 0x00, 0x00, 0xEA, 0x53, 0x49, 0x54, 0x41 };
        byte[] imx6Signature = { 0x00, 0x00, 0x00, 0xEA, 0x49, 0x4D, 0x58, 0x36 };
        
        byte[] abyLoaderHeader = { 0x0E, 0x00, 0x00, 0xEA, 0x01, 0xF6, 0x8F, 0xE2 };
        byte[] abyLoaderHeaderThumb = { 0x28, 0xF0, 0x9F, 0xE5, 0x28, 0xF0, 0x9F, 0xE5 };
        byte[] abyLoaderHeaderThumbARM11 = { 0x12, 0x00, 0x00, 0xEA, 0x28, 0xF0, 0x9F, 0xE5 };
        byte[] abyLoaderHeaderOmap = { 0x28, 0xF0, 0x9F, 0xE5, 0x28, 0xF0, 0x9F, 0xE5 };
        byte[] omapWord0x20 = { 0x4F, 0x4D, 0x41, 0x50 };
        const uint omapLoadAddr = 0x40200800;

        byte[] abyLoaderHeaderSitara = { 0x28, 0xF0, 0x9F, 0xE5, 0x28, 0xF0, 0x9F, 0xE5 };
        byte[] sitaraWord0x20 = { 0x53, 0x49, 0x54, 0x41 };
        const uint sitaraLoadAddr = 0x402F0400;

        byte[] abyLoaderHeaderImx6 = { 0x28, 0xF0, 0x9F, 0xE5, 0x28, 0xF0, 0x9F, 0xE5 };
        byte[] imx6Word0x20 = { 0x49, 0x4D, 0x58, 0x06 };
        const uint imx6LoadAddr = 0x80000000;

        /// <summary>
        /// Markers that GetRxApplicationInfo searches for. Reading starts at the byte right after a
        /// marker's last character, so the marker's length is part of the offset.
        /// </summary>
        const string versionHeader = "HIMIKE.THISISTHEAPPVERSION->";
        const string hardwareHeader = "HARDWAREVRSION->";
        /// <summary>
        /// Output of ValidateFile and GetRxApplicationInfo; each field keeps whatever the last call
        /// wrote. sSoftwareName is null until GetRxApplicationInfo runs, because the constructor
        /// doesn't set it.
        /// </summary>
        public string sHardwareTarget;
        public string sSoftwareName;
        public string sSoftwareVersion;

        /// <summary>
        /// Set as a pair by each prefix match in ValidateFile; the other paths leave them at their
        /// previous values, which are zero after construction.
        /// </summary>
        public uint uiAppBase1;
        public uint uiAppBase2;

        /// <summary>
        /// Shared zero-length result that Locate returns when nothing matches, so callers get an
        /// array rather than null; indexing [0] on it throws.
        /// </summary>
        readonly int[] Empty;

        public FileValidator()
        {
            sHardwareTarget = "";
            sSoftwareVersion = "";
            uiAppBase1 = 0;
            uiAppBase2 = 0;
            Empty = new int[] { };
        }

        /// <summary>
        /// Returns the first three characters of sSoftwareVersion as a number times ten. For
        /// example, "9.9" parses to 9.9 and the method returns 99, where '.' is the decimal
        /// separator.
        /// </summary>
        public uint GetSoftwareVersion()
        {
            // Substring runs outside the try, so sSoftwareVersion needs at least three characters
            // here.
            String sVersion = sSoftwareVersion.Substring(0, 3);
            Double dbSoftwareVersion = 0;

            // A failed parse is swallowed and leaves the value at 0, so the method returns 0.
            try
            {
                dbSoftwareVersion = Double.Parse(sVersion);
                dbSoftwareVersion *= 10;
            }
            catch (Exception) { }

            // The cast drops any fraction left after the multiply.
            return (uint)dbSoftwareVersion;
        }



        /// <summary>
        /// Find instances of a candidate byte pattern within a byte sequence. 
        /// Each returned value is the index of the first byte of a matching pattern instance within the original sequence.
        /// </summary>
        /// <param name="abData">Byte array to search.</param>
        /// <param name="candidate">Search pattern</param>
        /// <returns>Zero or more indices in the byte array where pattern matches occur.</returns>
        private int[] Locate(byte[] abData, byte[] candidate)
        {
            // Invalid inputs return Empty without scanning. Every start position is tried, so
            // overlapping matches are all reported: searching {1,1,1} for {1,1} gives {0,1},
            // because position 2 has too few bytes left for IsMatch.
            if (IsEmptyLocate(abData, candidate))
            return Empty;
            List<int> results = new List<int>();
            for (int i = 0; i < abData.Length; i++)
                if (IsMatch(abData, i, candidate))
                    results.Add(i);
            return results.Count == 0 ? Empty : results.ToArray();
        }

        /// <summary>
        /// Determine if the candidate byte pattern occurs at the supplied position within the supplied byte sequence.
        /// </summary>
        /// <param name="abData">Byte array within which to search.</param>
        /// <param name="position">The starting position in abData at which a match may be found.</param>
        /// <param name="candidate">Search pattern.</param>
        /// <returns>True if the candidate bytes are the next bytes in the data sequence. False otherwise.</returns>
        private bool IsMatch(byte[] abData, int position, byte[] candidate)
        {
            // Stops the comparison from reading past the end. With 10 data bytes, position 8 and a
            // 3-byte candidate, 3 > 2, so the method returns false without indexing.
            if (candidate.Length > (abData.Length - position))
                return false;

            for (int i = 0; i < candidate.Length; i++)
                if (abData[position + i] != candidate[i])
                    return false;

            return true;
        }

        /// <summary>
        /// Determine whether the search Locate method has valid input arguments.
        /// </summary>
        /// <param name="abData">Data array to search.</param>
        /// <param name="candidate">Search pattern.</param>
        /// <returns>True if inputs are invalid (null, empty, or candidate is longer than data). False if both are not empty.</returns>
        private bool IsEmptyLocate(byte[] abData, byte[] candidate)
        {
            // A candidate longer than the data can never match, so it is treated the same as empty
            // input.
            return abData == null
                || candidate == null
                || abData.Length == 0
                || candidate.Length == 0
                || candidate.Length > abData.Length;
        }

        /// <summary>
        /// Reads the version, hardware target and software name after the two markers. It returns
        /// fileSignature only when the target code pairs with that type in the table below. It
        /// returns unknown when no pair fits, when a marker is missing, or when a read runs past
        /// the end of the array and the catch takes over.
        /// </summary>
        private filetype GetRxApplicationInfo(byte[] abFile, filetype fileSignature)
        {
            // The outputs are cleared first so that values from an earlier file don't carry over.
            // If a read fails partway, they keep whatever was read before the exception.
            sSoftwareVersion = "";
            sHardwareTarget = "";
            sSoftwareName = "";

            try
            {
                // Only the first occurrence of the marker is used. If the marker is absent, Locate
                // returns Empty and [0] throws into the catch.
                int piStart = Locate(abFile, System.Text.Encoding.ASCII.GetBytes(versionHeader))[0] + versionHeader.Length;

                //Batch is "0000" and software is "0099" so trim off the leading zero:
                while (abFile[piStart] != 0)
                {
                    sSoftwareVersion += (char)abFile[piStart++];
                }
                // Leading zeros are dropped and a point is placed after the first remaining digit:
                // "0099" becomes "99" and then "9.9". A string made only of zeros trims to empty,
                // Insert then throws, and the result is unknown.
                sSoftwareVersion = sSoftwareVersion.TrimStart("0".ToCharArray()).Insert(1, ".");


                piStart = Locate(abFile, System.Text.Encoding.ASCII.GetBytes(hardwareHeader))[0] + hardwareHeader.Length;
                // The target is exactly three bytes. The two bytes after it are skipped, and the
                // name runs from there up to the next zero byte.
                for (int i = 0; i < 3; i++)
                {
                    sHardwareTarget += (char)abFile[piStart++];
                }
                piStart += 2;

                while (abFile[piStart] != 0)
                {
                    sSoftwareName += (char)abFile[piStart++];
                }
                // Each target code is accepted only together with its prefix type, and SITA
                // accepts three codes. PXA1 appears in no pair, so a PXA1-prefixed file returns
                // unknown here. The strings read above stay set even when no pair matches.
                if ((sHardwareTarget == "SX2" && fileSignature == filetype._filetype_DRG2) ||
                    (sHardwareTarget == "DF2" && fileSignature == filetype._filetype_MX31) ||
                    (sHardwareTarget == "DF3" && fileSignature == filetype._filetype_OMAP) ||
                    (sHardwareTarget == "GX2" && fileSignature == filetype._filetype_SITA) ||
                    (sHardwareTarget == "DF4" && fileSignature == filetype._filetype_SITA) ||
                    (sHardwareTarget == "DM4" && fileSignature == filetype._filetype_SITA) ||
                    (sHardwareTarget == "DF5" && fileSignature == filetype._filetype_IMX6)
                    ) 
                {
                    return fileSignature;
                }
            }
            catch (System.Exception) { return filetype._filetype_unknown; }
                    
            return filetype._filetype_unknown;
        }

        /// <summary>
        /// Compares the file's leading bytes with the signature. A file shorter than the signature,
        /// or a null file, throws inside the loop and is reported as no match.
        /// </summary>
        private Boolean checkFileSignature(byte[] abFile, byte[] abSignature)
        {
            try
            {
                for (int i = 0; i < abSignature.Length; i++)
                {
                    if (abFile[i] != abSignature[i])
                    {
                        return false;
                    }
                }
            }
            catch(System.Exception)
            {
                return false;
            }
            return true;
        }

        public filetype ValidateFile(byte[] abFile)
        {
            try
            {
                if (checkFileSignature(abFile, pxaSignature))
                {
                    // The base addresses are assigned before parsing, so they remain set even if
                    // GetRxApplicationInfo then returns unknown; the branches below follow the
                    // same pattern.
                    uiAppBase1 = 0x100000;
                    uiAppBase2 = 0x300000;
                    return GetRxApplicationInfo(abFile, filetype._filetype_PXA1);
                }
                if (checkFileSignature(abFile, dragonballSignature))
                {
                    uiAppBase1 = 0x8000;
                    uiAppBase2 = 0x80000;
                    return GetRxApplicationInfo(abFile, filetype._filetype_DRG2);
                }
                if (checkFileSignature(abFile, mx31Signature))
                {
                    uiAppBase1 = 0x60000;
                    uiAppBase2 = 0x240000;
                    return GetRxApplicationInfo(abFile, filetype._filetype_MX31);
                }
                if (checkFileSignature(abFile, omapSignature))
                {
                    uiAppBase1 = 0x80000;
                    uiAppBase2 = 0x800000;
                    return GetRxApplicationInfo(abFile, filetype._filetype_OMAP);
                }
                if (checkFileSignature(abFile, sitaraSignature))
                {
                    uiAppBase1 = 0x80000;
                    uiAppBase2 = 0x800000;
                    return GetRxApplicationInfo(abFile, filetype._filetype_SITA);
                }

                if (checkFileSignature(abFile, imx6Signature))
                {
                    uiAppBase1 = 0x80000;
                    uiAppBase2 = 0x580000;
                    return GetRxApplicationInfo(abFile, filetype._filetype_IMX6);
                }

                // Reached only when no prefix matched. A file of exactly 327,680 bytes is taken as
                // P400, and its version comes from the application resources rather than from the
                // file. A null abFile throws here, and the catch returns unknown.
                if (abFile.Length == 320*1024)
                {
                    sHardwareTarget = "P400";
                    sSoftwareVersion = TalteDor.Properties.Resources.P400_UpgradeVersion;
                    return filetype._filetype_P400;
                }
            }
            catch (System.Exception) { return filetype._filetype_unknown; }


            try
            {
                // Keeps a sliding window of at most eight characters until it begins with
                // "VERSION,". From then on it appends every byte up to and including the next zero
                // byte, or to the end of the file. For example, "...VERSION,VS331,1.23\0..."
                // leaves s = "VERSION,VS331,1.23\0".
                string s = "";

                foreach (byte b in abFile)
                {
                    s += (char)b;
                    if (s.StartsWith("VERSION,"))
                    {
                        if (b == 0) break;
                    }
                    else if (s.Length > 8)
                    {
                        s = s.Substring(1);
                    }
                }

                if (s.StartsWith("VERSION,"))
                {
                    string[] m;


                    // Splitting the example gives {"VERSION","VS331","1.23\0"}: field 1 is the
                    // target, and field 2 without its trailing zero is the version. With fewer
                    // than three fields the indexing throws, and the method returns unknown
                    // without running the line check.
                    m = s.Split(",".ToCharArray());

                    sHardwareTarget = m[1];
                    sSoftwareVersion = m[2].TrimEnd("\0".ToCharArray());

                    // These are prefix tests, so "VS331X" also counts as VS331. An unmatched
                    // target falls through to the line check below, with the two output fields
                    // already set.
                    if (sHardwareTarget.StartsWith("MINI_VECTOR")) return filetype._filetype_miniVector;
                    if (sHardwareTarget.StartsWith("VS331")) return filetype._filetype_vs331;
                    if (sHardwareTarget.StartsWith("VA320")) return filetype._filetype_VA320;
                    if (sHardwareTarget.StartsWith("A326")) return filetype._filetype_A326; 
                }

                //if GPS engine file
                StreamReader stream = new StreamReader(new MemoryStream(abFile));
                // Reads the file as text and accepts it only if every line is blank or begins with
                // "$", ";", "WAIT" or a digit from 1 to 9; a leading 0 is rejected. The first
                // other line ends the scan with bIsGps false.
                bool bIsGps = true;
                int iLineCount = 0;
                while (!stream.EndOfStream)
                {
                    string sLine = stream.ReadLine();
                    //some valid lines of file:
                    //$PASHQ,RID,ALL,1
                    //(blank)
                    //1970/01/01 00:00:19.96
                    //;Power is CLK=+3.300V SP=0.100W L1=-104.7dBW L2=-106.3dBW L5=-126.3dBW L6=-122.3dBW L1C=-102.6dBW Out=+3.300V Pk=0.181A Avg=0.030A CO=0°C
                    //WAIT
                    //1 QZSS

                    if (!sLine.StartsWith("$") && sLine.Length != 0 && !sLine.StartsWith(";") && !sLine.StartsWith("WAIT") && !sLine.StartsWith("1") && !sLine.StartsWith("2") &&
                        !sLine.StartsWith("3") && !sLine.StartsWith("4") && !sLine.StartsWith("5") && !sLine.StartsWith("6") && !sLine.StartsWith("7") && !sLine.StartsWith("8") && !sLine.StartsWith("9"))
                    {
                        bIsGps = false;
                        break;
                    }

                    iLineCount++;
                }


                // At least one line must have been read, so an empty file stays unknown.
                if (iLineCount > 0)
                {
                    if (bIsGps)
                    {
                        return filetype._filetype_ConfigFile;
                    }
                }

            }
            catch (System.Exception) { }
            return filetype._filetype_unknown;
        }

        /// <summary>
        /// Maps the receiver's system version to the one prefix type it accepts. A value of 0
        /// accepts any type; below 50, negatives included, accepts DRG2; 50 to 69 accepts MX31; 70
        /// to 89 accepts OMAP; 90 to 99 accepts SITA; 100 and above accepts IMX6. For example, 75
        /// matches only OMAP.
        /// </summary>
        public bool bCheckBootloader(int iReceiverSysver, filetype eFileType)
        {
            bool bMatch = false;

            if (iReceiverSysver == 0)
            {
                bMatch = true;
            }
            else if (iReceiverSysver < 50)
            {
                bMatch = eFileType == filetype._filetype_DRG2;
            }
            else if (iReceiverSysver < 70)
            {
                bMatch = eFileType == filetype._filetype_MX31;
            }
            else if (iReceiverSysver < 90)
            {
                bMatch = eFileType == filetype._filetype_OMAP;
            }
            else if (iReceiverSysver < 100)
            {
                bMatch = eFileType == filetype._filetype_SITA;
            }
            else
            {
                bMatch = eFileType == filetype._filetype_IMX6;
            }

            return bMatch;
        }
    }
}
