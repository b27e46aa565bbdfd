namespace Taltezo.Services.MRU
{
    /// <summary>
    /// A variable of the MRU output protocols.
    /// </summary>
    public interface IMruVariable
    {
        ushort Id { get; }
        string Name { get; }
        string Unit { get; }
        string Description { get; }
    }
}
