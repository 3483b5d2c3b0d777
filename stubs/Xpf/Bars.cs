// Plain stand-in for the framework's types (DevExpress.Xpf.Bars, DevExpress.Xpf.Ribbon), written from the library's calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace DevExpress.Xpf.Bars {
    public interface IBarManagerControllerAction { }
    public class BarItemLink : FrameworkContentElement { }
    public class BarItemLinkCollection : ObservableCollection<BarItemLink> { }
    public class BarItemCollection : ObservableCollection<IBarManagerControllerAction> { }
    public interface ILinksHolder { BarItemCollection Items { get; } BarItemLinkCollection ItemLinks { get; } }
    public class BarItem : FrameworkContentElement, IBarManagerControllerAction {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(BarItem), new PropertyMetadata(null));
        public static readonly DependencyProperty GlyphProperty = DependencyProperty.Register("Glyph", typeof(ImageSource), typeof(BarItem), new PropertyMetadata(null));
        public static readonly DependencyProperty LargeGlyphProperty = DependencyProperty.Register("LargeGlyph", typeof(ImageSource), typeof(BarItem), new PropertyMetadata(null));
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(BarItem), new PropertyMetadata(null));
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(BarItem), new PropertyMetadata(null));
        public object Content { get { return GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }
        public ImageSource Glyph { get { return (ImageSource)GetValue(GlyphProperty); } set { SetValue(GlyphProperty, value); } }
        public ImageSource LargeGlyph { get { return (ImageSource)GetValue(LargeGlyphProperty); } set { SetValue(LargeGlyphProperty, value); } }
        public ICommand Command { get { return (ICommand)GetValue(CommandProperty); } set { SetValue(CommandProperty, value); } }
        public object CommandParameter { get { return GetValue(CommandParameterProperty); } set { SetValue(CommandParameterProperty, value); } }
    }
    public class BarButtonItem : BarItem { }
    public class BarItemSeparator : BarItem { }
    public class BarSubItem : BarItem, ILinksHolder {
        // The sub-items are logical children, so they take the menu's data context.
        public BarSubItem() { Items.CollectionChanged += (s, e) => { foreach(var item in e.NewItems ?? new object[0]) AddLogicalChild(item); }; }
        public BarItemCollection Items { get; } = new BarItemCollection();
        /// <summary>
        /// ItemLinks stays empty in this stub however many items are added, unlike DevExpress,
        /// where each item added to Items gets a link here.
        /// </summary>
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        // The bar items of the source become the sub-item's items.
        public static readonly DependencyProperty ItemLinksSourceProperty = DependencyProperty.Register("ItemLinksSource", typeof(System.Collections.IEnumerable), typeof(BarSubItem),
            new PropertyMetadata(null, (d, e) => { var items = ((BarSubItem)d).Items; items.Clear(); foreach(var item in (System.Collections.IEnumerable)e.NewValue ?? new object[0]) items.Add((IBarManagerControllerAction)item); }));
        public System.Collections.IEnumerable ItemLinksSource { get { return (System.Collections.IEnumerable)GetValue(ItemLinksSourceProperty); } set { SetValue(ItemLinksSourceProperty, value); } }
    }
    public class BarSplitButtonItem : BarButtonItem {
        public static readonly DependencyProperty PopupControlProperty = DependencyProperty.Register("PopupControl", typeof(object), typeof(BarSplitButtonItem), new PropertyMetadata(null));
        public object PopupControl { get { return GetValue(PopupControlProperty); } set { SetValue(PopupControlProperty, value); } }
    }
    public class BarPopupBase : Popup { }
    public class BarPopupExpandable : BarPopupBase { }
    public class PopupMenuBase : BarPopupBase, ILinksHolder {
        public BarItemCollection Items { get; } = new BarItemCollection();
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        // Shows the items as a plain context menu at the control; the popup stays open (IsOpen) until the menu
        // closes, and closing either closes both and raises Closed. A menu with no items stays closed.
        ContextMenu menu;
        public void ShowPopup(UIElement control) {
            if(Items.Count == 0) return;
            PlacementTarget = control;
            menu = new ContextMenu { PlacementTarget = control, Placement = Placement, ItemsSource = CreateMenuItems(Items) };
            menu.Closed += (s, e) => ClosePopup();
            IsOpen = true;
            menu.IsOpen = true;
        }
        public void ClosePopup() { IsOpen = false; }
        protected override void OnClosed(EventArgs e) {
            if(menu != null) menu.IsOpen = false;
            base.OnClosed(e);
        }
        // A separator, or a menu item with the bar item's caption, glyph, command, enabled state and sub-items.
        static List<object> CreateMenuItems(BarItemCollection items) {
            return items.OfType<BarItem>().Select(x => x is BarItemSeparator ? new Separator() : (object)new MenuItem {
                Header = x.Content, Command = x.Command, CommandParameter = x.CommandParameter, IsEnabled = x.IsEnabled,
                Icon = x.Glyph == null ? null : new Image { Source = x.Glyph },
                ItemsSource = x is BarSubItem ? CreateMenuItems(((BarSubItem)x).Items) : null
            }).ToList();
        }
    }
    public class PopupMenu : PopupMenuBase { }
    // A bar of the items it holds, a button an item: a pressed button runs its item's command, and a split button's press
    // shows the popup menu the item carries.
    public class ToolBarControl : ContentControl, ILinksHolder {
        public BarItemCollection Items { get; } = new BarItemCollection();
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public ToolBarControl() {
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            Content = panel;
            Items.CollectionChanged += (s, e) => { panel.Children.Clear(); foreach(var item in Items.OfType<BarItem>()) panel.Children.Add(CreateButton(item)); };
        }
        /// <summary>
        /// Only the caption and command reach the button: the glyph is dropped, and a sub-item
        /// becomes a plain button with no drop-down of its items, unlike DevExpress's toolbar.
        /// </summary>
        static Button CreateButton(BarItem item) {
            var button = new Button { Content = item.Content, Command = item.Command, CommandParameter = item.CommandParameter };
            var split = item as BarSplitButtonItem;
            if(split != null) button.Click += (s, e) => (split.PopupControl as PopupMenuBase)?.ShowPopup(button);
            return button;
        }
    }
    public class PopupControlContainer : BarPopupBase {
        public void ClosePopup() { IsOpen = false; }
    }
    /// <summary>
    /// Only the given popup is closed in this stub, unlike DevExpress, which closes the whole
    /// branch of popups opened from it.
    /// </summary>
    public static class PopupMenuManager { public static void ClosePopupBranch(BarPopupBase popup) { if(popup != null) popup.IsOpen = false; } }
    public static class BarNameScope {
        /// <summary>
        /// In this stub the flag is only stored and no name scope is made for the bar items under
        /// the element, unlike DevExpress.
        /// </summary>
        public static readonly DependencyProperty IsScopeOwnerProperty = DependencyProperty.RegisterAttached("IsScopeOwner", typeof(bool), typeof(BarNameScope), new PropertyMetadata(false));
        public static bool GetIsScopeOwner(DependencyObject d) { return (bool)d.GetValue(IsScopeOwnerProperty); }
        public static void SetIsScopeOwner(DependencyObject d, bool value) { d.SetValue(IsScopeOwnerProperty, value); }
    }
    public class GalleryItem : DependencyObject {
        public object Caption { get; set; }
        public object Description { get; set; }
        public ImageSource Glyph { get; set; }
        public ICommand Command { get; set; }
        public object CommandParameter { get; set; }
    }
    public static class CollectionAction {
        public static readonly DependencyProperty ContainerNameProperty = DependencyProperty.RegisterAttached("ContainerName", typeof(string), typeof(CollectionAction), new PropertyMetadata(null));
        public static string GetContainerName(DependencyObject d) { return d == null ? null : (string)d.GetValue(ContainerNameProperty); }
        public static void SetContainerName(DependencyObject d, string value) { d.SetValue(ContainerNameProperty, value); }
    }
    public class GalleryItemGroup : DependencyObject {
        public object Caption { get; set; }
        public ObservableCollection<GalleryItem> Items { get; } = new ObservableCollection<GalleryItem>();
    }
    public class Gallery : FrameworkContentElement {
        public int ColCount { get; set; }
        public bool AllowFilter { get; set; } = true;
        public bool ItemAutoWidth { get; set; }
        public HorizontalAlignment ItemContentHorizontalAlignment { get; set; }
        public ObservableCollection<GalleryItemGroup> Groups { get; } = new ObservableCollection<GalleryItemGroup>();
        public ICommand ItemClickCommand { get; set; }
    }
}
namespace DevExpress.Xpf.Ribbon {
    /// <summary>
    /// An empty control in this stub, unlike DevExpress's ribbon, which shows its pages, groups and
    /// items.
    /// </summary>
    public class RibbonControl : Control { }
    public enum RibbonHeaderVisibility { Visible, Collapsed }
    public class DXRibbonWindow : DevExpress.Xpf.Core.DXWindow { }
}
namespace DevExpress.Xpf.WindowsUI.Internal.Flyout {
    public class MenuFlyoutItem : ContentControl { public ICommand Command { get; set; } }
}
namespace DevExpress.Xpf.WindowsUI {
    using DevExpress.Xpf.WindowsUI.Internal.Flyout;
    public class FlyoutBase : ContentControl { }
    public class MenuFlyout : FlyoutBase {
        /// <summary>
        /// Stored but ignored in this stub: the flyout draws no indicator.
        /// </summary>
        public bool ShowIndicator { get; set; }
        public ObservableCollection<MenuFlyoutItem> Items { get; } = new ObservableCollection<MenuFlyoutItem>();
    }
    public class AppBarButton : Button {
        public static readonly DependencyProperty FlyoutProperty = DependencyProperty.Register("Flyout", typeof(FlyoutBase), typeof(AppBarButton), new PropertyMetadata(null));
        public FlyoutBase Flyout { get { return (FlyoutBase)GetValue(FlyoutProperty); } set { SetValue(FlyoutProperty, value); } }
        // A press opens the menu flyout below the button as a context menu: a menu item a flyout item, which runs its command.
        protected override void OnClick() {
            base.OnClick();
            var menu = Flyout as MenuFlyout;
            if(menu == null || menu.Items.Count == 0) return;
            new ContextMenu { PlacementTarget = this, Placement = PlacementMode.Bottom, ItemsSource = menu.Items.Select(x => new MenuItem { Header = x.Content, Command = x.Command }).ToList(), IsOpen = true };
        }
    }
}
namespace DevExpress.Xpf.LayoutControl {
    public class LayoutItem : ContentControl { }
}
