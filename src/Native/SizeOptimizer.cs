/*
 * Declares a Decorator subclass with no members of its own.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System.Windows;
    using System.Windows.Controls;
    public class SizeOptimizer : Decorator {
    }
}
