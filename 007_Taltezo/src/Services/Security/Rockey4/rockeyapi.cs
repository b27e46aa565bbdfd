#define ND
using System;
using System.Runtime.InteropServices;


namespace Taltezo.Services.Security.Rockey4 {
  /// <summary>
  /// Declares TWO derived classes. One for Rockey4ND and another for Rockey4Smart and Rockey4NP, which is called
  /// RockeyAPI. This abstract class defines the protocol for accessing the Rockey4 dongles, and checking the
  /// authenticity of licenses. 
  /// 
  /// <remarks>
  /// Please consult the documentation for the Rockey4 dongles (http://www.rockey4.com) for an introduction to
  /// the difference between the sub-classes RockeyAPI and Rockey4ND.
  /// </remarks>
  /// </summary>
  public abstract class RockeyAPI {

    /// <summary>
    /// Rockey4 uses two passwords P1 and P2 for allowing an application to read from 
    /// and write to a Rockey4 dongle. These passwords are defined during production of the
    /// dongle.
    /// </summary>
    protected ushort _P1;

    /// <summary>
    /// The P2 password, which is the second password needed for accessing the dongle.
    /// </summary>
    protected ushort _P2;

    /// <summary>
    /// The P3 password.
    /// </summary>
    protected ushort _P3;

    /// <summary>
    /// The P4 password.
    /// </summary>
    protected ushort _P4;

    /// <summary>
    /// Handle of the opened dongle.
    /// </summary>
    protected ushort _handle;

    /// <summary>
    /// This variable contains the Hardware ID (4 bytes), which uniquely identifies
    /// each dongle. Each license applies to a precise Rockey Dongle.
    /// </summary>
    /// 
    /// <remarks>
    /// Access to the dongle is dependent on the accuracy of the _P1, _P2, _handle
    /// and _lp1, and naturally also _lp2, since the latter three variables will
    /// be applied when checking the authenticity of a license.
    /// </remarks>
    protected uint _lp1;

    /// <summary>
    /// The last variable applied when  authenticating the license.
    /// </summary>
    protected uint _lp2;

    // --------------- rockey4 commands as defined in rockey 4 NP/ND ----------------

    protected enum Ry4Cmd: ushort {
      RY_FIND = 1,
      RY_FIND_NEXT = 2,
      RY_OPEN = 3,
      RY_CLOSE = 4,
      RY_READ = 5,
      RY_WRITE = 6,
      RY_RANDOM = 7,
      RY_SEED = 8,
      RY_WRITE_USERID = 9,
      RY_READ_USERID = 10,
      RY_SET_MOUDLE = 11,
      RY_CHECK_MOUDLE = 12,
      RY_WRITE_ARITHMETIC = 13,
      RY_CALCULATE1 = 14,
      RY_CALCULATE2 = 15,
      RY_CALCULATE3 = 16,
      RY_DECREASE = 17,
    }


    protected byte[] _buf = new byte[1024];
    
    /// <summary>
    /// This property contains the return value of the last operation applied to the 
    /// Rockey (DLL or dongle or net rockey).
    /// </summary>
    public Ry4ErrCode LastResult { get; protected set; } 

    #region Public methods

