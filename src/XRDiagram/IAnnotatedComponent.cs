/*
 * Internal contract exposing a component's chart annotations together with a lockable collection.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using DevExpress.XtraCharts;
	using DevExpress.Xpf.Reports.UserDesigner.Native;

	interface IAnnotatedComponent {
		AnnotationCollection Annotations { get; }
		ILockableCollection LockableCollection { get; }
	}
}
