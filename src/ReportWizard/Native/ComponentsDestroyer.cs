/*
 * Empties a report: first the controls of every band, then the bands themselves, then the
 * cross-band controls. Detail bands are kept. So is any component whose InheritanceAttribute has a
 * level other than NotInherited.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
	using System.Collections;
	using System.ComponentModel;
	using System.Linq;
	using DevExpress.XtraReports.UI;

	static class ComponentsDestroyer {
		public static void DestroyComponents(this XtraReport report) {
			foreach(Band band in report.Bands) {
				Destroy(band.Controls);
			}
			Destroy(report.Bands);
			Destroy(report.CrossBandControls);
		}
		static void Destroy(XRControlCollectionBase controls) {
			// ToList copies the items first so they can be removed from the collection during the
			// loop.
			controls.Cast<XRControl>().ToList().ForEach(x => {
				if(!(x is DetailBand) && CanDestroyComponent(x))
					((IList)controls).Remove(x);
			});
		}
		static bool CanDestroyComponent(IComponent component) {
			var inheritanceAttribute = TypeDescriptor.GetAttributes(component)[typeof(InheritanceAttribute)] as InheritanceAttribute;
			return inheritanceAttribute == null || inheritanceAttribute.InheritanceLevel == InheritanceLevel.NotInherited;
		}
	}
}
