/*
 * Defines an internal enum with exactly two values, Designer and Diagram, for telling apart two
 * scopes a command can belong to; the enum itself uses none of the imported namespaces.
 */
using DevExpress.Diagram.Core;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Containers;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.ScriptsEditor;
using System.Windows.Media.Animation;
using System.Windows;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Extensions;
using System.Windows.Markup;
using System.Drawing.Printing;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Reports.Native;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core;
using DevExpress.Utils.Menu;
 
namespace DevExpress.Xpf.Reports.UserDesigner {
    /// <summary>
    /// Designer is the default value of this enum, since it is the first member and so equals zero.
    /// </summary>
    internal enum CommandScope {
        Designer,
        Diagram
    }
}
