/*
 * Extends IModelRegistry with registration of factories of the generic type.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public interface IModelRegistry<TModelFactory> : IModelRegistry {
		void Register(TModelFactory factory);
	}
}
