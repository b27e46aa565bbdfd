namespace Config
{
    /// <summary>
    /// Type of a value described by a meta info, as the native configuration library numbers it.
    /// </summary>
    public enum MetaInfoTypeId
    {
        UNKNOWN = 0,
        CONTEXT = 1,
        BOOL = 2,
        INTEGER = 3,
        DOUBLE = 4,
        STRING = 5,
        ENUM = 6,
        LIST = 7,
        STRUCT = 8
    }
}
