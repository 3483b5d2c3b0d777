// Plain stand-in for the framework's report helpers (DevExpress.XtraReports.Native*, Localization, Design, Security, Serialization), written from the library's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.Native {
	public interface IDataContainer : DevExpress.Data.IDataContainerBase { object DataAdapter { get; set; } object GetEffectiveDataSource(); }
	public interface IDisplayNamePropertyContainer { string GetDisplayName(string realValue); string GetDisplayPropertyValue(string realValue); string GetRealPropertyValue(string displayValue); }

	public class WrappersManager<T, TWrap> where T : class where TWrap : class {
		readonly ConditionalWeakTable<T, TWrap> wrappers = new ConditionalWeakTable<T, TWrap>();
		public TWrap Wrap(T source, Func<T, TWrap> create) { return wrappers.GetValue(source, x => create(x)); }
		public bool TryGetWrapper(T source, out TWrap wrapper) { return wrappers.TryGetValue(source, out wrapper); }
		public void Remove(T source) { wrappers.Remove(source); }
	}

	public class NestedComponentEnumerator : IEnumerable, IEnumerator {
		readonly List<XRControl> items = new List<XRControl>();
		int index = -1;
		public NestedComponentEnumerator(IEnumerable components) { if(components != null) foreach(var c in components.OfType<XRControl>()) Collect(c); }
		void Collect(XRControl control) {
			items.Add(control);
			var report = control as XtraReportBase;
			if(report != null) foreach(Band b in report.Bands) Collect(b);
			var band = control as Band;
			if(band != null) foreach(SubBand b in band.SubBands) Collect(b);
			foreach(XRControl c in control.Controls) Collect(c);
		}
		public XRControl Current { get { return items[index]; } }
		object IEnumerator.Current { get { return Current; } }
		public bool MoveNext() { return ++index < items.Count; }
		public void Reset() { index = -1; }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}
}

namespace DevExpress.XtraReports.Native.Data {
	using DevExpress.Data.Browsing;
	public class XRDataContextBase : DataContext {
		public XRDataContextBase() { }
		public XRDataContextBase(IEnumerable<CalculatedField> calculatedFields) { CalculatedFields = calculatedFields; }
		public XRDataContextBase(IEnumerable<CalculatedField> calculatedFields, bool suppressListFilling) : base(suppressListFilling) { CalculatedFields = calculatedFields; }
		public IEnumerable<CalculatedField> CalculatedFields { get; private set; }
	}
	public class XRDataContext : XRDataContextBase {
		public XRDataContext() { }
		public XRDataContext(IEnumerable<CalculatedField> calculatedFields) : base(calculatedFields) { }
		public XRDataContext(IEnumerable<CalculatedField> calculatedFields, bool suppressListFilling) : base(calculatedFields, suppressListFilling) { }
		public static ObjectName CreateObjectName(object dataSource, string dataMember, string name) { return string.IsNullOrEmpty(name) ? null : new ObjectName(string.IsNullOrEmpty(dataMember) ? name : dataMember + "." + name, name); }
	}
	public class XRDataContextServiceBase {
		readonly XtraReport report;
		public XRDataContextServiceBase(XtraReport report) { this.report = report; }
		public DataContext CreateDataContext(DataContextOptions options) { return new XRDataContext(options == null || options.UseCalculatedFields ? report?.CalculatedFields : null, options != null && options.SuppressListFilling); }
	}
}

