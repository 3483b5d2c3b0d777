/*
 * Holds another DataTemplateSelector in its Selector property, which XAML can set as the element's
 * direct content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	[ContentProperty("Selector")]
	public class TreeListTemplateSelectorAdapter : DataTemplateSelector {
		public DataTemplateSelector Selector { get; set; }
	}
}
