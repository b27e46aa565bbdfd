using System;

namespace Taltezo.HmiLib.Models.NavEngine
{
    /// <summary>
    /// Event data carrying one item of engine data.
    /// </summary>
    public class DataEventHandlerArgs<T> : EventArgs
    {
        public DataEventHandlerArgs(T data)
        {
            Data = data;
        }

        public T Data { get; private set; }
    }
}
