/*
 * Declares contracts shared across the designer: two small enums, interfaces for collections whose
 * notifications can be switched off, reset, locked or mapped, a hierarchy view owner that raises
 * an event whenever its root or templates change, image regions drawn through a renderer, an
 * object tracker that reports property changes, a view that opens, activates and destroys designer
 * documents, and a two-way property converter. Only signatures appear here, so no call order or
 * shared state is set.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	internal interface ICollectionWithStorage {
		bool AllowNotifications { get; set; }
		void Reset();
	}

	public enum ChartToolTip {
		None,
		Annotation,
		Diagram3D
	}
	public enum ChartRepository {
		PaletteRepository,
		IndicatorsPaletteRepository
	}

	internal interface IHierarchyCollectionViewSourceNodeOwner {
		HierarchyCollectionViewSource Root { get; }
		event EventHandler RootChanged;
		DataTemplate ItemTemplate { get; }
		event EventHandler ItemTemplateChanged;
		DataTemplateSelector ItemTemplateSelector { get; }
		event EventHandler ItemTemplateSelectorChanged;
	}

	public interface INativeImageRegion {
		INativeImageRegionRenderer Renderer { get; }
		Rect LogicBounds { get; }
		bool Visible { get; }
	}

	public interface INativeImageRegionRenderer {
		/// <summary>
		/// The renderer receives a System.Drawing.Graphics, so drawing goes through GDI+. The
		/// invalidated area and the viewport arrive as WPF Rect values in doubles, together with
		/// the zoom factor.
		/// </summary>
		void Render(System.Drawing.Graphics graphics, Rect invalidateRect, Rect viewPort, double zoomFactor);
	}


	internal interface ILockableCollection {
		void Lock(int lockedCount);
		void Unlock();
	}

	public interface IObjectTracker {
		object Object { get; }

		event PropertyChangedEventHandler ObjectPropertyChanged;
	}

	internal interface IMappedContainer {
		ICollectionWithStorage Collection { get; }
		DevExpress.Mvvm.Native.IMappedList MappedList { get; }
	}

	public interface IReportDesignerView {
		void AttachReportDesigner(ReportDesigner designer);
		void ShowWindow(FrameworkElement owner);
		void OpenDocument(ReportDesignerDocument document, Action<ReportDesignerDocument> onDocumentOpened);
		void DestroyDocument(ReportDesignerDocument document);
		void ActivateDocument(ReportDesignerDocument document);
	}

	/// <summary>
	/// Convert and ConvertBack both receive the owning object, so a conversion can depend on the
	/// owner as well as on the value.
	/// </summary>
	public interface IXRPropertyConverter {
		object Convert(object value, object owner);
		object ConvertBack(object value, object owner);
		Type VirtualPropertyType { get; }
		Type PropertyType { get; }
	}
}