namespace DevExpress.XtraReports.Localization {
	public enum ReportStringId {
		CatAppearance, CollectionClearItemsMessage, Design, DetailReport_DataSource, Msg_ErrorCaption, QuestionCaption, StatusBar_XRControl_Left, StatusBar_XRControl_Top, StatusBar_XtraReport_Format,
		UD_DeleteWithContentsLabel, UD_EmptyXRPanelDesignerMessage, UD_ErrorCaption, UD_MessageThereAreChildControls, UD_NoRelation,
		UD_SecurityMaliciousCodeMessage, UD_SecurityReportLoadingLimitationCaption, UD_SecurityReportLoadingLimitationMessage, UD_TOC_ActionFailed
	}
	public static partial class ReportLocalizer {
		static readonly Dictionary<ReportStringId, string> strings = new Dictionary<ReportStringId, string>();
		public static void SetString(ReportStringId id, string value) { strings[id] = value; }
		/// <summary>
		/// An id with no string set gives its enum name in this stub, unlike the library's
		/// localizer, which falls back to its built-in English text for each id.
		/// </summary>
		public static string GetString(ReportStringId id) { string value; return strings.TryGetValue(id, out value) ? value : id.ToString(); }
	}
	public static class ReportStringIdExtensions {
		public static string GetString(this ReportStringId id) { return ReportLocalizer.GetString(id); }
	}
}

namespace DevExpress.XtraReports.Design {
	public class XRComponentDesignerAction {
		public XRComponentDesignerAction() { }
		public XRComponentDesignerAction(string displayName) { DisplayName = displayName; }
		public string DisplayName { get; set; }
	}
	public class XRStubTypeDescriptorContext : ITypeDescriptorContext {
		public IContainer Container { get { return null; } }
		public object Instance { get; set; }
		public PropertyDescriptor PropertyDescriptor { get; set; }
		public void OnComponentChanged() { }
		public bool OnComponentChanging() { return true; }
		public object GetService(Type serviceType) { return null; }
	}
	public class EnumTypeConverter : EnumConverter {
		public EnumTypeConverter(Type type) : base(type) { }
	}
	public class XRTableOfContentsLevelBaseConverter : ExpandableObjectConverter { }
}

namespace DevExpress.XtraReports.Security {
	public enum CodeExecutionSource { None, Scripts, Expressions, Bindings }
	public class CodeExecutionDetector {
		public CodeExecutionSource GetExecutionSource(Stream stream, string reportSource) {
			if(stream == null || !stream.CanRead) return CodeExecutionSource.None;
			long position = stream.CanSeek ? stream.Position : 0;
			string text = new StreamReader(stream).ReadToEnd();
			if(stream.CanSeek) stream.Position = position;
			return text.IndexOf("ScriptsSource", StringComparison.Ordinal) >= 0 ? CodeExecutionSource.Scripts : CodeExecutionSource.None;
		}
	}
}

namespace DevExpress.XtraReports.Configuration {
	public enum RestrictionLevel { Unrestricted, WarnAboutRestriction, AlwaysRestricted }
	public class UserDesignerOptions { public RestrictionLevel ReportLoadingRestrictionLevel { get; set; } = RestrictionLevel.WarnAboutRestriction; }
	public class Settings {
		public static Settings Default { get; } = new Settings();
		public UserDesignerOptions UserDesignerOptions { get; } = new UserDesignerOptions();
	}
}

namespace DevExpress.XtraReports.Design.Drawing {
	using System.Drawing;
	[Flags] public enum XRControlWarning { None = 0, Overlapping = 1, OutOfBounds = 2 }
	public interface IBandControlsProvider {
		IList BandControls { get; }
		Dictionary<XRControl, XRControlWarning> ControlsInfo { get; }
		Dictionary<XRControl, XRControlWarning> XBandControlsInfo { get; }
	}
	public interface IBandViewInfo {
		Band Band { get; }
		RectangleF BandBoundsF { get; }
		IList BandControls { get; }
		bool Expanded { get; }
		RectangleF ReportClientRectangle { get; }
	}
	public interface IBandViewInfoEx : IBandViewInfo {
		float WatermarkPartHeight { get; }
		float WatermarkPartOffset { get; }
		Image GridPattern { get; }
		float GridPatternCellWidth { get; }
		int LeftMargin { get; }
		int RightMargin { get; }
		float ZoomFactor { get; }
		double ViewportLeft { get; }
		Dictionary<XRControl, XRControlWarning> ControlsInfo { get; }
		Dictionary<XRControl, XRControlWarning> XBandControlsInfo { get; }
	}
	public interface IColumnBandViewInfo : IBandViewInfo {
		string MultiColumnText { get; }
		float GetUsefulColumnWidth();
		float GetColumnSpacing();
	}
}

