/*
 * Property-grid actions that the report elements' metadata names for properties whose change
 * goes further than the property itself:
 * - a control's SizeF and LocationFloat and a band's HeightF are set on the item's layout
 *   properties, which the layout binders hand on to the report object, so the diagram item
 *   follows at once; components that are no such item get the value directly;
 * - a rich text's Text and Lines rewrite its RTF, so undo puts the former RTF back;
 * - an annotation's anchor point and the pane of a pane anchor point are changed through
 *   ChangeAnchorPointBase, as the series point of an anchor point is.
 * Every change runs in the given transaction, or in a new undoable one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Implementation;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	abstract class ChangeLayoutPropertyAction<TItem> : ICustomAction where TItem : class, IDiagramItem {
		readonly PropertyDescriptor layoutProperty;
		protected ChangeLayoutPropertyAction(PropertyDescriptor layoutProperty) {
			this.layoutProperty = layoutProperty;
		}
		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			var componentsArray = components.ToArray();
			var valuesArray = values.ToArray();
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				for(int i = 0; i < componentsArray.Length; i++) {
					var item = (object)componentsArray[i] as TItem;
					if(item != null)
						DiagramPropertyActions.SetItemProperty(transaction, item, valuesArray[i], layoutProperty);
					else
						PropertyActions.SetMultipleItemsPropertyValues(transaction, new[] { componentsArray[i] }, property, new[] { valuesArray[i] }, getFinder, getComponent);
				}
			});
		}
		void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				PropertyActions.ResetMultipleItemsPropertyValues(transaction, components, property, getFinder, getComponent);
			});
		}
	}
	sealed class ChangeControlSizeAction : ChangeLayoutPropertyAction<IReportElementDiagramItem> {
		public ChangeControlSizeAction() : base(XRDiagramItemProperties.ControlSizeFProperty) { }
	}
	sealed class ChangeControlLocationAction : ChangeLayoutPropertyAction<IReportElementDiagramItem> {
		public ChangeControlLocationAction() : base(XRDiagramItemProperties.ControlLocationFProperty) { }
	}
	sealed class ChangeBandHeightAction : ChangeLayoutPropertyAction<BandDiagramItemBase> {
		public ChangeBandHeightAction() : base(XRDiagramItemProperties.BandHeightFProperty) { }
	}
	sealed class ChangeRichTextRtfAction : ICustomAction {
		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			var componentsArray = components.ToArray();
			var valuesArray = values.ToArray();
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				for(int i = 0; i < componentsArray.Length; i++) {
					var value = valuesArray[i];
					Execute(transaction, componentsArray[i], getFinder, getComponent, richText => property.SetValue(richText, value));
				}
			});
		}
		void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				foreach(var component in components)
					Execute(transaction, component, getFinder, getComponent, richText => property.ResetValue(richText));
			});
		}
		static void Execute<TRoot, T>(ITransaction transaction, TRoot component, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent, Action<XRRichText> change) {
			var finder = new CompositeFinder<TRoot, XRRichText>(getFinder(component), x => ((XRRichTextDiagramItem)(object)getComponent(x)).XRObject);
			transaction.Execute(new RtfState(finder, change, null), Apply, Apply);
		}
		static RtfState Apply(RtfState state) {
			var richText = state.Finder.FindItem();
			var oldRtf = richText.Rtf;
			if(state.Change != null)
				state.Change(richText);
			else
				richText.Rtf = state.Rtf;
			return new RtfState(state.Finder, null, oldRtf);
		}
		sealed class RtfState {
			public RtfState(IItemFinder<XRRichText> finder, Action<XRRichText> change, string rtf) {
				Finder = finder;
				Change = change;
				Rtf = rtf;
			}
			public readonly IItemFinder<XRRichText> Finder;
			public readonly Action<XRRichText> Change;
			public readonly string Rtf;
		}
	}
	// The AnchorPoint row is the annotation item's editable descriptor's, which takes the annotation's own row, so the item is its component, as the series' View row's is.
	sealed class ChangeAnnotationAnchorPointAction : ChangeAnchorPointBase<AnnotationDiagramItem> {
		public ChangeAnnotationAnchorPointAction() : base(x => x) { }
		protected override AnnotationDiagramItem GetAnnotationDiagramItem(XRDiagramControl diagram, AnnotationDiagramItem realComponent) {
			return realComponent;
		}
	}
	sealed class ChangePaneOfAnchorPointAction : ChangeAnchorPointBase<PaneAnchorPoint> {
		public ChangePaneOfAnchorPointAction() : base(x => (PaneAnchorPoint)x.XRObject.AnchorPoint) { }
		protected override AnnotationDiagramItem GetAnnotationDiagramItem(XRDiagramControl diagram, PaneAnchorPoint realComponent) {
			return AnchorPointActionsHelper.GetAnnotationDiagramItem(diagram, (Annotation)((IOwnedElement)realComponent).Owner);
		}
	}
	static class AnchorPointActionsHelper {
		public static AnnotationDiagramItem GetAnnotationDiagramItem(XRDiagramControl diagram, Annotation annotation) {
			IOwnedElement ownedElement = annotation;
			XRChart chart = (XRChart)ownedElement.ChartContainer;
			XRChartDiagramItem chartDiagramItem = (XRChartDiagramItem)diagram.RootItem.Factory.GetModel(chart);
			return (AnnotationDiagramItem)chartDiagramItem.ItemFactory(annotation);
		}
	}
}
