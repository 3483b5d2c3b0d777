/*
 * Declares two one-method contracts: one syncs pivot grids, the other returns a preview image.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native {
	using System.Windows.Media;

	public interface IPivotGridEditService {
		void SyncGrids();
	}
	public interface IPivotGridPreviewService {
		ImageSource CreatePreviewImage();
	}
}