namespace DevExpress.XtraReports.Native.SerializationExtensions {
	public class MetadataItemRepresentation { }
	public class IdentifierReference { }
	public class PropertiesRepository { }
}

namespace DevExpress.XtraReports.Native {
	public static class NativeMethods {
		public static bool IsAssignableTypes(Type[] baseTypes, Type type) { return baseTypes.Any(x => x.IsAssignableFrom(type)); }
	}
	public class GdiPlusImageRenderHook {
	}
	public static class ComponentExtensions {
		public static bool IsListSource(this IComponent component) { return component is IListSource || component is IList || component is DevExpress.DataAccess.IDataComponent; }
	}
	public static class FloatArrayExtensions {
		public static float CalculateAverageValue(this float[] values) { return values.Average(); }
	}
	public interface IDataSerializer {
		bool CanSerialize(object data, object extensionProvider);
		string Serialize(object data, object extensionProvider);
		bool CanDeserialize(string value, string typeName, object extensionProvider);
		object Deserialize(string value, string typeName, object extensionProvider);
	}
	public interface IExtensionsProvider { IDictionary<string, string> Extensions { get; } }
	public static class SerializationService {
		static readonly Dictionary<string, IDataSerializer> serializers = new Dictionary<string, IDataSerializer>();
		public static void RegisterSerializer(string name, IDataSerializer serializer) { serializers[name] = serializer; }
		public static bool TryGetSerializer(string name, out IDataSerializer serializer) { return serializers.TryGetValue(name, out serializer); }
	}
}


namespace DevExpress.XtraReports.Native {
	public static class DataContainerExtensions {
		public static object GetEffectiveDataSource(this DevExpress.Data.IDataContainerBase container) {
			if(container == null) return null;
			if(container.DataSource != null) return container.DataSource;
			var control = container as XRControl;
			return control != null ? GetEffectiveDataSource(control.Parent as XtraReportBase ?? control.Report) : null;
		}
		public static object GetEffectiveDataSource(this XtraReportBase report) {
			for(XRControl c = report; c != null; c = c.Parent) { var r = c as XtraReportBase; if(r != null && r.DataSource != null) return r.DataSource; }
			return null;
		}
	}
}

namespace DevExpress.XtraReports.Native {
	using DevExpress.XtraReports.Parameters;
	public static class TableHelper {
		public static XRTable GetTable(object obj) { for(var c = obj as XRControl; c != null; c = c.Parent) if(c is XRTable) return (XRTable)c; return null; }
		public static void ArrangeRows(XRTable table) { float top = 0; foreach(XRTableRow row in table.Rows) { row.BoundsF = new System.Drawing.RectangleF(0, top, table.WidthF, row.HeightF); top += row.HeightF; } }
	}
	public static class DataSourceHelper {
		public static object ConvertToDataSet(object dataSource) { return dataSource as System.Data.DataSet ?? (dataSource as System.Data.DataTable)?.DataSet; }
	}
	public class DataContainerEnumerator {
		public IEnumerable<DevExpress.Data.IDataContainerBase> EnumerateDataContainers(XtraReport report) {
			foreach(var item in new NestedComponentEnumerator(new[] { report })) { var c = item as DevExpress.Data.IDataContainerBase; if(c != null) yield return c; }
			foreach(CalculatedField field in report.CalculatedFields) yield return field;
			foreach(FormattingRule rule in report.FormattingRuleSheet) yield return rule;
			foreach(Parameter p in report.Parameters) if(p.LookUpSettings is DynamicListLookUpSettings) yield return p.LookUpSettings;
		}
	}
	public static class ReportHelper {
		public static object GetEffectiveDataSource(XtraReportBase report) { return DataContainerExtensions.GetEffectiveDataSource(report); }
	}
	public class ParameterBindingHelper {
		readonly ParameterCollection parameters;
		readonly ParameterBindingCollection bindings;
		public ParameterBindingHelper(ParameterCollection parameters, ParameterBindingCollection bindings) { this.parameters = parameters; this.bindings = bindings; }
		public ParameterBinding[] GetOddBindings() { return bindings.Where(b => !parameters.Any(p => p.Name == b.ParameterName)).ToArray(); }
		public ParameterBinding[] GetMissedBindings() { return parameters.Where(p => !bindings.Any(b => b.ParameterName == p.Name)).Select(p => new ParameterBinding(p.Name, null, null)).ToArray(); }
	}
}