    /// <summary>
    /// Returns a string corresponding to an error code. We can use this for debug purposes.
    /// </summary>
    /// <param name="err">Error code to convert into string.</param>
    /// <returns>A string describing the error, given an error code.</returns>
    public string Ry4ErrCodeToString(Ry4ErrCode err) {
      switch( err ) {
        case Ry4ErrCode.ERR_SUCCESS:                return "Success";
        case Ry4ErrCode.ERR_NO_PARALLEL_PORT:       return "No parallel port on the computer";
        case Ry4ErrCode.ERR_NO_DRIVER:              return "DLL or driver not available";
        case Ry4ErrCode.ERR_NO_ROCKEY:              return "No ROCKEY4ND dongle";
        case Ry4ErrCode.ERR_INVALID_PASSWORD:       return "Found ROCKEY4ND, but basic passwords are incorrect";
        case Ry4ErrCode.ERR_INVALID_PASSWORD_OR_ID: return "Wrong password or ROCKEY4ND HID";
        case Ry4ErrCode.ERR_SETID:                  return "Set ROCKEY4ND wrong";
        case Ry4ErrCode.ERR_INVALID_ADDR_OR_SIZE:   return "Read/Write address or length is wrong";
        case Ry4ErrCode.ERR_UNKNOWN_COMMAND:        return "No such command";
        case Ry4ErrCode.ERR_NOTBELEVEL3:            return "Internal error";
        case Ry4ErrCode.ERR_READ:                   return "Read error";
        case Ry4ErrCode.ERR_WRITE:                  return "Write error";
        case Ry4ErrCode.ERR_RANDOM:                 return "Random number error";
        case Ry4ErrCode.ERR_SEED:                   return "Seed code error";
        case Ry4ErrCode.ERR_CALCULATE:              return "Calculate error";
        case Ry4ErrCode.ERR_NO_OPEN:                return "No open dongle before operating dongle";
        case Ry4ErrCode.ERR_OPEN_OVERFLOW:          return "Too many open dongles (>16)";
        case Ry4ErrCode.ERR_NOMORE:                 return "No more dongle";
        case Ry4ErrCode.ERR_NEED_FIND:              return "No Find before FindNext";
        case Ry4ErrCode.ERR_DECREASE:               return "Decrease error";
        case Ry4ErrCode.ERR_AR_BADCOMMAND:          return "Arithmetic instruction error";
        case Ry4ErrCode.ERR_AR_UNKNOWN_OPCODE:      return "Aritmethic operator error";
        case Ry4ErrCode.ERR_AR_WRONGBEGIN:          return "Const number can't use on first arithmetic instruction";
        case Ry4ErrCode.ERR_AR_WRONG_END:           return "Const number can't use on last arithmetic instruction";
        case Ry4ErrCode.ERR_AR_VALUEOVERFLOW:       return "Const number > 63";
        case Ry4ErrCode.ERR_TOOMUCHTHREAD:          return "Too many (>100) threads in the single process open the dongle";
        case Ry4ErrCode.ERR_RECEIVE_NULL:           return "Receive null";
        case Ry4ErrCode.ERR_NET_LOGIN_AGAIN:        return "Opened once by the same process";
        case Ry4ErrCode.ERR_NET_NETERROR:           return "Network error";
        case Ry4ErrCode.ERR_NET_LOGIN:              return "Too many users are logged on";
        case Ry4ErrCode.ERR_NET_INVALIDHANDLE:      return "Invalid handle, this handle might have been closed";
        case Ry4ErrCode.ERR_NET_BADHARDWARE:        return "Defective hardware";
        case Ry4ErrCode.ERR_NET_REFUSE:             return "Client dll modified, service refused request";
        case Ry4ErrCode.ERR_NET_BADSERVER:          return "Nrsvr.exe modified, service is invalid";
        case Ry4ErrCode.ERR_UNKNOWN_SYSTEM:         return "Unknown operating system";
        case Ry4ErrCode.ERR_UNKNOWN:                return "Unknown error";
        default:                                    return 
            String.Format("Code {0} is an unknown status code", (uint)err);
      }
    }

  /// <summary>
  /// Searches for dongles and opens the first one found. When a dongle could be opened,
  /// its handle and hardware ID are returned by reference and the dongle is checked.
  /// </summary>
    public bool FindFirstAvailable(ref ushort handle, ref uint hid) {
      Rockey(Ry4Cmd.RY_FIND, ref _handle, ref _lp1, ref _lp2, _buf);

      while( LastResult == Ry4ErrCode.ERR_SUCCESS ) {
        Rockey(Ry4Cmd.RY_OPEN, ref _handle, ref _lp1, ref _lp2, _buf);
        if( LastResult == Ry4ErrCode.ERR_SUCCESS ) {
            handle = _handle;
            hid    = _lp1;
            bool retVal = Check(handle,hid);
            return retVal;
        }
        Rockey(Ry4Cmd.RY_FIND_NEXT, ref _handle, ref _lp1, ref _lp2, _buf);
      }
      
      return false;
    }

    /// <summary>
    /// Closes the license dongle on port with handle variable 'handle'.
    /// </summary>
    public void Close(ushort handle) {
      Rockey(Ry4Cmd.RY_CLOSE, ref handle, ref _lp1, ref _lp2, _buf);
    }

