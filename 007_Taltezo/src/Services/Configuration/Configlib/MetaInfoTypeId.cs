namespace Config
{
    /// <summary>
    /// Type of a value described by a meta info, as the native configuration library numbers it.
    /// </summary>
    public enum MetaInfoTypeId
    {
        UNDEFINED = 0,
        BOOL = 1,
        INTEGER = 2,
        DOUBLE = 3,
        STRING = 4,
        ENUM = 5,
        LIST = 6,
        STRUCT = 7,
        CONTEXT = 8
    }
}