namespace DevExpress.XtraReports.Native.Parameters {
	using DevExpress.XtraReports.Parameters;
	public static class ParametersReplacer { public static string GetParameterFormattedName(string name) { return "?" + name; } }
	public class ParametersDataSource {
		public ParametersDataSource(ParameterCollection parameters) { Parameters = parameters; }
		public ParameterCollection Parameters { get; private set; }
	}
}

namespace DevExpress.XtraReports.Native.Summary {
	public class SummaryHelper {
		public object CalcResult(SortingSummaryFunction function, IList values) {
			var items = values.Cast<object>().Where(x => x != null && !(x is DBNull)).ToList();
			Func<IEnumerable<double>> numbers = () => items.Select(x => Convert.ToDouble(x, CultureInfo.InvariantCulture));
			switch(function) {
				case SortingSummaryFunction.Count: return items.Count;
				case SortingSummaryFunction.DCount: return items.Distinct().Count();
				case SortingSummaryFunction.Sum: return numbers().Sum();
				case SortingSummaryFunction.Avg: return items.Count == 0 ? (object)null : numbers().Average();
				case SortingSummaryFunction.Max: return items.Count == 0 ? null : items.Max();
				case SortingSummaryFunction.Min: return items.Count == 0 ? null : items.Min();
				case SortingSummaryFunction.Median: { var sorted = numbers().OrderBy(x => x).ToList(); if(sorted.Count == 0) return null; int m = sorted.Count / 2; return sorted.Count % 2 == 1 ? sorted[m] : (sorted[m - 1] + sorted[m]) / 2; }
			}
			return null;
		}
	}
}

namespace DevExpress.XtraReports.Parameters {
	public static class ParameterHelper {
		public static object GetDefaultValue(Type type) { return type == null ? null : type == typeof(string) ? string.Empty : type == typeof(DateTime) ? DateTime.Today : type.IsValueType ? Activator.CreateInstance(type) : null; }
		public static Parameter GetByName(ParameterCollection parameters, string name) { if(parameters == null || name == null) return null; if(name.StartsWith("Parameters.")) name = name.Substring("Parameters.".Length); return parameters.FirstOrDefault(p => p.Name == name); }
	}
}

namespace DevExpress.XtraReports.Security {
	public enum ExecutionMode { Unrestricted, Deny }
	public class ScriptPermissionManager {
		public static ScriptPermissionManager GlobalInstance { get; set; }
		public ExecutionMode ScriptExecutionMode { get; set; }
	}
}

namespace DevExpress.XtraReports.UI {
	public static class XRConvert {
		public static string[] StringToStringArray(string value) { return value == null ? new string[0] : value.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None); }
		public static string StringArrayToString(string[] value) { return value == null ? string.Empty : string.Join(Environment.NewLine, value); }
	}
}

namespace DevExpress.XtraReports.Design {
	using DevExpress.XtraPrinting;
	public class DesignPivotBrick : VisualBrick {
		public object Value { get; set; }
		public bool IsSelected { get; private set; }
		public bool IsHot { get; private set; }
		public void MarkAsSelected() { IsSelected = true; }
		public void MarkAsHot() { IsHot = true; }
	}
}

