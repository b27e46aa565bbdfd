/*
 * Contract that exposes the latest position-integrity data set and raises events when new data
 * arrives and on timeout.
 */
using System;
using Taltezo.HmiLib.Models.NavEngine;
using Taltezo.HmiLib.Models.DataEventArgs;

namespace Taltezo.HmiLib.Models
{
    public interface IPositionIntegrityModel
    {
        PosIntegrityData CurrentDataSet { get; }
        event EventHandler<PositionIntegrityEventArgs> PositionIntegrityReceived;
        event EventHandler PositionIntegrityTimeout;
    }
}
