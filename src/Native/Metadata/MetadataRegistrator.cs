/*
 * Registers the metadata providers of the report elements (the IMetadataProvider and
 * IEnumMetadataProvider classes of this namespace) with the MVVM metadata, once, so that the property
 * grid shows each element's properties as its metadata says: hidden ones left out, editors, keys, actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.Mvvm.DataAnnotations;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
	static class MetadataRegistrator {
		static readonly object sync = new object();
		static bool registered;
		public static bool Register() {
			lock(sync) {
				if(registered)
					return true;
				registered = true;
				var providers = GetTypes()
					.Where(x => x.Namespace == typeof(MetadataRegistrator).Namespace && x.IsClass && !x.IsAbstract)
					.Where(x => x.GetInterfaces().Any(IsProviderContract));
				foreach(Type provider in providers)
					AddMetadata(provider);
				return true;
			}
		}
		// A provider whose metadata names types the runtime can't load (WPF ones where WPF doesn't run) is left out.
		static void AddMetadata(Type provider) {
			try {
				MetadataLocator.Default.AddMetadata(provider);
			} catch(TargetInvocationException e) when(e.InnerException is System.IO.FileNotFoundException || e.InnerException is TypeLoadException) {
			}
		}
		// The types that load; one whose base the runtime can't load (a WPF one where WPF doesn't run) is left out.
		static IEnumerable<Type> GetTypes() {
			try {
				return typeof(MetadataRegistrator).Assembly.GetTypes();
			} catch(ReflectionTypeLoadException e) {
				return e.Types.Where(x => x != null);
			}
		}
		static bool IsProviderContract(Type type) {
			if(!type.IsGenericType)
				return false;
			var definition = type.GetGenericTypeDefinition();
			return definition == typeof(IMetadataProvider<>) || definition == typeof(IEnumMetadataProvider<>);
		}
	}
}
