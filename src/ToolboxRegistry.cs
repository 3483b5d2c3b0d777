/*
 * Builds the designer's toolbox. Each instance registers a fixed set of built-in report controls
 * as tools bound to one diagram, then raises a static event so handlers can add more tools through
 * the factory interface. Items are kept per control type, so a later registration of the same type
 * replaces the earlier one. The toolbox reads the items back as the dictionary's values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Windows;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Reports.UserDesigner.Toolbox;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Native;

using Size = System.Windows.Size;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Diagram.Core;
using ImageSource = System.Windows.Media.ImageSource;
using XRDiagramControl = DevExpress.Xpf.Reports.UserDesigner.XRDiagram.XRDiagramControl;
using XRTableOfContentsTool = DevExpress.Xpf.Reports.UserDesigner.XRDiagram.XRTableOfContentsTool;
using DevExpress.Xpf.Reports.UserDesigner.Extensions;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner {
	public class ToolboxRegistry : IToolBoxItemFactory {
		/// <summary>
		/// Static, so a handler attached once is raised for every registry built afterward. It is
		/// raised from the constructor, so it must be subscribed before the registry is created.
		/// Handlers receive this registry as the factory.
		/// </summary>
		public static event EventHandler<RegisterToolboxItemsEventArgs> RegisterToolboxItems;
		private readonly Locker locker = new Locker();
		/// <summary>
		/// Keyed by control type. Registering a type that is already present overwrites its tool,
		/// which keeps one toolbox entry per type.
		/// </summary>
		private readonly Dictionary<System.Type, ToolViewModel> registeredItems = new Dictionary<System.Type, ToolViewModel>();
		/// <summary>
		/// The icon path is built from the type's short name; for example, XRLabel gives
		/// "Toolbox32x32/XRLabel".
		/// </summary>
		private readonly Func<System.Type, ImageSource> getDefaultIcon = x =>
			ReportDesignerImageLoader.GetImageSource(string.Format("Toolbox32x32/{0}", x.Name));
		private readonly XRDiagramControl diagram;
		public ToolboxRegistry(XRDiagramControl diagram) {
			this.diagram = diagram;
			// The diagram must be assigned before this call, since every tool built during
			// registration captures it.
			RegisterItems();
		}
		private void RegisterItems() {
			// Some tools are built from the diagram alone. Others also get a fixed size, or a
			// function that computes the size from the diagram.
			Register<XRLabel>(new XRControlTool<XRLabel>(diagram), getDefaultIcon(typeof(XRLabel)));
			Register<XRCheckBox>(new XRControlTool<XRCheckBox>(diagram), getDefaultIcon(typeof(XRCheckBox)));
			Register<XRRichText>(new XRControlTool<XRRichText>(diagram), getDefaultIcon(typeof(XRRichText)));
			Register<XRPictureBox>(new XRControlTool<XRPictureBox>(diagram), getDefaultIcon(typeof(XRPictureBox)));
			Register<XRPanel>(new XRControlTool<XRPanel>(diagram, XRDefaults<XRPanel>.Size), getDefaultIcon(typeof(XRPanel)));
			Register<XRTable>(new XRControlTool<XRTable>(diagram, XRDefaults<XRTableOfContents>.GetBandWidthSize), getDefaultIcon(typeof(XRTable)));
			// Sizes given as System.Drawing values are converted with BoundsConverter at the
			// inches Dpi into the size type the tool takes.
			Register<XRCharacterComb>(new XRControlTool<XRCharacterComb>(diagram, BoundsConverter.ToSize(DefaultSizes.CharacterComb, MeasureUnits.Inches.Dpi)), getDefaultIcon(typeof(XRCharacterComb)));
			Register<XRLine>(new XRControlTool<XRLine>(diagram), getDefaultIcon(typeof(XRLine)));
			Register<XRShape>(new XRControlTool<XRShape>(diagram), getDefaultIcon(typeof(XRShape)));
			Register<XRBarCode>(new XRControlTool<XRBarCode>(diagram), getDefaultIcon(typeof(XRBarCode)));
			Register<XRChart>(new XRControlTool<XRChart>(diagram, new Size(200, 150)), getDefaultIcon(typeof(XRChart)));
			Register<XRGauge>(new XRControlTool<XRGauge>(diagram, XRDefaults<XRGauge>.Size), getDefaultIcon(typeof(XRGauge)));
			Register<XRSparkline>(new XRControlTool<XRSparkline>(diagram, XRDefaults<XRSparkline>.Size), getDefaultIcon(typeof(XRSparkline)));
			Register<XRPivotGrid>(new XRControlTool<XRPivotGrid>(diagram, XRDefaults<XRPivotGrid>.Size), getDefaultIcon(typeof(XRPivotGrid)));
			Register<XRSubreport>(new XRControlTool<XRSubreport>(diagram, XRDefaults<XRSubreport>.Size), getDefaultIcon(typeof(XRSubreport)));
			Register<XRTableOfContents>(new XRTableOfContentsTool(diagram, XRDefaults<XRTableOfContents>.GetBandWidthSize), getDefaultIcon(typeof(XRTableOfContents)));
			Register<XRPageInfo>(new XRControlTool<XRPageInfo>(diagram, XRDefaults<XRPageInfo>.Size), getDefaultIcon(typeof(XRPageInfo)));
			Register<XRPageBreak>(new XRControlTool<XRPageBreak>(diagram, p => XRTableOfContentsTool.GetDefaultSize(p)), getDefaultIcon(typeof(XRPageBreak)));
			Register<XRCrossBandLine>(new XRControlTool<XRCrossBandLine>(diagram, BoundsConverter.ToSize(new System.Drawing.SizeF(9f, 31f), MeasureUnits.Inches.Dpi)), getDefaultIcon(typeof(XRCrossBandLine)));
			Register<XRCrossBandBox>(new XRControlTool<XRCrossBandBox>(diagram, BoundsConverter.ToSize(new System.Drawing.SizeF(50f, 50f), MeasureUnits.Inches.Dpi)), getDefaultIcon(typeof(XRCrossBandBox)));
			// Handlers run after the built-ins are in place. Because the dictionary overwrites, a
			// handler that registers a built-in type replaces that built-in's tool.
			RegisterToolboxItems.Do(x => x(this, new RegisterToolboxItemsEventArgs(this)));
		}
		/// <summary>
		/// Returns the dictionary's live values view, not a copy, and its order is not guaranteed.
		/// </summary>
		public IEnumerable<ToolViewModel> GetToolBoxItems() {
			return registeredItems.Values;
		}
		/// <summary>
		/// Stores or replaces the entry for T inside the lock.
		/// </summary>
		private void Register<T>(XRControlTool<T> tool, ImageSource icon)
			where T : XRControl, new() {
			locker.DoLockedAction(() => {
				registeredItems[typeof(T)] = new ToolViewModel(tool, icon);
			});
		}
		/// <summary>
		/// Used by event handlers: wraps the given size in a new tool bound to this diagram and
		/// stores it through the private Register, whose own locked step runs inside this one.
		/// </summary>
		void IToolBoxItemFactory.Register<T>(ImageSource icon, System.Windows.Size size) {
			locker.DoLockedAction(() => {
				var tool = new XRControlTool<T>(diagram, size);
				Register(tool, icon);
			});
		}
		/// <summary>
		/// Same as the size overload, except the tool receives a function that computes its default
		/// size from the diagram.
		/// </summary>
		void IToolBoxItemFactory.Register<T>(ImageSource icon, Func<XRDiagramControl, Size> getDefaultSizeFunc) {
			locker.DoLockedAction(() => {
				var tool = new XRControlTool<T>(diagram, getDefaultSizeFunc);
				Register(tool, icon);
			});
		}
	}
	/// <summary>
	/// Carries the registry to RegisterToolboxItems handlers. Factory is set once, in the
	/// constructor.
	/// </summary>
	public class RegisterToolboxItemsEventArgs : EventArgs {
		public IToolBoxItemFactory Factory { get; private set; }
		public RegisterToolboxItemsEventArgs(IToolBoxItemFactory factory) {
			Factory = factory;
		}
	}
}
