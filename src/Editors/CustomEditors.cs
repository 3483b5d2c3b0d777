/*
 * Decides which report explorer tree nodes a parent-bookmark picker shows, and makes that filter
 * available to XAML. ParentBookmarkChildNodesSelectorConverter turns a bound multi-model into its
 * underlying diagram item and builds a selector that holds this item as ParentBookmarkOwner. The
 * selector walks each node's child items. It keeps a node if the validator accepts it and it is
 * not the owner, or if any of its descendants would be kept. The markup extension lets XAML create
 * the converter inline.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using System.ComponentModel;
using System.Linq.Expressions;
using System;
using System.Globalization;
using System.Windows.Markup;
using System.Windows.Data;
using DevExpress.Xpf.Reports.UserDesigner.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class ParentBookmarkChildNodesSelector : IChildNodesSelector {
		/// <summary>
		/// Name of the child-items property, resolved once by the static constructor; GetChildren
		/// looks it up through TypeDescriptor so items of any type can be queried.
		/// </summary>
		static readonly string ChildNodesPropertyName;
		readonly IPopupSelectionValidator selectionValidator;
		/// <summary>
		/// Compared by reference in ShouldSelectItem: the owner fails the direct test but can still
		/// appear as a branch when one of its descendants passes.
		/// </summary>
		public object ParentBookmarkOwner { get; set; }
		public ParentBookmarkChildNodesSelector() : this(new ParentBookmarkPopupSelectionValidator()) { }
		internal ParentBookmarkChildNodesSelector(IPopupSelectionValidator selectionValidator) {
			Guard.ArgumentNotNull(selectionValidator, "selectionValidator");
			this.selectionValidator = selectionValidator;
		}
		/// <summary>
		/// Items without the child property give null, so leaves report no children rather than an
		/// empty list.
		/// </summary>
		public IEnumerable SelectChildren(object item) {
			var children = GetChildren(item);
			return children == null ? null : children.Where(ShouldSelectItem);
		}
		/// <summary>
		/// Recurses depth-first through descendants: a node the validator rejects is still kept
		/// when some descendant passes. Example: a container holding one acceptable item stays
		/// visible even though the container itself is rejected.
		/// </summary>
		bool ShouldSelectItem(object item) {
			if(selectionValidator.CanSelectItem(item) && item != ParentBookmarkOwner)
				return true;
			var children = GetChildren(item);
			return children != null && children.Any(ShouldSelectItem);
		}
		/// <summary>
		/// Find is called with ignoreCase false, so the property name must match exactly; a missing
		/// property means the item has no children.
		/// </summary>
		IEnumerable<object> GetChildren(object item) {
			var property = TypeDescriptor.GetProperties(item).Find(ChildNodesPropertyName, false);
			if(property == null)
				return null;
			return (IEnumerable<object>)property.GetValue(item);
		}
		/// <summary>
		/// Builds the expression x =&gt; x.ChildItems from the interface getter, so the property
		/// name comes from the interface member rather than a typed literal.
		/// </summary>
		static ParentBookmarkChildNodesSelector() {
			ParameterExpression x = Expression.Parameter(typeof(IReportExplorerContainerItem), "x");
			ChildNodesPropertyName = ExpressionHelper.GetPropertyName<IReportExplorerContainerItem, IEnumerable<IReportExplorerItem>>(Expression.Lambda<Func<IReportExplorerContainerItem, IEnumerable<IReportExplorerItem>>>(Expression.Property(x, typeof(IReportExplorerContainerItem).GetMethod("get_ChildItems")), new[] { x }));
		}
	}
	public class ParentBookmarkChildNodesSelectorConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			// Null input gives no selector. Otherwise the value must be an IMultiModel whose
			// underlying item is a DiagramItem, or the casts throw.
			if(value == null)
				return null;
			DiagramItem ownerItem = (DiagramItem)SelectionModelHelper<IDiagramItem, IDiagramItem>.GetUnderlyingItem((IMultiModel)value);
			return new ParentBookmarkChildNodesSelector { ParentBookmarkOwner = ownerItem };
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	/// <summary>
	/// Base class whose ProvideValue returns a new T on every call, so each XAML use gets its own
	/// instance.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class MarkupExtension<T> : MarkupExtension where T: new () {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new T();
		}
	}
}
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class ParentBookmarkChildNodesSelectorConverterExtension : UserDesigner.Native.MarkupExtension<ParentBookmarkChildNodesSelectorConverter> {
	}
}
