// Plain stand-in for the framework's localizer types (DevExpress.Utils.Localization), written from the library's calls.
using System;
using System.Collections.Generic;
using System.Resources;

namespace DevExpress.Utils.Localization.Internal {
    public abstract class ActiveLocalizerProvider<T> where T : struct {
        readonly XtraLocalizer<T> defaultLocalizer;
        protected ActiveLocalizerProvider(XtraLocalizer<T> defaultLocalizer) { this.defaultLocalizer = defaultLocalizer; }
        protected XtraLocalizer<T> DefaultLocalizer { get { return defaultLocalizer; } }
        public abstract XtraLocalizer<T> GetActiveLocalizer();
        public abstract void SetActiveLocalizer(XtraLocalizer<T> localizer);
    }
    public class DefaultActiveLocalizerProvider<T> : ActiveLocalizerProvider<T> where T : struct {
        XtraLocalizer<T> active;
        public DefaultActiveLocalizerProvider(XtraLocalizer<T> defaultLocalizer) : base(defaultLocalizer) { }
        public override XtraLocalizer<T> GetActiveLocalizer() { return active ?? DefaultLocalizer; }
        public override void SetActiveLocalizer(XtraLocalizer<T> localizer) { active = localizer; }
    }
}
namespace DevExpress.Utils.Localization {
    using DevExpress.Utils.Localization.Internal;
    public abstract class XtraLocalizer<T> where T : struct {
        static ActiveLocalizerProvider<T> provider;
        static XtraLocalizer<T> pending;
        // A localizer set before its provider is kept and handed to the provider when that is set.
        public static XtraLocalizer<T> Active {
            get { return provider == null ? pending : provider.GetActiveLocalizer(); }
            set { if(provider != null) provider.SetActiveLocalizer(value); else pending = value; }
        }
        public static ActiveLocalizerProvider<T> GetActiveLocalizerProvider() { return provider; }
        public static void SetActiveLocalizerProvider(ActiveLocalizerProvider<T> value) {
            provider = value;
            if(provider != null && pending != null) { provider.SetActiveLocalizer(pending); pending = null; }
        }
        public abstract string GetLocalizedString(T id);
        public abstract XtraLocalizer<T> CreateResXLocalizer();
        public virtual string Language { get { return "English"; } }
    }
    public abstract class DXLocalizer<T> : XtraLocalizer<T> where T : struct {
        readonly Dictionary<T, string> strings = new Dictionary<T, string>();
        protected DXLocalizer() { PopulateStringTable(); }
        protected abstract void PopulateStringTable();
        protected virtual void AddString(T id, string value) { strings[id] = value; }
        public override string GetLocalizedString(T id) { string value; return strings.TryGetValue(id, out value) ? value : string.Empty; }
    }
    public abstract class DXResXLocalizer<T> : XtraLocalizer<T> where T : struct {
        readonly XtraLocalizer<T> embeddedLocalizer;
        ResourceManager manager;
        protected DXResXLocalizer(XtraLocalizer<T> embeddedLocalizer) { this.embeddedLocalizer = embeddedLocalizer; }
        protected abstract ResourceManager CreateResourceManagerCore();
        protected ResourceManager Manager { get { return manager ?? (manager = CreateResourceManagerCore()); } }
        public override string GetLocalizedString(T id) {
            string value = null;
            try { value = Manager == null ? null : Manager.GetString(typeof(T).Name + "." + id); } catch(MissingManifestResourceException) { }
            return value ?? (embeddedLocalizer == null ? string.Empty : embeddedLocalizer.GetLocalizedString(id));
        }
        public override XtraLocalizer<T> CreateResXLocalizer() { return this; }
    }
}
