// Plain stand-in for the framework's report layout serialization (DevExpress.XtraReports.Serialization), written from the library's calls:
// saving writes the object tree's public properties to XML and loading reads them back, so a saved report opens again.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.Serialization {
	internal class LayoutSerializer {
		static readonly HashSet<string> skipped = new HashSet<string> {
			"Parent", "Report", "RootReport", "Band", "Site", "Container", "LocationParent", "RightBottomParent", "InnerStyle", "PrintingSystem", "Owner", "Table", "Row",
			"MasterReport", "Component", "Chart", "PivotGrid", "Control", "Collection", "Rows", "Cells", "Groups", "AllBands", "OrderedBands", "DetailReportBands",
			"ParametersDataSource", "SortFieldsInternal", "LeftF", "TopF", "WidthF", "HeightF", "SizeF", "LocationF", "LocationFloat", "Lines", "PageSize", "ClientRectangleF",
			"RightF", "BottomF", "IsDisposed", "ReportIsLoading", "Dpi", "Level", "IsSetFont", "IsSetForeColor", "IsSetBackColor", "IsSetBorderColor", "IsSetBorderWidth", "IsSetPadding", "IsSetTextAlignment", "IsSetBorders", "IsSetBorderDashStyle", "Index", "StartPointFloat", "EndPointFloat", "Width", "Checked", "Group", "DefaultWidth", "DefaultHeight", "DateTimeArgument" };
		static readonly CultureInfo inv = CultureInfo.InvariantCulture;
		// Lists of plain values (a chart point's Values and DateTimeValues) are written an item a value, under their type's name.
		static readonly Dictionary<string, Type> valueArrays = new Dictionary<string, Type> { { "string[]", typeof(string[]) }, { "double[]", typeof(double[]) }, { "DateTime[]", typeof(DateTime[]) } };
		readonly List<Tuple<object, PropertyDescriptor, string>> fixups = new List<Tuple<object, PropertyDescriptor, string>>();
		readonly HashSet<object> visited = new HashSet<object>();
		// The data serializer the root names (copy and paste): the components it knows are written as its references and read back through it.
		internal DevExpress.XtraReports.Native.IDataSerializer DataSerializer;
		internal object ExtensionProvider;
		readonly Dictionary<object, string> data = new Dictionary<object, string>();
		const string DataPrefix = "#Data-";
		bool TryWriteData(object value, out string text) {
			text = null;
			if(DataSerializer == null || data.TryGetValue(value, out text)) return text != null;
			if(!DataSerializer.CanSerialize(value, ExtensionProvider)) return false;
			data[value] = text = DataSerializer.Serialize(value, ExtensionProvider);
			return true;
		}
		object ReadData(string text, string typeName) { return DataSerializer != null && DataSerializer.CanDeserialize(text, typeName, ExtensionProvider) ? DataSerializer.Deserialize(text, typeName, ExtensionProvider) : null; }

		static IEnumerable<PropertyDescriptor> Properties(object obj) { return TypeDescriptor.GetProperties(obj).Cast<PropertyDescriptor>().Where(p => p.IsBrowsable && !skipped.Contains(p.Name) && p.SerializationVisibility != DesignerSerializationVisibility.Hidden); }
		static string TypeName(Type t) { return t.FullName + ", " + t.Assembly.GetName().Name; }
		static bool IsNamedReference(object value) { return value is XRControl || value is XRControlStyle || value is FormattingRule || value is Parameters.Parameter || value is CalculatedField; }

		static bool TryFormat(object value, out string text) {
			text = null;
			if(value == null) return false;
			if(value is Type) { text = ((Type)value).AssemblyQualifiedName; return true; }
			if(value is RectangleF) { var r = (RectangleF)value; text = string.Join(";", new[] { r.X, r.Y, r.Width, r.Height }.Select(x => x.ToString("R", inv))); return true; }
			if(value is PointF) { var p = (PointF)value; text = p.X.ToString("R", inv) + ";" + p.Y.ToString("R", inv); return true; }
			if(value is SizeF) { var s = (SizeF)value; text = s.Width.ToString("R", inv) + ";" + s.Height.ToString("R", inv); return true; }
			if(value is string || value.GetType().IsPrimitive || value.GetType().IsEnum || value is decimal || value is DateTime || value is Guid || value is TimeSpan) { text = Convert.ToString(value, inv); if(value is DateTime) text = ((DateTime)value).ToString("o", inv); return true; }
			var converter = TypeDescriptor.GetConverter(value);
			if(value is Color || value is Font || value is System.Drawing.Printing.Margins || (converter.CanConvertTo(typeof(string)) && converter.CanConvertFrom(typeof(string)) && !(converter is ExpandableObjectConverter) && converter.GetType() != typeof(TypeConverter))) {
				try { text = converter.ConvertToInvariantString(value); return text != null; } catch { return false; }
			}
			return false;
		}
		static object Parse(string text, Type type) {
			if(type == typeof(Type)) return Type.GetType(text, false);
			Func<float[]> floats = () => text.Split(';').Select(x => float.Parse(x, inv)).ToArray();
			if(type == typeof(RectangleF)) { var f = floats(); return new RectangleF(f[0], f[1], f[2], f[3]); }
			if(type == typeof(PointF)) { var f = floats(); return new PointF(f[0], f[1]); }
			if(type == typeof(SizeF)) { var f = floats(); return new SizeF(f[0], f[1]); }
			if(type == typeof(string)) return text;
			if(type.IsEnum) return Enum.Parse(type, text);
			if(type == typeof(DateTime)) return DateTime.Parse(text, inv, DateTimeStyles.RoundtripKind);
			if(type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(text, type, inv);
			if(type == typeof(Guid)) return new Guid(text);
			if(type == typeof(TimeSpan)) return TimeSpan.Parse(text, inv);
			return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
		}

		public XElement Write(object obj, string name) {
			var element = new XElement(name, new XAttribute("ControlType", TypeName(obj.GetType())));
			string text;
			if(TryWriteData(obj, out text)) { element.SetAttributeValue("Data", text); return element; }
			if(!visited.Add(obj)) return element;
			foreach(var pd in Properties(obj)) {
				object value;
				try { value = pd.GetValue(obj); } catch { continue; }
				if(value == null) continue;
				if(!pd.IsReadOnly && TryWriteData(value, out text)) {
					element.SetAttributeValue(pd.Name, DataPrefix + text);
				} else if(!pd.IsReadOnly && value is XtraReport) {
					element.Add(new LayoutSerializer().Write(value, pd.Name));
				} else if(!pd.IsReadOnly && IsNamedReference(value)) {
					var refName = TypeDescriptor.GetProperties(value)["Name"]?.GetValue(value) as string;
					if(!string.IsNullOrEmpty(refName)) element.SetAttributeValue(pd.Name, "#Ref-" + refName);
				} else if(!pd.IsReadOnly && valueArrays.ContainsValue(value.GetType())) {
					element.Add(new XElement(pd.Name, new XAttribute("ControlType", valueArrays.First(x => x.Value == value.GetType()).Key), ((Array)value).Cast<object>().Select(x => { string item; TryFormat(x, out item); return new XElement("Item", item); })));
				} else if(!pd.IsReadOnly && TryFormat(value, out text)) {
					if(!pd.ShouldSerializeValue(obj)) continue;
					element.SetAttributeValue(pd.Name, text);
					if(pd.PropertyType == typeof(object)) element.SetAttributeValue(pd.Name + ".Type", TypeName(value.GetType()));
				} else if(value is IEnumerable && !(value is string)) {
					// In this stub every collection item is written under the same name, Item,
					// whereas DevExpress layouts number them Item1, Item2 and so on.
					if(pd.IsReadOnly) element.Add(new XElement(pd.Name, ((IEnumerable)value).Cast<object>().Where(x => x != null).Select(x => Write(x, "Item"))));
				} else if(!pd.IsReadOnly && value is IComponent) {
					var refName = TypeDescriptor.GetProperties(value)["Name"]?.GetValue(value) as string ?? ((IComponent)value).Site?.Name;
					if(!string.IsNullOrEmpty(refName)) element.SetAttributeValue(pd.Name, "#Ref-" + refName);
				} else if(!value.GetType().IsValueType && value.GetType().Namespace != null && value.GetType().Namespace.StartsWith("DevExpress")) {
					element.Add(Write(value, pd.Name));
				}
			}
			return element;
		}

		public void Read(XElement element, object obj) {
			var properties = TypeDescriptor.GetProperties(obj);
			foreach(var attribute in element.Attributes()) {
				var pd = properties[attribute.Name.LocalName];
				if(pd == null || pd.IsReadOnly) continue;
				if(attribute.Value.StartsWith(DataPrefix)) { var component = ReadData(attribute.Value.Substring(DataPrefix.Length), pd.PropertyType.FullName); if(pd.PropertyType.IsInstanceOfType(component)) pd.SetValue(obj, component); continue; }
				if(attribute.Value.StartsWith("#Ref-")) { fixups.Add(Tuple.Create(obj, pd, attribute.Value.Substring(5))); continue; }
				var type = pd.PropertyType;
				var typeAttribute = element.Attribute(pd.Name + ".Type");
				if(type == typeof(object)) type = typeAttribute != null ? Type.GetType(typeAttribute.Value, false) ?? typeof(string) : typeof(string);
				try { pd.SetValue(obj, Parse(attribute.Value, type)); } catch(Exception e) { Trace(new FormatException(string.Format("The property {0} of {1} holds \"{2}\", which can't be read: {3}", pd.Name, NameOf(element, obj), attribute.Value, e.Message))); }
			}
			foreach(var child in element.Elements()) {
				var pd = properties[child.Name.LocalName];
				var owner = NameOf(element, obj) + "." + child.Name.LocalName;
				if(pd == null) continue;
				Type arrayType;
				if(valueArrays.TryGetValue((string)child.Attribute("ControlType") ?? string.Empty, out arrayType)) {
					try {
						var items = child.Elements("Item").Select(x => Parse(x.Value, arrayType.GetElementType())).ToArray();
						var array = Array.CreateInstance(arrayType.GetElementType(), items.Length);
						Array.Copy(items, array, items.Length);
						if(!pd.IsReadOnly) pd.SetValue(obj, array);
					} catch(Exception e) { Trace(new FormatException(string.Format("The property {0} of {1} holds \"{2}\", which can't be read: {3}", pd.Name, NameOf(element, obj), child.Value, e.Message))); }
					continue;
				}
				var value = pd.GetValue(obj);
				if(value is IEnumerable && !(value is string) && child.Attribute("ControlType") == null) {
					var items = child.Elements("Item").Select(x => Tuple.Create(x, x.Attribute("Data") != null ? ReadData((string)x.Attribute("Data"), (string)x.Attribute("ControlType")) : Create(x, owner))).ToList();
					// The saved items replace what the constructor put there, when each of them can be made again.
					if(value is IList && !((IList)value).IsReadOnly && items.All(x => x.Item2 != null)) ((IList)value).Clear();
					foreach(var item in items.Where(x => x.Item2 != null)) { if(item.Item1.Attribute("Data") == null) Read(item.Item1, item.Item2); Add(value, item.Item2); }
				} else if(value != null && (pd.IsReadOnly || TypeName(value.GetType()) == (string)child.Attribute("ControlType"))) Read(child, value);
				else if(!pd.IsReadOnly) { var created = Create(child, NameOf(element, obj)); if(created is XtraReport) LayoutStorage.Load(child, (XtraReport)created); else if(created != null) Read(child, created); if(created != null) try { pd.SetValue(obj, created); } catch { } }
			}
		}
		// A value or a type that can't be read goes to the reporting trace source, as an error, and the rest of the layout loads.
		static void Trace(Exception e) { DevExpress.XtraPrinting.Tracer.GetSource("DXperience.Reporting", System.Diagnostics.SourceLevels.Error).TraceData(System.Diagnostics.TraceEventType.Error, 0, e); }
		// An object is named by its saved Name, else by its type.
		static string NameOf(XElement element, object obj) { return (string)element.Attribute("Name") ?? obj.GetType().Name; }
		static object Create(XElement element, string owner) {
			var type = Type.GetType((string)element.Attribute("ControlType") ?? string.Empty, false) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(((string)element.Attribute("ControlType") ?? string.Empty).Split(',')[0], false)).FirstOrDefault(t => t != null);
			if(type == null) Trace(new TypeLoadException(string.Format("The type \"{0}\" of {1} in {2} can't be found.", (string)element.Attribute("ControlType"), (string)element.Attribute("Name") ?? element.Name.LocalName, owner)));
			if(type == null || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
			return Activator.CreateInstance(type);
		}
		static void Add(object collection, object item) {
			var add = collection.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name == "Add" && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(item));
			if(add != null) add.Invoke(collection, new[] { item });
			else (collection as IList)?.Add(item);
		}
		public void ResolveReferences(IEnumerable<object> roots) {
			var named = new Dictionary<string, object>();
			Action<object> collect = null;
			var seen = new HashSet<object>();
			collect = o => {
				if(o == null || !seen.Add(o)) return;
				var n = TypeDescriptor.GetProperties(o)["Name"]?.GetValue(o) as string ?? (o as IComponent)?.Site?.Name;
				if(!string.IsNullOrEmpty(n) && !named.ContainsKey(n)) named[n] = o;
				if(o is XtraReportBase) foreach(Band b in ((XtraReportBase)o).Bands) collect(b);
				if(o is Band) foreach(SubBand b in ((Band)o).SubBands) collect(b);
				if(o is XRControl) foreach(XRControl c in ((XRControl)o).Controls) collect(c);
				var report = o as XtraReport;
				if(report != null) {
					foreach(var x in report.CrossBandControls) collect(x);
					foreach(var x in report.StyleSheet) collect(x);
					foreach(var x in report.FormattingRuleSheet) collect(x);
					foreach(var x in report.Parameters) collect(x);
					foreach(var x in report.CalculatedFields) collect(x);
					foreach(var x in report.ComponentStorage) collect(x);
				}
			};
			foreach(var r in roots) collect(r);
			foreach(var f in fixups) { object value; if(named.TryGetValue(f.Item3, out value) && f.Item2.PropertyType.IsInstanceOfType(value)) f.Item2.SetValue(f.Item1, value); }
		}
	}

	public class RootXmlObject : DevExpress.XtraReports.Native.IExtensionsProvider {
		readonly Dictionary<string, string> extensions = new Dictionary<string, string>();
		public RootXmlObject() { }
		public RootXmlObject(IEnumerable<IComponent> controls) { Controls.AddRange(controls); }
		public List<IComponent> Controls { get; } = new List<IComponent>();
		IDictionary<string, string> DevExpress.XtraReports.Native.IExtensionsProvider.Extensions { get { return extensions; } }
	}
	public class XRControlXmlSerializer : DevExpress.Utils.Serializing.XmlXtraSerializer {
		public virtual void SerializeRootObject(object root, Stream stream) { SerializeObject(root, stream, string.Empty); }
		static LayoutSerializer CreateSerializer(object obj) {
			var serializer = new LayoutSerializer();
			var provider = obj as DevExpress.XtraReports.Native.IExtensionsProvider;
			string name;
			DevExpress.XtraReports.Native.IDataSerializer data;
			if(provider != null && provider.Extensions.TryGetValue("DataSerializationExtension", out name) && DevExpress.XtraReports.Native.SerializationService.TryGetSerializer(name, out data)) {
				serializer.DataSerializer = data;
				serializer.ExtensionProvider = provider;
			}
			return serializer;
		}
		/// <summary>
		/// The appName argument is ignored in this stub, and the root element is always named Root.
		/// DevExpress's XmlXtraSerializer instead writes the application name as an attribute of
		/// its root element.
		/// </summary>
		public override void SerializeObject(object obj, Stream stream, string appName) {
			var serializer = CreateSerializer(obj);
			var element = obj is RootXmlObject ? new XElement("Root", ((RootXmlObject)obj).Controls.Select(x => serializer.Write(x, "Item"))) : serializer.Write(obj, "Root");
			element.Save(stream);
		}
		public override void DeserializeObject(object obj, Stream stream, string appName) {
			var serializer = CreateSerializer(obj);
			var element = XElement.Load(stream);
			var root = obj as RootXmlObject;
			if(root == null) { serializer.Read(element, obj); serializer.ResolveReferences(new[] { obj }); return; }
			foreach(var item in element.Elements("Item")) { var created = LayoutStorage.CreateItem(item); if(created is IComponent) { serializer.Read(item, created); root.Controls.Add((IComponent)created); } }
			serializer.ResolveReferences(root.Controls);
		}
	}
	internal static class LayoutStorage {
		internal static object CreateItem(XElement element) {
			var name = (string)element.Attribute("ControlType") ?? string.Empty;
			var type = Type.GetType(name, false) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name.Split(',')[0], false)).FirstOrDefault(t => t != null);
			return type == null || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null ? null : Activator.CreateInstance(type);
		}
		internal static void Save(XtraReport report, Stream stream) { new LayoutSerializer().Write(report, "XtraReportsLayoutSerializer").Save(stream); }
		internal static XtraReport Load(Stream stream) {
			var element = XElement.Load(stream);
			return Load(element, CreateItem(element) as XtraReport ?? new XtraReport());
		}
		internal static XtraReport Load(XElement element, XtraReport report) {
			var serializer = new LayoutSerializer();
			report.BeginInit();
			try { serializer.Read(element, report); serializer.ResolveReferences(new object[] { report }); }
			finally { report.EndInit(); }
			return report;
		}
	}
}
