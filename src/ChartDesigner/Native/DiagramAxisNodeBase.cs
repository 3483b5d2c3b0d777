/*
 * Shared tree node for 2D axes. Its visibility maps the axis's three-state Visibility onto a
 * boolean. It creates child collection nodes for constant lines and strips, plus scale breaks when
 * the axis is an Axis. It routes newly added constant lines, scale breaks and strips to the
 * matching child. The derived class DiagramAxisCollectionItemNodeBase adds deletion for secondary
 * axes.
 */
using System.Linq;
using System.Linq.Expressions;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.POCO;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public abstract class DiagramAxisNodeBase : ChartElementNamedNode {
		protected DiagramAxisNodeBase(ChartElementNodeBase parent, Axis2D axis)
			: base(parent, axis) {
		}
		public override bool CanChangeVisibility {
			get {
				return true;
			}
		}
		public new Axis2D Component {
			get {
				return (Axis2D)base.Component;
			}
		}
		public override bool Visible {
			get {
				// Both DefaultBoolean.True and DefaultBoolean.Default count as visible; only False
				// counts as hidden.
				return Component.Visibility == DefaultBoolean.True || Component.Visibility == DefaultBoolean.Default;
			}
		}
		/// <summary>
		/// Children are added in a fixed order: constant lines, then strips, then scale breaks. The
		/// scale-break node is added only for Axis components, because only Axis has ScaleBreaks.
		/// </summary>
		protected override void InitializeChildren() {
			AddChild(AxisConstantLineCollectionNode.Create(this));
			AddChild(AxisStripCollectionNode.Create(this));
			if(Component is Axis) {
				AddChild(AxisScaleBreakCollectionNode.Create(this));
			}
		}
		protected override void ChangeVisibilityCore() {
			DoWithRestoreSelection(() => {
				var selectionModel = ChartDiagramItem.GetDiagram().SelectionModel;
				// Visible (True or Default) becomes DefaultBoolean.False, and hidden becomes True.
				// After one toggle, an axis set to Default is therefore explicitly False.
				selectionModel.SetPropertyValueCore<Axis, DefaultBoolean>(x => x.Visibility, Visible ? DefaultBoolean.False : DefaultBoolean.True);
			});
		}
		/// <summary>
		/// Picks the child collection node that matches the component's type and passes anything
		/// else to the base. First throws InvalidOperationException if no matching child exists,
		/// for example a ScaleBreak under an axis that is not an Axis.
		/// </summary>
		internal override ChartElementNodeBase FindNodeToAdd(object component) {
			if(component is ConstantLine) {
				return Children.First(x => x is AxisConstantLineCollectionNode);
			}
			else if(component is ScaleBreak) {
				return Children.First(x => x is AxisScaleBreakCollectionNode);
			}
			else if(component is Strip) {
				return Children.First(x => x is AxisStripCollectionNode);
			}
			return base.FindNodeToAdd(component);
		}
	}
	/// <summary>
	/// An axis node that sits in a collection, so it can be deleted. Removal goes through
	/// ChartStructureHelper, as for collection item nodes.
	/// </summary>
	public abstract class DiagramAxisCollectionItemNodeBase : DiagramAxisNodeBase {
		protected DiagramAxisCollectionItemNodeBase(ChartElementNodeBase parent, Axis2D axis)
			: base(parent, axis) {
		}
		public override bool CanDelete {
			get {
				return true;
			}
		}
		public override void Remove() {
			ChartStructureHelper.RemoveCollectionItemNode(this);
		}
	}
}
