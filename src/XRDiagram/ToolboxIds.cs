/*
 * Places of report items in the toolbox. Each group starts at its own hundred; an item's id is its
 * group's start plus its position in the group.
 */
using System;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public static class ToolboxIds {
		public const int CONTROLS = 100;
		public const int ORDINARYBANDS = 200;
		public const int REPORTCOMPONENTS = 300;
	}
	/// <summary>
	/// Marks a design-surface item class with the report object type it shows and its place in
	/// the toolbox.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class DiagramItemAttribute : Attribute {
		public DiagramItemAttribute(Type xrObjectType) {
			XRObjectType = xrObjectType;
		}
		public Type XRObjectType { get; private set; }
		public int ToolboxId { get; set; }
	}
}
