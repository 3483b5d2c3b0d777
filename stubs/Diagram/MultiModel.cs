// Plain stand-in for the framework's multi-object property models (DevExpress.Diagram.Core.Native), written from the library's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace DevExpress.Diagram.Core.Native {
    using DevExpress.Diagram.Core;
    public interface IPropertiesProvider {
        PropertyDescriptorCollection Properties { get; }
        void UpdateProperties();
        void ExecuteTransactionAction(Action<DevExpress.Utils.ITransaction> action);
    }
    public interface IMultiModel {
        IPropertiesProvider PropertiesProvider { get; }
    }
    public sealed class ComponentContext<TRoot, T> {
        readonly Func<TRoot, T> getComponent;
        public ComponentContext(Func<TRoot, T> getComponent) { this.getComponent = getComponent; }
        public T GetComponent(TRoot root) { return getComponent(root); }
        public ComponentContext<TRoot, TNew> ChangeType<TNew>(Func<T, TNew> convert) { return new ComponentContext<TRoot, TNew>(x => convert(getComponent(x))); }
    }
    interface IComponentPropertiesProvider { PropertyDescriptorCollection ComponentProperties { get; } }
    interface IToolPropertiesModel { PropertyDescriptorCollection ToolProperties { get; } }
    public sealed class PropertiesProvider<TRoot, T> : IPropertiesProvider, IComponentPropertiesProvider {
        public PropertiesProvider(TRoot mainComponent, IEnumerable<TRoot> components, ComponentContext<TRoot, T> context) { MainComponent = mainComponent; Components = components.ToArray(); Context = context; }
        PropertiesProvider(TRoot mainComponent, IEnumerable<TRoot> components, ComponentContext<TRoot, T> context, PropertyDescriptor ownerProperty) : this(mainComponent, components, context) { this.ownerProperty = ownerProperty; }
        readonly PropertyDescriptor ownerProperty;
        public TRoot MainComponent { get; private set; }
        public IEnumerable<TRoot> Components { get; private set; }
        public ComponentContext<TRoot, T> Context { get; private set; }
        // The editable properties of the main component (a diagram item's come from its controller, a property's value's
        // or a collection's item's from that property's converter when it lists them), each read on the main component and written on every component in one undoable transaction.
        public PropertyDescriptorCollection Properties {
            get { return new PropertyDescriptorCollection(GetMainProperties().Select(x => (PropertyDescriptor)new ModelPropertyDescriptor(this, x)).ToArray(), true); }
        }
        IEnumerable<PropertyDescriptor> GetMainProperties() {
            var main = Context.GetComponent(MainComponent);
            if(main == null) return Enumerable.Empty<PropertyDescriptor>();
            var item = main as IDiagramItem;
            // A converter that lists none (a plain collection's) leaves the item's own properties.
            var listed = item == null && ownerProperty != null ? ownerProperty.Converter.GetProperties(main) : null;
            return item != null ? item.Controller.GetEditablePropertiesCore() : (listed != null && listed.Count > 0 ? listed : TypeDescriptor.GetProperties(main)).Cast<PropertyDescriptor>();
        }
        // The same properties read on the main component and written straight on every component, for a caller that
        // records the change in its own transaction (the model's GetPropertyDescriptors).
        PropertyDescriptorCollection IComponentPropertiesProvider.ComponentProperties {
            get { return new PropertyDescriptorCollection(GetMainProperties().Select(x => (PropertyDescriptor)new ComponentsPropertyDescriptor(this, x)).ToArray(), true); }
        }
        sealed class ComponentsPropertyDescriptor : PropertyDescriptorWrapper {
            readonly PropertiesProvider<TRoot, T> provider;
            public ComponentsPropertyDescriptor(PropertiesProvider<TRoot, T> provider, PropertyDescriptor property) : base(property) { this.provider = provider; }
            public override object GetValue(object component) { return base.GetValue(provider.Context.GetComponent(provider.MainComponent)); }
            public override void SetValue(object component, object value) { foreach(var item in provider.Components) base.SetValue(provider.Context.GetComponent(item), value); }
        }
        // The diagram's multiple-items actions set it in the provider's transaction when the diagram has them; else runs the property's custom action when it has one (it records its own steps), else records each change.
        internal void SetPropertyValue(PropertyDescriptor property, object value, Func<T, object> getTarget) {
            var item = MainComponent as IDiagramItem;
            var values = Components.Select(x => value).ToArray();
            Func<TRoot, IItemFinder<TRoot>> getFinder = x => x is IDiagramItem ? (IItemFinder<TRoot>)new DiagramItemFinder((IDiagramItem)x) : new FakeFinder<TRoot>(x);
            Func<TRoot, object> getComponent = x => getTarget(Context.GetComponent(x));
            var actions = item != null && item.Diagram != null ? GetMultipleItemsActions(item.Diagram) : null;
            if(actions != null) { ExecuteTransactionAction(transaction => actions.SetPropertyValues<TRoot, object>(transaction, Components, property, values, getFinder, getComponent)); return; }
            var customAction = property.Attributes.OfType<CustomActionAttribute>().FirstOrDefault();
            ExecuteTransactionAction(transaction => {
                if(customAction != null) customAction.SetPropertyValues(item != null ? item.Diagram : null, transaction, false, Components, property, values, getFinder, getComponent);
                else PropertyActions.SetMultipleItemsPropertyValues(transaction, Components, property, values, getFinder, getComponent);
            });
        }
        static IMultipleItemsActions GetMultipleItemsActions(IDiagramControl diagram) {
            var control = diagram as DevExpress.Xpf.Diagram.DiagramControl;
            return control != null ? control.CreateMultipleItemsActions(false) : null;
        }
        // A collection the metadata edits with a collection editor comes as a model of its items, typed by the property's
        // own collection class when it declares one (the palette editor's palettes), else as a list of the items it enumerates (a chart's data filters); an item lists its properties through the property's converter.
        IMultiModel CreateCollectionModel<TCollection, TItem>(TCollection collection, PropertyDescriptor property) where TCollection : IList<TItem> {
            var owner = MainComponent;
            return new EditCollectionHelper.StandaloneCollectionModel<TRoot, TCollection, TItem>(owner, collection, item => new SelectionModel<TItem>(new PropertiesProvider<TRoot, TItem>(owner, new[] { owner }, new ComponentContext<TRoot, TItem>(x => item), property)));
        }
        IMultiModel CreateValueModel<TValue>(PropertyDescriptor property) {
            return new ValueModel<TValue>(new PropertiesProvider<TRoot, TValue>(MainComponent, Components, Context.ChangeType(x => (TValue)property.GetValue(x)), property), property);
        }
        sealed class ValueModel<TValue> : SelectionModel<TValue> {
            readonly PropertyDescriptor property;
            public ValueModel(PropertiesProvider<TRoot, TValue> provider, PropertyDescriptor property) : base(provider) { this.property = property; }
            public override string ToString() {
                var provider = (PropertiesProvider<TRoot, TValue>)PropertiesProvider;
                return property.Converter.ConvertToString(provider.Context.GetComponent(provider.MainComponent));
            }
        }
        sealed class ModelPropertyDescriptor : PropertyDescriptorWrapper {
            readonly PropertiesProvider<TRoot, T> provider;
            public ModelPropertyDescriptor(PropertiesProvider<TRoot, T> provider, PropertyDescriptor property) : base(property) { this.provider = provider; }
            public override string DisplayName { get { return BaseDescriptor.DisplayName; } }
            // A diagram item, an object the property's converter expands, or a collection a collection editor edits
            // comes as a model of it, over the same components, so its editor edits it undoably too; any other
            // value (a font, a data source, a chart element picked from a list) comes as it is.
            public override object GetValue(object component) {
                var value = base.GetValue(provider.Context.GetComponent(provider.MainComponent));
                if(value == null || value is string || value is Type || value.GetType().IsValueType) return value;
                if(value is IList && (Attributes[typeof(UseCollectionEditorAttribute)] != null || TypeDescriptor.GetAttributes(PropertyType)[typeof(UseCollectionEditorAttribute)] != null)) {
                    var list = value.GetType().GetInterfaces().FirstOrDefault(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(IList<>));
                    var items = list ?? value.GetType().GetInterfaces().FirstOrDefault(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(IEnumerable<>));
                    var itemType = items != null ? items.GetGenericArguments()[0] : typeof(object);
                    var collectionType = list == null ? typeof(IList<>).MakeGenericType(itemType) : PropertyType.IsClass && list.IsAssignableFrom(PropertyType) ? PropertyType : list;
                    var adapted = list != null ? value : typeof(DevExpress.Mvvm.Native.ListAdapter<>).MakeGenericType(itemType).GetMethod("FromObjectList").Invoke(null, new[] { value });
                    return createCollectionModel.MakeGenericMethod(collectionType, itemType).Invoke(provider, new[] { adapted, BaseDescriptor });
                }
                if(!(value is IDiagramItem) && !(Converter is ExpandableObjectConverter)) return value;
                return createValueModel.MakeGenericMethod(PropertyType).Invoke(provider, new object[] { BaseDescriptor });
            }
            static readonly System.Reflection.MethodInfo createCollectionModel = typeof(PropertiesProvider<TRoot, T>).GetMethod("CreateCollectionModel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            static readonly System.Reflection.MethodInfo createValueModel = typeof(PropertiesProvider<TRoot, T>).GetMethod("CreateValueModel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            public override void SetValue(object component, object value) { provider.SetPropertyValue(BaseDescriptor, value, x => x); }
            public override bool CanResetValue(object component) { return base.CanResetValue(provider.Context.GetComponent(provider.MainComponent)); }
            public override bool ShouldSerializeValue(object component) { return base.ShouldSerializeValue(provider.Context.GetComponent(provider.MainComponent)); }
        }
        public event EventHandler PropertiesUpdated;
        public void UpdateProperties() { if(PropertiesUpdated != null) PropertiesUpdated(this, EventArgs.Empty); }
        public void ExecuteTransactionAction(Action<DevExpress.Utils.ITransaction> action) {
            var item = MainComponent as IDiagramItem;
            var diagram = item != null ? item.Diagram : null;
            (diagram != null ? diagram.UndoManager : new UndoManager()).Execute(action);
        }
    }
    public static class MultiPropertyHelper {
        public static IMultiModel CreateMultimodel<TRoot, T>(TRoot mainComponent, IEnumerable<TRoot> components, ComponentContext<TRoot, T> context) {
            return new SelectionModel<T>(new PropertiesProvider<TRoot, T>(mainComponent, components, context));
        }
    }
    public static class EditCollectionHelper {
        // An insert or removal an editor makes on the model itself counts as its edit, as the editor controller's own do:
        // it is recorded in the editor's transaction, so the editor's commit makes it a step and its rollback undoes it.
        public class StandaloneCollectionModel<TOwner, TCollection, TItem> : CollectionModel<TOwner, TCollection, TItem>, IEditedCollectionModel where TCollection : IList<TItem> {
            public StandaloneCollectionModel(TOwner owner, TCollection collection, Func<TItem, IMultiModel> createModel) : base(owner, collection, createModel) { }
            Func<DevExpress.Utils.ITransaction> editorTransaction;
            Func<DevExpress.Utils.ITransaction> IEditedCollectionModel.EditorTransaction { set { editorTransaction = value; } }
            public new void Insert(int index, TItem item) { Edit(transaction => ((ICollectionModel)this).InsertItem(transaction, new AddRemoveActions(), index, item)); }
            public new TItem RemoveAt(int index) { var item = Collection[index]; Edit(transaction => ((ICollectionModel)this).RemoveItemAt(transaction, new AddRemoveActions(), index)); return item; }
            void Edit(Action<DevExpress.Utils.ITransaction> edit) {
                var transaction = editorTransaction != null ? editorTransaction() : null;
                if(transaction != null) edit(transaction); else new UndoManager().Execute(edit);
            }
        }
    }
    // A collection editor's controller gives the model it edits its transaction.
    interface IEditedCollectionModel { Func<DevExpress.Utils.ITransaction> EditorTransaction { set; } }
    public sealed class DiagramCollectionEditor<TCollection, TItem> where TCollection : IList<TItem> {
        readonly List<TItem> original;
        public DiagramCollectionEditor(CollectionModel<IDiagramItem, TCollection, TItem> model) { Model = model; original = model.Collection.ToList(); }
        public CollectionModel<IDiagramItem, TCollection, TItem> Model { get; private set; }
        // Committing records the change of the owner's items as one step of its diagram's undo stack.
        public void Commit() {
            var before = original.ToList();
            var after = Model.Collection.ToList();
            original.Clear(); original.AddRange(after);
            var diagram = Model.Owner == null ? null : Model.Owner.Diagram;
            if(diagram != null && !before.SequenceEqual(after))
                diagram.UndoManager.Execute(transaction => transaction.Execute(after, x => { Apply(x); return before; }, x => { Apply(x); return after; }));
        }
        void Apply(List<TItem> items) {
            for(int i = Model.Collection.Count - 1; i >= 0; i--) if(!items.Contains(Model.Collection[i])) Model.Collection.RemoveAt(i);
            for(int i = 0; i < items.Count; i++) if(!Model.Collection.Contains(items[i])) Model.Collection.Insert(Math.Min(i, Model.Collection.Count), items[i]);
        }
        public void Rollback() { while(Model.Collection.Count > 0) Model.RemoveAt(Model.Collection.Count - 1); foreach(var item in original) Model.Add(item); }
    }
    public static class DiagramCollectionEditorHelper {
        public static DiagramCollectionEditor<TCollection, TItem> BeginEdit<TCollection, TItem>(CollectionModel<IDiagramItem, TCollection, TItem> collection) where TCollection : IList<TItem> { return collection.BeginEdit(); }
    }
}
namespace DevExpress.Diagram.Core {
    using DevExpress.Diagram.Core.Native;
    public interface ICollectionModel : IList<IMultiModel>, IMultiModel {
        object OwnerObject { get; }
        void InsertItem(DevExpress.Utils.ITransaction transaction, IAddRemoveActions actions, int index, object item);
        void RemoveItemAt(DevExpress.Utils.ITransaction transaction, IAddRemoveActions actions, int index);
        object GetItem(int index);
    }
    public class CollectionModel<TOwner, TCollection, TItem> : ObservableCollection<IMultiModel>, ICollectionModel where TCollection : IList<TItem> {
        readonly Func<TItem, IMultiModel> createModel;
        public CollectionModel(TOwner owner, TCollection collection, Func<TItem, IMultiModel> createModel) {
            Owner = owner; Collection = collection; this.createModel = createModel;
            foreach(var item in collection) base.InsertItem(Count, createModel(item));
        }
        public TOwner Owner { get; private set; }
        public TCollection Collection { get; private set; }
        public IPropertiesProvider PropertiesProvider { get { return new PropertiesProvider<TOwner, TCollection>(Owner, new[] { Owner }, new ComponentContext<TOwner, TCollection>(x => Collection)); } }
        public void Add(TItem item) { Insert(Collection.Count, item); }
        public void Insert(int index, TItem item) { Collection.Insert(index, item); base.InsertItem(index, createModel(item)); }
        public new TItem RemoveAt(int index) { var item = Collection[index]; RemoveItem(index); return item; }
        protected override void RemoveItem(int index) { Collection.RemoveAt(index); base.RemoveItem(index); }
        public IMultiModel ElementAt(int index) { return this[index]; }
        object ICollectionModel.OwnerObject { get { return Owner; } }
        // A collection editor's add and remove go through its actions, over a list of the collection that keeps the items' models in step.
        void ICollectionModel.InsertItem(DevExpress.Utils.ITransaction transaction, IAddRemoveActions actions, int index, object item) { actions.InsertItem(transaction, ItemsFinder, (TItem)item, index); }
        void ICollectionModel.RemoveItemAt(DevExpress.Utils.ITransaction transaction, IAddRemoveActions actions, int index) { actions.RemoveItem(transaction, ItemsFinder, index); }
        IItemFinder<IList<TItem>> ItemsFinder { get { return new FakeFinder<IList<TItem>>(new DevExpress.Mvvm.Native.ObjectListAdapter<TItem>(new ModelItems(this))); } }
        sealed class ModelItems : DevExpress.Mvvm.Native.ListBase {
            readonly CollectionModel<TOwner, TCollection, TItem> model;
            public ModelItems(CollectionModel<TOwner, TCollection, TItem> model) { this.model = model; }
            public override int Count { get { return model.Collection.Count; } }
            public override object this[int index] { get { return model.Collection[index]; } set { model.RemoveAt(index); model.Insert(index, (TItem)value); } }
            public override void Insert(int index, object value) { model.Insert(index, (TItem)value); }
            public override void RemoveAt(int index) { model.RemoveAt(index); }
        }
        object ICollectionModel.GetItem(int index) { return Collection[index]; }
        public DiagramCollectionEditor<TCollection, TItem> BeginEdit(object editorContext = null) {
            var model = this as CollectionModel<IDiagramItem, TCollection, TItem>;
            return new DiagramCollectionEditor<TCollection, TItem>(model);
        }
    }

