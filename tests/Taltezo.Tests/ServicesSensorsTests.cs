/*
 * Checks SensorVariableMapper's two-way mapping between MRU5 variables and sensor variable IDs for
 * a sample of variables, and the properties of the mapped heave variable. For each sample the ID
 * must not be Off and must map back to the same MRU5 variable. Lookup by ID and by MRU5 variable
 * must return the very same object.
 */
using System;
using System.Linq;
using Taltezo.Services.MRU;
using Taltezo.Services.Sensors;
using Taltezo.Services.Statistics;
using Xunit;

namespace Taltezo.Tests
{
    public class ServicesSensorsTests
    {
        [Fact]
        public void MruVariablesMapToSensorVariablesAndBack()
        {
            MRU5Variables[] mapped = { MRU5Variables.Roll, MRU5Variables.Pitch, MRU5Variables.VelAngY, MRU5Variables.AccMonD, MRU5Variables.PosMonD };
            foreach (MRU5Variables v in mapped)
            {
                ushort id = SensorVariableMapper.GetVariableID(v);
                Assert.NotEqual((ushort)SensorVariableID.Off, id);
                Assert.Equal(v, SensorVariableMapper.GetVariableType(id));
                // Assert.Same rather than Equal, so the mapper must hand out one shared
                // ISensorVariable per variable.
                Assert.Same(SensorVariableMapper.GetVariable(id), SensorVariableMapper.GetVariable(v));
            }
            ISensorVariable heave = SensorVariableMapper.GetVariable(MRU5Variables.PosMonD);
            Assert.Equal("HeavePos", heave.Name);
            Assert.Equal("m", heave.UnitText);
            Assert.Equal("rad", SensorVariableMapper.GetVariable(MRU5Variables.Roll).UnitText);
            Assert.Contains(StatisticType.RMS, SensorVariableMapper.GetStatisticTypes(heave));
            Assert.Contains(heave, SensorVariableMapper.GetVariables(SensorType.Mru));
        }
    }
}
