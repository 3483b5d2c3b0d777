/*
 * Shows a FormattingRule report component as a diagram item with an icon, a toolbox slot, a
 * converted Condition property and a controller that adds a step before deletion. In that step a
 * store delegate collects restore infos for the rule, starting from the diagram's root item, and a
 * restore delegate applies those infos back to the rule. Both delegates reach the item through a
 * DiagramItemFinder held in a small state object, not through a direct reference, and each one
 * hands on a new finder.
 */
using System.Windows.Media;
using DevExpress.XtraReports.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    /// <summary>
    /// Maps FormattingRule to this item and sets its toolbox id at ten past the ORDINARYBANDS id.
    /// </summary>
    [DiagramItem(typeof(FormattingRule), ToolboxId = ToolboxIds.ORDINARYBANDS + 10)]
    public class FormattingRuleDiagramItem : SimpleXRComponentDiagramItem {
        /// <summary>
        /// Overrides the default style key so this item gets a style of its own type.
        /// </summary>
        static FormattingRuleDiagramItem() {
            DependencyPropertyRegistrator<FormattingRuleDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/FormattingRule"); } }
        /// <summary>
        /// The cast throws if the underlying report object is not a FormattingRule.
        /// </summary>
        public new FormattingRule XRObject { get { return (FormattingRule)base.XRObject; } }
        // The condition shows display names and is stored with real names; the converter takes this item as its owner.
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            // All other properties pass through as they are.
            return base.GetEditableProperties().Select(x => x.Name == "Condition" ? new ConvertablePropertyDescriptor(x, new UserDesigner.Native.PropertyConverters.ExpressionPropertyConverter()) : x);
        }
        protected override XRDiagramItemControllerBase CreateXRItemController() {
            return new FormattingRuleDiagramItemController(this);
        }
        class FormattingRuleDiagramItemController : XRDiagramItemControllerBase {
            public FormattingRuleDiagramItemController(FormattingRuleDiagramItem item) : base(item) { }
            protected new FormattingRuleDiagramItem Item { get { return (FormattingRuleDiagramItem)base.Item; } }
            internal override void BeforeDelete(ITransaction transaction) {
                // The base deletion steps run before the formatting-rule step is added.
                base.BeforeDelete(transaction);
                // The finder is passed instead of the item so that each delegate looks the item up
                // again when it runs.
                transaction.Execute(Item.GetFinder(), StoreFormattingRuleInfos, RestoreFormattingRuleInfos);
            }
            static RestoreFormattingRuleInfosState StoreFormattingRuleInfos(DiagramItemFinder finder) {
                var diagramItem = (FormattingRuleDiagramItem)finder.FindItem();
                var diagram = XRDiagramItemBase.GetDiagram(diagramItem);
                IEnumerable<FormattingRuleRestoreHelper.RestoreInfo> restoreInfos =
                    FormattingRuleRestoreHelper.CollectRestoreStyleInfos(diagram.RootItem, diagramItem.XRObject);
                // A new finder is stored so the restore delegate can locate the item.
                return new RestoreFormattingRuleInfosState(diagramItem.GetFinder(), restoreInfos);
            }
            static DiagramItemFinder RestoreFormattingRuleInfos(RestoreFormattingRuleInfosState state) {
                var diagramItem = (FormattingRuleDiagramItem)state.Finder.FindItem();
                // The infos are applied to the rule of the item that the finder locates again.
                FormattingRuleRestoreHelper.ApplyRestoreStyleInfos(state.RestoreInfos, diagramItem.XRObject);
                return diagramItem.GetFinder();
            }
            /// <summary>
            /// Holds the finder and infos between the store and restore delegates. The readonly
            /// fields cannot be reassigned after the store delegate runs.
            /// </summary>
            class RestoreFormattingRuleInfosState {
                public readonly DiagramItemFinder Finder;
                public readonly IEnumerable<FormattingRuleRestoreHelper.RestoreInfo> RestoreInfos;
                public RestoreFormattingRuleInfosState(DiagramItemFinder finder, IEnumerable<FormattingRuleRestoreHelper.RestoreInfo> restoreStyleInfos) {
                    this.Finder = finder;
                    this.RestoreInfos = restoreStyleInfos;
                }
            }
        }
    }
    
}
