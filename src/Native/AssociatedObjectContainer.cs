/*
 * Wraps one WPF DependencyObject, fixed when the container is constructed, so it can be passed
 * around and read back through a single read-only property.
 */
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public sealed class AssociatedObjectContainer {
        private readonly DependencyObject associatedObject;
        public AssociatedObjectContainer(DependencyObject associatedObject) {
            this.associatedObject = associatedObject;
        }
        public DependencyObject AssociatedObject {
            get { return associatedObject; }
        }
    }
}
