/*
 * Gives a table of contents' "Levels" entry for the current selection, so an editor can bind to
 * it. The selection may be the table of contents itself or one of its levels.
 */
using System;
using System.Windows.Markup;
using System.Windows.Data;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using System.Windows;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Diagram.Core;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SelectionModelToLevelsCollectionModelConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// A value that is not an IMultiModel becomes null here. With then yields null, and the
			// converter returns null.
			var selectionModel = value as IMultiModel;
			XRTableOfContentsDiagramItem xrTableOfContentsDiagramItem = null;
			var underlyingItem = selectionModel.With(x => x.GetUnderlyingItem());
			if(underlyingItem == null)
				return null;
			// A selected level is resolved to its owning table of contents through
			// TableOfContents, so both kinds of selection edit the same Levels collection.
			xrTableOfContentsDiagramItem = underlyingItem is XRTableOfContentsDiagramItem ?
				(XRTableOfContentsDiagramItem)underlyingItem :
				underlyingItem is XRTableOfContentsLevelDiagramItemBase ?
				((XRTableOfContentsLevelDiagramItemBase)underlyingItem).TableOfContents :
				null;
			if(xrTableOfContentsDiagramItem == null)
				return null;
			var controller = xrTableOfContentsDiagramItem.GetDiagram().Controller;
			// A tool-properties multi-model is built through the diagram's controller for the
			// table of contents alone, and its "Levels" entry is the result.
			var multiModel = (SelectionToolsModel<IDiagramItem>)controller.CreateMultiModel(typeof(SelectionToolsModel<>), typeof(SelectionToolsModel<>), false, new[] { xrTableOfContentsDiagramItem }, x => x.ToolProperties);
			return multiModel["Levels"];
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
