/*
 * Acts as a service attached to a PivotGridControl and keeps it in step with an XRPivotGrid report
 * control. When the service is attached, or when PivotGrid is set, the report grid's layout is
 * loaded into the control. After that, each GridLayout event raised while the control is loaded
 * sets HasLayoutChanges, which binds two-way by default so the flag reaches its bound source.
 * SyncGrids, reached through IPivotGridEditService, copies the control's layout back into the
 * report grid.
 */
using System.Windows;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.PivotGrid;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native {
    [System.CLSCompliant(false)]
    public class PivotGridControlBehavior : ServiceBase, IPivotGridEditService {
        public static readonly DependencyProperty PivotGridProperty;
        public static readonly DependencyProperty HasLayoutChangesProperty;

        static PivotGridControlBehavior() {
            var dependencyPropertyRegistrator = DependencyPropertyRegistrator<PivotGridControlBehavior>.New();
            dependencyPropertyRegistrator
                .Register(d => d.PivotGrid, out PivotGridProperty, null, d => d.OnPivotGridChanged());
            dependencyPropertyRegistrator.Register(d => d.HasLayoutChanges, out HasLayoutChangesProperty, false,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault);
        }

        protected PivotGridControl AssociatedObject {
            get { return (PivotGridControl)base.AssociatedObject; }
        }

        public XRPivotGrid PivotGrid {
            get { return (XRPivotGrid)GetValue(PivotGridProperty); }
            set { SetValue(PivotGridProperty, value); }
        }

        void OnPivotGridChanged() {
            UpdateLayout();
        }

        public bool HasLayoutChanges {
            get { return (bool)GetValue(HasLayoutChangesProperty); }
            set { SetValue(HasLayoutChangesProperty, value); }
        }

        protected override void OnAttached() {
            base.OnAttached();
            UpdateLayout();
            AssociatedObject.GridLayout += AssociatedObject_GridLayout;
        }

        protected override void OnDetaching() {
            base.OnDetaching();
            AssociatedObject.GridLayout -= AssociatedObject_GridLayout;
        }

        /// <summary>
        /// The load runs only when both PivotGrid and AssociatedObject are present, but the
        /// control's own UpdateLayout runs whenever a control is attached.
        /// </summary>
        private void UpdateLayout() {
            PivotGrid.Do(pivotGrid =>
                AssociatedObject.Do(
                    x => { PivotGridHelper.LoadLayoutFromXRPivotGrid(x, pivotGrid); }));
            AssociatedObject.Do(x => x.UpdateLayout());
        }

        private void AssociatedObject_GridLayout(object sender, System.Windows.RoutedEventArgs e) {
            // Layout events raised before the control is loaded do not set the flag.
            if (!AssociatedObject.IsLoaded)
                return;
            HasLayoutChanges = true;
        }
        /// <summary>
        /// Does nothing unless both the control and the report grid exist.
        /// </summary>
        void IPivotGridEditService.SyncGrids() {
            if (AssociatedObject == null)
                return;
            if (PivotGrid == null)
                return;
            PivotGridHelper.LoadLayoutFromPivotGridControl(PivotGrid, AssociatedObject);
        }
    }
}
