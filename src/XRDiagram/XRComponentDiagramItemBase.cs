/*
 * Presents a non-visual report component as a diagram item whose ControlName stays in step with
 * the component's design site name. A one-way-to-source binding writes ControlName edits into the
 * site's name, and the site's NameOwner callback writes its renames back into ControlName.
 * Attaching and detaching the item adds the site to or removes it from the designer host. Deletion
 * selects the item and then runs the designer's delete command.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Core.Native;
using System.ComponentModel.Design;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.Localization;
using System.ComponentModel;
using DevExpress.Xpf.Reports.UserDesigner.Native.Descriptors;
using DevExpress.Mvvm.UI.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class XRComponentDiagramItemBase : XRObjectDiagramItem, IReportExplorerItem, IXRComponentDiagramItem {
		public static readonly DependencyProperty ControlNameProperty;
		/// <summary>
		/// The default name is empty, and every change raises PropertyChanged for ControlName so
		/// bound listeners refresh.
		/// </summary>
		static XRComponentDiagramItemBase() {
			DependencyPropertyRegistrator<XRComponentDiagramItemBase>.New()
				.Register(d => d.ControlName, out ControlNameProperty, "", d => { d.RaisePropertyChanged(() => d.ControlName); });
		}
		[ParenthesizePropertyName(true), DisplayName("Name"), SRCategory(ReportStringId.Design)]
		public string ControlName {
			get { return (string)GetValue(ControlNameProperty); }
			set { SetValue(ControlNameProperty, value); }
		}
		// A component without a name (a control a toolbox tool creates, or a loaded band that had none) gets the host's
		// next free one as it joins the host: references to it (a cross-band control's bands) are copied by that name.
		protected override void OnAttachItem() {
			if(string.IsNullOrEmpty(XRObject.Site.Name))
				XRObject.AssignName(Report.DesignerHost);
			DesignSite.OnAddToDesignerHost();
		}
		protected override void OnDetachItem() {
			DesignSite.OnRemoveFromDesignerHost();
		}
		protected DesignSite DesignSite {
			// The cast expects the component's site to be a DesignSite, and any other site type
			// throws here. A missing site gives null, which InitializeCore rejects.
			get { return (DesignSite)XRObject.Site; }
		}
		public virtual bool HasDataBindings { get { return false; } }
		string IReportExplorerItem.TypeString {
			get { return XRObject.GetDisplayName(); }
		}
		void IReportExplorerItem.Delete() {
			XRDiagramControl diagram = GetDiagram(this);
			// The delete command runs with no parameter, so selecting this item first makes it the
			// target. If no designer is found, the item is only selected.
			diagram.SelectItem(this);
			ReportDesigner reportDesigner = ReportDesigner.GetDesigner(diagram);
			if(reportDesigner != null) {
				ICommand deleteCommand = reportDesigner.ActualCommands.DeleteCommand;
				if(deleteCommand.CanExecute(null))
					deleteCommand.Execute(null);
			}
		}
		public IComponent XRObject {
			get { return (IComponent)base.XRObject; }
		}
		public XtraReportDiagramItem Report {
			get { return (XtraReportDiagramItem)ModelOwner; }
		}
		public virtual ImageSource Icon {
			get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/Component"); }
		}
		protected override void InitializeCore() {
			base.InitializeCore();
			if(DesignSite == null)
				throw new InvalidOperationException();
			// The site calls this delegate to push a rename back into ControlName.
			DesignSite.NameOwner = x => ControlName = x;
			// The name is read before binding because a OneWayToSource binding writes the target's
			// current value, which is still the empty default, into Site.Name when it is set up.
			// Reassigning restores the saved name and sends it back through the binding.
			var name = XRObject.Site.Name;
			SetBinding(ControlNameProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.Site.Name)) { Source = XRObject.Site, Mode = BindingMode.OneWayToSource });
			ControlName = name;
		}
		protected override void InitializeXRObjectIfNeeded() {
			base.InitializeXRObjectIfNeeded();
			DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions.DesignSite.EnableDesignMode(XRObject, Report.Factory.IsNew(XRObject), Report.DesignerHost);
		}
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			var result = base.GetEditableProperties();
			// Wrapping the ControlName dependency property means edits to this Name entry go
			// through the binding to the site.
			var nameProperty = new NamePropertyDescriptor(DependencyPropertyDescriptor.FromProperty(ControlNameProperty, typeof(XRComponentDiagramItemBase)));
			return result.InjectProperty(nameProperty, true);
		}
	}
}
