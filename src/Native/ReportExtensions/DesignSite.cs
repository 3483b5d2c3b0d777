/*
 * Puts the components of a designed report into design mode: each gets a DesignSite that names it,
 * answers services through the report's DesignerHost and tells its diagram item when the name
 * changes. The DesignerHost is the report's design-time container: it keeps the components that
 * are on the surface, creates and destroys components, hands out unique valid names, holds the
 * designer's services and runs designer transactions. DoWithDesignMode runs an action on a report
 * in design mode; DoWithRuntimeProperties runs one with the components' design sites taken away.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions {
	/// <summary>
	/// The site of one component under one DesignerHost: it asks the host whether a new name is
	/// valid, answers ISite requests itself and passes every other service request to the host.
	/// </summary>
	public class DesignSite : ISite {
		readonly IComponent component;
		readonly DesignerHost designerHost;
		string name;
		public DesignSite(IComponent component, bool componentIsNew, DesignerHost designerHost) {
			DevExpress.Utils.Guard.ArgumentNotNull(component, "component");
			DevExpress.Utils.Guard.ArgumentNotNull(designerHost, "designerHost");
			this.component = component;
			this.designerHost = designerHost;
			// Set once at construction: CreateComponent and DesignerContainer.Add pass true, and
			// DoWithDesignMode passes false for the report.
			ComponentIsNew = componentIsNew;
		}
		public IComponent Component { get { return component; } }
		/// <summary>
		/// All sites of one host share this container, so a component added through one site is
		/// seen by all the others.
		/// </summary>
		public IContainer Container { get { return designerHost.Container; } }
		public bool DesignMode { get { return true; } }
		public bool ComponentIsNew { get; private set; }
		public DesignerHost Host { get { return designerHost; } }
		/// <summary>
		/// Called with the new name whenever it changes, so the component's item shows it.
		/// </summary>
		public Action<string> NameOwner { get; set; }
		/// <summary>
		/// A new name must be a valid identifier that no other component of the report uses.
		/// </summary>
		public string Name {
			get { return name; }
			set {
				// Setting the same name again (ordinal compare) skips validation and does not call
				// NameOwner.
				if(name == value)
					return;
				// A null or empty name is accepted without a check. The component itself is passed
				// as the exception, so its own current name never counts against it: renaming
				// label1 to Label1 passes unless another component uses that name.
				if(!string.IsNullOrEmpty(value) && !designerHost.IsValidName(component, value))
					throw new ArgumentException(string.Format("'{0}' is not a valid name or is already in use.", value));
				// The field is set before NameOwner runs, so the callback already reads the new
				// Name.
				name = value;
				if(NameOwner != null)
					NameOwner(value);
			}
		}
		public object GetService(Type serviceType) {
			// The host answers next: first with itself or its container, then with the services
			// added to it.
			if(serviceType == typeof(ISite))
				return this;
			return designerHost.GetService(serviceType);
		}
		public void OnAddToDesignerHost() {
			// The host adds the component only if the container does not hold it yet, and it
			// raises ComponentsCollectionChanged only when it does add it.
			designerHost.AddComponent(component);
		}
		public void OnRemoveFromDesignerHost() {
			designerHost.RemoveComponent(component);
		}

		/// <summary>
		/// Gives the component a design site of the host, keeping the name it had; a component
		/// that already has one keeps it.
		/// </summary>
		public static void EnableDesignMode(IComponent component, bool componentIsNew, DesignerHost designerHost) {
			DevExpress.Utils.Guard.ArgumentNotNull(component, "component");
			// A component that already has a design site keeps it, with its own host, so
			// componentIsNew and designerHost are ignored here.
			if(component.Site is DesignSite)
				return;
			// The name comes from the site being replaced if there is one, else from the
			// component's Name property read through TypeDescriptor; it is null if there is
			// neither.
			string name = component.Site != null ? component.Site.Name : GetNameProperty(component);
			DesignSite site = component is XRControl ? new XRControlDesignSite(component, componentIsNew, designerHost) : new DesignSite(component, componentIsNew, designerHost);
			// The name field is set directly, so this name skips the setter's validation and calls
			// no NameOwner.
			site.name = name;
			component.Site = site;
		}
		static string GetNameProperty(IComponent component) {
			var property = TypeDescriptor.GetProperties(component)["Name"];
			return property != null ? property.GetValue(component) as string : null;
		}
		public static void DoWithDesignMode(XtraReport report, Action<XtraReport> action) {
			DevExpress.Utils.Guard.ArgumentNotNull(report, "report");
			// A report already in design mode runs the action under its current host, and its site
			// is left untouched.
			if(report.Site is DesignSite) {
				action(report);
				return;
			}
			ISite oldSite = report.Site;
			// A temporary host is made for this call only. Only the report gets a site here; its
			// controls keep the sites they had.
			EnableDesignMode(report, false, new DesignerHost(report));
			try {
				action(report);
			} finally {
				// The report's previous site comes back even when the action throws, and the
				// temporary host is dropped with the design site.
				report.Site = oldSite;
			}
		}
		public static void DoWithRuntimeProperties(IEnumerable<IComponent> components, Action<IEnumerable<IComponent>> action) {
			// Taking a single snapshot lets the loop read the components only once, and it keeps
			// items[i] paired with sites[i] for the restore loop below.
			var items = components.ToArray();
			var sites = items.Select(x => x.Site).ToArray();
			// Only design sites are taken away; a component with another kind of site, or none, is
			// left as it is.
			for(int i = 0; i < items.Length; i++)
				if(sites[i] is DesignSite)
					items[i].Site = null;
			try {
				action(items);
			} finally {
				// Each design site is put back even when the action throws.
				for(int i = 0; i < items.Length; i++)
					if(sites[i] is DesignSite)
						items[i].Site = sites[i];
			}
		}

		public class DesignerHost : IReportDesignerHost {
			readonly XtraReport report;
			readonly DesignerContainer container;
			readonly ServiceContainer services = new ServiceContainer();
			/// <summary>
			/// Open transactions nest, and the innermost one is on top. The stack holds each
			/// description as given, null included.
			/// </summary>
			readonly Stack<string> transactions = new Stack<string>();
			public DesignerHost(XtraReport report) {
				DevExpress.Utils.Guard.ArgumentNotNull(report, "report");
				this.report = report;
				container = new DesignerContainer(this);
				// The report goes in through AddCore, so it is the container's first component and
				// no ComponentsCollectionChanged is raised for it.
				container.AddCore(report);
			}
			public IContainer Container { get { return container; } }
			public IComponent RootComponent { get { return report; } }
			public string RootComponentClassName { get { return report.GetType().FullName; } }
			public bool Loading { get { return false; } }
			public bool InTransaction { get { return transactions.Count > 0; } }
			public string TransactionDescription { get { return transactions.Count > 0 ? transactions.Peek() : null; } }
			public event EventHandler Activated;
			public event EventHandler Deactivated;
			public event EventHandler LoadComplete;
			public event DesignerTransactionCloseEventHandler TransactionClosed;
			public event DesignerTransactionCloseEventHandler TransactionClosing;
			public event EventHandler TransactionOpened;
			public event EventHandler TransactionOpening;
			public event EventHandler<ComponentCollectionChangedEventArgs> ComponentsCollectionChanged;

			internal void AddComponent(IComponent component) {
				// A component already held is not added twice, and no event is raised for it.
				if(container.Contains(component))
					return;
				container.AddCore(component);
				if(ComponentsCollectionChanged != null)
					ComponentsCollectionChanged(this, new ComponentCollectionChangedEventArgs(component, CollectionChangeAction.Add));
			}
			internal void RemoveComponent(IComponent component) {
				// RemoveCore returns false for a component the container does not hold, so no
				// Remove event is raised then.
				if(!container.RemoveCore(component))
					return;
				if(ComponentsCollectionChanged != null)
					ComponentsCollectionChanged(this, new ComponentCollectionChangedEventArgs(component, CollectionChangeAction.Remove));
			}
			// Besides the components in the container, the names the report's controls, bands and components already carry:
			// a loaded one that joins later keeps its name.
			IEnumerable<string> UsedNames(IComponent except) {
				// Only components that have a site give a name here, and the excepted component is
				// skipped so that its own name does not block it.
				var names = container.Components.Cast<IComponent>().Where(x => x != except && x.Site != null).Select(x => x.Site.Name);
				var reportComponents = report.AllControls<XRControl>().Cast<IComponent>().Concat(report.ComponentStorage).Concat(report.Parameters)
					.Concat(report.CalculatedFields).Concat(report.StyleSheet).Concat(report.FormattingRuleSheet);
				// A report component with no site gives its Name property instead, so the names of
				// loaded controls count before they join the container. A null name never matches,
				// because string.Equals with null is false.
				names = names.Concat(reportComponents.Where(x => x != except).Select(x => x.Site != null ? x.Site.Name : GetNameProperty(x)));
				return except != report && report.Site != null ? names.Concat(new[] { report.Site.Name }) : names;
			}

			public void Activate() {
				if(Activated != null)
					Activated(this, EventArgs.Empty);
			}
			public IComponent CreateComponent(Type componentClass) {
				return CreateComponent(componentClass, null);
			}
			public IComponent CreateComponent(Type componentClass, string name) {
				// Activator.CreateInstance needs a public parameterless constructor and throws
				// when the type has none.
				var component = (IComponent)Activator.CreateInstance(componentClass);
				EnableDesignMode(component, true, this);
				// The name goes through the Name setter, so a given name that is invalid or taken
				// throws ArgumentException before the component is added. A null or empty name
				// gets a generated one instead.
				component.Site.Name = string.IsNullOrEmpty(name) ? CreateValidName(componentClass) : name;
				AddComponent(component);
				return component;
			}
			public void DestroyComponent(IComponent component) {
				// The component is disposed even when the container did not hold it.
				RemoveComponent(component);
				component.Dispose();
			}
			public DesignerTransaction CreateTransaction() {
				return CreateTransaction(null);
			}
			public DesignerTransaction CreateTransaction(string description) {
				// Constructing the HostTransaction opens it at once and pushes its description, so
				// InTransaction is true from this point.
				return new HostTransaction(this, description);
			}
			public IDesigner GetDesigner(IComponent component) {
				return null;
			}
			public Type GetType(string typeName) {
				return Type.GetType(typeName);
			}

			public void ValidateName(string name) {
				// With a null component nothing is excepted, so every used name counts.
				if(!IsValidName(null, name))
					throw new ArgumentException(string.Format("'{0}' is not a valid name or is already in use.", name));
			}
			/// <summary>
			/// A name is valid when it is a C# identifier and no other component uses it (names
			/// compare without case).
			/// </summary>
			public bool IsValidName(IComponent component, string name) {
				if(string.IsNullOrEmpty(name) || !CodeGenerator.IsValidLanguageIndependentIdentifier(name))
					return false;
				// The compare ignores case: when label1 is used, Label1 is taken too.
				return !UsedNames(component).Any(x => string.Equals(x, name, StringComparison.OrdinalIgnoreCase));
			}
			public string CreateValidName(IComponent component) {
				return CreateValidName(component.GetType());
			}
			/// <summary>
			/// The type's base name followed by the first number that makes it unique, e.g.
			/// label1, label2.
			/// </summary>
			public string CreateValidName(Type type) {
				string baseName = XRNameCreationService.GetDefaultBaseName(type.Name);
				// The loop tries base1, base2 and so on. If label1 and Label2 are used, label1
				// fails, label2 fails because case is ignored, and label3 is returned. The used
				// names are finite, so the loop ends.
				for(int i = 1; ; i++) {
					string name = baseName + i;
					if(IsValidName(null, name))
						return name;
				}
			}

			public object GetService(Type serviceType) {
				// These types are checked before the service container, so a service added for one
				// of them is never returned.
				if(serviceType == typeof(IDesignerHost) || serviceType == typeof(IReportDesignerHost) || serviceType == typeof(IServiceContainer))
					return this;
				if(serviceType == typeof(IContainer))
					return container;
				return services.GetService(serviceType);
			}
			public void AddService(Type serviceType, object serviceInstance) { services.AddService(serviceType, serviceInstance); }
			public void AddService(Type serviceType, object serviceInstance, bool promote) { services.AddService(serviceType, serviceInstance, promote); }
			public void AddService(Type serviceType, ServiceCreatorCallback callback) { services.AddService(serviceType, callback); }
			public void AddService(Type serviceType, ServiceCreatorCallback callback, bool promote) { services.AddService(serviceType, callback, promote); }
			public void RemoveService(Type serviceType) { services.RemoveService(serviceType); }
			public void RemoveService(Type serviceType, bool promote) { services.RemoveService(serviceType, promote); }

			/// <summary>
			/// TransactionOpening is raised before the push and TransactionOpened after it, so
			/// Opening handlers still see the state before this transaction.
			/// </summary>
			void OpenTransaction(string description) {
				if(TransactionOpening != null)
					TransactionOpening(this, EventArgs.Empty);
				transactions.Push(description);
				if(TransactionOpened != null)
					TransactionOpened(this, EventArgs.Empty);
			}
			void CloseTransaction(bool commit) {
				// The last-transaction flag is worked out before the pop: with two nested
				// transactions, closing the inner one (count 2) gives false and closing the outer
				// one (count 1) gives true. TransactionClosing runs while the entry is still on
				// the stack, and TransactionClosed runs after it is popped.
				var args = new DesignerTransactionCloseEventArgs(commit, transactions.Count == 1);
				if(TransactionClosing != null)
					TransactionClosing(this, args);
				if(transactions.Count > 0)
					transactions.Pop();
				if(TransactionClosed != null)
					TransactionClosed(this, args);
			}
			class HostTransaction : DesignerTransaction {
				readonly DesignerHost host;
				public HostTransaction(DesignerHost host, string description)
					: base(description ?? string.Empty) {
					this.host = host;
					host.OpenTransaction(description);
				}
				/// <summary>
				/// DesignerTransaction.Commit and Cancel call these methods, which close the
				/// transaction on the host.
				/// </summary>
				protected override void OnCommit() { host.CloseTransaction(true); }
				protected override void OnCancel() { host.CloseTransaction(false); }
			}
			/// <summary>
			/// Holds the components without touching their sites, which the design sites own.
			/// </summary>
			class DesignerContainer : IContainer {
				readonly DesignerHost host;
				readonly List<IComponent> components = new List<IComponent>();
				public DesignerContainer(DesignerHost host) {
					this.host = host;
				}
				/// <summary>
				/// Each call returns a new copy, so components added or removed afterwards do not
				/// show in a collection already taken.
				/// </summary>
				public System.ComponentModel.ComponentCollection Components { get { return new System.ComponentModel.ComponentCollection(components.ToArray()); } }
				internal bool Contains(IComponent component) { return components.Contains(component); }
				/// <summary>
				/// No duplicate check is made here; AddComponent does that check, and the host's
				/// constructor adds the report only once.
				/// </summary>
				internal void AddCore(IComponent component) { components.Add(component); }
				internal bool RemoveCore(IComponent component) { return components.Remove(component); }
				public void Add(IComponent component) { Add(component, null); }
				public void Add(IComponent component, string name) {
					// A component that already has a design site keeps it. With no name given, the
					// component keeps the name it had rather than getting a generated one.
					EnableDesignMode(component, true, host);
					if(!string.IsNullOrEmpty(name))
						component.Site.Name = name;
					host.AddComponent(component);
				}
				public void Remove(IComponent component) { host.RemoveComponent(component); }
				/// <summary>
				/// This only empties the list: no component is disposed and no event is raised.
				/// </summary>
				public void Dispose() { components.Clear(); }
			}
		}
	}
	/// <summary>
	/// Raised by the host only when a component is really added or removed, with Action set to Add
	/// or Remove.
	/// </summary>
	public class ComponentCollectionChangedEventArgs : EventArgs {
		public ComponentCollectionChangedEventArgs(IComponent component, CollectionChangeAction action) {
			Component = component;
			Action = action;
		}
		public IComponent Component { get; private set; }
		public CollectionChangeAction Action { get; private set; }
	}
}
