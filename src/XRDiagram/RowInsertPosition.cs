/*
 * Gives two positions for inserting a row: above or below.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public enum RowInsertPosition {
		Above,
		Below
	}
}
