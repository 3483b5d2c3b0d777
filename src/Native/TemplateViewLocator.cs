/*
 * A dictionary of named data templates that serves as an MVVM view locator, where resolving a name
 * instantiates the template stored under it.
 */
using System;
using System.Windows;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.Native;
using System.Collections.Generic;


namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class TemplateViewLocator : Dictionary<String, DataTemplate>, IViewLocator {
		Type IViewLocator.ResolveViewType(string name) {
			throw new NotSupportedException();
		}
		object IViewLocator.ResolveView(string name) {
			// An unknown name gives null instead of throwing.
			return this.GetValueOrDefault(name).With(x => x.LoadContent());
		}
		string IViewLocator.GetViewTypeName(Type type) {
			return type.Name;
		}
	}
}