namespace DevExpress.XtraReports.Native {
	public static class XRNameCreationService {
		// The type name without its "XR" prefix, first letter lowered: XRLabel gives "label".
		public static string GetDefaultBaseName(string typeName) {
			if(string.IsNullOrEmpty(typeName)) return typeName;
			if(typeName.Length > 2 && typeName.StartsWith("XR") && char.IsUpper(typeName[2])) typeName = typeName.Substring(2);
			return char.ToLowerInvariant(typeName[0]) + typeName.Substring(1);
		}
	}
	public static class DataSourcesCollector {
		public static IEnumerable<object> GetDataSources(XtraReport report, bool considerPivotGridAsDataSource) {
			var result = new List<object>();
			foreach(var container in new DataContainerEnumerator().EnumerateDataContainers(report)) if(container.DataSource != null && !result.Contains(container.DataSource)) result.Add(container.DataSource);
			foreach(var c in report.ComponentStorage) if(!result.Contains(c)) result.Add(c);
			if(considerPivotGridAsDataSource) foreach(var pivot in new NestedComponentEnumerator(new[] { report }).OfType<XRPivotGrid>()) if(!result.Contains(pivot)) result.Add(pivot);
			return result;
		}
	}
	// Refuses a criteria that calls a function the criteria language doesn't know (a name followed by its arguments).
	public static class FunctionNameValidator {
		static readonly string[] keywords = { "And", "Or", "Not", "In", "Between", "Like", "Is" };
		static readonly HashSet<string> functions = new HashSet<string>(new[] {
			"Iif", "IsNull", "IsNullOrEmpty", "ToStr", "Ascii", "Char", "CharIndex", "Concat", "Contains", "EndsWith", "Insert", "Len", "Lower", "LowerCase",
			"PadLeft", "PadRight", "Remove", "Replace", "Reverse", "StartsWith", "Substring", "Trim", "Upper", "UpperCase", "GetMonthName", "GetDayOfWeekName",
			"AddDays", "AddHours", "AddMilliSeconds", "AddMinutes", "AddMonths", "AddSeconds", "AddTicks", "AddTimeSpan", "AddYears",
			"DateDiffDay", "DateDiffHour", "DateDiffMilliSecond", "DateDiffMinute", "DateDiffMonth", "DateDiffSecond", "DateDiffTick", "DateDiffYear",
			"GetDate", "GetDay", "GetDayOfWeek", "GetDayOfYear", "GetHour", "GetMilliSecond", "GetMinute", "GetMonth", "GetSecond", "GetTimeOfDay", "GetYear",
			"Now", "Today", "UtcNow", "LocalDateTimeNow", "LocalDateTimeToday", "LocalDateTimeYesterday", "LocalDateTimeTomorrow", "LocalDateTimeThisWeek",
			"LocalDateTimeThisMonth", "LocalDateTimeThisYear", "IsThisMonth", "IsThisWeek", "IsThisYear", "IsToday", "IsYesterday", "IsTomorrow",
			"Abs", "Acos", "Asin", "Atn", "Atn2", "BigMul", "Ceiling", "Cos", "Cosh", "Exp", "Floor", "Log", "Log10", "Power", "Rnd", "Round", "Sign",
			"Sin", "Sinh", "Sqr", "Tan", "Tanh", "ToDecimal", "ToDouble", "ToFloat", "ToInt", "ToLong", "Avg", "Count", "Exists", "Max", "Min", "Single", "Sum"
		}, StringComparer.OrdinalIgnoreCase);
		public static void Validate(DevExpress.Data.Filtering.CriteriaOperator criteria) {
			var tokens = DevExpress.Data.ExpressionEditor.ExpressionTypeResolver.Tokenize(DevExpress.Data.Filtering.CriteriaOperator.ToString(criteria));
			for(int i = 0; i + 1 < tokens.Count; i++) {
				string name = tokens[i].TrimStart('.');
				if(tokens[i + 1] != "(" || name.Length == 0 || !(char.IsLetter(name[0]) || name[0] == '_') || keywords.Contains(name, StringComparer.OrdinalIgnoreCase)) continue;
				if(!functions.Contains(name)) throw new InvalidOperationException(string.Format("The function '{0}' is not a known function.", name));
			}
		}
	}
}

