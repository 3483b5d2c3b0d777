// Plain stand-in for the framework's diagram serialization (DevExpress.Diagram.Core.Native.Serialization), written from the library's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Diagram.Core.Native.Serialization {
    public class RootDeserializationContext { }
    public class UnknownItemKindException : Exception {
        public UnknownItemKindException(string itemKind) : base("Unknown item kind: " + itemKind) { ItemKind = itemKind; }
        public string ItemKind { get; private set; }
    }
    public sealed class StringSerializer {
        public StringSerializer(Func<IList<IDiagramItem>, string> serialize, Func<string, RootDeserializationContext, Either<UnknownItemKindException, IList<IDiagramItem>>> deserialize) { Serialize = serialize; Deserialize = deserialize; }
        public Func<IList<IDiagramItem>, string> Serialize { get; private set; }
        public Func<string, RootDeserializationContext, Either<UnknownItemKindException, IList<IDiagramItem>>> Deserialize { get; private set; }
    }
    public static class EitherExtensions {
        public static T UnwrapException<TException, T>(this Either<TException, T> value) where TException : Exception { return value.Match<T>(ex => { throw ex; }, x => x); }
    }
}
