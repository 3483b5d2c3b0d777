// Plain stand-in for the framework's report scripts (DevExpress.XtraReports, DevExpress.XtraReports.UI), written from the library's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.XtraReports {
	public enum ScriptLanguage { CSharp, VisualBasic, JScript }
	public interface IScriptable { DevExpress.XtraReports.UI.XRScriptsBase Scripts { get; } }
}

namespace DevExpress.XtraReports.UI {
	using DevExpress.XtraReports;

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class XRScriptsBase {
		protected XRScriptsBase() { }
		protected XRScriptsBase(IComponent component) { Component = component; }
		[Browsable(false)] public IComponent Component { get; internal set; }
		[Browsable(false)] public virtual ScriptLanguage ScriptLanguage { get { return (Component as XRControl)?.RootReport?.ScriptLanguage ?? ScriptLanguage.CSharp; } }
		string ComponentName { get { return (Component as XRControl)?.Name ?? Component?.Site?.Name ?? (Component as CalculatedField)?.Name ?? "component"; } }
		public IEnumerable<PropertyDescriptor> GetScriptsProperties() { return TypeDescriptor.GetProperties(this).Cast<PropertyDescriptor>().Where(x => x.PropertyType == typeof(string) && x.IsBrowsable); }
		public IEnumerable<T> EnumerateScriptsProperties<T>(Func<PropertyDescriptor, T> selector) { return GetScriptsProperties().Select(selector); }
		public string GetDefaultSuffix(string eventName) { return eventName != null && eventName.StartsWith("On") ? eventName.Substring(2) : eventName; }
		public string GetDefaultPropertyValue(string eventName) { return ComponentName + "_" + GetDefaultSuffix(eventName); }
		public string GetProcNameOrDefault(string eventName) { var value = TypeDescriptor.GetProperties(this)[eventName]?.GetValue(this) as string; return string.IsNullOrEmpty(value) ? GetDefaultPropertyValue(eventName) : value; }
		public string GenerateDefaultEventScript(string eventName) { return GenerateDefaultEventScript(eventName, GetProcNameOrDefault(eventName)); }
		public string GenerateDefaultEventScript(string eventName, string methodName) {
			string args = GetEventArgsType(eventName).FullName;
			switch(ScriptLanguage) {
				case ScriptLanguage.VisualBasic: return "Private Sub " + methodName + "(ByVal sender As Object, ByVal e As " + args + ")" + Environment.NewLine + Environment.NewLine + "End Sub" + Environment.NewLine;
				case ScriptLanguage.JScript: return "function " + methodName + "(sender, e) {" + Environment.NewLine + Environment.NewLine + "}" + Environment.NewLine;
				default: return "private void " + methodName + "(object sender, " + args + " e) {" + Environment.NewLine + Environment.NewLine + "}" + Environment.NewLine;
			}
		}
		// The arguments each event hands its handler; an event not named here hands plain EventArgs.
		static readonly Dictionary<string, Type> eventArgs = new Dictionary<string, Type> {
			{ "BeforePrint", typeof(System.Drawing.Printing.PrintEventArgs) }, { "PrintOnPage", typeof(PrintOnPageEventArgs) },
			{ "Draw", typeof(DrawEventArgs) }, { "EvaluateBinding", typeof(BindingEventArgs) }, { "HtmlItemCreated", typeof(HtmlEventArgs) },
			{ "PreviewClick", typeof(PreviewMouseEventArgs) }, { "PreviewDoubleClick", typeof(PreviewMouseEventArgs) }, { "PreviewMouseDown", typeof(PreviewMouseEventArgs) },
			{ "PreviewMouseMove", typeof(PreviewMouseEventArgs) }, { "PreviewMouseUp", typeof(PreviewMouseEventArgs) },
			{ "SummaryCalculated", typeof(TextFormatEventArgs) }, { "SummaryGetResult", typeof(CustomSummaryEventArgs) }, { "GetResult", typeof(CustomSummaryEventArgs) },
			{ "SortingSummaryGetResult", typeof(GroupSortingSummaryEventArgs) }, { "FillEmptySpace", typeof(BandEventArgs) },
			{ "ParametersRequestBeforeShow", typeof(ParametersRequestEventArgs) }, { "ParametersRequestSubmit", typeof(ParametersRequestEventArgs) },
			{ "ParametersRequestValueChanged", typeof(ParametersRequestValueChangedEventArgs) }, { "PrintProgress", typeof(PrintProgressEventArgs) },
			{ "GetValue", typeof(GetValueEventArgs) }
		};
		/// <summary>
		/// Events not in the table, such as the chart and pivot grid ones, get EventArgs in this
		/// stub, so their generated handlers declare EventArgs. In XtraReports they take their own
		/// argument types; for example, a chart's CustomDrawSeries handler takes
		/// CustomDrawSeriesEventArgs.
		/// </summary>
		public static Type GetEventArgsType(string eventName) {
			Type type;
			return eventName != null && eventArgs.TryGetValue(eventName.StartsWith("On") ? eventName.Substring(2) : eventName, out type) ? type : typeof(EventArgs);
		}
		public override string ToString() { return string.Empty; }
	}

