/*
 * Collects the diagram models of every control nested under a report's bands that take part in
 * property synchronization, so a caller such as DetailReportBandDiagramItem.Sync can sync them all
 * in one pass.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using System.Windows;
	using DevExpress.Diagram.Core.Native.Types;
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.GeometryAdorners;
	using DevExpress.Diagram.Core.Layout.Native;
	using System.Collections;
	using System.Windows.Data.Native;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Data;
	using DevExpress.Mvvm.Native;
	using AppClipboard;
	using ClipboardFormatBinding;
	using DevExpress.Diagram.Core.Native.Geometry;
	using DevExpress.Mvvm;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Reports.UserDesigner.Native.Clipboard;
	using DevExpress.Mvvm.NativeInterfaces;
	using PersistentRepository = DevExpress.Utils.Serializing.PersistentRepository;
	using SerializationInfoEventArgs = DevExpress.Utils.Serializing.SerializationInfoEventArgs;
	using MetadataItemRepresentation = DevExpress.XtraReports.Native.SerializationExtensions.MetadataItemRepresentation;
	using IdentifierReference = DevExpress.XtraReports.Native.SerializationExtensions.IdentifierReference;
	using PropertiesRepository = DevExpress.XtraReports.Native.SerializationExtensions.PropertiesRepository;
	using IdentifiableJsonDeserializationContext = DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native.SerializationExtensions.IdentifiableJsonDeserializationContext;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native.SerializationExtensions;
	using DevExpress.XtraPrinting;
	using DevExpress.XtraReports.Parameters;
	using DevExpress.XtraReports.UI;
	using System.Linq.Expressions;
	using DevExpress.XtraReports.Native;

	static class XtraReportBaseExtesions {
		/// <summary>
		/// Walks reportBase.Bands with NestedComponentEnumerator, casts each component to XRControl
		/// and maps it to its model through factory.GetModel. Only models implementing
		/// ISupportSyncProperties are kept, so null models and models without that interface are
		/// dropped silently. The sequence is lazy: the walk runs only when the caller enumerates
		/// it, and Cast throws at that point if a nested component is not an XRControl.
		/// </summary>
		public static IEnumerable<ISupportSyncProperties> EnumerateSupportSyncProperties(this XtraReportBase reportBase, XRControlModelFactory factory) {
			return new NestedComponentEnumerator(reportBase.Bands).Cast<XRControl>().Select(factory.GetModel).OfType<ISupportSyncProperties>();
		}
	}
}
