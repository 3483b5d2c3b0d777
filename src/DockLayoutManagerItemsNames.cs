/*
 * Holds string constants for the designer's dock layout groups and panels. Each value is spelled
 * exactly like its constant's name, for example ToolboxPanel holds "ToolboxPanel". Names ending in
 * Group are groups, and names ending in Panel are panels.
 */
namespace DevExpress.Xpf.Reports.UserDesigner {
    public static class DockLayoutManagerItemsNames {
        public const string MainGroup = "MainGroup";
        public const string ToolboxPanel = "ToolboxPanel";
        public const string GroupSortGroup = "GroupSortGroup";
        public const string GroupSortPanel = "GroupSortPanel";
        public const string SidePanelsGroup = "SidePanelsGroup";
        public const string SideTopPanelsGroup = "SideTopPanelsGroup";
        public const string ReportExplorerPanel = "ReportExplorerPanel";
        public const string FieldListPanel = "FieldListPanel";
        public const string PropertyGridPanel = "PropertyGridPanel";
    }
}
