/*
 * Builds a report menu for a bar split button or an app-bar button from a report manager service,
 * and rebuilds it whenever the service, its report list or the image type changes. The generic
 * base subscribes to the service's ReportsChanged event. It turns the view model's reports into a
 * tree of ReportCommand entries: a submenu per report, then a separator, an optional preview entry
 * and a new-report entry. It then hands that tree to UpdateTarget. The concrete behavior checks
 * its target type on attach and renders the tree either as nested bar items in a popup menu or as
 * a flat flyout list.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils.Design;
using System.Windows;
using System.Windows.Media;
using DevExpress.Xpf.WindowsUI.Internal.Flyout;
using DevExpress.Xpf.WindowsUI;
using DevExpress.Xpf.WindowsUI.Navigation;
using System.Windows.Input;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
    public abstract class ReportManagerBehaviorBase<T> : Behavior<T> where T : DependencyObject {
        /// <summary>
        /// Setting a new service moves the ReportsChanged subscription from the old service to the
        /// new one and rebuilds the menu at once.
        /// </summary>
        [IgnoreDependencyPropertiesConsistencyChecker]
        public static readonly DependencyProperty ServiceProperty = DependencyProperty.Register("Service", typeof(ReportManagerService), typeof(ReportManagerBehaviorBase<T>), new PropertyMetadata(null, (d, e) => ((ReportManagerBehaviorBase<T>)d).OnServiceChanged((ReportManagerService)e.OldValue, (ReportManagerService)e.NewValue)));
        /// <summary>
        /// Defaults to colored images; any change rebuilds every entry so that all glyphs are
        /// fetched again in the new style.
        /// </summary>
        [IgnoreDependencyPropertiesConsistencyChecker]
        public static readonly DependencyProperty ImageTypeProperty = DependencyProperty.Register("ImageType", typeof(ImageType), typeof(ReportManagerBehaviorBase<T>), new PropertyMetadata(ImageType.Colored, (d, e) => ((ReportManagerBehaviorBase<T>)d).Update()));
        public ReportManagerService Service {
            get { return (ReportManagerService)GetValue(ServiceProperty); }
            set { SetValue(ServiceProperty, value); }
        }
        public ImageType ImageType {
            get { return (ImageType)GetValue(ImageTypeProperty); }
            set { SetValue(ImageTypeProperty, value); }
        }
        /// <summary>
        /// Receives null when no Service is set, otherwise the full command list, so
        /// implementations must handle both cases.
        /// </summary>
        protected abstract void UpdateTarget(IEnumerable<ReportCommand> commands);
        protected override void OnAttached() {
            base.OnAttached();
            if(Service != null) {
                Service.ReportsChanged -= OnReportsChanged;
                Service.ReportsChanged += OnReportsChanged;
            }
            // Update returns early before attachment, so a Service set in markup before attaching
            // only takes effect here.
            Update();
        }
        protected override void OnDetaching() {
            // Without this the service's event would still reference the behavior and keep
            // rebuilding a detached target.
            if(Service != null)
                Service.ReportsChanged -= OnReportsChanged;
            base.OnDetaching();
        }
        void OnServiceChanged(ReportManagerService oldValue, ReportManagerService value) {
            if(oldValue != null)
                oldValue.ReportsChanged -= OnReportsChanged;
            if(value != null)
                value.ReportsChanged += OnReportsChanged;
            Update();
        }
        void OnReportsChanged(object sender, EventArgs e) {
            Update();
        }
        void Update() {
            // Without an AssociatedObject there is nothing to fill.
            if(!IsAttached)
                return;
            var commands = Service != null ? CreateCommands(Service.ViewModel) : null;
            UpdateTarget(commands);
        }
        /// <summary>
        /// Example: two reports, the second read-only, with preview available gives five top-level
        /// entries. They are a submenu for the first report (Print, Edit, Rename, Delete), a
        /// submenu for the second (Print, Edit), a separator, Preview and New.
        /// </summary>
        IEnumerable<ReportCommand> CreateCommands(ReportManagerServiceViewModel viewModel) {
            var commands = new List<ReportCommand>();
            foreach(var report in viewModel.Reports) {
                var reportCommand = new ReportCommand() {
                    Content = report.Info.Name,
                    Report = report
                };
                reportCommand.Commands.Add(new ReportCommand() {
                    Content = PrintingLocalizer.GetString(PrintingStringId.FileType_Print),
                    Glyph = DXImageHelper.GetImageSource("Print", ImageSize.Size16x16, ImageType),
                    LargeGlyph = DXImageHelper.GetImageSource("Print", ImageSize.Size32x32, ImageType),
                    Command = report.PreviewCommand
                });
                reportCommand.Commands.Add(new ReportCommand() {
                    Content = PrintingLocalizer.GetString(PrintingStringId.OpenInDesigner),
                    Glyph = DXImageHelper.GetImageSource("Edit", ImageSize.Size16x16, ImageType),
                    LargeGlyph = DXImageHelper.GetImageSource("Edit", ImageSize.Size32x32, ImageType),
                    Command = report.ShowCommand,
                });
                // Only writable reports get the rename and delete actions.
                if(report.Info.IsReadOnly == false) {
                    reportCommand.Commands.Add(new ReportCommand() {
                        Content = PrintingLocalizer.GetString(PrintingStringId.ChangeName),
                        Glyph = DXImageHelper.GetImageSource("EditDataSource", ImageSize.Size16x16, ImageType),
                        LargeGlyph = DXImageHelper.GetImageSource("EditDataSource", ImageSize.Size32x32, ImageType),
                        Command = report.RenameCommand
                    });
                    reportCommand.Commands.Add(new ReportCommand() {
                        Content = PrintingLocalizer.GetString(PrintingStringId.Cmd_DeleteReport),
                        Glyph = DXImageHelper.GetImageSource("Delete", ImageSize.Size16x16, ImageType),
                        LargeGlyph = DXImageHelper.GetImageSource("Delete", ImageSize.Size32x32, ImageType),
                        Command = report.DeleteCommand
                    });
                }
                commands.Add(reportCommand);
            }
            // The separator is added only when at least one report exists, so an empty list starts
            // directly with preview or new.
            if(viewModel.Reports.Any()) commands.Add(new ReportCommand() { IsSeparator = true });
            if(viewModel.IsPrintPreviewAvailable) {
                commands.Add(new ReportCommand() {
                    Content = PrintingLocalizer.GetString(PrintingStringId.PreviewReportSource),
                    Glyph = DXImageHelper.GetImageSource("Preview", ImageSize.Size16x16, ImageType),
                    LargeGlyph = DXImageHelper.GetImageSource("Preview", ImageSize.Size32x32, ImageType),
                    Command = viewModel.ShowReportPreviewCommand
                });
            }
            // The new-report entry is always appended, so with a service set the list is never
            // empty and only a null list means "no service".
            commands.Add(new ReportCommand() {
                Content = PrintingLocalizer.GetString(PrintingStringId.CreateCatalogReportFillerMenuItemCaption),
                Glyph = DXImageHelper.GetImageSource("New", ImageSize.Size16x16, ImageType),
                LargeGlyph = DXImageHelper.GetImageSource("New", ImageSize.Size32x32, ImageType),
                Command = viewModel.ShowReportWizardCommand
            });
            return commands;
        }
        /// <summary>
        /// A node of the menu tree. Separators carry no other data, and only per-report nodes set
        /// Report and have child Commands.
        /// </summary>
        protected class ReportCommand { 
            public bool IsSeparator { get; set; }
            public object Content { get; set; }
            public ImageSource Glyph { get; set; }
            public ImageSource LargeGlyph { get; set; }
            public ICommand Command { get; set; }
            public ObservableCollection<ReportCommand> Commands { get; private set; }
            public ReportInfoViewModel Report { get; set; }
            public ReportCommand() {
                Commands = new ObservableCollection<ReportCommand>();
            }
        }
    }
    [TargetType(typeof(BarSplitButtonItem))]
    public class ReportManagerBehavior : ReportManagerBehaviorBase<DependencyObject> {
        const string Exception1 = "The ReportManagerBehavior can be used only with the BarSplitButtonItem and AppBarButton components.";
        protected override void OnAttached() {
            // The base call runs UpdateTarget first, which ignores unsupported targets, and the
            // check below then throws for them.
            base.OnAttached();
            if(AssociatedObject is BarSplitButtonItem)
                return;
            if(AssociatedObject is Xpf.WindowsUI.AppBarButton)
                return;
            throw new InvalidOperationException(Exception1);
        }
        protected override void UpdateTarget(IEnumerable<ReportCommand> commands) {
            if(AssociatedObject is BarSplitButtonItem) {
                UpdateBarSplitButtonItem((BarSplitButtonItem)AssociatedObject, commands);
            } else if(AssociatedObject is Xpf.WindowsUI.AppBarButton) {
                UpdateAppBarButton((Xpf.WindowsUI.AppBarButton)AssociatedObject, commands);
            }
        }
        /// <summary>
        /// A fresh PopupMenu always replaces the previous one, so with no commands the button ends
        /// up with an empty popup rather than stale items.
        /// </summary>
        void UpdateBarSplitButtonItem(BarSplitButtonItem target, IEnumerable<ReportCommand> commands) {
            var popupMenu = new PopupMenu();
            if(commands == null || commands.Count() == 0) {
                target.PopupControl = popupMenu;
                return;
            }
            PopulateBarItemsHolder(popupMenu, commands);
            target.PopupControl = popupMenu;
        }
        void UpdateAppBarButton(Xpf.WindowsUI.AppBarButton target, IEnumerable<ReportCommand> commands) {
            // Unlike the bar button, the app-bar button gets no flyout at all when there are no
            // commands.
            if(commands == null || commands.Count() == 0) {
                target.Flyout = null;
                return;
            }
            MenuFlyout menu = new MenuFlyout() { ShowIndicator = true };
            foreach(MenuFlyoutItem item in PopulateMenuFlyout(commands))
                menu.Items.Add(item);
            target.Flyout = menu;
        }

        /// <summary>
        /// Recursive: separators become BarItemSeparator, nodes with children become a BarSubItem
        /// filled by a nested call, and leaves become BarButtonItem with both glyphs and the
        /// command. The tree built here is two levels deep.
        /// </summary>
        void PopulateBarItemsHolder(ILinksHolder barLinksHolder, IEnumerable<ReportCommand> commands) {
            foreach(var command in commands) {
                if(command.IsSeparator)
                    barLinksHolder.Items.Add(new BarItemSeparator());
                else if(command.Commands.Count > 0) {
                    var barSubItem = new BarSubItem() { Content = command.Content };
                    barLinksHolder.Items.Add(barSubItem);
                    PopulateBarItemsHolder(barSubItem, command.Commands);
                } else {
                    barLinksHolder.Items.Add(new BarButtonItem() {
                        Content = command.Content, Glyph = command.Glyph, LargeGlyph = command.LargeGlyph, Command = command.Command
                    });
                }
            }
        }

        /// <summary>
        /// Produces a flat list. Separators are dropped, glyphs are not carried over, and each
        /// report node becomes one item without its print, rename or delete sub-actions.
        /// </summary>
        IList<MenuFlyoutItem> PopulateMenuFlyout(IEnumerable<ReportCommand> commands) {
            List<MenuFlyoutItem> menuflyoutItemList = new List<MenuFlyoutItem>();
            foreach(var command in commands) {
                if(!command.IsSeparator) {
                    if(command.Commands.Count > 0) {
                        // Report is non-null here because only per-report nodes have child
                        // commands; clicking the item opens that report in the designer.
                        menuflyoutItemList.Add(new MenuFlyoutItem() { Content = command.Content, Command = command.Report.ShowCommand });
                    } else {
                        menuflyoutItemList.Add(new MenuFlyoutItem() { Content = command.Content, Command = command.Command });
                    }
                }
            }
            return menuflyoutItemList;
        }
    }
}
