/*
 * Edits a chart series' summary function string, such as a function name with field arguments.
 * OnEditValueChanged parses EditValue into a shared parser and then calls InitializeFieldList.
 * InitializeFieldList shows the report's field-list node for the series' data member and
 * preselects the field named by the first argument. Save writes the chosen function and field back
 * through the same parser. InitializeFieldList also runs when Series or ReportModel changes, but
 * it does nothing until EditValue, Series and ReportModel are all set.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using DevExpress.Mvvm.Native;
    using DevExpress.Mvvm.UI.Native;
    using DevExpress.Xpf.Reports.UserDesigner.FieldList;
    using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
    using DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native;
    using DevExpress.Xpf.Reports.UserDesigner.Localization;
    using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.XtraCharts;
    using DevExpress.XtraCharts.Native;

    public class SummaryFunctionUITypeEditor : Control {
        static SummaryFunctionUITypeEditor() {
            DependencyPropertyRegistrator<SummaryFunctionUITypeEditor>.New()
                .Register(d => d.EditValue, out EditValueProperty, default(string), d => d.OnEditValueChanged(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
                .Register(d => d.Series, out SeriesProperty, default(SeriesBase), d => d.InitializeFieldList())
                .Register(d => d.SelectedSummaryFunction, out SelectedSummaryFunctionProperty, default(string), d => d.OnSelectedSummaryFunctionChanged())
                .Register(d => d.SelectedArgument, out SelectedArgumentProperty, default(FieldListNodeBase))
                .Register(d => d.Nodes, out NodesProperty, default(IEnumerable<FieldListNodeBase>))
                .Register(d => d.ReportModel, out ReportModelProperty, default(XtraReportDiagramItem), d => d.InitializeFieldList())
                .OverrideDefaultStyleKey();
        }

        /// <summary>
        /// The parser is created on each EditValue change and holds the function name and arguments
        /// that Save later rewrites.
        /// </summary>
        SummaryFunctionParser parser;

        readonly ICommand saveCommand;

        public ICommand SaveCommand { get { return this.saveCommand; } }

        public SummaryFunctionUITypeEditor() {
            // When a field is selected, saving is allowed if the field is not a list node or if
            // the function is the localized Count. When no field is selected, saving is allowed
            // only if no function is chosen or the function is Count.
            this.saveCommand = DelegateCommandFactory.Create(this.Save, () => this.SelectedArgument.Return(x => !x.IsListNode() || this.SelectedSummaryFunction == ReportDesignerLocalizer.GetString(ReportDesignerStringId.FunctionNameCount), () => this.SelectedSummaryFunction == null || this.SelectedSummaryFunction == ReportDesignerLocalizer.GetString(ReportDesignerStringId.FunctionNameCount)));
        }

        void InitializeFieldList() {
            if(this.EditValue != null && this.ReportModel != null && this.Series != null) {
                var dataSource = this.Series.GetDataSource();
                var dataMember = this.Series.GetDataMember() ?? string.Empty;
                var dataMemberNode = this.ReportModel.FindDataMemberNode(dataSource, this.Series.GetDataMember() ?? string.Empty, true);
                if(dataMemberNode != null)
                    this.Nodes = dataMemberNode.Yield();
                if(this.parser.Arguments.Any()) {
                    var arg = this.parser.Arguments[0];
                    // For example, data member "Orders" with argument "Price" gives
                    // "Orders.Price". An empty data member gives "Price".
                    var path = string.IsNullOrEmpty(dataMember) ? arg : string.Format("{0}.{1}", dataMember, arg);
                    // The locator walks the report's data sources through each node's BindingData
                    // and Children to find the node whose binding matches the series data source
                    // and this path.
                    var locator = new HierarchicalDataLocator(this.ReportModel.DataSources, "BindingData", "Children", null, new BindingDataHierarchicalPathProvider());
                    var node = (FieldListNodeBase)locator.FindItemByValue(new BindingData(dataSource, path ?? string.Empty));
                    // SetCurrentValue changes the selection without replacing a binding on
                    // SelectedArgument.
                    this.SetCurrentValue(SelectedArgumentProperty, node);
                }
            }
        }
        void OnSelectedSummaryFunctionChanged() {
            // A missing function or Count leaves no field argument, in line with the SaveCommand
            // condition.
            if(this.SelectedSummaryFunction == null || this.SelectedSummaryFunction == ReportDesignerLocalizer.GetString(ReportDesignerStringId.FunctionNameCount))
                this.SelectedArgument = null;
        }
        void OnEditValueChanged() {
            this.parser = new SummaryFunctionParser(this.EditValue);
            // Setting the function can clear SelectedArgument, so the field list is initialized
            // afterwards to select the argument from the parsed string.
            this.SelectedSummaryFunction = this.parser.FunctionName;
            this.InitializeFieldList();
        }
        void Save() {
            // The chosen display name, or an empty string, is passed together with the summary
            // functions of the chart that owns the series.
            this.parser.UpdateFunctionName(this.SelectedSummaryFunction ?? string.Empty, ((IOwnedElement)this.Series).ChartContainer.Chart.GetSummaryFunctions());
            if(this.SelectedArgument != null) {
                string dataMember = this.SelectedArgument.DataMember;
                string seriesDataMember = this.Series.GetDataMember();
                // The check includes the dot so that a field such as "OrdersArchive.Id" is not
                // trimmed for data member "Orders". With "Orders", the field "Orders.Price"
                // becomes "Price".
                if(!string.IsNullOrEmpty(seriesDataMember) && dataMember.StartsWith(seriesDataMember + '.'))
                    dataMember = dataMember.Substring(seriesDataMember.Length + 1);
                // Only the first argument is replaced, and any further parsed arguments are kept.
                this.parser.Arguments[0] = dataMember;
            }
            // Writing EditValue fires OnEditValueChanged, which parses the new string again and
            // refreshes the selection.
            this.SetCurrentValue(EditValueProperty, this.parser.GetSummaryFunction());
        }

        public string EditValue { get { return (string)this.GetValue(EditValueProperty); } set { this.SetValue(EditValueProperty, value); } }
        public SeriesBase Series { get { return (SeriesBase)this.GetValue(SeriesProperty); } set { this.SetValue(SeriesProperty, value); } }
        public string SelectedSummaryFunction { get { return (string)this.GetValue(SelectedSummaryFunctionProperty); } set { this.SetValue(SelectedSummaryFunctionProperty, value); } }
        public FieldListNodeBase SelectedArgument { get { return (FieldListNodeBase)this.GetValue(SelectedArgumentProperty); } set { this.SetValue(SelectedArgumentProperty, value); } }
        public IEnumerable<FieldListNodeBase> Nodes { get { return (IEnumerable<FieldListNodeBase>)this.GetValue(NodesProperty); } set { this.SetValue(NodesProperty, value); } }
        public XtraReportDiagramItem ReportModel { get { return (XtraReportDiagramItem)this.GetValue(ReportModelProperty); } set { this.SetValue(ReportModelProperty, value); } }

        public static readonly DependencyProperty EditValueProperty;
        public static readonly DependencyProperty SeriesProperty;
        public static readonly DependencyProperty SelectedSummaryFunctionProperty;
        public static readonly DependencyProperty SelectedArgumentProperty;
        public static readonly DependencyProperty NodesProperty;
        public static readonly DependencyProperty ReportModelProperty;
    }
}
