/*
 * Declares an interactivity behavior for the data source wizard control. Its static constructor
 * runs the dependency property registrator for this behavior type once, before any instance is
 * used. The attach, detach and value-changed handlers have empty bodies, so attaching it to a
 * control subscribes to nothing.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class DataSourceWizardModelBindToDataSourceModelBehavior : Behavior<DataSourceWizardControl> {
        static DataSourceWizardModelBindToDataSourceModelBehavior() {
            DependencyPropertyRegistrator<DataSourceWizardModelBindToDataSourceModelBehavior>.New();
        }

        protected override void OnAttached() {
        }

        protected override void OnDetaching() {
        }

        void ModelValueChanged(object sender, EventArgs e) {
        }
    }
}
