/*
 * Wraps a report CalculatedField as a diagram item with a fixed component icon. After
 * initialization it listens to the field's property-change tracker. When the data source, data
 * member or display name changes, it raises a change for all of its properties. For editing, the
 * Expression property is swapped for a converting descriptor.
 */
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class CalculatedFieldDiagramItem : XRComponentDiagramItem {
        /// <summary>
        /// Property names watched in tracker events. They are resolved from expressions, so they
        /// follow renames of the CalculatedField members.
        /// </summary>
        static readonly string[] NotifiedPropertyNames = new[] { 
            ExpressionHelper.GetPropertyName<CalculatedField, object>(x => x.DataSource), 
            ExpressionHelper.GetPropertyName<CalculatedField, string>(x => x.DataMember), 
            ExpressionHelper.GetPropertyName<CalculatedField, string>(x => x.DisplayName)
        };
        public override ImageSource/*!*/ Icon {
            get { return ReportDesignerImageLoader.GetImageSource(@"ReportExplorer16x16/Component"); }
        }
        protected override void InitializeCore() {
            base.InitializeCore();
            IObjectTracker tracker;
            Tracker.GetTracker(XRObject, out tracker);
            tracker.ObjectPropertyChanged += (s, e) => {
                // An empty property name signals that every property of this item may have
                // changed, so bound views re-read all values.
                if(NotifiedPropertyNames.Any(x => x == e.PropertyName))
                    RaisePropertyChanged(string.Empty);
            };
        }
        // The expression shows display names and is stored with real names; the converter takes this item as its owner.
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            // Only the descriptor named exactly Expression is wrapped; every other descriptor
            // passes through unchanged.
            return base.GetEditableProperties().Select(x => x.Name == "Expression" ? new ConvertablePropertyDescriptor(x, new UserDesigner.Native.PropertyConverters.ExpressionPropertyConverter()) : x);
        }
        public CalculatedField/*!*/ XRObject {
            get { return (CalculatedField)base.XRObject; }
        }
    }
}
