/*
 * Tests how ReportDesignerKeyboardController matches a key and its modifiers to a registered
 * command, using a scope analyzer that puts every command in the designer scope.
 */
using System.Windows.Input;
using Xunit;
using HotKey = DevExpress.Xpf.Reports.UserDesigner.ReportDesignerKeyboardController.HotKey;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.Design {
    public class KeyboardTests {
        class AnyScope : ICommandScopeAnalyzer {
            public CommandScope GetCommandScope(ICommand command) { return CommandScope.Designer; }
        }
        [Fact]
        public void ExactModifiersWinAndKeysWithoutModifiersServeTheRest() {
            var keyboard = new ReportDesignerKeyboardController(new AnyScope());
            keyboard.RegisterHotKey(Key.Delete, null, () => null, "delete");
            keyboard.RegisterHotKey(Key.Delete, ModifierKeys.Shift, () => null, "cut");
            keyboard.RegisterHotKey(Key.C, ModifierKeys.Control, () => null, "copy");
            // A registration with the exact modifiers wins, and a key registered with null
            // modifiers answers any other combination, such as Delete with Alt.
            Assert.Equal("cut", keyboard.FindCommandInfo(new HotKey(Key.Delete, ModifierKeys.Shift)).Parameter);
            Assert.Equal("delete", keyboard.FindCommandInfo(new HotKey(Key.Delete, ModifierKeys.Alt)).Parameter);
            // Ctrl+C is not found for C pressed alone, because a registration with modifiers
            // matches only those modifiers.
            Assert.Null(keyboard.FindCommandInfo(new HotKey(Key.C, ModifierKeys.None)));
            keyboard.UnregisterHotKey(Key.Delete, ModifierKeys.Shift);
            // Once Shift+Delete is unregistered, the null-modifier Delete serves Shift as well;
            // UnregisterHotKeys then clears every registration.
            Assert.Equal("delete", keyboard.FindCommandInfo(new HotKey(Key.Delete, ModifierKeys.Shift)).Parameter);
            keyboard.UnregisterHotKeys();
            Assert.Null(keyboard.FindCommandInfo(new HotKey(Key.Delete, null)));
        }
    }
}
