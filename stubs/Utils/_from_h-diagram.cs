// Plain stand-in for the framework's types (DevExpress.Utils), written from the library's calls.
// Added by h-diagram for the diagram's transactions; the owner of DevExpress.Utils may fold it in.
using System;

namespace DevExpress.Utils {
    public interface ITransaction {
        void Execute<TRedo, TUndo>(TRedo state, Func<TRedo, TUndo> redo, Func<TUndo, TRedo> undo, object mergeKey = null);
        void Execute(Action<ITransaction> action);
    }
}
