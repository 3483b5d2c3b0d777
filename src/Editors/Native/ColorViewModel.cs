/*
 * One color of a chart palette in the palette editor: its position in the palette and its color,
 * which the color dialog edits in place.
 */
using System.Drawing;
using DevExpress.Mvvm;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
	public class ColorViewModel : BindableBase {
		Color color;
		public ColorViewModel(int index, Color color) {
			Index = index;
			this.color = color;
		}
		public int Index { get; private set; }
		public Color Color {
			get { return color; }
			set { SetProperty(ref color, value, "Color"); }
		}
	}
}
