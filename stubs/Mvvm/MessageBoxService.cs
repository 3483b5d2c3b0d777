// Plain stand-in for the framework's message box service behaviour (DevExpress.Mvvm.UI), written from the library's calls:
// a service template carries it, and it shows its messages as the framework's message box service does.
namespace DevExpress.Mvvm.UI {
    public class MessageBoxService : ServiceBase, IMessageBoxService {
        public MessageResult Show(string messageBoxText, string caption, MessageButton button, MessageIcon icon, MessageResult defaultResult) {
            return new DevExpress.Xpf.Core.DXMessageBoxService().Show(messageBoxText, caption, button, icon, defaultResult);
        }
    }
}
