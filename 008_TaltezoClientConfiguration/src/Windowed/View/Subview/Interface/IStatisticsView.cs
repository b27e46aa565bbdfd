/*
 * Describes the statistics subview: the enable flag, three Int32 length limits and the logged
 * interface are DirtyValue holders, and MotionInterfaces supplies string-keyed interface choices.
 */
using System;
using System.Collections.Generic;
using SM = Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Common;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface IStatisticsView : ISubView, IDisposable {

        DirtyValue<Boolean> StatisticsEnabled { get; }
        DirtyValue<Int32> MaxFileLength { get; }
        DirtyValue<Int32> MaxHistoryLength { get; }
        DirtyValue<Int32> MaxPeriodLength { get; }
        DirtyValue<String> LoggedInterface { get; }

        IDictionary<String, String> MotionInterfaces { set; }
    }
}
