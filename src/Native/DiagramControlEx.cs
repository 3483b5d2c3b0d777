/*
 * Gives every DiagramItem a read-only attached owner item, registered once in the static
 * constructor, and routes controller creation through an overridable factory.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Diagram.Core;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class DiagramControlEx : DiagramControl {
        /// <summary>
        /// Fills both fields, so GetOwner and SetOwner rely on this running first.
        /// </summary>
        static DiagramControlEx() {
            DependencyPropertyRegistrator<DiagramControlEx>.New()
                .RegisterAttachedReadOnly((DiagramItem d) => GetOwner(d), out OwnerPropertyKey, out OwnerProperty);
        }

        public static readonly DependencyProperty OwnerProperty;
        static readonly DependencyPropertyKey OwnerPropertyKey;

        /// <summary>
        /// Sealed, so subclasses change the controller only by overriding CreateControllerEx.
        /// </summary>
        protected sealed override DiagramController CreateController() { return this.CreateControllerEx(); }
        protected virtual DiagramControllerEx CreateControllerEx() { return new DiagramControllerEx(this); }
        public static DiagramItem GetOwner(DiagramItem d) { return (DiagramItem)(Object)d.GetValue(OwnerProperty); }
        /// <summary>
        /// Writing needs the private key, so outside code can only read the owner.
        /// </summary>
        static void SetOwner(DiagramItem d, DiagramItem value) { d.SetValue(OwnerPropertyKey, value); }
        protected class DiagramControllerEx : DiagramController {
            public DiagramControllerEx(DiagramControlEx diagram) : base(diagram) { }
        }
    }
}