	public class XRControlEvents : XRScriptsBase {
		public XRControlEvents() { }
		public XRControlEvents(IComponent component) : base(component) { }
		public string OnBeforePrint { get; set; }
		public string OnAfterPrint { get; set; }
		public string OnDraw { get; set; }
		public string OnEvaluateBinding { get; set; }
		public string OnHtmlItemCreated { get; set; }
		public string OnLocationChanged { get; set; }
		public string OnParentChanged { get; set; }
		public string OnPreviewClick { get; set; }
		public string OnPreviewDoubleClick { get; set; }
		public string OnPreviewMouseDown { get; set; }
		public string OnPreviewMouseMove { get; set; }
		public string OnPreviewMouseUp { get; set; }
		public string OnPrintOnPage { get; set; }
		public string OnSizeChanged { get; set; }
		public string OnTextChanged { get; set; }
	}
	public class XRControlScripts : XRControlEvents { public XRControlScripts() { } public XRControlScripts(IComponent component) : base(component) { } }
	public class XRSummaryEvents : XRControlScripts {
		public XRSummaryEvents() { } public XRSummaryEvents(IComponent component) : base(component) { }
		public string OnGetResult { get; set; }
		public string OnReset { get; set; }
		public string OnRowChanged { get; set; }
	}
	public class XRLabelScripts : XRControlScripts {
		public XRLabelScripts() { } public XRLabelScripts(IComponent component) : base(component) { }
		public string OnSummaryCalculated { get; set; }
		public string OnSummaryGetResult { get; set; }
		public string OnSummaryReset { get; set; }
		public string OnSummaryRowChanged { get; set; }
	}
	public class BandScripts : XRControlScripts { public BandScripts() { } public BandScripts(IComponent component) : base(component) { } }
	public class GroupBandScripts : BandScripts { public GroupBandScripts() { } public GroupBandScripts(IComponent component) : base(component) { } public string OnBandLevelChanged { get; set; } }
	public class GroupHeaderBandScripts : GroupBandScripts {
		public GroupHeaderBandScripts() { } public GroupHeaderBandScripts(IComponent component) : base(component) { }
		public string OnSortingSummaryGetResult { get; set; }
		public string OnSortingSummaryReset { get; set; }
		public string OnSortingSummaryRowChanged { get; set; }
	}
	public class XtraReportBaseScripts : BandScripts {
		public XtraReportBaseScripts() { } public XtraReportBaseScripts(IComponent component) : base(component) { }
		public string OnBandHeightChanged { get; set; }
		public string OnDataSourceDemanded { get; set; }
		public string OnDataSourceRowChanged { get; set; }
	}
	public class XtraReportScripts : XtraReportBaseScripts {
		public XtraReportScripts() { } public XtraReportScripts(IComponent component) : base(component) { }
		public string OnFillEmptySpace { get; set; }
		public string OnParametersRequestBeforeShow { get; set; }
		public string OnParametersRequestSubmit { get; set; }
		public string OnParametersRequestValueChanged { get; set; }
		public string OnPrintProgress { get; set; }
	}
	public class XRChartScripts : XRControlScripts {
		public XRChartScripts() { } public XRChartScripts(IComponent component) : base(component) { }
		public string OnCustomDrawSeries { get; set; }
		public string OnCustomDrawSeriesPoint { get; set; }
		public string OnCustomDrawCrosshair { get; set; }
		public string OnCustomDrawAxisLabel { get; set; }
		public string OnCustomPaint { get; set; }
		public string OnBoundDataChanged { get; set; }
		public string OnPieSeriesPointExploded { get; set; }
		public string OnAxisScaleChanged { get; set; }
		public string OnAxisVisualRangeChanged { get; set; }
		public string OnAxisWholeRangeChanged { get; set; }
		public string OnSmallChartTextShowing { get; set; }
	}
	public class XRPivotGridScripts : XRControlScripts {
		public XRPivotGridScripts() { } public XRPivotGridScripts(IComponent component) : base(component) { }
		public string OnCustomCellDisplayText { get; set; }
		public string OnCustomCellValue { get; set; }
		public string OnCustomChartDataSourceData { get; set; }
		public string OnCustomChartDataSourceRows { get; set; }
		public string OnCustomColumnWidth { get; set; }
		public string OnCustomFieldSort { get; set; }
		public string OnCustomFieldValueCells { get; set; }
		public string OnCustomGroupInterval { get; set; }
		public string OnCustomRowHeight { get; set; }
		public string OnCustomServerModeSort { get; set; }
		public string OnCustomSummary { get; set; }
		public string OnCustomUnboundFieldData { get; set; }
		public string OnFieldValueDisplayText { get; set; }
		public string OnPrefilterCriteriaChanged { get; set; }
		public string OnPrintCell { get; set; }
		public string OnPrintFieldValue { get; set; }
		public string OnPrintHeader { get; set; }
	}
	/// <summary>
	/// These argument classes have no members in this stub, unlike XtraReports, whose event
	/// arguments carry the event's data, such as the brick under the mouse or the page index.
	/// </summary>
	public class PrintOnPageEventArgs : EventArgs { }
	public class DrawEventArgs : EventArgs { }
	public class BindingEventArgs : EventArgs { }
	public class HtmlEventArgs : EventArgs { }
	public class PreviewMouseEventArgs : EventArgs { }
	public class TextFormatEventArgs : EventArgs { }
	public class CustomSummaryEventArgs : EventArgs { }
	public class GroupSortingSummaryEventArgs : EventArgs { }
	public class BandEventArgs : EventArgs { }
	public class ParametersRequestEventArgs : EventArgs { }
	public class ParametersRequestValueChangedEventArgs : EventArgs { }
	public class PrintProgressEventArgs : EventArgs { }
	public class GetValueEventArgs : EventArgs { }
	public class SubreportBaseScripts : XRControlScripts { public SubreportBaseScripts() { } public SubreportBaseScripts(IComponent component) : base(component) { } }
	public class CalculatedFieldScripts : XRScriptsBase { public CalculatedFieldScripts() { } public CalculatedFieldScripts(IComponent component) : base(component) { } public string OnGetValue { get; set; } }
	public class SummaryCalculatedFieldScripts : CalculatedFieldScripts { public SummaryCalculatedFieldScripts() { } public SummaryCalculatedFieldScripts(IComponent component) : base(component) { } }
}

