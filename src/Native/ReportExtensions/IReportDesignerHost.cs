/*
 * Declares a designer host that adds component name checks, name creation and a
 * component-collection change event on top of IDesignerHost and IServiceContainer.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions {
	public interface IReportDesignerHost : IDesignerHost, IServiceContainer {
		void ValidateName(string name);
		bool IsValidName(IComponent component, string name);
		/// <summary>
		/// A valid name can be created for an existing component or from a type alone.
		/// </summary>
		string CreateValidName(IComponent component);
		string CreateValidName(Type type);
		event EventHandler<ComponentCollectionChangedEventArgs> ComponentsCollectionChanged;
	}
}
