/*
 * An item of the designer's toolbox: the tool that creates a report control on the surface, with
 * the icon and the name the toolbox shows for it.
 */
using System.Windows.Media;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Toolbox {
	public class ToolViewModel {
		public ToolViewModel(XRControlToolBase tool, ImageSource icon) {
			DevExpress.Utils.Guard.ArgumentNotNull(tool, "tool");
			Tool = tool;
			Icon = icon;
		}
		public XRControlToolBase Tool { get; private set; }
		public ImageSource Icon { get; private set; }
		public string Name { get { return Tool.ToolName; } }
	}
}
