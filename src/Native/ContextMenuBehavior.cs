/*
 * On right-button release over a row, ContextMenuBehavior builds a popup from the row's context
 * menu template, merges in the designer's customization actions filtered by the menu's name, and
 * shows it at the mouse. The behavior's data context is pushed into the menu's content elements,
 * recursing into sub-items, and cleared again when the menu closes. ContextMenuTemplateFinder
 * resolves templates either by walking a component type's base classes or by the kind of a field
 * list node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native;
using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Utils;
using DevExpress.Xpf.Utils.Themes;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Mvvm.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ContextMenuBehavior : Behavior<RowControl> {
		public static readonly DependencyProperty DataContextProperty;
		static ContextMenuBehavior() {
			var dPRegistrator = DependencyPropertyRegistrator<ContextMenuBehavior>.New();
			dPRegistrator.Register(d => d.DataContext, out DataContextProperty, null, FrameworkPropertyMetadataOptions.Inherits);
		}
		public XRDiagramContextMenuItemsData DataContext {
			get { return (XRDiagramContextMenuItemsData)GetValue(DataContextProperty); }
			set { SetValue(DataContextProperty, value); }
		}
		protected override void OnAttached() {
			AssociatedObject.PreviewMouseRightButtonUp += OnPreviewMouseRightButtonUp;
			base.OnAttached();
		}
		protected override void OnDetaching() {
			AssociatedObject.PreviewMouseRightButtonUp -= OnPreviewMouseRightButtonUp;
			base.OnDetaching();
		}
		private void OnPreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e) {
			PopupMenu popupMenu = CreatePopupMenu();
			// CreatePopupMenu returns null when the template yields no PopupMenu, and Do then
			// skips subscribing and showing.
			popupMenu.Do(x => {
				x.Closed += OnContextMenuClosed;
				x.ShowPopup(AssociatedObject);
			});
		}
		private PopupMenu CreatePopupMenu() {
			var template = ReportExplorerHelper.GetContextMenuTemplate(AssociatedObject);
			var popupMenu = XamlTemplateHelper.CreateObjectFromTemplate<PopupMenu>(template);
			if(popupMenu == null)
				return null;
			// Every template item must implement IBarManagerControllerAction or the cast throws;
			// ToList takes a snapshot because Items is cleared below while the lazy concatenation
			// is still enumerated afterwards.
			var actions = popupMenu.Items.Cast<IBarManagerControllerAction>().ToList();
			// The concatenation is lazy, so the designer's customization actions are read again
			// each time it is enumerated.
			var customizationActions = actions.Concat(ContextMenuCustomizationHelper.GetCustomizationActions(DataContext.Diagram, popupMenu.Name));
			popupMenu.Items.Clear();
			// The template-built menu is replaced by a DiagramMenu whose items come from the
			// merged actions.
			popupMenu = new DiagramMenu(() => customizationActions);
			BarNameScope.SetIsScopeOwner(popupMenu, true);
			// Only actions that are FrameworkContentElement instances receive the data context.
			SetDataContext(customizationActions.OfType<FrameworkContentElement>(), DataContext);
			popupMenu.PlacementTarget = AssociatedObject;
			popupMenu.Placement = PlacementMode.Mouse;
			return popupMenu;
		}
		/// <summary>
		/// A new menu is built for every right click, so the handler is detached here, item data
		/// contexts are cleared and the links are removed.
		/// </summary>
		private void OnContextMenuClosed(object sender, EventArgs e) {
			PopupMenu popupMenu = (PopupMenu)sender;
			popupMenu.Closed -= OnContextMenuClosed;
			SetDataContext(popupMenu.Items.OfType<BarItem>(), null);
			SetDataContext(popupMenu.ItemLinks, null);
			popupMenu.ItemLinks.Clear();
		}
		/// <summary>
		/// Recurses into BarSubItem children at any depth; their items must be BarItem or the cast
		/// throws.
		/// </summary>
		private void SetDataContext(IEnumerable<FrameworkContentElement> items, object dataContext) {
			foreach(FrameworkContentElement item in items) {
				item.DataContext = dataContext;
				BarSubItem subItem = item as BarSubItem;
				if(subItem != null) {
					SetDataContext(subItem.Items.Cast<BarItem>(), dataContext);
				}
			}
		}
	}
	public static class ContextMenuCustomizationHelper {
		/// <summary>
		/// An action is yielded when it is not a DependencyObject, has a null or empty container
		/// name, or has a container name exactly equal to containerName; for example, an action
		/// with container name "X" appears only in a menu named "X". With no designer found,
		/// nothing is yielded.
		/// </summary>
		public static IEnumerable<IBarManagerControllerAction> GetCustomizationActions(XRDiagramControl diagram, string containerName) {
			ReportDesigner designer = ReportDesigner.GetDesigner(diagram);
			var actions = designer.With(x => x.ContextMenuCustomizationActions.OfType<IBarManagerControllerAction>()) ?? Enumerable.Empty<IBarManagerControllerAction>();
			foreach(IBarManagerControllerAction action in actions) {
				var dOAction = action as DependencyObject;
				string actionContainerName = dOAction == null ? null : CollectionAction.GetContainerName(dOAction);
				if(dOAction == null)
					yield return action;
				else if(String.IsNullOrEmpty(actionContainerName))
					yield return action;
				else if(actionContainerName == containerName)
					yield return action;
			}
		}
		/// <summary>
		/// Returns null when the item has no context menu template.
		/// </summary>
		internal static PopupMenu GetPopupMenu(DiagramItem item) {
			return XRDiagramItemBase.GetContextMenuTemplate(item).With(x => XamlTemplateHelper.CreateObjectFromTemplate<PopupMenu>(x));
		}
	}
	internal static class ContextMenuTemplateFinder {
		/// <summary>
		/// Walks from the given type up through its base classes and returns the first template
		/// keyed by one of them, so a subclass without its own template uses its nearest
		/// ancestor's. If none is found and the type has an interface named IComponent, the
		/// IComponent template is fetched with FindResource, which throws when it is missing.
		/// </summary>
		public static DataTemplate FindByComponentType(Type type) {
			FrameworkElement resourceResolver = new FrameworkElement();
			for(Type currentType = type; currentType != null; currentType = currentType.BaseType) {
				var template = resourceResolver.TryFindResource(new ContextMenuTemplateKeyExtension(currentType));
				if(template != null)
					return (DataTemplate)template;
			}
			if(type.GetInterface("IComponent") != null)
				return (DataTemplate)resourceResolver.FindResource(new ContextMenuTemplateKeyExtension(typeof(System.ComponentModel.IComponent)));
			return null;
		}
		/// <summary>
		/// Tries a template keyed by the node's TypeSpecifics and parameter flag, then in order the
		/// default calculated field, default parameter, data source component and default field
		/// templates.
		/// </summary>
		public static DataTemplate FindByFieldListNode(FieldList.FieldListNodeBase node) {
			FrameworkElement resourceResolver = new FrameworkElement();
			var template = resourceResolver.TryFindResource(new Themes.ReportDesignerFieldListThemeKeyExtension { ResourceKey = node.TypeSpecifics, IsParameter = node.IsParameterNode() });
			if(template != null)
				return (DataTemplate)template;
			if(node.IsCalculatedFieldNode())
				return (DataTemplate)resourceResolver.TryFindResource(new Themes.ReportDesignerThemeKeyExtension { ResourceKey = Themes.ReportDesignerThemeKeys.DefaultCalculatedFieldContextMenuTemplate });
			if(node.IsParameterNode())
				return (DataTemplate)resourceResolver.TryFindResource(new Themes.ReportDesignerThemeKeyExtension { ResourceKey = Themes.ReportDesignerThemeKeys.DefaultParameterFieldContextMenuTemplate });
			if(node.IsDataSourceNode)
				return FindByComponentType(node.DataSource.GetType());
			return (DataTemplate)resourceResolver.TryFindResource(new Themes.ReportDesignerThemeKeyExtension { ResourceKey = Themes.ReportDesignerThemeKeys.DefaultFieldContextMenuTemplate });
		}
	}
}
