/*
 * Picks the document a ribbon works on. ReportDesignerRibbon.DocumentSelector attaches it to a
 * ribbon, which becomes its Ribbon; the selected Document is then handed to that ribbon through
 * ReportDesignerDocumentView.Document, so the ribbon's commands act on that document.
 */
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ReportDesignerDocumentSelector : Freezable {
		public static readonly DependencyProperty DocumentProperty = DependencyProperty.Register("Document", typeof(ReportDesignerDocument), typeof(ReportDesignerDocumentSelector),
			new PropertyMetadata(null, (d, e) => ((ReportDesignerDocumentSelector)d).UpdateRibbon()));
		DependencyObject ribbon;
		public ReportDesignerDocument Document {
			get { return (ReportDesignerDocument)GetValue(DocumentProperty); }
			set { SetValue(DocumentProperty, value); }
		}
		public DependencyObject Ribbon {
			get { return ribbon; }
			set {
				if(ribbon != null)
					ReportDesignerDocumentView.SetDocument(ribbon, null);
				ribbon = value;
				UpdateRibbon();
			}
		}
		void UpdateRibbon() {
			if(ribbon != null)
				ReportDesignerDocumentView.SetDocument(ribbon, Document);
		}
		protected override Freezable CreateInstanceCore() {
			return new ReportDesignerDocumentSelector();
		}
	}
}
