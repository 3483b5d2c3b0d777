/*
 * Puts a SQL data source on the report designer diagram. It shows a fixed icon and adds an
 * editable `Queries` property on top of the editable properties inherited from the base class.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using DevExpress.DataAccess.Sql;
using DevExpress.Internal;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.Data;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class SqlDataSourceDiagramItem : SimpleXRComponentDiagramItem {
        /// <summary>
        /// Hides the base property and casts it to `SqlDataSource`; the cast throws if the wrapped
        /// object is of another type.
        /// </summary>
        public new SqlDataSource XRObject { get { return (SqlDataSource)base.XRObject; } }
        public override ImageSource Icon {
            get {
                return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/SqlDataSource");
            }
        }
        /// <summary>
        /// The base properties come first, then a proxy for `Queries` wrapped in
        /// `EditableQueriesPropertyDescriptor`. The proxy resolves its target through each item's
        /// `XRObject`, so edits apply to the underlying data source and not to the diagram item.
        /// </summary>
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            return base.GetEditableProperties().Concat(new PropertyDescriptor[] { XRProxyPropertyDescriptor
                .Create<SqlDataSourceDiagramItem>(new EditableQueriesPropertyDescriptor(
                            ExpressionHelper.GetProperty((SqlDataSource x) => x.Queries)),
                        x => x.XRObject) });
        }
    }
}
