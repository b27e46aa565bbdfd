namespace Taltezo.HmiLib.Network
{
    /// <summary>
    /// Base of every port configuration line (serial, UDP, analog, MRC); PortSetupString.Parse
    /// returns one of these.
    /// </summary>
    public abstract class PortSetup
    {
        /// <summary>
        /// Name stored for a port whose physical name has no logical mapping.
        /// </summary>
        public const string INVALID = "INVALID";

        public PortKey PortKey { get; protected set; }

        /// <summary>
        /// Set for the placeholder setup of an unused port; the output methods then write "none".
        /// </summary>
        public bool IsNone { get; set; }

        public abstract bool IsInvalid { get; }

        /// <summary>
        /// Direction of the port; only the MRC ports know theirs.
        /// </summary>
        public virtual InterfaceDirection Direction
        {
            get { return InterfaceDirection.Undefined; }
        }

        /// <summary>
        /// Reason shown to the user when the setup can't be used.
        /// </summary>
        public virtual string Message
        {
            get { return IsInvalid ? "The port is not known to the engine." : string.Empty; }
        }

        public abstract string ToDisplayString();

        public abstract string ToConfigString();
    }

    /// <summary>
    /// A line that no port parser accepts; it is kept as it is and written back unchanged.
    /// </summary>
    public class UndefinedPortSetup : PortSetup
    {
        private readonly string _text;

        public UndefinedPortSetup(string text)
        {
            _text = text ?? string.Empty;
        }

        public override bool IsInvalid
        {
            get { return true; }
        }

        public override string Message
        {
            get { return "Unknown port setup: " + _text; }
        }

        public override string ToDisplayString()
        {
            return _text;
        }

        public override string ToConfigString()
        {
            return _text;
        }
    }
}