namespace DevExpress.XtraReports.UI {
	public interface IXtraReportOwner { }
	public static class ReportGenerationExtensions {
		// A caption and a bound label per visible column, in bands styled by the names the callers theme.
		public static void Generate<TCol, TRow>(this XtraReport report, DevExpress.XtraExport.Helpers.IGridViewFactory<TCol, TRow> factory) {
			report.DataSource = factory.GetDataSource(); report.DataMember = factory.GetDataMember();
			foreach(var name in new[] { "ReportHeaderBandStyle", "ReportGroupHeaderBandStyle", "ReportFooterBandStyle", "ReportGroupFooterBandStyle", "ReportEvenStyle", "ReportOddStyle" })
				if(!report.StyleSheet.Contains(name)) report.StyleSheet.Add(new XRControlStyle { Name = name });
			var header = new ReportHeaderBand { HeightF = 25, StyleName = "ReportHeaderBandStyle" };
			var detail = new DetailBand { HeightF = 25, EvenStyleName = "ReportEvenStyle", OddStyleName = "ReportOddStyle" };
			report.Bands.Add(header); report.Bands.Add(detail); report.Bands.Add(new ReportFooterBand { HeightF = 25, StyleName = "ReportFooterBandStyle" });
			var columns = factory.GetVisibleColumns().OfType<DevExpress.XtraExport.Helpers.IColumn>().ToList();
			float width = report.WidthF / Math.Max(1, columns.Count);
			for(int i = 0; i < columns.Count; i++) {
				header.Controls.Add(new XRLabel { Text = columns[i].HeaderCaption, BoundsF = new System.Drawing.RectangleF(i * width, 0, width, 25) });
				var label = new XRLabel { BoundsF = new System.Drawing.RectangleF(i * width, 0, width, 25) };
				label.DataBindings.Add("Text", null, columns[i].FieldName);
				detail.Controls.Add(label);
			}
		}
	}
}

namespace DevExpress.XtraReports.Native {
	public static class CriteriaFieldNameConverter {
		public static string EscapeFieldName(string fieldName) { return fieldName == null ? null : fieldName.Replace("\\", "\\\\").Replace("[", "\\[").Replace("]", "\\]"); }
	}
}

namespace DevExpress.XtraReports.Native.ExpressionEditor {
	public class FieldNameHelper {
		public FieldNameHelper(string text) { Text = text; }
		public string Text { get; private set; }
		public string GetFieldName(string fieldName, int caretPosition) { return fieldName; }
	}
}

namespace DevExpress.XtraReports.Native {
	public class ConditionBooleanTypeValidator {
		public ConditionBooleanTypeValidator(object dataSource, string dataMember, CalculatedFieldCollection calculatedFields, DevExpress.XtraReports.Parameters.ParameterCollection parameters) { DataSource = dataSource; DataMember = dataMember; CalculatedFields = calculatedFields; Parameters = parameters; }
		public object DataSource { get; private set; }
		public string DataMember { get; private set; }
		public CalculatedFieldCollection CalculatedFields { get; private set; }
		public DevExpress.XtraReports.Parameters.ParameterCollection Parameters { get; private set; }
		// True where the condition's result is Boolean, or of a type the condition's fields leave unknown.
		public bool ValidateCondition(string condition) {
			if(string.IsNullOrWhiteSpace(condition))
				return true;
			Type type;
			try {
				type = new DevExpress.Data.ExpressionEditor.ExpressionTypeResolver(GetFieldType, name => Parameters?.Cast<DevExpress.XtraReports.Parameters.Parameter>().FirstOrDefault(x => x.Name == name)?.Type).Resolve(condition);
			} catch(FormatException) {
				return false;
			}
			return type == typeof(bool) || type == typeof(bool?) || type == typeof(object);
		}
		Type GetFieldType(string name) {
			var calculatedField = CalculatedFields?.Cast<CalculatedField>().FirstOrDefault(x => x.Name == name);
			if(calculatedField != null)
				return calculatedField.FieldType == FieldType.None ? typeof(object) : calculatedField.FieldType == FieldType.Float ? typeof(float) : Type.GetType("System." + calculatedField.FieldType);
			int dot = name.LastIndexOf('.');
			string member = dot < 0 ? DataMember : string.IsNullOrEmpty(DataMember) ? name.Substring(0, dot) : DataMember + "." + name.Substring(0, dot);
			using(var context = new DevExpress.Data.Browsing.DataContext())
				return context.GetListItemProperties(DataSource, member).Find(name.Substring(dot + 1), true)?.PropertyType;
		}
	}
}

