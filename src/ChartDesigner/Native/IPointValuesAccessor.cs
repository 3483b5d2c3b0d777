/*
 * Gives indexed read and write access to point values, boxed as object.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	interface IPointValuesAccessor {
		object this[int index] { get; set; }
	}
}
