/*
 * Keeps the statistics log settings and the per-interface statistics logging flags, and reads and
 * writes them through an IStorageContainer. Load and Save work on the integer keys MaxTime,
 * History and Period. LoadMotionInterfaces and SaveMotionInterfaces handle the child containers
 * for motion interfaces. LoadMotionInterfaces must run before SaveMotionInterfaces, because
 * MotionInterfaces stays null until it does. Each method returns false on a null container or on
 * the first failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    public class StatisticsModel : IStatisticsModel
    {
        public bool Enabled { get; set; }
        public int MaxFileLength { get; set; }
        public int MaxHistoryLength { get; set; }
        public int MaxPeriodLength { get; set; }
        public IEnumerable<MotionInterface> MotionInterfaces { get; private set; }

        public bool Load(IStorageContainer storageContainer)
        {
            if (storageContainer != null)
            {
                bool hasMaxTime = false;
                bool hasHistory = false;
                bool hasPeriod = false;
                MaxFileLength = storageContainer.GetInteger("MaxTime", 0, out hasMaxTime);
                // Enabled is derived here and not stored. A missing MaxTime key also gives 0, so
                // the log loads as disabled.
                Enabled = MaxFileLength > 0;
                MaxHistoryLength = storageContainer.GetInteger("History", 0, out hasHistory);
                MaxPeriodLength = storageContainer.GetInteger("Period", 0, out hasPeriod);
                // All three values are assigned even when a key is missing, but true is returned
                // only if all three were found.
                return (hasMaxTime && hasHistory && hasPeriod);
            }
            return false;
        }

        public bool LoadMotionInterfaces(IStorageContainer storageContainer)
        {
            var interfaces = new List<MotionInterface>();
            // The list is assigned before the null check and before any failure. A failed load
            // therefore leaves an empty or partly filled list, never null.
            this.MotionInterfaces = interfaces;
            if (storageContainer != null)
            {
                // The prefix test ignores case, so an identifier such as "motionA" also matches.
                foreach (var container in storageContainer.ChildContainers.Where(candidate => candidate.Identifier.StartsWith("Motion", StringComparison.OrdinalIgnoreCase)))
                {
                    var properties = new MotionProperties(NetworkDirection.In);
                    string loadErr;
                    if (properties.Load(container, null, out loadErr))
                    {
                        // The container identifier is kept as ContextName, and
                        // SaveMotionInterfaces uses it to find the same child again.
                        interfaces.Add(new MotionInterface(container.Identifier, properties.InterfaceName, !properties.IsDisabled, properties.LogStatistics.Value));
                    }
                    else
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        public bool Save(IStorageContainer storageContainer)
        {
            if (storageContainer != null)
            {
                // The &= lets every key still be written after an earlier write fails, while the
                // result reports the failure.
                bool success = true;
                if (this.Enabled)
                {
                    success &= storageContainer.SetInteger("MaxTime", this.MaxFileLength);
                }
                else
                {
                    // A disabled log saves 0 rather than MaxFileLength, so the next Load sees
                    // MaxTime 0 and sets Enabled to false.
                    success &= storageContainer.SetInteger("MaxTime", 0);
                }
                success &= storageContainer.SetInteger("History", this.MaxHistoryLength);
                success &= storageContainer.SetInteger("Period", this.MaxPeriodLength);
                return success;
            }
            return false;
        }

        public bool SaveMotionInterfaces(IStorageContainer storageContainer)
        {
            if (storageContainer != null)
            {
                foreach (var motionInterface in this.MotionInterfaces)
                {
                    var childContainer = storageContainer.GetChildContainer(motionInterface.ContextName);
                    if (childContainer != null)
                    {
                        var properties = new MotionProperties(NetworkDirection.In);
                        string loadErr;
                        // The stored properties are reloaded so that only LogStatistics changes
                        // when they are saved back.
                        if (properties.Load(childContainer, null, out loadErr))
                        {
                            properties.LogStatistics.Value = motionInterface.LogInterface;
                            if (!properties.Save(childContainer, null))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Earlier interfaces in the loop have already been saved when this returns
                        // false.
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
    }
}