namespace DevExpress.XtraReports.Native.ExpressionEditor {
	using DevExpress.Data.Controls.ExpressionEditor;
	public class ExpressionValidatorSettings { public ExpressionValidatorSettings(bool validateBooleanType) { ValidateBooleanType = validateBooleanType; } public bool ValidateBooleanType { get; private set; } }
	public class ReportsCriteriaOperatorValidator {
		public ReportsCriteriaOperatorValidator(ExpressionEditorContext context, ExpressionValidatorSettings settings, DevExpress.Data.Browsing.Design.DesignBinding binding, CalculatedFieldCollection calculatedFields, DevExpress.XtraReports.Parameters.ParameterCollection parameters) {
			Context = context; Settings = settings; Binding = binding; CalculatedFields = calculatedFields; Parameters = parameters;
		}
		public ExpressionEditorContext Context { get; private set; }
		public ExpressionValidatorSettings Settings { get; private set; }
		public DevExpress.Data.Browsing.Design.DesignBinding Binding { get; private set; }
		public CalculatedFieldCollection CalculatedFields { get; private set; }
		public DevExpress.XtraReports.Parameters.ParameterCollection Parameters { get; private set; }
		// Throws with its message when the expression calls a function the criteria language doesn't know.
		public void Validate(string expression) { FunctionNameValidator.Validate(DevExpress.Data.Filtering.CriteriaOperator.Parse(expression)); }
	}
	public class ReportsCriteriaOperatorValidatorProvider {
		readonly Func<ReportsCriteriaOperatorValidator> create;
		public ReportsCriteriaOperatorValidatorProvider(Func<ReportsCriteriaOperatorValidator> create) { this.create = create; }
		public ReportsCriteriaOperatorValidator GetValidator() { return create(); }
	}
	public class ReportsAutoCompleteItemsProvider {
		public ReportsAutoCompleteItemsProvider(ExpressionEditorContext context) { Context = context; }
		public ExpressionEditorContext Context { get; private set; }
	}
}

namespace DevExpress.XtraReports.Data {
	public static class XRCriteriaOperatorCustomFunctions { public static object[] GetFunctions() { return new object[0]; } }
}

namespace DevExpress.XtraReports.Native.Data {
	using DevExpress.Data.Browsing;
	public static class BindingHelper {
		public static string JoinStrings(string separator, params string[] parts) { return string.Join(separator, parts.Where(x => !string.IsNullOrEmpty(x))); }
		public static bool IsList(PropertyDescriptor property) { var t = property?.PropertyType; return t != null && t != typeof(string) && (typeof(IList).IsAssignableFrom(t) || typeof(IListSource).IsAssignableFrom(t)); }
		public static bool CheckDataMember(DataContext context, object dataSource, string dataMember, DevExpress.XtraCharts.ScaleType scaleType) {
			if(context == null || string.IsNullOrEmpty(dataMember)) return false;
			int dot = dataMember.LastIndexOf('.');
			var property = context.GetListItemProperties(dataSource, dot < 0 ? string.Empty : dataMember.Substring(0, dot)).Find(dot < 0 ? dataMember : dataMember.Substring(dot + 1), false);
			if(property == null) return false;
			var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
			switch(scaleType) {
				case DevExpress.XtraCharts.ScaleType.Numerical: return type.IsPrimitive && type != typeof(bool) && type != typeof(char) || type == typeof(decimal);
				case DevExpress.XtraCharts.ScaleType.DateTime: return type == typeof(DateTime);
				default: return true;
			}
		}
	}
}

namespace DevExpress.XtraReports.Native {
	public static class DefaultSizes { public static System.Drawing.SizeF CharacterComb { get { var c = new XRCharacterComb(); return new System.Drawing.SizeF(c.DefaultWidth, c.DefaultHeight); } } }
}
