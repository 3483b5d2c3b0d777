/*
 * Context of reading serialized report objects that refer to one another by identifier. Each
 * object read is registered under its identifier; a reference to an object not read yet is kept
 * and assigned as soon as that object is registered. Complete reports the references that were
 * never satisfied.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native.SerializationExtensions {
	public class IdentifiableJsonDeserializationContext {
		readonly Dictionary<string, object> objects = new Dictionary<string, object>(StringComparer.Ordinal);
		readonly Dictionary<string, List<Action<object>>> pendingReferences = new Dictionary<string, List<Action<object>>>(StringComparer.Ordinal);
		public void Register(string id, object obj) {
			if(string.IsNullOrEmpty(id))
				throw new ArgumentException("An identifier is required.", "id");
			if(objects.ContainsKey(id))
				throw new InvalidOperationException(string.Format("The identifier '{0}' is used twice.", id));
			objects.Add(id, obj);
			List<Action<object>> assignments;
			if(pendingReferences.TryGetValue(id, out assignments)) {
				pendingReferences.Remove(id);
				foreach(var assign in assignments)
					assign(obj);
			}
		}
		public bool TryResolve(string id, out object obj) {
			return objects.TryGetValue(id, out obj);
		}
		/// <summary>
		/// Assigns the object now if it is registered, otherwise when it is.
		/// </summary>
		public void Resolve(string id, Action<object> assign) {
			object obj;
			if(objects.TryGetValue(id, out obj)) {
				assign(obj);
				return;
			}
			List<Action<object>> assignments;
			if(!pendingReferences.TryGetValue(id, out assignments))
				pendingReferences.Add(id, assignments = new List<Action<object>>());
			assignments.Add(assign);
		}
		public IEnumerable<string> UnresolvedIdentifiers { get { return pendingReferences.Keys.ToList(); } }
		public void Complete() {
			if(pendingReferences.Count > 0)
				throw new InvalidOperationException(string.Format("No object has the identifier '{0}'.", pendingReferences.Keys.First()));
		}
	}
}