namespace DevExpress.XtraReports.UI {
	using System.CodeDom.Compiler;
	using System.Text;

	// Compiles a report's scripts with the framework's CodeDom compiler of the script language. The scripts are
	// members of a class built around them whose fields are the report's named controls, as scripts call them
	// by name; error lines are counted from the first line of the scripts.
	static class ScriptsCompiler {
		public static CompilerErrorCollection Validate(XtraReport report) {
			var errors = new CompilerErrorCollection();
			string language = report.ScriptLanguage == ScriptLanguage.VisualBasic ? "VisualBasic" : report.ScriptLanguage == ScriptLanguage.JScript ? "JScript" : "CSharp";
			string footer;
			var fields = report.AllControls<XRControl>().Where(x => !string.IsNullOrEmpty(x.Name)).GroupBy(x => x.Name).Select(x => x.First());
			var source = new StringBuilder();
			switch(report.ScriptLanguage) {
				case ScriptLanguage.VisualBasic:
					source.AppendLine("Imports System").AppendLine("Imports System.Drawing").AppendLine("Imports DevExpress.XtraReports.UI").AppendLine("Public Class ReportScripts");
					foreach(var control in fields)
						source.AppendLine("Private " + control.Name + " As " + control.GetType().FullName);
					footer = "End Class";
					break;
				case ScriptLanguage.JScript:
					source.AppendLine("import System;").AppendLine("import System.Drawing;").AppendLine("import DevExpress.XtraReports.UI;").AppendLine("class ReportScripts {");
					foreach(var control in fields)
						source.AppendLine("var " + control.Name + " : " + control.GetType().FullName + ";");
					footer = "}";
					break;
				default:
					source.AppendLine("#pragma warning disable 169, 649").AppendLine("using System;").AppendLine("using System.Drawing;").AppendLine("using DevExpress.XtraReports.UI;").AppendLine("public class ReportScripts {");
					foreach(var control in fields)
						source.AppendLine(control.GetType().FullName + " " + control.Name + ";");
					footer = "}";
					break;
			}
			int headerLines = source.ToString().Count(c => c == '\n');
			source.AppendLine(report.ScriptsSource).AppendLine(footer);
			var parameters = new CompilerParameters { GenerateInMemory = true, GenerateExecutable = false };
			parameters.ReferencedAssemblies.AddRange(new[] { "System.dll", "System.Drawing.dll", "System.Data.dll", typeof(XtraReport).Assembly.Location });
			foreach(var reference in report.ScriptReferences ?? new string[0])
				parameters.ReferencedAssemblies.Add(reference);
			try {
				if(!CodeDomProvider.IsDefinedLanguage(language))
					throw new NotSupportedException("No " + language + " compiler is installed.");
				using(var provider = CodeDomProvider.CreateProvider(language)) {
					foreach(CompilerError error in provider.CompileAssemblyFromSource(parameters, source.ToString()).Errors) {
						error.Line = Math.Max(0, error.Line - headerLines);
						errors.Add(error);
					}
				}
			} catch(Exception e) {
				errors.Add(new CompilerError(null, 0, 0, null, e.Message));
			}
			return errors;
		}
	}
}
