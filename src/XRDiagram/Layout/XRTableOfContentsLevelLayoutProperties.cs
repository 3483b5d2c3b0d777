/*
 * Layout properties of a table-of-contents title or level: its height in report units (LevelHeightF,
 * written back to the level) and in diagram units (LevelHeight, which the layout uses). The two
 * are bound through the report's DPI; a change of the diagram height lays the item out again.
 */
using System.Windows;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout {
	public sealed class XRTableOfContentsLevelLayoutProperties : LayoutProperties<XRTableOfContentsLevelDiagramItemBase> {
		public static readonly DependencyProperty LevelHeightProperty;
		public static readonly DependencyProperty LevelHeightFProperty;
		static XRTableOfContentsLevelLayoutProperties() {
			DependencyPropertyRegistrator<XRTableOfContentsLevelLayoutProperties>.New()
				.Register(d => d.LevelHeight, out LevelHeightProperty, 0d, d => d.Item.NotifyLayoutChanged())
				.Register(d => d.LevelHeightF, out LevelHeightFProperty, 0f);
		}
		public XRTableOfContentsLevelLayoutProperties(XRTableOfContentsLevelDiagramItemBase item) : base(item) { }
		public double LevelHeight {
			get { return (double)GetValue(LevelHeightProperty); }
			set { SetValue(LevelHeightProperty, value); }
		}
		public float LevelHeightF {
			get { return (float)GetValue(LevelHeightFProperty); }
			set { SetValue(LevelHeightFProperty, value); }
		}
		protected override void UpdateDpi(float oldDpi, float newDpi) {
			DpiBinder.BindFloat(this, LevelHeightProperty, LevelHeightFProperty, newDpi);
			Item.XRObject.Do(x => LevelHeightF = x.Height);
		}
	}
}
