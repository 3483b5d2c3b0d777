/*
 * A design-surface item that shows one report object (XRObject) on behalf of a model owner: the
 * report item for controls, bands and components, a chart item for chart elements, a table of
 * contents for its levels. A model factory creates the item and calls Initialize once; the item
 * then prepares the object if needed and binds itself to it. Attaching the item to a parent and
 * detaching it again are reported through OnAttachItem and OnDetachItem.
 *
 * The item's controller comes from CreateXRItemController. The base controller answers the
 * diagram's questions from the item: its editable properties and their cache key, its text
 * property for in-place editing, its font, and whether it can be copied or deleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Data;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class XRDiagramItem : XRDiagramItemBase, IXRDiagramItem {
		bool initialized;
		public object XRObject { get; private set; }
		public object ModelOwner { get; private set; }
		public bool IsInitialized { get { return initialized; } }
		/// <summary>
		/// Runs once per item: a second call with another object would leave the item bound to two
		/// objects, so it is refused.
		/// </summary>
		public void Initialize(object xrObject, object modelOwner) {
			if(xrObject == null)
				throw new ArgumentNullException("xrObject");
			if(initialized)
				throw new InvalidOperationException();
			initialized = true;
			XRObject = xrObject;
			ModelOwner = modelOwner;
			InitializeXRObjectIfNeeded();
			InitializeCore();
		}
		protected virtual void InitializeXRObjectIfNeeded() {
		}
		protected virtual void InitializeCore() {
		}
		protected virtual void OnAttachItem() {
		}
		protected virtual void OnDetachItem() {
		}
		internal void NotifyAttached(bool attached) {
			if(!initialized)
				return;
			if(attached)
				OnAttachItem();
			else
				OnDetachItem();
		}

		protected sealed override DiagramItemController CreateController() {
			return CreateXRItemController();
		}
		protected virtual XRDiagramItemControllerBase CreateXRItemController() {
			return new XRDiagramItemControllerBase(this);
		}

		/// <summary>
		/// Items showing objects of one type under one property-grid mode share their property
		/// list.
		/// </summary>
		protected virtual object EditablePropertiesCacheKey {
			get {
				var diagram = GetDiagram(this);
				return Tuple.Create(GetType(), XRObject != null ? XRObject.GetType() : null, diagram != null ? diagram.PropertyGridKey : PropertyGridKey.Common);
			}
		}
		protected virtual ITypeDescriptorContext GetEditablePropertiesRealComponentContext() {
			return null;
		}
		protected virtual TypeConverter GetTypeConverter() {
			return XRObject != null ? TypeDescriptor.GetConverter(XRObject) : TypeDescriptor.GetConverter(this);
		}
		public TypeConverter Converter { get { return GetTypeConverter(); } }
		/// <summary>
		/// The browsable properties of the report object, each read and written on the object of
		/// the item it is asked for. Subclasses inject their own descriptors over these by name.
		/// </summary>
		protected virtual IEnumerable<PropertyDescriptor> GetEditableProperties() {
			if(XRObject == null)
				return Enumerable.Empty<PropertyDescriptor>();
			var context = GetEditablePropertiesRealComponentContext();
			var attributes = new Attribute[] { BrowsableAttribute.Yes };
			PropertyDescriptorCollection properties = null;
			if(context != null) {
				var converter = TypeDescriptor.GetConverter(XRObject);
				if(converter.GetPropertiesSupported(context))
					properties = converter.GetProperties(context, XRObject, attributes);
			}
			properties = properties ?? TypeDescriptor.GetProperties(XRObject, attributes);
			return properties.Cast<PropertyDescriptor>()
				.Select(x => (PropertyDescriptor)new XRObjectPropertyDescriptor(x, XRObject.GetType()))
				.ToList();
		}
		internal IEnumerable<PropertyDescriptor> GetEditablePropertiesInternal() { return GetEditableProperties(); }
		internal object EditablePropertiesCacheKeyInternal { get { return EditablePropertiesCacheKey; } }

		/// <summary>
		/// Binds a property of this item to a property of the item itself, named by the expression.
		/// </summary>
		protected void BindDiagramItem<T>(DependencyProperty property, Expression<Func<T>> sourceProperty, BindingMode mode, IValueConverter converter) {
			BindDiagramItem(property, sourceProperty, this, mode, converter);
		}
		/// <summary>
		/// Binds a property of this item to the last member named by the expression, read on the
		/// given source; for example () => Text.Value with the source Text binds to Text.Value.
		/// </summary>
		protected void BindDiagramItem<T>(DependencyProperty property, Expression<Func<T>> sourceProperty, object source, BindingMode mode, IValueConverter converter = null) {
			var member = (MemberExpression)sourceProperty.Body;
			SetBinding(property, new Binding(member.Member.Name) { Source = source, Mode = mode, Converter = converter });
		}
		/// <summary>
		/// Runs the update now and again each time the named property of the report object
		/// changes.
		/// </summary>
		protected void BindDiagramItemToXRObject<T>(Action update, Expression<Func<T>> xrObjectProperty) {
			update();
			var propertyName = ((MemberExpression)xrObjectProperty.Body).Member.Name;
			IObjectTracker tracker;
			Tracker.GetTracker(XRObject, out tracker);
			tracker.ObjectPropertyChanged += (s, e) => {
				if(string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == propertyName)
					update();
			};
		}

		public class XRDiagramItemControllerBase : DiagramItemController {
			FontTraits fontTraits;
			public XRDiagramItemControllerBase(IDiagramItem item)
				: base(item) {
			}
			protected new XRDiagramItem Item { get { return (XRDiagramItem)base.Item; } }
			protected new XRDiagramControl Diagram { get { return (XRDiagramControl)base.Diagram; } }
			internal override void SetParent(IDiagramItem owner) {
				base.SetParent(owner);
				Item.NotifyAttached(owner != null);
			}
			internal override IAdorner CreateDragPreviewAdorner(IDiagramControl diagram) {
				return XRDiagramItemBase.CreateDragPreviewAdorner(diagram);
			}
			internal override bool CanDeleteCore() {
				return Item.CanDelete;
			}
			internal override bool CanCopyCore() {
				return Item.CanCopy;
			}
			protected internal override FontTraits GetFontTraits() {
				return fontTraits ?? (fontTraits = new FontTraits(Item));
			}
			protected internal override PropertyDescriptor GetTextProperty() {
				if(!TextItemAspect.GetIsTextItem(Item))
					return null;
				return DependencyPropertyDescriptor.FromProperty(TextItemAspect.TextProperty, Item.GetType());
			}
			protected internal override IEnumerable<PropertyDescriptor> GetItemPropertiesCore() {
				return Item.GetEditablePropertiesInternal();
			}
			protected internal override IEnumerable<PropertyDescriptor> GetEditablePropertiesCore() {
				return Item.GetEditablePropertiesInternal();
			}
			protected internal override IEnumerable<PropertyDescriptor> GetToolProperties() {
				return GetEditablePropertiesCore();
			}
			protected internal override object ItemPropertiesCacheKey {
				get { return Item.EditablePropertiesCacheKeyInternal; }
			}
			protected internal override object EditableItemPropertiesCacheKey {
				get { return Item.EditablePropertiesCacheKeyInternal; }
			}
			protected internal override object ToolItemPropertiesCacheKey {
				get { return EditableItemPropertiesCacheKey; }
			}
		}
		/// <summary>
		/// The controller of report controls: a control is copied together with its nested
		/// controls, so it can be copied only when each of them can.
		/// </summary>
		public class XRDiagramItemController : XRDiagramItemControllerBase {
			public XRDiagramItemController(XRControlDiagramItem item)
				: base(item) {
			}
			protected new XRControlDiagramItem Item { get { return (XRControlDiagramItem)base.Item; } }
			internal override bool CanCopyCore() {
				return Item.CanCopy && ((IDiagramItem)Item).NestedItems.All(x => x.CanCopy);
			}
		}
	}
	/// <summary>
	/// A property descriptor of the report object that takes the item as its component; a property
	/// converter registered for the property (XRConverterRegistrator) converts its value both ways.
	/// </summary>
	internal sealed class XRObjectPropertyDescriptor : PropertyDescriptor {
		readonly PropertyDescriptor property;
		readonly IXRPropertyConverter converter;
		public XRObjectPropertyDescriptor(PropertyDescriptor property, Type objectType = null)
			: base(property, property.Attributes.Cast<Attribute>().ToArray()) {
			this.property = property;
			converter = XRProxyPropertyDescriptor.FindConverter(property, objectType);
		}
		static object GetXRObject(object component) {
			var item = component as IXRDiagramItem;
			return item != null ? item.XRObject : component;
		}
		public override Type ComponentType { get { return typeof(IXRDiagramItem); } }
		public override Type PropertyType { get { return converter != null ? converter.VirtualPropertyType : property.PropertyType; } }
		public override bool IsReadOnly { get { return property.IsReadOnly; } }
		public override TypeConverter Converter { get { return converter as TypeConverter ?? (property.Converter.GetType() == typeof(ExpandableObjectConverter) ? NestedPropertiesConverter.Instance : property.Converter is CollectionConverter ? new CollectionItemsConverter(property.Converter) : property.Converter); } }
		/// <summary>
		/// An expanded object's rows are its properties read on it, so converters registered for them apply with the object as owner.
		/// </summary>
		sealed class NestedPropertiesConverter : ExpandableObjectConverter {
			public static readonly NestedPropertiesConverter Instance = new NestedPropertiesConverter();
			public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
				return new PropertyDescriptorCollection(base.GetProperties(context, value, attributes).Cast<PropertyDescriptor>().Select(x => new XRObjectPropertyDescriptor(x, value.GetType())).ToArray(), true);
			}
		}
		/// <summary>
		/// A collection converts as its own converter does; a collection editor's item lists its properties through it as an expanded object's.
		/// </summary>
		sealed class CollectionItemsConverter : TypeConverterWrapper {
			readonly TypeConverter baseConverter;
			public CollectionItemsConverter(TypeConverter baseConverter) { this.baseConverter = baseConverter; }
			protected override TypeConverter BaseConverter { get { return baseConverter; } }
			public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) { return NestedPropertiesConverter.Instance.GetProperties(context, value, attributes); }
		}
		public override bool CanResetValue(object component) { return property.CanResetValue(GetXRObject(component)); }
		public override object GetValue(object component) {
			object xrObject = GetXRObject(component);
			object value = property.GetValue(xrObject);
			// A collection shown as diagram items (XRDiagramItemCollectionConverter) is an item's: it converts with the item as owner
			// (on an object that is no item, an axis expanded in its diagram's rows, it stays as it is).
			bool ofItem = converter != null && converter.GetType().IsGenericType && converter.GetType().GetGenericTypeDefinition() == typeof(UserDesigner.Native.PropertyConverters.XRDiagramItemCollectionConverter<>);
			if(converter == null || ofItem && !(component is IXRDiagramItem))
				return value;
			return converter.Convert(value, ofItem ? component : xrObject);
		}
		public override void ResetValue(object component) { property.ResetValue(GetXRObject(component)); }
		public override void SetValue(object component, object value) {
			object xrObject = GetXRObject(component);
			property.SetValue(xrObject, converter != null ? converter.ConvertBack(value, xrObject) : value);
		}
		public override bool ShouldSerializeValue(object component) { return property.ShouldSerializeValue(GetXRObject(component)); }
		public override void AddValueChanged(object component, EventHandler handler) { property.AddValueChanged(GetXRObject(component), handler); }
		public override void RemoveValueChanged(object component, EventHandler handler) { property.RemoveValueChanged(GetXRObject(component), handler); }
	}
}
