/*
 * Contract for a multi-graph time-series chart: callers push timestamped values per graph index
 * with AddSample, assign colours by index with AddGraphColor, and redraw with RefreshGraph against
 * a reference time or with Refresh. Most members are read-write display settings for margins,
 * grids, labels, warning lines, the time marker, fill and the Y range, and the timestamp queries
 * report the newest and oldest samples held.
 */
using System;
using System.Drawing;

using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// Summary description for ITimeGraph.
	/// </summary>
	public interface ITimeGraph
	{
		 bool DirectionGraph					{ get; set; }
		 bool AutoRefreshGraph					{ get; set; }
		 int BottomMarginPst					{ get; set; }
		 bool DrawGapBlock						{ get; set; }
		 bool DynamicYAxis						{ get; set; }
		 bool FillGraph							{ get; set; }
		 int GraphFillTransparency				{ get; set; }
		 /// <summary>
		 /// GraphType, LabelFormatter and PreRefreshGraphCallback use types nested in the TimeGraph
		 /// class, so this interface cannot be used without that class.
		 /// </summary>
		 TimeGraph.GraphTypes GraphType			{ get; set; }
		 double HorizontalGridSpacing			{ get; set; }
		 Font  LabelFont						{ get; set; }
		 TimeGraph.LabelFormatterDelegate LabelFormatter	{ get; set; }
		 Color LowerWarningLineColor			{ get; set; }
		 TimeGraph.PreRefreshGraphDelegate PreRefreshGraphCallback	{ get; set; }
		 int RefreshRate						{ get; set; }
		 bool ShowHorizontalGrid				{ get; set; }
		 bool ShowLowerWarningLine				{ get; set; }
		 bool ShowShadow						{ get; set; }
		 bool ShowTimeMarker					{ get; set; }
		 bool ShowUpperWarningLine				{ get; set; }
		 bool ShowXDescription					{ get; set; }
		 bool ShowXLabels						{ get; set; }
		 bool ShowYDescription					{ get; set; }
		 bool ShowYLabels						{ get; set; }
		 int SideMarginPst						{ get; set; }
		 int TimeMarker							{ get; set; }
		 Color TimeMarkerColor					{ get; set; }
		 int TopMarginPst						{ get; set; }
		 double UpperWarningLevel				{ get; set; }
		 Color UpperWarningLineColor			{ get; set; }
		 double LowerWarningLevel				{ get; set; }

		 int TimeWindowBuffer					{ get; set; }
		 int TimeWindowDisplay					{ get; set; }

		/// <summary>
		/// YMin and YMax give the vertical range as doubles; DynamicYAxis is a separate switch
		/// declared above.
		/// </summary>
		double YMin								{ get; set; }
		double YMax								{ get; set; }

		/// <summary>
		///  Vertical grid control
		/// </summary>
		bool ShowVerticalGrid { get; set;}
		int VerticalGridSpacing { get; set; }
		int NumberOfGraphs { get; set;}
		double YSkipDraw { get; set; }
		double SampleTimeout { get; set; }
		Color GraphBackgroundColor { get; set; }
		Color GridColor { get; set; }
		Color LabelColor { get; set; }
		Color GapBlockColor { get; set; }
		double MultiplyFactor { get; set; }

		/// <summary>
		/// GraphRectangle is read-only and uses float coordinates.
		/// </summary>
		System.Drawing.RectangleF GraphRectangle { get; }

		System.DateTime ReferenceTime			{ get; set; }
		string XDescription						{ get; set; }
		int XLabelHeightPst						{ get; set; }
		string YDescription						{ get; set; }
		int YLabelWidthPst						{ get; set; }

		void Reset();
		/// <summary>
		/// A colour index travels with every sample, separate from the graph index, and the call
		/// returns a bool.
		/// </summary>
		bool AddSample(int graphIndex, double value,
									  System.DateTime timestamp,
									  int graphColorIndex);

		void AddGraphColor(int index, CaldeviaColourTypes color);

		/// <summary>
		/// The first overload takes no graph index, while the second limits the refresh to one
		/// graph; both take a reference time.
		/// </summary>
		void RefreshGraph(System.DateTime referenceTime);
		void RefreshGraph(int graphIndex, System.DateTime referenceTime);

		void Refresh();
		/// <summary>
		/// Only the newest-timestamp query has a form without a graph index; the oldest-timestamp
		/// query always needs one.
		/// </summary>
		System.DateTime GetNewestSampleTimestamp();	
		System.DateTime GetNewestSampleTimestamp(int graphIndex);
		System.DateTime GetOldestSampleTimestamp(int graphIndex);
	}
}
