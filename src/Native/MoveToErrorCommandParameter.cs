/*
 * Immutable bundle for moving to a compiler error: the selection models, the scripts text and the
 * error itself, all set only by the constructor.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System.CodeDom.Compiler;
	using System.Collections.Generic;
	using DevExpress.Xpf.CodeView.Selection;
	public class MoveToErrorCommandParameter {
		public IEnumerable<ISelectionViewModel> SelectionModels { get; private set; }
		public string ScriptsContent { get; private set; }
		public CompilerError CompilerError { get; private set; }
		public MoveToErrorCommandParameter(IEnumerable<ISelectionViewModel> selectionModels, string scriptsContent, CompilerError compilerError) {
			this.SelectionModels = selectionModels;
			this.ScriptsContent = scriptsContent;
			this.CompilerError = compilerError;
		}
	}
}
