/*
 * Immutable holders for the data member names that a series or chart binds to. SeriesDataMembers
 * stores the argument, value, color and ToolTipHindDataMember names, and ChartDataMembers adds the
 * series member name. Parameterless constructors fill every name with an empty string rather than
 * null. The full constructors store whatever they receive, null included.
 */
using DevExpress.XtraPivotGrid;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native
{
	public class SeriesDataMembers : ISeriesDataMembers
	{
		private readonly string argumentDataMember;
		private readonly string valueDataMember;
		private readonly string colorDataMember;
		private readonly string toolTipHindDataMember;

		public SeriesDataMembers()
			: this(string.Empty, string.Empty, string.Empty, string.Empty)
		{
		}

		public SeriesDataMembers(string argumentDataMember, string valueDataMember, string colorDataMember, string toolTipHindDataMember)
		{
			this.argumentDataMember = argumentDataMember;
			this.valueDataMember = valueDataMember;
			this.colorDataMember = colorDataMember;
			this.toolTipHindDataMember = toolTipHindDataMember;
		}

		public string ArgumentDataMember
		{
			get { return this.argumentDataMember; }
		}

		public string ValueDataMember
		{
			get { return this.valueDataMember; }
		}

		public string ColorDataMember
		{
			get { return this.colorDataMember; }
		}

		public string ToolTipHindDataMember
		{
			get { return this.toolTipHindDataMember; }
		}

	}

	public class ChartDataMembers : SeriesDataMembers, IChartDataMembers
	{
		private readonly string seriesDataMember;

		/// <summary>
		/// Calls the four-argument base constructor directly with empty strings, which gives the
		/// same result as the base parameterless constructor.
		/// </summary>
		public ChartDataMembers()
			: base(string.Empty, string.Empty, string.Empty, string.Empty)
		{
			this.seriesDataMember = string.Empty;
		}

		public ChartDataMembers(string seriesDataMember, string argumentDataMember, string valueDataMember, string colorDataMember, string toolTipHindDataMember)
			: base(argumentDataMember, valueDataMember, colorDataMember, toolTipHindDataMember)
		{
			this.seriesDataMember = seriesDataMember;
		}

		public string SeriesDataMember
		{
			get { return this.seriesDataMember; }
		}
	}

}
