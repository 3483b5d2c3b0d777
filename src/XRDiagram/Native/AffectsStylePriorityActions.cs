/*
 * Custom property-set actions that change a property on diagram items and, for XR control items,
 * also write one StylePriority flag, capturing the old value and flag. SetPropertyValues runs one
 * transaction step per component and pairs components with values by position. ResetPropertyValues
 * delegates to the shared multi-item reset. Each sealed subclass chooses which StylePriority flag
 * is read and written. The same SetProperty function is passed for both of Execute's callbacks: it
 * applies the state it receives and returns the prior state, so each call produces the state that
 * reverses it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	/// <summary>
	/// Subclasses supply only the flag accessors; the base class holds all the transaction and
	/// state logic.
	/// </summary>
	abstract class AffectsStylePriorityActionBase : ICustomAction {
		protected abstract bool GetUseStyleSettings(XRControl xrControl);
		protected abstract void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings);

		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				int i = 0;
				// Values are materialised once and indexed in step with the components. For
				// example, components A and B with values [x, y] give A x and B y, and fewer
				// values than components throws on indexing.
				object[] valuesArray = values.ToArray();
				foreach(TRoot component in components) {
					IDiagramItem diagramComponent = (IDiagramItem)component;
					SetProperty(transaction, diagramComponent, property, valuesArray[i++]);
				}
			});
		}
		void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, (transaction) => PropertyActions.ResetMultipleItemsPropertyValues<TRoot, T>(transaction, components, property, getFinder, getComponent));
		}
		void SetProperty(ITransaction transaction, IDiagramItem component, PropertyDescriptor property, object value) {
			// Passing false as the flag means a forward set clears the StylePriority flag for that
			// aspect of the control.
			SetStylePriorityState parameter = new SetStylePriorityState(value, false, component.GetFinder(), property);
			transaction.Execute<SetStylePriorityState, SetStylePriorityState>(parameter, SetProperty, SetProperty, null);
		}
		SetStylePriorityState SetProperty(SetStylePriorityState state) {
			IDiagramItem item = state.Finder.FindItem();
			// Stays false for items that are not XR control items. For those items no flag is read
			// or written, and the returned state carries false.
			bool useStyleSettings = false;
			var xrControlItem = item as XRControlDiagramItem;
			if(xrControlItem != null) {
				useStyleSettings = GetUseStyleSettings(xrControlItem.XRObject);
			}

			// The old value is read before writing so the returned state can put it back.
			object previousValue = state.Property.GetValue(item);
			state.Property.SetValue(item, state.Value);
			// The flag is written after the property value, so this flag is the final one whatever
			// the property setter did.
			if(xrControlItem != null) {
				SetUseStyleSettings(xrControlItem.XRObject, state.UseStyleSettings);
			}
			// Example: a control with UseBackColor true and BackColor red is set to blue.
			// BackColor becomes blue and the flag false, and the returned state holds red and
			// true. Passing that state back in restores red and true, and returns blue and false.
			return new SetStylePriorityState(previousValue, useStyleSettings, state.Finder, state.Property);
		}
	}

	/// <summary>
	/// Each subclass below maps to the one StylePriority flag it reads and writes; everything else
	/// comes from the base class.
	/// </summary>
	sealed class AffectsBackColorStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseBackColor;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseBackColor = useStyleSettings;
		}
	}
	sealed class AffectsBorderColorStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseBorderColor;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseBorderColor = useStyleSettings;
		}
	}
	sealed class AffectsBorderDashStyleStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseBorderDashStyle;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseBorderDashStyle = useStyleSettings;
		}
	}
	sealed class AffectsBordersStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseBorders;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseBorders = useStyleSettings;
		}
	}
	sealed class AffectsBorderWidthStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseBorderWidth;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseBorderWidth = useStyleSettings;
		}
	}
	sealed class AffectsFontStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseFont;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseFont = useStyleSettings;
		}
	}
	sealed class AffectsForegroundColorStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseForeColor;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseForeColor = useStyleSettings;
		}
	}
	sealed class AffectsPaddingStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UsePadding;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UsePadding = useStyleSettings;
		}
	}
	sealed class AffectsTextAlignmentStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseTextAlignment;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseTextAlignment = useStyleSettings;
		}
	}
}
