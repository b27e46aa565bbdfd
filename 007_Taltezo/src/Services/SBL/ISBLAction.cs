namespace Taltezo.Services.SBL
{
    public partial class SBLLibStructs
    {
        /// <summary>
        /// Marks the message structs that go to and come from the SBL server.
        /// </summary>
        public interface ISBLAction
        {
        }
    }
}