    // A model shows its rows as properties of its own too, so a view binds a row by its name (a palette's Name in the palette editor).
    public class SelectionModel<T> : IRaisePropertyChangedMultiModel, INotifyPropertyChanged, ICustomTypeDescriptor {
        readonly IPropertiesProvider propertiesProvider;
        readonly Func<IEnumerable<T>> getComponents;
        public SelectionModel(IPropertiesProvider propertiesProvider) {
            this.propertiesProvider = propertiesProvider;
            getComponents = () => Enumerable.Empty<T>();
            var typed = propertiesProvider as PropertiesProvider<IDiagramItem, T>;
            if(typed != null) getComponents = () => typed.Components.Select(typed.Context.GetComponent);
        }
        public SelectionModel(IEnumerable<T> components) {
            var items = components.ToArray();
            getComponents = () => items;
        }
        public IPropertiesProvider PropertiesProvider { get { return propertiesProvider; } }
        public IEnumerable<T> SelectedItems { get { return getComponents(); } }
        public event PropertyChangedEventHandler PropertyChanged;
        public TProperty GetPropertyValueEx<TProperty>(Expression<Func<T, TProperty>> property) {
            TProperty value;
            return TryGetPropertyValue(property, out value) ? value : default(TProperty);
        }
        public bool TryGetPropertyValue<TProperty>(Expression<Func<T, TProperty>> property, out TProperty value) {
            var values = getComponents().Select(property.Compile()).Distinct().Take(2).ToArray();
            value = values.Length == 1 ? values[0] : default(TProperty);
            return values.Length == 1;
        }
        // Read and written as the properties provider shows the property (through its converter, if it has one).
        public object GetPropertyValueCore<TProperty>(Expression<Func<T, TProperty>> property) { var shown = ShownProperty(property); return shown != null ? shown.GetValue(null) : GetPropertyValueEx(property); }
        PropertyDescriptor ShownProperty(LambdaExpression property) { return propertiesProvider == null ? null : propertiesProvider.Properties.Find(((MemberExpression)property.Body).Member.Name, false); }
        public object GetPropertyValueCore<TComponent, TProperty>(Expression<Func<TComponent, TProperty>> property) {
            var get = property.Compile();
            var values = getComponents().Select(RealComponent).OfType<TComponent>().Select(get).Distinct().Take(2).ToArray();
            object value = values.Length == 1 ? (object)values[0] : null;
            var typed = propertiesProvider as PropertiesProvider<IDiagramItem, T>;
            if(value == null || typed == null || value is string || typeof(TProperty) == typeof(object) || typeof(TProperty).IsValueType) return value;
            if(value is IList) {
                var owner = getComponents().FirstOrDefault(x => RealComponent(x) is TComponent) as DevExpress.Xpf.Diagram.DiagramItem;
                return owner == null ? value : new CollectionModel<IDiagramItem, IList<DevExpress.Xpf.Diagram.DiagramItem>, DevExpress.Xpf.Diagram.DiagramItem>(owner, owner.NestedItems, x => MultiPropertyHelper.CreateMultimodel<IDiagramItem, DevExpress.Xpf.Diagram.DiagramItem>(x, new[] { x }, new ComponentContext<IDiagramItem, DevExpress.Xpf.Diagram.DiagramItem>(i => (DevExpress.Xpf.Diagram.DiagramItem)i)));
            }
            var context = typed.Context.ChangeType(x => { var component = RealComponent(x); return component is TComponent ? get((TComponent)component) : default(TProperty); });
            return new SelectionModel<TProperty>(new PropertiesProvider<IDiagramItem, TProperty>(typed.MainComponent, typed.Components, context));
        }
        public void SetPropertyValueCore<TProperty>(Expression<Func<T, TProperty>> property, object value) {
            var shown = ShownProperty(property);
            if(shown == null) { SetPropertyValueCore<T, TProperty>(property, value); return; }
            shown.SetValue(null, value);
            RaisePropertyChanged(shown.Name);
        }
        // A property of the selected items' own objects (all of that type) is written as the provider shows it, as above (the chart
        // item's DataSource row, a series item's Visible row, which updates the chart's items); else on the objects of that type.
        public void SetPropertyValueCore<TComponent, TProperty>(Expression<Func<TComponent, TProperty>> property, object value) {
            var shown = getComponents().Any() && getComponents().All(x => RealComponent(x) is TComponent) ? ShownProperty(property) : null;
            if(shown != null) { shown.SetValue(null, value); RaisePropertyChanged(shown.Name); return; }
            SetValues(PropertyDescriptorHelper.GetProperty(property), value, x => RealComponent(x) is TComponent ? RealComponent(x) : null);
        }
        // Through the diagram's properties provider the values are written in one undoable transaction.
        void SetValues(PropertyDescriptor descriptor, object value, Func<T, object> getTarget) {
            var provider = propertiesProvider as PropertiesProvider<IDiagramItem, T>;
            if(provider != null) provider.SetPropertyValue(new SkipNullPropertyDescriptor(descriptor), value, getTarget);
            else foreach(var target in getComponents().Select(getTarget).Where(x => x != null)) descriptor.SetValue(target, value);
            RaisePropertyChanged(descriptor.Name);
        }
        sealed class SkipNullPropertyDescriptor : PropertyDescriptorWrapper {
            public SkipNullPropertyDescriptor(PropertyDescriptor property) : base(property) { }
            public override object GetValue(object component) { return component == null ? null : base.GetValue(component); }
            public override void SetValue(object component, object value) { if(component != null) base.SetValue(component, value); }
        }
        static object RealComponent(T component) {
            var property = component == null ? null : TypeDescriptor.GetProperties(component)["XRObject"];
            return property != null ? property.GetValue(component) : component;
        }
        public void RaisePropertyChanged(string propertyName) { if(PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); }
        // A list shows the model by its object's name (a diagram item's report object's), else by the object's text.
        public override string ToString() {
            var component = getComponents().Select(RealComponent).FirstOrDefault(x => x != null);
            if(component == null) return base.ToString();
            var name = TypeDescriptor.GetProperties(component)["Name"];
            var text = name != null ? name.GetValue(component) as string : null;
            return !string.IsNullOrEmpty(text) ? text : TypeDescriptor.GetConverter(component).ConvertToString(component);
        }
        public void SetPropertyValue<TProperty>(Expression<Func<T, TProperty>> property, TProperty value) {
            SetValues(PropertyDescriptorHelper.GetProperty(property), value, x => x);
        }
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes) {
            var own = TypeDescriptor.GetProperties(this, attributes, true);
            var rows = propertiesProvider == null ? Enumerable.Empty<PropertyDescriptor>() : propertiesProvider.Properties.Cast<PropertyDescriptor>().Where(x => own.Find(x.Name, false) == null);
            return new PropertyDescriptorCollection(own.Cast<PropertyDescriptor>().Concat(rows).ToArray(), true);
        }
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() { return ((ICustomTypeDescriptor)this).GetProperties(null); }
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return this; }
        AttributeCollection ICustomTypeDescriptor.GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        string ICustomTypeDescriptor.GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        string ICustomTypeDescriptor.GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        TypeConverter ICustomTypeDescriptor.GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(this, true); }
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
    }
    public class SelectionToolsModel<T> : SelectionModel<T>, IToolPropertiesModel {
        readonly Func<T, IEnumerable<PropertyDescriptor>> getProperties;
        public SelectionToolsModel(IEnumerable<T> components, Func<T, IEnumerable<PropertyDescriptor>> getProperties) : base(components) { this.getProperties = getProperties; }
        // The main item's tool properties as the model's own: a value the selected items share (none where they
        // differ), written through the indexer below.
        PropertyDescriptorCollection IToolPropertiesModel.ToolProperties {
            get {
                var main = SelectedItems.FirstOrDefault();
                var properties = main == null ? Enumerable.Empty<PropertyDescriptor>() : getProperties(main).Select(x => (PropertyDescriptor)new ToolPropertyDescriptor(this, x));
                return new PropertyDescriptorCollection(properties.ToArray(), true);
            }
        }
        sealed class ToolPropertyDescriptor : PropertyDescriptorWrapper {
            readonly SelectionToolsModel<T> model;
            public ToolPropertyDescriptor(SelectionToolsModel<T> model, PropertyDescriptor property) : base(property) { this.model = model; }
            public override object GetValue(object component) {
                var values = model.SelectedItems.Select(x => { var p = model.getProperties(x).FirstOrDefault(y => y.Name == Name); return p == null ? null : p.GetValue(x); }).Distinct().Take(2).ToArray();
                return values.Length == 1 ? values[0] : null;
            }
            public override void SetValue(object component, object value) { model[Name] = value; }
        }
        // A property of the main item, read on it and written on every item (an editor's text through the property
        // type's converter) in one undoable transaction.
        public object this[string propertyName] {
            get {
                var main = SelectedItems.FirstOrDefault();
                if(main == null) return null;
                var property = getProperties(main).FirstOrDefault(x => x.Name == propertyName);
                return property != null ? property.GetValue(main) : null;
            }
            set {
                var main = SelectedItems.FirstOrDefault();
                var property = main == null ? null : getProperties(main).FirstOrDefault(x => x.Name == propertyName);
                if(property == null || value == null) return;
                if(value is string && property.PropertyType != typeof(string)) value = TypeDescriptor.GetConverter(property.PropertyType).ConvertFrom(null, System.Globalization.CultureInfo.CurrentCulture, value);
                // A value every selected item holds already changes nothing.
                if(SelectedItems.All(x => getProperties(x).Any(p => p.Name == propertyName && Equals(p.GetValue(x), value)))) return;
                new PropertiesProvider<T, T>(main, SelectedItems, new ComponentContext<T, T>(x => x)).SetPropertyValue(property, value, x => x);
                RaisePropertyChanged(System.Windows.Data.Binding.IndexerName);
            }
        }
    }
}
