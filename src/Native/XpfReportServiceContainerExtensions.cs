/*
 * Copies a service of type T from a provider into a container, replacing the container's own
 * service only when the provider actually supplies one.
 */
using System;
using System.ComponentModel.Design;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public static class XpfReportServiceContainerExtensions {
		public static void OptionalReplaceService<T>(this IServiceContainer container, IServiceProvider provider) where T: class {
			var service = provider.GetService<T>();
			if(service != null) {
				container.ReplaceService(service);
			}
		}
	}
}
