/*
 * Contract for changing report components: adding items, removing them and setting properties by
 * name, with a Transaction property.
 */
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner {
	public interface IXRChangeService {
		ITransaction Transaction { get; }
		void RemoveItem(IComponent component);
		void AddItem(IComponent component, IComponent owner = null);
		/// <summary>
		/// Both SetProperty overloads are hidden from IntelliSense; this one is chosen when the
		/// value's static type is IComponent.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		void SetProperty(object component, string propertyName, IComponent value);
		[EditorBrowsable(EditorBrowsableState.Never)]
		void SetProperty(object component, string propertyName, object value);
	}
}
