/*
 * A list of the predefined font sizes from FontSizeManager, each converted to float.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils.Internal;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class PredefinedFontSizeFCollection : List<float> {
		public PredefinedFontSizeFCollection() {
			AddRange(FontSizeManager.GetPredefinedFontSizes().Select(x => (float)x));
		}
	}
}
