/*
 * Writes a set of designer components to an XML stream and reads them back. Both directions
 * register a ReportDesignerDataSerializer under the name that the root object's data serialization
 * extension points to, so the components it accepts are written and read as name references
 * instead of full objects. Writing fills that serializer's cache with the bands, formatting rules
 * and data sources the given controls point to. Reading resolves the references against the
 * components of the given designer host. The shared XRControlXmlSerializer does the XML work in
 * both directions.
 */
using DevExpress.Data;
using DevExpress.Mvvm.Native;
using DevExpress.Utils.Serializing;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Serialization;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions {
    public static class XRSerializationHelper {
        private static readonly XRControlXmlSerializer serializer = new XRControlXmlSerializer();
        public static void SerializeControl(IEnumerable<IComponent> components, Stream stream) {
            // The host is null here because writing a reference needs only the component's site
            // name; only Deserialize uses the host.
            var componentsDataSerializer = new ReportDesignerDataSerializer(null);
            SerializationService.RegisterSerializer("ComponentsDataSerializer", componentsDataSerializer);
            var root = new RootXmlObject();
            ((IExtensionsProvider)root).Extensions["DataSerializationExtension"] = "ComponentsDataSerializer";
            components.ForEach(x => root.Controls.Add(x));
            // The bands at either end of a cross-band control, and the target bands of label
            // sorting, are cached so they are written as references by site name rather than as
            // copies.
            components.OfType<XRCrossBandControl>().ForEach(x => componentsDataSerializer.AddComponents(new[] { x.StartBand, x.EndBand }));
            components.OfType<XRLabel>().Where(x => x.InteractiveSorting.TargetBand != null).ForEach(x => componentsDataSerializer.AddComponents(new[] { x.InteractiveSorting.TargetBand }));
            // The as cast yields null for components that aren't XRControls, such as parameters,
            // and Do then skips them.
            foreach (var control in components)
                (control as XRControl).Do(x => componentsDataSerializer.AddComponents(x.FormattingRules));
            // Only data sources that are themselves components are cached; OfType drops every
            // other data source object.
            CollectDataContainers(components).Select(x => x.DataSource).OfType<IComponent>().ForEach(x => componentsDataSerializer.AddComponents(new[] { x }));
            // The write runs inside DesignSite.DoWithRuntimeProperties, which receives the
            // components being written.
            DesignSite.DoWithRuntimeProperties(components, x => serializer.SerializeRootObject(root, stream));
        }
        /// <summary>
        /// Lazily yields each component that is an IDataContainer, plus the lookup settings of any
        /// parameter that uses dynamic list lookup, so their data sources can be cached as
        /// references too.
        /// </summary>
        private static IEnumerable<IDataContainerBase> CollectDataContainers(IEnumerable<IComponent> xrControls) {
            foreach (var control in xrControls) {
                var dataContainer = control as IDataContainer;
                if (dataContainer != null)
                    yield return dataContainer;
                var parameter = control as DevExpress.XtraReports.Parameters.Parameter;
                if (parameter != null && parameter.LookUpSettings is DevExpress.XtraReports.Parameters.DynamicListLookUpSettings)
                    yield return parameter.LookUpSettings;
            }
        }
        public static IEnumerable<IComponent> DeserializeControl(Stream stream, IDesignerHost designerHost) {
            // The host is required because Deserialize looks up referenced components in its
            // container.
            DevExpress.Utils.Guard.ArgumentNotNull(designerHost, "designerHost");
            var componentsDataSerializer = new ReportDesignerDataSerializer(designerHost);
            SerializationService.RegisterSerializer("ComponentsDataSerializer", componentsDataSerializer);
            var root = new RootXmlObject();
            ((IExtensionsProvider)root).Extensions["DataSerializationExtension"] = "ComponentsDataSerializer";
            // References are resolved during this call, so the components they name must already
            // be in the host's container; a name with no match resolves to null.
            serializer.DeserializeObject(root, stream, string.Empty);
            foreach (IComponent item in root.Controls)
                (item as XRControl).Do(x => x.OnReportEndDeserializing());
            return root.Controls;
        }
        /// <summary>
        /// Turns cached components into marker strings made of a fixed prefix plus the site name,
        /// and turns them back. Writing a component named label1 produces the prefix followed by
        /// label1; reading strips the prefix and returns the first container component whose site
        /// name is label1.
        /// </summary>
        class ReportDesignerDataSerializer : IDataSerializer {
            public const string Name = "ComponentsDataSerializer";
            const string guidID = "{113AB833-1A53-4768-B621-43C901AA85CF}";
            readonly IDesignerHost designerHost;
            List<IComponent> componentsCache = new List<IComponent>();
            public ReportDesignerDataSerializer(IDesignerHost designerHost) {
                this.designerHost = designerHost;
            }
            public void AddComponents(IEnumerable<IComponent> components) {
                componentsCache.AddRange(components);
            }
            protected virtual bool CanSerialize(IComponent component, object extensionProvider) {
                // A null component, or one that was never passed to AddComponents, is refused.
                return component != null && componentsCache.Contains(component);
            }
            protected virtual string Serialize(IComponent component, object extensionProvider) {
                // Requires a sited component, since the site name is what identifies it on the way
                // back.
                var value = guidID + component.Site.Name;
                // A component cached once is written as a reference only the first time;
                // List.Remove drops a single occurrence, so a component added twice passes
                // CanSerialize twice.
                componentsCache.Remove(component);
                return value;
            }
            protected virtual bool CanDeserialize(string value, string typeName, object extensionProvider) {
                return value != null && value.StartsWith(guidID);
            }
            protected virtual IComponent Deserialize(string value, string typeName, object extensionProvider) {
                // Replace removes every occurrence of the prefix, not just the leading one.
                string componentName = value.Replace(guidID, "");
                return designerHost.Container.Components.Cast<IComponent>().FirstOrDefault(x => x.Site.Name == componentName);
            }
            /// <summary>
            /// The explicit interface members forward to the protected virtual ones, so overriding
            /// those changes what the serialization service sees.
            /// </summary>
            bool IDataSerializer.CanDeserialize(string value, string typeName, object extensionProvider) {
                return CanDeserialize(value, typeName, extensionProvider);
            }
            bool IDataSerializer.CanSerialize(object data, object extensionProvider) {
                return CanSerialize(data as IComponent, extensionProvider);
            }
            object IDataSerializer.Deserialize(string value, string typeName, object extensionProvider) {
                return Deserialize(value, typeName, extensionProvider);
            }
            string IDataSerializer.Serialize(object data, object extensionProvider) {
                return Serialize(data as IComponent, extensionProvider);
            }
        }
    }
}
