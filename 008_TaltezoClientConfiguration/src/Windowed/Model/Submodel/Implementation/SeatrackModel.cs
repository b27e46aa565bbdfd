/*
 * Keeps up to fifty seatrack mappings, each a serial number and a name. They are stored in a
 * container as five key pairs, IDArray1 to IDArray5 and NameArray1 to NameArray5, each holding ten
 * space-separated entries. Load parses every pair in order into one new list. Save cuts the list
 * into five windows of ten and writes each window, padding it with "0000" and "NA".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
  public class SeatrackModel : ISeatrackModel
  {
    /// <summary>
    /// Number of entries in each stored ID or name string.
    /// </summary>
    const int SEATRACK_COUNT = 10;

    #region ISeatrackModel Members

    public ICollection<SeatrackMapping> SeatrackMappings
    {
      get;
      set;
    }

    public bool Load(IStorageContainer container)
    {
      bool retVal = false;

      if (container != null)
      {
        retVal = true;
        ICollection<SeatrackMapping> result = new List<SeatrackMapping>();
        string ids = string.Empty;
        string names = string.Empty;
        for (int i = 1; i <= 5; i++)//5 ranges
        {
          ids = container.GetString("IDArray" + i.ToString(ENFormat.FrameworkCulture));
          names = container.GetString("NameArray" + i.ToString(ENFormat.FrameworkCulture));
          // A pair with an empty ID or name string makes the result false, but the remaining pairs
          // are still read.
          retVal &= ParseSeatracks(ids, names, ref result);
        }
        SeatrackMappings = result;
      }

      return retVal;
    }

    public bool Save(IStorageContainer container)
    {
      bool retVal = false;

      if (container != null)
      {
        retVal = true;
        int i = 1;
        string ids = string.Empty;
        string names = string.Empty;
        // j is the start of each window of ten (0, 10, ..., 40), and i is the matching key suffix,
        // 1 to 5.
        for (int j = 0; j < 50; j += 10)
        {
          if (SeatrackToStrings(SeatrackMappings, j, SEATRACK_COUNT, out ids, out names))
          {
            retVal &= container.SetString("IDArray" + i.ToString(ENFormat.FrameworkCulture), ids);
            retVal &= container.SetString("NameArray" + i.ToString(ENFormat.FrameworkCulture), names);
          }
          else
          {
            retVal = false;
          }

          i++;
        }
      }
      return retVal;
    }

    #endregion

    /// <summary>
    /// Pulls digit runs out of the ID text and letter-or-digit runs out of the name text, then pads
    /// or cuts both to ten entries. Padding IDs "0000" parse as 0, so a short pair still adds ten
    /// mappings, the extra ones with ID 0 and name "NA". An ID above 65535 fails UInt16.TryParse
    /// and is skipped, which drops its name too.
    /// </summary>
    static bool ParseSeatracks(string idCandidate, string nameCandidate, ref ICollection<SeatrackMapping> result)
    {
      bool retVal = false;
      if (!string.IsNullOrEmpty(idCandidate) && !string.IsNullOrEmpty(nameCandidate))
      {
        string[] IDs = SplitString(idCandidate, @"\d+");
        string[] Names = SplitString(nameCandidate, "[a-zA-Z0-9]+");
        // legalize arrays, if less than 10 (5 pr base)
        if (IDs.Length != SEATRACK_COUNT)
        {
          IDs = LegalizeArray(IDs, SEATRACK_COUNT, "0000");
        }
        if (Names.Length != SEATRACK_COUNT)
        {
          Names = LegalizeArray(Names, SEATRACK_COUNT, "NA");
        }
        ushort ID = 0;
        for (int i = 0; i < SEATRACK_COUNT; i++)
        {
          if (UInt16.TryParse(IDs[i], NumberStyles.Integer, ENFormat.FrameworkCulture, out ID))
          {
            result.Add(new SeatrackMapping(ID, Names[i]));
          }
        }

        retVal = true;
      }

      return retVal;
    }

    static string[] SplitString(string candidate, string pattern)
    {
      MatchCollection matches = Regex.Matches(candidate, pattern);
      string[] result = new string[matches.Count];
      int i = 0;

      foreach (Match match in matches)
      {
        result[i++] = match.Value;
      }

      return result;
    }

    /// <summary>
    /// Keeps the first elementCount entries and fills the rest with padString. For example, three
    /// IDs become those three plus seven "0000".
    /// </summary>
    static string[] LegalizeArray(string[] array, int elementCount, string padString)
    {
      string[] result = new string[elementCount];

      for (int i = 0; i < elementCount; i++)
      {
        if (array.Length > i)//has value?
        {
          result[i] = array[i];
        }
        else
        {
          result[i] = padString;
        }
      }

      return result;
    }

    static bool SeatrackToStrings(ICollection<SeatrackMapping> seatracks, int start, int count, out string ids, out string names)
    {
      ids = string.Empty;
      names = string.Empty;
      StringBuilder IDBuilder = new StringBuilder();
      StringBuilder NameBuilder = new StringBuilder();

      List<SeatrackMapping> list = seatracks.ToList();
      bool retVal = true;
      // check input
      if (start > list.Count)
      {
        retVal = false;
        count = 0;
      }
      else if (start + count > list.Count)
      {
        count = list.Count - start;
      }

      if (retVal)
      {
        string name;
        foreach (SeatrackMapping mapping in list.GetRange(start, count))
        {
          // A null or empty name is written as "NA". Serial numbers are zero-padded to four
          // digits, e.g. 7 becomes "0007".
          name = string.IsNullOrEmpty(mapping.LogicalID) ? "NA" : mapping.LogicalID;
          IDBuilder.AppendFormat(ENFormat.FrameworkCulture, "{0:0000} ", mapping.SerialNumber);
          NameBuilder.AppendFormat(ENFormat.FrameworkCulture, "{0} ", name);
        }
      }

      for (int i = 0; i < SEATRACK_COUNT - count; i++)
      {
        IDBuilder.AppendFormat(ENFormat.FrameworkCulture, "{0} ", "0000");
        NameBuilder.AppendFormat(ENFormat.FrameworkCulture, "{0} ", "NA");
      }
      // Trim removes the space left after the last entry.
      ids = IDBuilder.ToString().Trim();
      names = NameBuilder.ToString().Trim();
      return true;
    }
  }
}
