/*
 * Applies add, remove and property changes to report components inside an ITransaction, mapping
 * each component to its diagram model through the report model's factory. Property writes use the
 * diagram item's editable property descriptor when one matches by name, and otherwise the
 * component's TypeDescriptor property, throwing ArgumentException when neither exists.
 * Component-valued writes go through SetPropertyComponent, which captures finders for the target,
 * the new value and the old value, and gives the transaction one delegate that applies the value
 * and one that restores it. Writing DataSource, DataMember or DataAdapter raises a flag that makes
 * Dispose add a final step refreshing the report's data sources. XRObjectItemFinder maps a diagram
 * item finder back to the underlying report object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
    public class XRChangeService : IXRChangeService, IDisposable
    {
        private const string PropertyNotBelongErrorFormat = "The {0} property does not belong to the component.";
        /// <summary>
        /// Names of the IDataContainer binding properties that make Dispose refresh data sources.
        /// </summary>
        static readonly string[] dataSourcePropertyNames = new[] {
            ExpressionHelper.GetPropertyName<IDataContainer, object>(x => x.DataSource),
            ExpressionHelper.GetPropertyName<IDataContainer, string>(x => x.DataMember),
            ExpressionHelper.GetPropertyName<IDataContainer, object>(x => x.DataAdapter)
        };

        static readonly string nameofDataSource = ExpressionHelper.GetPropertyName<IDataContainer, object>(x => x.DataSource);
        readonly XtraReportDiagramItem reportModel;
        /// <summary>
        /// Created only on first use, which happens only when a chart's DataSource is set.
        /// </summary>
        readonly Lazy<AffectsSeriesDataMemberAction> dataMembersManager;
        /// <summary>
        /// Sticky: once a data source property is set, it stays true for the life of the service.
        /// </summary>
        bool dataSourcePropertiesChanged;

        /// <summary>
        /// Maps property names to converters applied before a value is written through a diagram
        /// descriptor. For example, a System.Drawing.Color for ForeColor passes through
        /// WinFontHelper.ColorToColor, and every other name is left unchanged.
        /// </summary>
        static readonly Dictionary<string, Func<object, object>> propertyNameToConvertActionMap = new Dictionary<string, Func<object, object>>
        {
            {"ForeColor", x => WinFontHelper.ColorToColor((System.Drawing.Color)x)}
        };


        public XRChangeService(XtraReportDiagramItem reportModel, ITransaction transaction)
        {
            Guard.ArgumentNotNull(reportModel, nameof(reportModel));
            Guard.ArgumentNotNull(transaction, nameof(transaction));
            this.reportModel = reportModel;
            Transaction = transaction;
            dataMembersManager = new Lazy<AffectsSeriesDataMemberAction>();
        }

        public ITransaction Transaction { get; private set; }

        public void RemoveItem(IComponent component)
        {
            Guard.ArgumentNotNull(component, nameof(component));
            var item = reportModel.Factory.GetModel(component);
            AddRemoveDiagramItemActions.RemoveItem(Transaction, item);
        }

        public void AddItem(IComponent component, IComponent owner = null)
        {
            Guard.ArgumentNotNull(component, nameof(component));
            var item = reportModel.Factory.GetModel(component);
            // With no owner, the item is added directly under the report model.
            IDiagramItem ownerModel = owner == null ? reportModel : (IDiagramItem)reportModel.Factory.GetModel(owner);
            // Controls other than pivot grid fields let the diagram controller replace the
            // requested owner with the insert target it accepts.
            if (component is XRControl && !(component is DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField))
            {
                ownerModel = reportModel.Diagram.Controller.CoerceInsertTarget(ownerModel, item.Yield());
            }
            AddRemoveDiagramItemActions.AddItem(Transaction, item, ownerModel);
        }

        public void SetProperty(object component, string propertyName, IComponent value)
        {
            SetPropertyComponent(component, propertyName, value);
        }
        public void SetProperty(object component, string propertyName, object value) {
            Guard.ArgumentNotNull(component, nameof(component));
            Guard.ArgumentIsNotNullOrEmpty(propertyName, nameof(propertyName));
            // Component values are handled by reference through finders, not by the
            // descriptor-based path below.
            var icomponentValue = value as IComponent;
            if (icomponentValue != null)
            {
                SetPropertyComponent(component, propertyName, value);
                return;
            }
            var diagramItem = GetDiagramItem(component);
            if (diagramItem != null)
            {
                // Also converts value when the property name is in the convert map, so the
                // converted value is what gets written below.
                var propertyDescriptor = FindPropertyDescriptor(diagramItem, propertyName, ref value);
                if (propertyDescriptor != null)
                {
                    // A chart's DataSource goes through the lazily created manager rather than a
                    // plain property write.
                    if (diagramItem is XRChartDiagramItem && propertyName == nameofDataSource)
                    {
                        dataMembersManager.Value.SetDataSourceProperty(Transaction, diagramItem, propertyDescriptor, value);
                        UpdateDataSourcePropertiesChanged(propertyName);
                        return;
                    }
                    // Tests the current value, not the declared property type, so a property that
                    // currently holds null takes the plain path below.
                    if (ValueIsIComponent(diagramItem, propertyDescriptor))
                    {
                        SetPropertyComponent(component, propertyName, value);
                        return;
                    }
                    UpdateDataSourcePropertiesChanged(propertyName);
                    PropertyActions.SetProperty(Transaction, value, diagramItem, propertyDescriptor, x => x.GetFinder());
                    return;
                }
            }

            // Reached when there is no diagram item, or when its editable properties have no
            // descriptor with this name.
            var componentDescriptor = TypeDescriptor.GetProperties(component)[propertyName];
            if (componentDescriptor == null)
                throw new ArgumentException(string.Format(PropertyNotBelongErrorFormat, propertyName), nameof(propertyName));

            if (ValueIsIComponent(component, componentDescriptor))
            {
                // At this point value is not an IComponent. A null value therefore selects the
                // IComponent overload, so clearing a component reference also goes through
                // SetPropertyComponent.
                SetProperty(component, propertyName, (IComponent)value);
                return;
            }
            UpdateDataSourcePropertiesChanged(propertyName);
            PropertyActions.SetProperty(Transaction, value, component, componentDescriptor, GetFinder);
        }
        void SetPropertyComponent(object component, string propertyName, object value) {
            Guard.ArgumentNotNull(component, nameof(component));
            Guard.ArgumentIsNotNullOrEmpty(propertyName, nameof(propertyName));
            // The old value is captured here, before Execute runs, so the restore delegate can
            // find it later.
            var state = PrepareStateForComponentSetPropertyChanging(component, propertyName, value);
            UpdateDataSourcePropertiesChanged(propertyName);
            // Target and values are looked up through finders every time a delegate runs, rather
            // than being held as captured references.
            Transaction.Execute(state,
                argument => {
                    var target = argument.ComponentFinder.FindItem();
                    var newValue = argument.NewValueFinder.FindItem();
                    argument.PropertyDescriptor.SetValue(target, newValue);
                    return argument;
                },
                argument => {
                    var target = argument.ComponentFinder.FindItem();
                    var oldValue = argument.OldValueFinder.FindItem();
                    argument.PropertyDescriptor.SetValue(target, oldValue);
                    return argument;
                }
            );
        }

        /// <summary>
        /// Builds finders against the diagram item when it has a matching descriptor, otherwise
        /// against the component and its TypeDescriptor property, with the same ArgumentException
        /// as SetProperty.
        /// </summary>
        ComponentSetPropertyState PrepareStateForComponentSetPropertyChanging(object component, string propertyName, object value) {
            var newValueFinder = GetFinder(value);
            var diagramItem = GetDiagramItem(component);
            if (diagramItem != null) {
                var itemFinder = diagramItem.GetFinder();
                object safeValue = null;
                // Only the descriptor is needed here; the ref argument is a local, so the caller's
                // new value is not converted by this lookup.
                var descriptor = FindPropertyDescriptor(diagramItem, propertyName, ref safeValue);
                if (descriptor != null) {
                    var oldValue = descriptor.GetValue(diagramItem);
                    var oldValueFinder = GetFinder(oldValue);
                    return new ComponentSetPropertyState(itemFinder, newValueFinder, oldValueFinder, descriptor);
                }
            }
            var componentDescriptor = TypeDescriptor.GetProperties(component)[propertyName];
            if (componentDescriptor == null)
                throw new ArgumentException(string.Format(PropertyNotBelongErrorFormat, propertyName), nameof(propertyName));
            IItemFinder<object> componentFinder = GetFinder(component);
            var componentValue = componentDescriptor.GetValue(component);
            var oldFinder = GetFinder(componentValue);
            return new ComponentSetPropertyState(componentFinder, newValueFinder, oldFinder, componentDescriptor);
        }

        class ComponentSetPropertyState {
            public readonly IItemFinder<object> ComponentFinder;
            public readonly IItemFinder<object> NewValueFinder;
            public readonly IItemFinder<object> OldValueFinder;
            public readonly PropertyDescriptor PropertyDescriptor;
            public ComponentSetPropertyState(IItemFinder<object> componentFinder, IItemFinder<object> newValueFinder, IItemFinder<object> oldValueFinder, PropertyDescriptor propertyDescriptor) {
                ComponentFinder = componentFinder;
                NewValueFinder = newValueFinder;
                OldValueFinder = oldValueFinder;
                PropertyDescriptor = propertyDescriptor;
            }
        }

        /// <summary>
        /// The checks run in order and the first match wins: null, the report object, lookup
        /// settings owned by a parameter, any component, any diagram item, and finally a finder
        /// holding the value itself.
        /// </summary>
        IItemFinder<T> GetFinder<T>(T value) where T : class {
            if (value == null)
                return new NullItemFinder<T>();
            if ((object)reportModel.XRObject == value)
                return new XRObjectItemFinder<T>(reportModel);
            if (value is StaticListLookUpSettings || value is DynamicListLookUpSettings) {
                // Finds the owning parameter by reference. Lookup settings that no parameter owns
                // fall through to the later cases.
                var parameter = reportModel.XRObject.Parameters.Cast<Parameter>().FirstOrDefault(x => (object)x.LookUpSettings == value);
                if (parameter != null) {
                    var itemFinder = GetFinder(parameter);
                    // Resolves the parameter first, then reads its current LookUpSettings.
                    return new CompositeFinder<Parameter, T>(itemFinder, x => x.LookUpSettings as T);
                }
            }
            var component = value as IComponent;
            if (component != null) {
                var xrItem = reportModel.Factory.GetModel(component);
                return new ComponentItemFinder<T>(xrItem);
            }
            var diagramItem = value as IDiagramItem;
            if (diagramItem != null) {
                var itemFinder = diagramItem.GetFinder();
                return new CompositeFinder<IDiagramItem, T>(itemFinder, x => (T)x);
            }
            return new FakeFinder<T>(value);
        }
        void UpdateDataSourcePropertiesChanged(string propertyName)
        {
            // Skips the lookup once the flag is set. For example, setting DataMember and then Text
            // leaves it true.
            if (!dataSourcePropertiesChanged)
                dataSourcePropertiesChanged = dataSourcePropertyNames.Contains(propertyName);
        }

        static PropertyDescriptor FindPropertyDescriptor(IDiagramItem diagramItem, string propertyName, ref object value)
        {
            Func<object, object> actionConvert;
            if (propertyNameToConvertActionMap.TryGetValue(propertyName, out actionConvert))
                value = actionConvert.Invoke(value);
            // Matches by exact name against the controller's editable properties and returns null
            // when nothing matches.
            return diagramItem.Controller.GetEditablePropertiesCore().FirstOrDefault(x => x.Name == propertyName);
        }

        IDiagramItem GetDiagramItem(object component)
        {
            // The report object maps to the report model itself instead of a factory model.
            if (reportModel.XRObject == component)
                return reportModel;
            var obj = component as IComponent;

            if (obj != null)
                return reportModel.Factory.GetModel(obj);
            return null;
        }

        public void Dispose()
        {
            // Runs one data source refresh at disposal, however many binding properties were set.
            if (dataSourcePropertiesChanged)
            {
                Transaction.Execute(reportModel, x => x, x => x.Do(y => y.UpdateDataSources()), null);
            }
        }
        static bool ValueIsIComponent(object component, PropertyDescriptor propertyDescriptor)
        {
            return propertyDescriptor.GetValue(component) is IComponent;
        }
    }

    /// <summary>
    /// Returns the report object of the diagram item found by the wrapped finder.
    /// </summary>
    public class XRObjectItemFinder<T> : IItemFinder<T>
    {
        readonly DiagramItemFinder itemFinder;
        public XRObjectItemFinder(IDiagramItem diagramItem)
        {
            Guard.ArgumentNotNull(diagramItem, "diagramItem");
            // Validated up front, because FindItem casts the found item to a report-backed type.
            if (!(diagramItem is IXRDiagramItem))
                throw new ArgumentException("Diagram item should implement IXRDiagramItem interface", "diagramItem");
            this.itemFinder = diagramItem.GetFinder();
        }
        public T FindItem()
        {
            var item = itemFinder.FindItem();
            var xtraReportDiagramItem = item as XtraReportDiagramItem;
            // The report item exposes its object through XRObjectBase; any other found item must
            // be an XRDiagramItem, or the cast throws.
            if (xtraReportDiagramItem != null) {
                return (T)(object)xtraReportDiagramItem.XRObjectBase;
            }
            var xrItem = (XRDiagramItem)item;
            return (T)xrItem.XRObject;
        }
    }
}
