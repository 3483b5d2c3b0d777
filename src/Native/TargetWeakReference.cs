/*
 * A weak reference whose equality and hash follow the target while it lives, so it can serve as a
 * key without keeping the target alive.
 */
using System;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class TargetWeakReference {
		#region static
		public static bool operator ==(TargetWeakReference ref1, TargetWeakReference ref2) {
			bool isFirstNull = ReferenceEquals(ref1, null);
			bool isSecondNull = ReferenceEquals(ref2, null);
			if(isFirstNull && isSecondNull)
				return true;
			if(isFirstNull || isSecondNull)
				return false;
			object target1 = ref1.Target;
			object target2 = ref2.Target;
			// If either target is alive, the targets are compared with Equals. If both are
			// collected, only the same wrapper instance counts as equal.
			return (target1 != null || target2 != null) ? object.Equals(target1, target2) : object.ReferenceEquals(ref1, ref2);
		}
		public static bool operator !=(TargetWeakReference ref1, TargetWeakReference ref2) {
			return !(ref1 == ref2);
		}
		#endregion
		WeakReference reference;
		int hashCode;
		public TargetWeakReference(object target)
			: this(target, false) {
		}
		public TargetWeakReference(object target, bool trackResurrection) {
			// Seeds the hash with this wrapper's identity hash, which is used until a live target
			// is seen.
			hashCode = base.GetHashCode();
			reference = new WeakReference(target, trackResurrection);
		}
		public bool IsAlive { get { return reference.IsAlive; } }
		public object Target { get { return reference.Target; } }
		public bool TrackResurrection { get { return reference.TrackResurrection; } }
		public override string ToString() {
			return reference.ToString();
		}
		public override int GetHashCode() {
			object target = reference.Target;
			// Caches the target's hash, so after collection the reference keeps returning the last
			// hash it saw.
			if(target != null)
				return hashCode = target.GetHashCode();
			return hashCode;
		}
		public override bool Equals(object obj) {
			// Any other type casts to null, and since this is never null, the result is false.
			return this == obj as TargetWeakReference;
		}
	}
}
