/*
 * Backs a dialog that defines a new report parameter: it seeds a unique name, a capitalized
 * description, an int type and a default value. It keeps the default value, Value and lookup list
 * in step as the user changes type or multi-value, and reports Name and DefaultValue problems
 * through IDataErrorInfo. Save builds a Parameter and adds it under the root diagram item inside a
 * selection-restoring transaction, while CanSave gates that on lookup completeness and on the
 * absence of errors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using static DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions.DesignSite;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	/// <summary>
	/// ViewModelSource generates a subclass whose virtual properties raise change notifications and
	/// call the matching protected On...Changed methods, so instances must come from Create.
	/// </summary>
	[POCOViewModel]
	public class ParameterEditorViewModel : IDataErrorInfo {
		readonly IReportDesignerHost designerHost;
		readonly XtraReportDiagramItem rootDiagramItem;
		readonly LookUpSettingsViewModel lookUpSettings;

		public static ParameterEditorViewModel Create(XtraReportDiagramItem rootDiagramItem) {
			return ViewModelSource.Create(() => new ParameterEditorViewModel(rootDiagramItem));
		}
		protected ParameterEditorViewModel(XtraReportDiagramItem rootDiagramItem) {
			this.rootDiagramItem = rootDiagramItem;
			designerHost = rootDiagramItem.DesignerHost as DesignerHost;

			lookUpSettings = LookUpSettingsViewModel.Create(this);
			// Type is set before DefaultValue because the default is computed from it.
			Type = typeof(int);
			Name = designerHost.CreateValidName(typeof(Parameter));
			// Upper-cases only the first letter, e.g. "parameter1" becomes "Parameter1"; a name of
			// one character or none is kept unchanged.
			Description = Name.Length > 1 ? char.ToUpper(Name[0]) + Name.Substring(1) : Name;
			DefaultValue = ParameterValueProcessor.GetDefaultValue(Type, MultiValue, false);
			ShowAtParametersPanel = true;
		}

		public virtual string Name { get; set; }
		public virtual string Description { get; set; }
		public virtual Type Type { get; set; }
		/// <summary>
		/// Lookup values entered for the old type are discarded along with the old default.
		/// </summary>
		protected void OnTypeChanged() {
			DefaultValue = ParameterValueProcessor.GetDefaultValue(Type, MultiValue, true);
			LookUpSettings.LookUpValues.Clear();
		}
		public virtual object DefaultValue { get; set; }
		protected void OnDefaultValueChanged() {
			// Value mirrors DefaultValue, so every default recomputed by the type or multi-value
			// handlers also resets Value.
			Value = DefaultValue;
		}
		public virtual object Value { get; set; }
		public virtual bool ShowAtParametersPanel { get; set; }
		public virtual bool StandardValuesSupported { get; set; }
		public virtual bool MultiValue { get; set; }
		protected void OnMultiValueChanged() {
			DefaultValue = ParameterValueProcessor.GetDefaultValue(Type, MultiValue, true);
		}
		public virtual int SelectedTabIndex { get; set; }
		public XtraReportDiagramItem RootDiagramItem {
			get { return rootDiagramItem; }
		}
		public LookUpSettingsViewModel LookUpSettings {
			get { return lookUpSettings; }
		}
		string IDataErrorInfo.Error {
			get { return null; }
		}
		string IDataErrorInfo.this[string columnName] {
			get { return GetError(columnName); }
		}
		public void Save() {
			var diagramControl = rootDiagramItem.Diagram;
			SelectionActions.ExecuteWithSelectionRestore(diagramControl, transaction => {
				AddRemoveDiagramItemActions.AddItem(transaction, diagramControl.ItemFactory(CreateParameter()), rootDiagramItem, null);
			}, null, true, null);
		}
		public bool CanSave() {
			// With standard values off, lookup state is ignored. Tab 0 needs a data source plus
			// value and display members, and tab 1 needs at least one static value. Any other tab
			// leaves this false.
			bool canSave = false;
			if(!StandardValuesSupported)
				canSave = true;
			else if(SelectedTabIndex == 0)
				canSave = LookUpSettings.DataSource != null &&
					!string.IsNullOrEmpty(LookUpSettings.ValueMember.With(x => x.Member)) &&
					!string.IsNullOrEmpty(LookUpSettings.DisplayMember.With(x => x.Member));
			else if(SelectedTabIndex == 1)
				canSave = LookUpSettings.LookUpValues.Count > 0;
			// Errors from GetError veto saving even when the lookup settings are complete.
			canSave &= !IDataErrorInfoHelper.HasErrors(this, 2);
			return canSave;
		}
		string GetError(string columnName) {
			// Only Name and DefaultValue are validated, and thrown exceptions become the error
			// text.
			if(columnName == ExpressionHelper.GetPropertyName(() => Name)) {
				try {
					designerHost.ValidateName(Name);
					return null;
				} catch(Exception e) {
					return e.Message;
				}
			}
			if(columnName == ExpressionHelper.GetPropertyName(() => DefaultValue)) {
				if(MultiValue) {
					try {
						var converter = TypeDescriptor.GetConverter(Type) ?? new TypeConverter();
						var values = DefaultValue as IEnumerable<object>;
						if(values == null)
							return null;
						// Elements already of Type are skipped. With Type int and values {"5",
						// "x"}, "5" converts, "x" throws and its message is returned.
						foreach(object value in values)
							if(!Type.IsAssignableFrom(value.GetType()))
								converter.ConvertFrom(value);
					} catch(Exception e) {
						return e.Message;
					}
				} else {
					// Only a value still held as text is checked, so a non-string value of any
					// other type yields no error.
					var stringValue = DefaultValue as string;
					if(stringValue == null)
						return null;
					try {
						TypeDescriptor.GetConverter(Type).ConvertFromString(stringValue);
					} catch(Exception e) {
						return e.Message;
					}
				}
			}
			return null;
		}
		Parameter CreateParameter() {
			var result = new Parameter() {
				Name = Name,
				Description = Description,
				Type = Type,
				Value = ParameterValueProcessor.ConverterValue(DefaultValue, Type, MultiValue),
				MultiValue = MultiValue,
				Visible = ShowAtParametersPanel,
			};
			// Lookup settings are attached only when the parameter is both visible and restricted
			// to standard values.
			if(ShowAtParametersPanel && StandardValuesSupported) {
				switch(SelectedTabIndex) {
					case 0:
						var dynamicSettings = new DynamicListLookUpSettings() {
							DataSource = LookUpSettings.DataSource,
							DataMember = LookUpSettings.DataMember.With(x => x.Member),
							FilterString = LookUpSettings.FilterString
						};
						// DataSource and DataMember are assigned first, so the converter receives
						// settings that already hold them.
						dynamicSettings.ValueMember = GetMember(LookUpSettings.ValueMember, dynamicSettings);
						dynamicSettings.DisplayMember = GetMember(LookUpSettings.DisplayMember, dynamicSettings);
						result.LookUpSettings = dynamicSettings;
						break;
					case 1:
						var staticSettings = new StaticListLookUpSettings();
						staticSettings.LookUpValues.AddRange(LookUpSettings.LookUpValues);
						result.LookUpSettings = staticSettings;
						break;
					default:
						// Only tabs 0 and 1 have lookup settings; any other index throws.
						throw new NotSupportedException();
				}
			}
			return result;
		}
		string GetMember(BindingData bindingData, DynamicListLookUpSettings settings) {
			var converter = new DynamicListLookUpSettingsFieldPropertyConverter();
			return (string)converter.ConvertBack(bindingData, settings);
		}
	}
}
