/*
 * Lets XAML create a node-to-template converter; each use gives a new instance.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
	using System;
	using System.Windows.Markup;

	public class FieldListNodeToContextMenuTemplateConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new FieldListNodeToContextMenuTemplateConverter();
        }
    }
}