    /// <summary>
    /// Reads data from the Dongle with given handle. It reads a number of bytes
    /// equal to 'length' starting at byte number 'offset'. The data retrived is
    /// placed in byte buffer buf.
    /// </summary>
    public Ry4ErrCode Read(ushort handle, Int32 offset, Int32 length, byte[] buf) {
      ushort addr = (ushort) offset;
      ushort size = (ushort) Math.Min(length, buf.Length);

      ushort p3 = 0;
      ushort p4 = 0;
      Ry4ErrCode errCode = Rockey(Ry4Cmd.RY_READ, ref handle, ref _lp1, ref _lp2, ref addr, ref size, ref p3, ref p4, buf);
      return errCode;
    }

    /// <summary>
    /// Reads the USER ID applied when programming the dongle, and accesses the value by reference. 
    /// </summary>
    public Ry4ErrCode ReadUID(ushort handle, ref uint uid) {
      uid = 0;
      Ry4ErrCode ret = Rockey(Ry4Cmd.RY_READ_USERID, ref handle, ref uid, ref _lp2);
      return ret;
    }

    /// <summary>
    /// Checks a module of the dongle.
    /// </summary>
    public Ry4ErrCode CheckModule(ushort handle, ref ushort p1, ref ushort p2, ref ushort p3) {
      ushort p4 = 0;
      Ry4ErrCode retVal = 
        Rockey(Ry4Cmd.RY_CHECK_MOUDLE, ref handle, ref _lp1, ref _lp2, ref p1, ref p2, ref p3, ref p4, _buf);        
      return retVal;
    }

    /// <summary>
    /// Obtains the seed code from the dongle for the seed given in lp2.
    /// </summary>
    public Ry4ErrCode Seed(ushort handle, ref uint lp2, ref ushort p1, ref ushort p2, ref ushort p3, ref ushort p4) {
      Ry4ErrCode retVal = 
        Rockey(Ry4Cmd.RY_SEED, ref handle, ref _lp1, ref lp2, ref p1, ref p2, ref p3, ref p4, _buf);
      return retVal;
    }
    
    /// <summary>
    /// Obtains a random number from the dongle. This 16 bit (UInt16=2 byte) long number can be applied
    /// as a seed to initialize the Seed() method which obtains an authenticity signature
    /// (one-time number).
    /// </summary>
    public Ry4ErrCode Random(ushort handle, ref ushort p1) {
      ushort p2 = 0;
      ushort p3 = 0;
      ushort p4 = 0;

      Ry4ErrCode retVal = 
        Rockey(Ry4Cmd.RY_RANDOM, ref handle, ref _lp1, ref _lp2, ref p1, ref p2, ref p3, ref p4, _buf);
      return retVal;
    }

    public Ry4ErrCode Calculate2(
        ushort handle, ref uint lp1, ref uint lp2, ref ushort p1, ref ushort p2, ref ushort p3, ref ushort p4) {
      Ry4ErrCode retVal =         
        Rockey(Ry4Cmd.RY_CALCULATE2, ref handle, ref lp1, ref lp2, ref p1, ref p2, ref p3, ref p4, _buf);
      return retVal;
    }

    #endregion

    /// Methods checks the validity of a license.
    /// 
    public bool Check(ushort handle, uint hid) {
      byte[] data = new byte[10];
      uint mask = 0;

      _handle     = handle;
      _lp1        = hid;
      if( Rockey(Ry4Cmd.RY_OPEN, ref _handle, ref _lp1, ref _lp2) == Ry4ErrCode.ERR_SUCCESS ) {
        Ry4ErrCode retVal = Rockey(Ry4Cmd.RY_RANDOM, ref handle, ref mask, ref _lp2, data);
        return retVal == Ry4ErrCode.ERR_SUCCESS;
      } else {
        return false;
      }
    }
    protected Ry4ErrCode Rockey(Ry4Cmd function, ref ushort handle) {
      ushort pwd1 = _P1;
      ushort pwd2 = _P2;
      ushort pwd3 = _P3;
      ushort pwd4 = _P4;
      return Rockey(function, ref handle, ref _lp1, ref _lp2, ref pwd1, ref pwd2, ref pwd3, ref pwd4, _buf);
    }

    protected Ry4ErrCode Rockey(Ry4Cmd function, ref ushort handle, ref uint lp1, ref uint lp2) {
      ushort pwd1 = _P1;
      ushort pwd2 = _P2;
      ushort pwd3 = _P3;
      ushort pwd4 = _P4;
      return Rockey(function, ref handle, ref lp1, ref lp2, ref pwd1, ref pwd2, ref pwd3, ref pwd4, _buf);
    }

