/*
 * Enumerates band header mouse states, with Normal as default value 0.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public enum BandHeaderMouseState {
		Normal,
		Hover,
		Focused,
	}
}
