/*
 * An item of the designer's toolbox: the tool that creates a report control on the surface, with
 * the icon and the name the toolbox shows for it; its default action command adds the control to
 * the surface without a click there.
 */
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Toolbox {
	public class ToolViewModel {
		public ToolViewModel(XRControlToolBase tool, ImageSource icon) {
			DevExpress.Utils.Guard.ArgumentNotNull(tool, "tool");
			Tool = tool;
			Icon = icon;
			DefaultActionCommand = new DelegateCommand(DoDefaultAction);
		}
		void DoDefaultAction() {
			var diagram = ((IXRTool)Tool).Diagram;
			diagram.ActiveTool = null;
			Tool.DefaultAction(diagram);
		}
		public ICommand DefaultActionCommand { get; private set; }
		public XRControlToolBase Tool { get; private set; }
		public ImageSource Icon { get; private set; }
		public string Name { get { return Tool.ToolName; } }
	}
}
