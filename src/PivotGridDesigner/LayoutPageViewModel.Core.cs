/*
 * Edits a pivot grid's layout on a separate working copy and copies it back onto the report's
 * pivot grid on request. UpdatePivotGrid rebuilds the Grid property as a new XRPivotGrid that
 * takes the full layout, OLAP connection string and data source of the grid from GetXRPivotGrid,
 * so edits touch only the copy until Apply serializes the copy's layout back. Load restores a
 * layout file straight into the report's grid and then rebuilds the copy. XmlLoad reads an XML
 * file into a DataSet and binds one of its tables as the data source. Leaving the page with
 * pending changes prompts to apply them.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using System.Collections.ObjectModel;
using DevExpress.Mvvm.POCO;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPivotGrid.Data;
using DevExpress.XtraReports.UI;
using DevExpress.Mvvm;
using DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner {
    [POCOViewModel]
    public class LayoutPageViewModel : PageViewModelBase { 
        readonly Action<Action<IOpenFileDialogService>> doWithOpenFileDialogService;
        readonly Action<Action<ISaveFileDialogService>> doWithSaveFileDialogService;
        readonly Action<Action<IMessageBoxService>> doWithMessageBoxService;
        /// <summary>
        /// Holds the last DataSet read by XmlLoad; OnSelectedItemChanged binds its tables by name.
        /// </summary>
        DataSet xmlDataSet;
        /// <summary>
        /// Row count of the bound XML table, or 0 when no table is bound, for instance while
        /// several tables wait for a choice.
        /// </summary>
        int currentRowCount = 0;
        readonly ObservableCollection<string> items;
        public static LayoutPageViewModel Create(GroupViewModel group, XRPivotGridDiagramItem pivotGridDiagramItem, Action<Action<IOpenFileDialogService>> doWithOpenFileDialogService, Action<Action<ISaveFileDialogService>> doWithSaveFileDialogService, Action<Action<IMessageBoxService>> doWithMessageBoxService) {
            return ViewModelSource.Create(() => new LayoutPageViewModel(group, pivotGridDiagramItem, doWithOpenFileDialogService, doWithSaveFileDialogService, doWithMessageBoxService));
        }
        protected LayoutPageViewModel(GroupViewModel group, XRPivotGridDiagramItem pivotGridDiagramItem, Action<Action<IOpenFileDialogService>> doWithOpenFileDialogService, Action<Action<ISaveFileDialogService>> doWithSaveFileDialogService, Action<Action<IMessageBoxService>> doWithMessageBoxService)
            : base(pivotGridDiagramItem, group, "Layout") {
            this.doWithOpenFileDialogService = doWithOpenFileDialogService;
            this.doWithSaveFileDialogService = doWithSaveFileDialogService;
            this.doWithMessageBoxService = doWithMessageBoxService;
            items = new ObservableCollection<string>();
        }
        public override string Description { get { return "Modify the XRPivotGrid's layout (sorting settings, field arrangement) and click the Apply button to apply the modifications to the current XRPivotGrid. You can also save the layout to an XML file (this can be loaded and applied to other views at design time and runtime)."; } }
        public virtual bool IncludeAppearance { get; set; }
        public virtual XRPivotGrid Grid { get; protected set; }
        public virtual string XmlFileName { get; protected set; }
        public ObservableCollection<string> Items { get { return items; } }
        public virtual string SelectedItem { get; set; }
        /// <summary>
        /// Called by the POCO view model when SelectedItem changes. It binds the chosen table only
        /// after an XML file has been read and only if the name exists in that DataSet.
        /// </summary>
        protected void OnSelectedItemChanged() {
            if(string.IsNullOrEmpty(SelectedItem) || string.IsNullOrEmpty(XmlFileName) || xmlDataSet == null)
                return;
            if(xmlDataSet.Tables.Contains(SelectedItem)) {
                SetDataSource(xmlDataSet.Tables, SelectedItem);
                this.RaisePropertyChanged(x => x.XmlTableRowsCaption);
            }
        }
        public virtual string XmlTableRowsCaption {
            get {
                // The placeholder shows only when no file name is set and no rows are counted; a
                // file with 42 rows in its table reads "sales.xml: 42 Row(s)", with the full path
                // as returned by the dialog.
                if(string.IsNullOrEmpty(XmlFileName) && currentRowCount == 0) 
                    return "0 Rows loaded...";
                return string.Format("{0}: {1} Row(s)", XmlFileName, currentRowCount);
            }
        }
        public virtual bool ShowXmlTablesGroup { get; protected set; }
        public virtual bool HasLayoutChanges { get; set; }
        public void Load() {
            doWithOpenFileDialogService(dialog => {
                dialog.Filter = "XML files (*.xml)|*.xml|All files|*.*";
                if(dialog.ShowDialog()) {
                    PivotGridOptionsLayout layoutOptions = new PivotGridOptionsLayout();
                    layoutOptions.StoreAppearance = IncludeAppearance;
                    layoutOptions.Columns.StoreAppearance = IncludeAppearance;
                    // With both column options false, the restore keeps the grid's current set of
                    // fields and does not add fields that are only in the file.
                    layoutOptions.Columns.RemoveOldColumns = false;
                    layoutOptions.Columns.AddNewColumns = false;

                    this.GetXRPivotGrid().RestoreLayoutCore(PivotGridHelper.GetData(this.GetXRPivotGrid()).CreateXmlXtraSerializer(),
                        dialog.GetFullFileName(), layoutOptions);
                    UpdatePivotGrid();
                }
            });
        }
        public void Save() {
            doWithSaveFileDialogService(dialog => {
                dialog.Filter = "XML files (*.xml)|*.xml";
                if(dialog.ShowDialog()) {
                    try {
                        PivotGridOptionsLayout layoutOptions = new PivotGridOptionsLayout();
                        layoutOptions.StoreAppearance = IncludeAppearance;
                        layoutOptions.Columns.StoreAppearance = IncludeAppearance;

                        PivotGridData gridData = PivotGridHelper.GetData(this.GetXRPivotGrid());
                        XmlXtraSerializer serializer = gridData.CreateXmlXtraSerializer();
                        // The edit service is asked to sync before Grid is serialized, the same
                        // step Apply takes before copying.
                        this.GetService<IPivotGridEditService>().Do(x => {
                            x.SyncGrids();
                        });
                        // The file is written from the working copy Grid, using the serializer and
                        // AppName taken from the report's grid.
                        serializer.SerializeObject(this.Grid, dialog.GetFullFileName(), gridData.AppName, layoutOptions);
                    } catch(Exception e) {
                        Console.Write(e.Message);
                        doWithMessageBoxService(x => {
                            x.ShowMessage(e.Message, "Error");
                        });
                    }
                }
            });
        }

        public void XmlLoad() {
            doWithOpenFileDialogService(dialog => {
                dialog.Filter = "XML files (*.xml)|*.xml";
                if(dialog.ShowDialog()) {
                    // Hidden before reading so that a failed read leaves the table chooser hidden.
                    this.ShowXmlTablesGroup = false;
                    try {
                        this.xmlDataSet = new DataSet();
                        // DTDs are prohibited and no XmlResolver is set, so the reader does not
                        // resolve external resources.
                        XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                        using(XmlReader reader = XmlReader.Create(dialog.GetFullFileName(), readerSettings))
                            this.xmlDataSet.ReadXml(reader);
                        this.items.Clear();
                        foreach(var item in this.xmlDataSet.Tables)
                            this.items.Add(((DataTable)item).TableName);
                        // With exactly one table it is bound at once; with several, the name is
                        // null, only the row count resets to 0 and the user picks a table from
                        // Items.
                        SetDataSource(xmlDataSet.Tables,
                            xmlDataSet.Tables.Count == 1 ? xmlDataSet.Tables[0].TableName : null);
                        this.ShowXmlTablesGroup = xmlDataSet.Tables.Count != 1;
                        // Cleared before XmlFileName is set, so the resulting
                        // OnSelectedItemChanged call returns early and does not rebind.
                        this.SelectedItem = null;
                        this.XmlFileName = dialog.GetFullFileName();
                        this.RaisePropertyChanged(x => x.XmlTableRowsCaption);
                    } catch(Exception ex) {
                        doWithMessageBoxService(x => {
                            x.ShowMessage(ex.Message, "Error");
                        });
                    }
                }
            });
        }
        public void Apply() {
            this.GetService<IPivotGridEditService>().Do(x => {
                x.SyncGrids();
            });
            // Copies the edited copy's full layout onto the report's grid, then clears the flag
            // that CanApply reads.
            AssignLayouts(Grid, GetXRPivotGrid());
            HasLayoutChanges = false;
        }
        /// <summary>
        /// POCO command condition for Apply: enabled only while HasLayoutChanges is true.
        /// </summary>
        protected bool CanApply() {
            return HasLayoutChanges;
        }
 
        protected override void OnIsSelectedChanging() {
            // Only a page that is currently selected, and so is being left, prompts.
            if(!IsSelected)
                return;
            if(HasLayoutChanges) {
                doWithMessageBoxService(dialog => {
                    if(dialog.ShowMessage("The layout has been modified.\r\nDo you want to save the changes?", Header, MessageButton.YesNo, MessageIcon.Question) == MessageResult.Yes)
                        Apply();
                    // Cleared whatever the answer, so a No discards the edits; the copy is rebuilt
                    // from the report's grid the next time the page is selected.
                    HasLayoutChanges = false;
                });
            }
        }        
        /// <summary>
        /// Each time the page becomes selected, the working copy is rebuilt from the report's grid,
        /// so the editor starts from its current state.
        /// </summary>
        protected override void OnIsSelectedChanged() {
            base.OnIsSelectedChanged();
            if(!IsSelected)
                return;
            UpdatePivotGrid();
        }
        void AssignLayouts(XRPivotGrid source, XRPivotGrid destination) {
            // Serializes the source's full layout into memory and deserializes it onto the
            // destination with the same serializer and AppName.
            using(MemoryStream stream = new MemoryStream()) {
                PivotGridData gridData = PivotGridHelper.GetData(source);
                XmlXtraSerializer serializer = gridData.CreateXmlXtraSerializer();
                serializer.SerializeObject(source, stream, gridData.AppName, OptionsLayoutBase.FullLayout);

                // Rewinds the stream, which sits at its end after writing; without this the read
                // would start at the end and find no layout.
                stream.Seek(0, SeekOrigin.Begin);
                serializer.DeserializeObject(destination, stream, gridData.AppName, OptionsLayoutBase.FullLayout);
            }
        }
        void SetDataSource(DataTableCollection tables, string table) {
            // The count comes from the table's DefaultView; a null or empty name gives 0 and
            // leaves the current data source as it is.
            currentRowCount = !string.IsNullOrEmpty(table) ? tables[table].DefaultView.Count : 0;
            if(string.IsNullOrEmpty(table))
                return;
            // The report's grid is bound first and then the copy is rebuilt, so the copy picks up
            // the new source.
            GetXRPivotGrid().DataSource = tables[table].DefaultView;
            UpdatePivotGrid();
        }
        void UpdatePivotGrid() {
            XRPivotGrid xrPivotGrid = new XRPivotGrid();
            AssignLayouts(GetXRPivotGrid(), xrPivotGrid);

            xrPivotGrid.OLAPConnectionString = GetXRPivotGrid().OLAPConnectionString;
            xrPivotGrid.DataSource = GetXRPivotGrid().DataSource;
            this.Grid = xrPivotGrid;
        }
    }
}