    protected Ry4ErrCode Rockey(Ry4Cmd function, ref ushort handle, ref uint lp1, ref uint lp2, byte[] buf) {
      ushort pwd1 = _P1;
      ushort pwd2 = _P2;
      ushort pwd3 = _P3;
      ushort pwd4 = _P4;
      return Rockey(function, ref handle, ref lp1, ref lp2, ref pwd1, ref pwd2, ref pwd3, ref pwd4, buf);
    }

    protected abstract Ry4ErrCode Rockey(
      Ry4Cmd function, ref ushort handle, ref uint lp1, ref uint lp2, ref ushort pwd1, ref ushort pwd2, 
      ref ushort pwd3, ref ushort pwd4, byte[] buf);

    public RockeyAPI() : this( 19249, 17527 ) { }
    public RockeyAPI(ushort p1, ushort p2) : this( p1, p2, 0, 0 ) { }
    public RockeyAPI(ushort p1, ushort p2, ushort p3, ushort p4) {
      _P1 = p1;
      _P2 = p2;
      _P3 = p3;
      _P4 = p4;
    
      _handle = 0;
      _lp1 = 0;
      _lp2 = 0;
    }
  }

#if ND
  /// <summary>
  /// Calls into the Rockey4ND.dll for accessing a locally attached dongle.
  /// </summary>
  public sealed class Rockey4ND : RockeyAPI {
    [DllImport("Rockey4ND.dll", EntryPoint="Rockey", CharSet = CharSet.Ansi)]
    private static extern ushort Rockey(
      ushort function, ref ushort handle, ref uint lp1, ref uint lp2, ref ushort p1, ref ushort p2, 
      ref ushort p3, ref ushort p4, byte[] buffer);

    protected override Ry4ErrCode Rockey(
      Ry4Cmd function, ref ushort handle, ref uint lp1, ref uint lp2, ref ushort pwd1, ref ushort pwd2, 
      ref ushort pwd3, ref ushort pwd4, byte[] buf) {
      if( LastResult == Ry4ErrCode.ERR_NO_DRIVER ) {
        return LastResult;
      }

      try {
        ushort temp = Rockey((ushort) function, ref handle, ref lp1, ref lp2, ref pwd1, ref pwd2, ref pwd3, ref pwd4, buf);
        LastResult = (Ry4ErrCode) temp;
      } catch( DllNotFoundException ) {
        LastResult = Ry4ErrCode.ERR_NO_DRIVER;
      }      
      return LastResult;
    }
  }
#endif

  /// <summary>
  /// Calls into the NetRockey client DLL, NrClient.dll, if available.
  /// </summary>
  public sealed class NetRockey4ND : RockeyAPI {
    [DllImport("NrClient.dll", EntryPoint="NetRockey", CharSet = CharSet.Ansi)]
    private static extern uint NetRockey(
      ushort function, ref ushort handle, ref uint lp1, ref uint lp2, ref ushort p1, ref ushort p2, 
      ref ushort p3, ref ushort p4, byte[] buffer);
    
    [DllImport("NrClient.dll", EntryPoint="SetIniPathName", CharSet = CharSet.Ansi)]
    public static extern uint SetIniPath(char[] iniName);
    
    [DllImport("NrClient.dll", EntryPoint="NrGetLastError", CharSet = CharSet.Ansi)]
    private static extern uint NrGetLastError();

    [DllImport("NrClient.dll", EntryPoint="NrGetVersion", CharSet = CharSet.Ansi)]
    private static extern uint NrGetVersion();

    protected override Ry4ErrCode Rockey(
      Ry4Cmd function, ref ushort handle, ref uint lp1, ref uint lp2, ref ushort pwd1, ref ushort pwd2, 
      ref ushort pwd3, ref ushort pwd4, byte[] buf) {
      if( LastResult == Ry4ErrCode.ERR_NO_DRIVER ) {
        return LastResult;
      }

      try {
        uint temp = NetRockey((ushort) function, ref handle, ref lp1, ref lp2, ref pwd1, ref pwd2, ref pwd3, ref pwd4, buf);
        LastResult = (Ry4ErrCode) temp;
      } catch( DllNotFoundException ) {
        LastResult = Ry4ErrCode.ERR_NO_DRIVER;
      }      
      return LastResult;
    }
  }
}
