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
	public interface IDataContainerBase { object DataSource { get; set; } string DataMember { get; set; } }
	public interface IDataContainer : IDataContainerBase { object DataAdapter { get; set; } }
	public interface IDisplayNamePropertyContainer { string GetDisplayName(string realValue); string GetRealPropertyValue(string displayValue); }

	public class WrappersManager<T, TWrap> where T : class where TWrap : class {
		readonly ConditionalWeakTable<T, TWrap> wrappers = new ConditionalWeakTable<T, TWrap>();
		public TWrap Wrap(T source, Func<T, TWrap> create) { return wrappers.GetValue(source, x => create(x)); }
		public bool TryGetWrapper(T source, out TWrap wrapper) { return wrappers.TryGetValue(source, out wrapper); }
		public void Remove(T source) { wrappers.Remove(source); }
	}

	public class NestedComponentEnumerator : IEnumerable, IEnumerator {
		readonly List<object> items = new List<object>();
		int index = -1;
		public NestedComponentEnumerator(IEnumerable components) { if(components != null) foreach(var c in components) Collect(c); }
		void Collect(object component) {
			items.Add(component);
			var report = component as XtraReportBase;
			if(report != null) foreach(Band b in report.Bands) Collect(b);
			var band = component as Band;
			if(band != null) foreach(SubBand b in band.SubBands) Collect(b);
			var control = component as XRControl;
			if(control != null) foreach(XRControl c in control.Controls) Collect(c);
		}
		public object Current { get { return items[index]; } }
		public bool MoveNext() { return ++index < items.Count; }
		public void Reset() { index = -1; }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}
}

namespace DevExpress.XtraReports.Native.Data {
	public class XRDataContextBase : IDisposable {
		public XRDataContextBase() { }
		public XRDataContextBase(IEnumerable<CalculatedField> calculatedFields) { CalculatedFields = calculatedFields; }
		public XRDataContextBase(IEnumerable<CalculatedField> calculatedFields, bool suppressListFilling) { CalculatedFields = calculatedFields; SuppressListFilling = suppressListFilling; }
		public IEnumerable<CalculatedField> CalculatedFields { get; private set; }
		public bool SuppressListFilling { get; private set; }
		public virtual void Dispose() { }
	}
	public class XRDataContext : XRDataContextBase {
		public XRDataContext() { }
		public XRDataContext(IEnumerable<CalculatedField> calculatedFields) : base(calculatedFields) { }
		public XRDataContext(IEnumerable<CalculatedField> calculatedFields, bool suppressListFilling) : base(calculatedFields, suppressListFilling) { }
	}
}

namespace DevExpress.XtraReports.Localization {
	public enum ReportStringId {
		CollectionClearItemsMessage, Design, DetailReport_DataSource, Msg_ErrorCaption, QuestionCaption, StatusBar_XRControl_Left, StatusBar_XRControl_Top, StatusBar_XtraReport_Format,
		UD_DeleteWithContentsLabel, UD_EmptyXRPanelDesignerMessage, UD_ErrorCaption, UD_MessageThereAreChildControls, UD_NoRelation, UD_PropertyCategory_Scripts,
		UD_SecurityMaliciousCodeMessage, UD_SecurityReportLoadingLimitationCaption, UD_SecurityReportLoadingLimitationMessage, UD_TOC_ActionFailed
	}
	public static class ReportLocalizer {
		static readonly Dictionary<ReportStringId, string> strings = new Dictionary<ReportStringId, string>();
		public static void SetString(ReportStringId id, string value) { strings[id] = value; }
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

namespace DevExpress.XtraReports.Serialization {
	using DevExpress.XtraReports.Native;
	public class RootXmlObject : IExtensionsProvider {
		readonly Dictionary<string, string> extensions = new Dictionary<string, string>();
		public RootXmlObject() { }
		public RootXmlObject(IEnumerable<IComponent> controls) { Controls.AddRange(controls); }
		public List<IComponent> Controls { get; } = new List<IComponent>();
		IDictionary<string, string> IExtensionsProvider.Extensions { get { return extensions; } }
	}
	public class XRControlXmlSerializer : DevExpress.Utils.Serializing.XmlXtraSerializer {
		public virtual void SerializeRootObject(object root, Stream stream) { SerializeObject(root, stream, string.Empty); }
	}
}

namespace DevExpress.XtraReports.Native {
	public static class DataContainerExtensions {
		public static object GetEffectiveDataSource(this IDataContainerBase container) {
			if(container == null) return null;
			if(container.DataSource != null) return container.DataSource;
			var control = container as XRControl;
			return control != null ? GetEffectiveDataSource(control.Parent as XtraReportBase ?? control.Report) : null;
		}
		public static object GetEffectiveDataSource(this XtraReportBase report) {
			for(XRControl c = report; c != null; c = c.Parent) { var r = c as XtraReportBase; if(r != null && r.DataSource != null) return r.DataSource; }
			return null;
		}
		public static object GetEffectiveDataSource(this CalculatedField field) { return field.DataSource ?? field.Owner?.GetEffectiveDataSource(); }
		public static object GetEffectiveDataSource(this FormattingRule rule) { return rule.DataSource ?? rule.Owner?.GetEffectiveDataSource(); }
		public static string GetEffectiveDataMember(this FormattingRule rule) { return rule.DataSource != null ? rule.DataMember : rule.Owner?.DataMember; }
	}
}
