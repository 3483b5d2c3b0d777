/*
 * Reports the CommandScope that applies to a given WPF ICommand.
 */
namespace DevExpress.Xpf.Reports.UserDesigner {
    using System.Windows.Input;

    interface ICommandScopeAnalyzer {
        CommandScope GetCommandScope(ICommand command);
    }
}
