/*
 * Registers XRControl types that have parameterless constructors as toolbox items, each with an
 * icon and either a fixed size or one computed from the diagram control.
 */
using System;
using System.Windows;
using System.Windows.Media;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner {
	public interface IToolBoxItemFactory {
		void Register<T>(ImageSource icon, Size size) where T : XRControl, new();
		void Register<T>(ImageSource icon, Func<XRDiagramControl, Size> getDefaultSizeFunc = null) where T : XRControl, new();
	}
}
