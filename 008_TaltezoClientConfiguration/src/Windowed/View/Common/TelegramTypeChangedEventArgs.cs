/*
 * Carries the selected outgoing telegram type as event data; the value is set once at construction
 * and is read-only afterwards.
 */
using System;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    internal class TelegramTypeChangedEventArgs : EventArgs
    {
        public TelegramOutProperties.TelegramType TelegramType { get; private set; }

        public TelegramTypeChangedEventArgs(TelegramOutProperties.TelegramType tType)
        {
            TelegramType = tType;
        }
    }

}
