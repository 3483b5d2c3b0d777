/*
 * Handles property edits in the report designer's diagram that can't be a plain property set, so
 * chart series views, parameter look-up values, dynamic look-up data bindings and font family or
 * size all route through a transaction. Set and reset each arrive through ICustomAction with the
 * selected items, their finders and a getter for the edited component. The dynamic look-up actions
 * run a DoChanges/UndoChanges pair, and each step returns the state that reverses it. Immutable
 * state objects carry a finder, a property and the captured values, so the item is found again
 * each time a step runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Utils.Internal;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Implementation;
using ReportExtensions = DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using Font = System.Drawing.Font;
using ExpressionHelper = DevExpress.Mvvm.Native.ExpressionHelper;
using System.Windows.Media;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native
{
#pragma warning disable 618
	/// <summary>
	/// Links a series-point anchor point to the annotation diagram item that owns it.
	/// getRealComponent reads the anchor from the annotation, and GetAnnotationDiagramItem goes
	/// back the other way.
	/// </summary>
	class ChangeSeriesPointOfAnchorPointAction : ChangeAnchorPointBase<SeriesPointAnchorPoint> {
		/// <summary>
		/// The cast throws InvalidCastException when the annotation's anchor point is some other
		/// anchor type.
		/// </summary>
		private static Func<AnnotationDiagramItem, SeriesPointAnchorPoint> getRealComponent = x => (SeriesPointAnchorPoint)x.XRObject.AnchorPoint;
		public ChangeSeriesPointOfAnchorPointAction() : base(getRealComponent) {
		}
		/// <summary>
		/// Goes from the anchor point to its chart and annotation, then to the chart's diagram item
		/// through the root factory, and finally to the annotation's item through that chart item's
		/// ItemFactory. Each cast throws if the owner types differ.
		/// </summary>
		protected override AnnotationDiagramItem GetAnnotationDiagramItem(XRDiagramControl diagram, SeriesPointAnchorPoint realComponent) {
			IOwnedElement ownedElement = realComponent;
			XRChart chart = (XRChart)ownedElement.ChartContainer;
			var annotation = (Annotation)ownedElement.Owner;
			XRChartDiagramItem chartDiagramItem = (XRChartDiagramItem)diagram.RootItem.Factory.GetModel(chart);
			return (AnnotationDiagramItem)chartDiagramItem.ItemFactory(annotation);
		}
	}
	/// <summary>
	/// Changes the view type of chart series items. Each new view goes through
	/// ChangeSeriesViewHelper inside one merged transaction.
	/// </summary>
	class ChangeSeriesViewAction : ICustomAction {
		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				int i = 0;
				// Values are paired with components by position. There must be at least as many
				// values as components, or the index runs past the array.
				var valuesArray = values.ToArray();
				foreach(TRoot item in components) {
					// The cast goes through object because a generic T can't be cast straight to a
					// class. It throws if the component isn't a series item.
					var seriesItem = (ChartSeriesBaseDiagramItem)(object)getComponent(item);
					ChangeSeriesViewHelper.ChangeSeriesView(transaction, seriesItem, property, (ViewType)valuesArray[i++]);
				}
			});
		}
		/// <summary>
		/// Reset skips the series helper and uses the generic multi-item reset, still inside a
		/// transaction.
		/// </summary>
		void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				PropertyActions.ResetMultipleItemsPropertyValues(transaction, components, property, getFinder, getComponent);
			});
		}
	}
	// A look-up value is stored in the type of the parameter that owns it (the root); one that doesn't convert throws, and its row tells why.
	class SetLookUpValueAction : ICustomAction {
		/// <summary>
		/// Zip pairs each parameter with its value and stops at the shorter sequence. This works
		/// directly on rootTransaction, with no ExecuteInTransaction wrapper.
		/// </summary>
		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			var typedValues = components.Zip(values, (x, value) => ParameterValueProcessor.ConverterValue(value, ((ParameterDiagramItem)(object)x).XRObject.Type, false)).ToArray();
			PropertyActions.SetMultipleItemsPropertyValues(rootTransaction, components, property, typedValues, getFinder, getComponent);
		}
		void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			PropertyActions.ResetMultipleItemsPropertyValues(rootTransaction, components, property, getFinder, getComponent);
		}
	}
	/// <summary>
	/// Holds the state that one DoChanges or UndoChanges step reads and returns. It keeps finders
	/// instead of objects, so the look-up settings are located again on every step. The two public
	/// constructors differ only in whether DataMember or DataSource is filled in, and the other one
	/// stays null.
	/// </summary>
	public class DynamicLookUpsMemberState<TRoot, T> {
		public Func<TRoot, T> GetLookUpsFunc { get; private set; }
		public bool IgnoreDataSource { get; private set; }
		public IItemFinder<TRoot> ParameterFinder { get; private set; }
		public IItemFinder<IEnumerable<FieldListNodeBase>> FieldListNodesFinder { get; private set; }
		public object DataSource { get; private set; }
		/// <summary>
		/// These are settable so that undo states can record the old members with object
		/// initializers.
		/// </summary>
		public string DataMember { get; set; }
		public string DisplayMember { get; set; }
		public string ValueMember { get; set; }
		public DynamicLookUpsMemberState(IItemFinder<TRoot> parameterFinder, Func<TRoot, T> getComponent, IItemFinder<IEnumerable<FieldListNodeBase>> fieldListNodesFinder, string dataMember) : this(parameterFinder, getComponent, fieldListNodesFinder) { 
			DataMember = dataMember;
		}
		public DynamicLookUpsMemberState(IItemFinder<TRoot> parameterFinder, Func<TRoot, T> getComponent, IItemFinder<IEnumerable<FieldListNodeBase>> fieldListNodesFinder, object dataSource) : this(parameterFinder, getComponent, fieldListNodesFinder) {
			DataSource = dataSource;
		}
		private DynamicLookUpsMemberState(IItemFinder<TRoot> parameterFinder, Func<TRoot, T> getComponent, IItemFinder<IEnumerable<FieldListNodeBase>> fieldListNodesFinder) {
			GetLookUpsFunc = getComponent;
			ParameterFinder = parameterFinder;
			FieldListNodesFinder = fieldListNodesFinder;
		}
		/// <summary>
		/// Finds the parameter item and applies the stored getter. The result is null when the
		/// component isn't a DynamicListLookUpSettings.
		/// </summary>
		public DynamicListLookUpSettings GetLookUps() {
			return GetLookUpsFunc(ParameterFinder.FindItem()) as DynamicListLookUpSettings;
		}
	}
	/// <summary>
	/// Both entry points expect exactly one component, and Single throws for zero or for several.
	/// Subclasses supply the initial state and the two transaction steps.
	/// </summary>
	public abstract class DynamicLookUpsAffectDataPropertyAction :ICustomAction {
		public virtual void ResetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rooTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			// A reset is the same as setting null, and each subclass's CreateInitialState
			// interprets that null.
			SetValue(diagram, rooTransaction, components.Single(), null, getFinder, getComponent);
		}
		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rooTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			SetValue(diagram, rooTransaction, components.Single(), values.Single(), getFinder, getComponent);
		}
		private void SetValue<TRoot, T>(IDiagramControl diagram, ITransaction rooTransaction, TRoot component, object value, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			// Field-list nodes are read lazily from the report root each time the finder runs. The
			// cast requires the root to be an XtraReportDiagramItem.
			var fieldListNodesFinder = new CompositeFinder<IDiagramItem, IEnumerable<FieldListNodeBase>>(diagram.RootItem().GetFinder(), rootItem => ((XtraReportDiagramItem)rootItem).FieldListNodes);
			SelectionActions.ExecuteWithDisabledLiveLayoutAndSelectionRestore(diagram, transaction => {
				// The initial state goes to DoChanges. Whatever state that step returns is what
				// UndoChanges later receives, and the same hand-off applies in reverse.
				transaction.Execute(CreateInitialState(component, getFinder(component), getComponent, fieldListNodesFinder, value),DoChanges, UndoChanges);
			});
		}
		protected abstract DynamicLookUpsMemberState<TRoot, T> DoChanges<TRoot, T>(DynamicLookUpsMemberState<TRoot, T> state);
		protected abstract DynamicLookUpsMemberState<TRoot, T> UndoChanges<TRoot, T>(DynamicLookUpsMemberState<TRoot, T> state);
		protected abstract DynamicLookUpsMemberState<TRoot, T> CreateInitialState<TRoot, T>(TRoot component, IItemFinder<TRoot> parameterFinder, Func<TRoot, T> getComponent, IItemFinder<IEnumerable<FieldListNodeBase>> fieldListNodesFinder, object newValue);
		/// <summary>
		/// Returns null when either member is empty, so a cleared member stays cleared.
		/// </summary>
		protected ReportExtensions.BindingData GetFieldData(IEnumerable<FieldListNodeBase> nodes, object datasource, string dataMember, string fieldMember) {
			if (string.IsNullOrEmpty(dataMember) || string.IsNullOrEmpty(fieldMember)) return null;
			string[] displayParts = fieldMember.Split('.');
			// With dataMember "Orders", the fieldMember "Orders.Name" is kept as it is. "Name"
			// becomes "Orders.Name", and "Customers.Name" becomes "Orders.Customers.Name".
			string displayMemberPath = displayParts.Length == 2 && displayParts[0] == dataMember ? fieldMember : dataMember + "." + fieldMember;
			ReportExtensions.BindingData tempData = new ReportExtensions.BindingData(datasource, displayMemberPath);
			BindingDataHierarchicalPathProvider provider = new BindingDataHierarchicalPathProvider();
			HierarchicalDataLocator locator = new HierarchicalDataLocator(nodes, "BindingData", "Children", null, provider);
			// If the path exists in the field list, this returns the constructed BindingData
			// rather than the node it found. Otherwise it returns null.
			return locator.FindItemByValue(tempData).With(x => tempData);
		}
	}
	public class DynamicLookUpSettingsAffectDataMemberAction : DynamicLookUpsAffectDataPropertyAction {
		/// <summary>
		/// Moves the look-ups to a new data member and resolves the existing display and value
		/// members again under it. The undo state records all three old members before anything
		/// changes.
		/// </summary>
		protected override DynamicLookUpsMemberState<TRoot, T> DoChanges<TRoot, T>(DynamicLookUpsMemberState<TRoot, T> state) {
			DynamicListLookUpSettings lookUps = state.GetLookUps();
			var undoState = new DynamicLookUpsMemberState<TRoot, T>(state.ParameterFinder, state.GetLookUpsFunc, state.FieldListNodesFinder, lookUps.DataMember) {
				DisplayMember = lookUps.DisplayMember,
				ValueMember = lookUps.ValueMember
			};
			// The new data member is combined with the old field names. A field missing under the
			// new member gives null BindingData, which is then handed to ConvertBack.
			ReportExtensions.BindingData displayField = GetFieldData(state.FieldListNodesFinder.FindItem(), lookUps.DataSource, state.DataMember, lookUps.DisplayMember);
			ReportExtensions.BindingData valueField = GetFieldData(state.FieldListNodesFinder.FindItem(), lookUps.DataSource, state.DataMember, lookUps.ValueMember);
			lookUps.DataMember = state.DataMember;
			lookUps.DisplayMember = new DynamicListLookUpSettingsFieldPropertyConverter().ConvertBack(displayField, lookUps) as string;
			lookUps.ValueMember = new DynamicListLookUpSettingsFieldPropertyConverter().ConvertBack(valueField, lookUps) as string;
			return undoState;
		}

		/// <summary>
		/// Restores the three recorded members. The returned state holds only the current
		/// DataMember, which is enough because DoChanges works out the display and value members
		/// again on redo.
		/// </summary>
		protected override DynamicLookUpsMemberState<TRoot, T> UndoChanges<TRoot, T>(DynamicLookUpsMemberState<TRoot, T> state) {
			DynamicListLookUpSettings lookUps = state.GetLookUps();
			var undoState = new DynamicLookUpsMemberState<TRoot, T>(state.ParameterFinder, state.GetLookUpsFunc, state.FieldListNodesFinder, lookUps.DataMember);
			lookUps.DataMember = state.DataMember;
			lookUps.DisplayMember = state.DisplayMember;
			lookUps.ValueMember = state.ValueMember;
			return undoState;
		}
		protected override DynamicLookUpsMemberState<TRoot, T> CreateInitialState<TRoot, T>(TRoot component, IItemFinder<TRoot> parameterFinder, Func<TRoot, T> getComponent, IItemFinder<IEnumerable<FieldListNodeBase>> fieldListNodesFinder, object value) {
			var lookUps = getComponent(component) as DynamicListLookUpSettings;
			// The incoming value may be a BindingData or a string. A string or null is wrapped
			// with the current data source, with null becoming an empty path. Any other type fails
			// the string cast.
			var valueData = value as ReportExtensions.BindingData ?? new ReportExtensions.BindingData(lookUps.DataSource, (string)value ?? string.Empty);
			string dataMember = (string)new DataMemberPropertyConverter().ConvertBack(valueData, lookUps);
			return new DynamicLookUpsMemberState<TRoot, T>(parameterFinder, getComponent, fieldListNodesFinder, dataMember);
		}
	}
	public class DynamicLookUpSettingsAffectDataSourceAction : DynamicLookUpsAffectDataPropertyAction {
		protected override DynamicLookUpsMemberState<TRoot, T> CreateInitialState<TRoot, T>(TRoot component, IItemFinder<TRoot> parameterFinder, Func<TRoot, T> getComponent, IItemFinder<IEnumerable<FieldListNodeBase>> fieldListNodesFinder, object newValue) {
			getComponent(component);
			// The new value, null on reset, becomes the data source that DoChanges applies.
			return new DynamicLookUpsMemberState<TRoot, T>(parameterFinder, getComponent, fieldListNodesFinder, newValue);
		}
		protected override DynamicLookUpsMemberState<TRoot, T> DoChanges<TRoot, T>(DynamicLookUpsMemberState<TRoot, T> state) {
			DynamicListLookUpSettings lookups = state.GetLookUps();
			// Records the source and all three members before they are overwritten, so that undo
			// can restore them exactly.
			var undoState = new DynamicLookUpsMemberState<TRoot, T>(state.ParameterFinder, state.GetLookUpsFunc, state.FieldListNodesFinder, lookups.DataSource) {
				DataMember = lookups.DataMember,
				DisplayMember = lookups.DisplayMember,
				ValueMember = lookups.ValueMember
			};
			// Checks the old data member against the new source. The result is null when the
			// source is null, the member is empty, or the member isn't found.
			ReportExtensions.BindingData dataMember = GetMemberData(state.FieldListNodesFinder.FindItem(), state.DataSource, lookups.DataMember);
			// When the data member didn't resolve, With yields null. GetFieldData then returns
			// null for both fields.
			ReportExtensions.BindingData displayField = GetFieldData(state.FieldListNodesFinder.FindItem(), state.DataSource, dataMember.With(x => x.Member), lookups.DisplayMember);
			ReportExtensions.BindingData valueField = GetFieldData(state.FieldListNodesFinder.FindItem(), state.DataSource, dataMember.With(x => x.Member), lookups.ValueMember);
			lookups.DataSource = state.DataSource;
			// Keeps the old DataMember only if it exists in the new source, and otherwise clears
			// it to null.
			lookups.DataMember = dataMember.With(x => lookups.DataMember);
			lookups.DisplayMember = new DynamicListLookUpSettingsFieldPropertyConverter().ConvertBack(displayField, lookups) as string;
			lookups.ValueMember = new DynamicListLookUpSettingsFieldPropertyConverter().ConvertBack(valueField, lookups) as string;
			return undoState;
		}
		/// <summary>
		/// Puts back the recorded source and members. The returned state carries only the current
		/// source, and DoChanges works out the rest again on redo.
		/// </summary>
		protected override DynamicLookUpsMemberState<TRoot, T> UndoChanges<TRoot, T>(DynamicLookUpsMemberState<TRoot, T> state) {
			DynamicListLookUpSettings lookUps = state.GetLookUps();
			var undoState = new DynamicLookUpsMemberState<TRoot, T>(state.ParameterFinder, state.GetLookUpsFunc, state.FieldListNodesFinder, lookUps.DataSource);
			lookUps.DataSource = state.DataSource;
			lookUps.DataMember = state.DataMember;
			lookUps.DisplayMember = state.DisplayMember;
			lookUps.ValueMember = state.ValueMember;
			return undoState;
		}
		/// <summary>
		/// Works like GetFieldData but takes no field part, so it checks only that the data member
		/// path exists under the source.
		/// </summary>
		private ReportExtensions.BindingData GetMemberData(IEnumerable<FieldListNodeBase> nodes, object datasource, string dataMember) {
			if(datasource == null || string.IsNullOrEmpty(dataMember)) return null;
			ReportExtensions.BindingData tempData = new ReportExtensions.BindingData(datasource, dataMember);
			BindingDataHierarchicalPathProvider provider = new BindingDataHierarchicalPathProvider();
			HierarchicalDataLocator locator = new HierarchicalDataLocator(nodes, "BindingData", "Children", null, provider);
			return locator.FindItemByValue(tempData).With(x => tempData);
		}
	}
	/// <summary>
	/// Applies a font family or size edit by building a complete new Font for each control. The
	/// WPF-side property and the control font then change together in one step.
	/// </summary>
	class AffectsFontAction : ICustomAction {
		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				int i = 0;
				var valuesArray = values.ToArray();
				foreach(TRoot item in components) {
					// The root components themselves are the diagram items, and getComponent isn't
					// used here.
					var component = (IDiagramItem)(object)item;
					SetProperty(transaction, component, property, valuesArray[i++]);
				}
			});
		}
		void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				PropertyActions.ResetMultipleItemsPropertyValues(transaction, components, property, getFinder, getComponent);
			});
		}
		private static void SetProperty(ITransaction transaction, IDiagramItem component, PropertyDescriptor property, object value) {
			var control = (XRControl)((IXRDiagramItem)component).XRObject;
			// Starts from the effective font, meaning the font as rendered, which may come from a
			// style. Only one attribute then changes.
			Font font = control.GetEffectiveFont();
			var fontSurrogate = FontSurrogate.FromFont(font);
			ModifyFont(fontSurrogate, property.Name, value);
			Font newFont = FontSurrogate.ToFont(fontSurrogate);
			// The forward state sets useStyleFont false and shouldSetFont true, so the control
			// stops taking its font from the style.
			SetFontState customActionsState = new SetFontState(value, false, component.GetFinder(), property, newFont, true);
			// GetFontState is used for both directions because it applies a state and returns the
			// values it replaced.
			transaction.Execute(customActionsState, FontCustomActionsHelper.GetFontState, FontCustomActionsHelper.GetFontState);
		}
		/// <summary>
		/// Compares the property name with WPF Control.FontFamily and FontSize. A family takes its
		/// first family name, a size is converted to float, and any other name throws.
		/// </summary>
		private static void ModifyFont(FontSurrogate font, string propertyName, object value) {
			if(propertyName == ExpressionHelper.GetPropertyName<System.Windows.Controls.Control, FontFamily>(x => x.FontFamily)) {
				font.Name = ((FontFamily)value).FamilyNames.First().Value;
			} else if(propertyName == ExpressionHelper.GetPropertyName<System.Windows.Controls.Control, double>(x => x.FontSize)) {
				font.Size = Convert.ToSingle(value);
			} else
				throw new ArgumentException("propertyName");
		}
	}
	static class FontCustomActionsHelper {
		#region font
		/// <summary>
		/// Records the property value, the UseFont priority, the current Font and whether the font
		/// is serialized, then applies the incoming state. Running the returned state puts all of
		/// these back.
		/// </summary>
		internal static SetFontState GetFontState(SetFontState state) {
			IDiagramItem item = state.Finder.FindItem();
			var xrControl = (XRControl)((IXRDiagramItem)item).XRObject;
			var resetFont = xrControl.ShouldSerializeFont();
			object value = state.Property.GetValue(item);
			var useFont = xrControl.StylePriority.UseFont;
			var oldFont = xrControl.Font;
			state.Property.SetValue(item, state.Value);
			if (state.ShouldSetFont) {
				// The report root keeps its font in ReportFontProperty, and every other item uses
				// FontProperty.
				var fontProperty = (item as XtraReportDiagramItem) != null ? XRDiagramItemProperties.ReportFontProperty : XRDiagramItemProperties.FontProperty;
				fontProperty.SetValue(item, state.Font);
			}
			else {
				// On undo this branch is taken when the control had no serialized font beforehand.
				// Resetting then restores the inherited font instead of fixing a copy of it.
				xrControl.ResetFont();
			}
			// On the forward step this clears UseFont, and undo restores the flag that was
			// recorded earlier.
			xrControl.StylePriority.UseFont = state.UseStyleSettings;
			return new SetFontState(value, useFont, state.Finder, state.Property, oldFont, resetFont);
		}
		#endregion
	}
	/// <summary>
	/// An immutable snapshot of one property edit: the value, a style-priority flag, the item's
	/// finder and the property descriptor. Derived states add the attribute that the priority flag
	/// governs.
	/// </summary>
	class SetStylePriorityState {
		readonly object value;
		readonly bool useStyleSettings;
		readonly DiagramItemFinder finder;
		readonly PropertyDescriptor property;
		public SetStylePriorityState(object value, bool useStyleSettings, DiagramItemFinder finder, PropertyDescriptor property) {
			this.value = value;
			this.useStyleSettings = useStyleSettings;
			this.finder = finder;
			this.property = property;
		}
		public object Value { get { return value; } }
		public bool UseStyleSettings { get { return useStyleSettings; } }
		public DiagramItemFinder Finder { get { return finder; } }
		public PropertyDescriptor Property { get { return property; } }
	}
	/// <summary>
	/// Adds the Font to apply and a flag for whether to set it or reset it. When the flag is false,
	/// the font is reset to its default instead.
	/// </summary>
	class SetFontState : SetStylePriorityState {
		readonly Font font;
		readonly bool shouldSetFont;
		public SetFontState(object value, bool useStyleFont, DiagramItemFinder finder, PropertyDescriptor property, Font font, bool shouldSetFont)
			: base(value, useStyleFont, finder, property) {
			this.font = font;
			this.shouldSetFont = shouldSetFont;
		}
		public Font Font { get { return font; } }
		public bool ShouldSetFont { get { return shouldSetFont; } }
	}
	/// <summary>
	/// Follows the same pattern as SetFontState for text alignment, carrying the alignment and a
	/// flag for whether to apply it.
	/// </summary>
	class SetTextAlignmentState : SetStylePriorityState {
		readonly TextAlignment xrTextAlignment;
		readonly bool shouldSetTextAlignment;
		public SetTextAlignmentState(object value, bool useStyleSettings, DiagramItemFinder finder, PropertyDescriptor property, TextAlignment xrTextAlignment, bool shouldSetTextaAlignment)
			: base(value, useStyleSettings, finder, property) {
			this.xrTextAlignment = xrTextAlignment;
			this.shouldSetTextAlignment = shouldSetTextaAlignment;
		}
		public TextAlignment XRTextAlignment { get { return xrTextAlignment; } }
		public bool ShouldSetTextAlignment { get { return shouldSetTextAlignment; } }
	}
}
