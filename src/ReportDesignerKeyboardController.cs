/*
 * Maps key and modifier combinations to commands and runs them from key-down events.
 * RegisterHotKey stores a command factory and parameter for each HotKey, replacing any entry with
 * the same key and modifiers. ProcessKeyDown turns the event into a HotKey and finds an entry,
 * preferring an exact modifier match over one registered with null modifiers. It executes the
 * command only when the analyzer puts the command in the scope being processed and the command can
 * execute.
 */
namespace DevExpress.Xpf.Reports.UserDesigner {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Input;
	using DevExpress.Mvvm.Native;

	class ReportDesignerKeyboardController {
		readonly ICommandScopeAnalyzer commandScopeAnalyzer;
		readonly Dictionary<HotKey, CommandInfo> hotKeys = new Dictionary<HotKey, CommandInfo>();
		public ReportDesignerKeyboardController(ICommandScopeAnalyzer commandScopeAnalyzer) {
			GuardHelper.ArgumentNotNull(commandScopeAnalyzer, "commandScopeAnalyzer");
			this.commandScopeAnalyzer = commandScopeAnalyzer;
		}
		public void ProcessKeyDown(KeyEventArgs e, CommandScope processingScope) {
			HotKey hotKey = GetHotKey(e);
			if(hotKey == null) return;
			var commandInfo = FindCommandInfo(hotKey);
			if(commandInfo == null) return;
			// The command is obtained through the stored delegate at key-press time, not at
			// registration.
			var command = commandInfo.GetCommand();
			if(commandScopeAnalyzer.GetCommandScope(command) == processingScope && command.CanExecute(commandInfo.Parameter)) {
				// The event is marked handled only when the command runs, so keys this scope
				// ignores still reach other handlers.
				e.Handled = true;
				command.Execute(commandInfo.Parameter);
			}
		}
		public void RegisterHotKey(Key key, ModifierKeys? modifiers, Func<ICommand> getCommand, object parameter) {
			GuardHelper.ArgumentNotNull(getCommand, "getCommand");
			HotKey hotKey = new HotKey(key, modifiers);
			hotKeys[hotKey] = new CommandInfo(getCommand, parameter);
		}
		public void UnregisterHotKey(Key key, ModifierKeys? modifiers) {
			HotKey hotKey = new HotKey(key, modifiers);
			hotKeys.Remove(hotKey);
		}
		public void UnregisterHotKeys() {
			hotKeys.Clear();
		}
		internal CommandInfo FindCommandInfo(HotKey hotKey) {
			var hotKeysByKey = hotKeys.Keys.Where(x => x.Key == hotKey.Key);
			// The dictionary already keeps one entry per key and modifiers, so each query finds at
			// most one. A null-modifier entry acts as a fallback: Delete registered with null also
			// fires for Ctrl+Delete unless Ctrl+Delete has its own entry.
			HotKey candidate = hotKeysByKey.Where(x => x.Modifiers == hotKey.Modifiers).SingleOrDefault();
			if(candidate == null) candidate = hotKeysByKey.Where(x => (x.Modifiers == null)).SingleOrDefault();
			if(candidate == null)
				return null;
			return hotKeys[candidate];
		}
		HotKey GetHotKey(KeyEventArgs args) {
			// With Alt held, WPF reports Key.System and puts the actual key in SystemKey.
			Key key = args.Key == Key.System ? args.SystemKey : args.Key;
			// Pressing Ctrl or Alt alone yields no hot key.
			if(IsModifierKey(key))
				return null;
			return new HotKey(key, Keyboard.Modifiers);
		}
		static bool IsModifierKey(Key key) {
			return key == Key.LeftCtrl || key == Key.RightCtrl || key == Key.LeftAlt || key == Key.RightAlt;
		}
		internal class CommandInfo {
			public Func<ICommand> GetCommand { get; private set; }
			public object Parameter { get; private set; }
			public CommandInfo(Func<ICommand> getCommand, object parameter) {
				GetCommand = getCommand;
				Parameter = parameter;
			}
		}
		internal class HotKey {
			public Key Key { get; private set; }
			public ModifierKeys? Modifiers { get; private set; }
			public HotKey(Key key, ModifierKeys? modifiers) {
				Key = key;
				Modifiers = modifiers;
			}
			/// <summary>
			/// Hashing and equality treat null modifiers as different from ModifierKeys.None.
			/// Keyboard.Modifiers is never null, so a null entry is reached only through the
			/// fallback lookup.
			/// </summary>
			public override int GetHashCode() {
				int hashCode = Key.GetHashCode();
				if(Modifiers != null)
					hashCode ^= Modifiers.GetHashCode();
				return hashCode;
			}
			public override bool Equals(object obj) {
				HotKey another = obj as HotKey;
				return another != null && Key == another.Key && Modifiers == another.Modifiers;
			}
		}
	}
}
