/*
 * Backs the report wizard page where the user lays out a sheet of labels: margins, label size,
 * pitch, labels per row and column, paper kind and measurement unit. As a DevExpress POCO view
 * model, an edit to any bindable label property calls OnLabelInformationChanged. That method
 * raises the view interface's LabelInformationChanged event so the wizard can react. Paper kind
 * and unit changes raise their own events in the same way. The paper-kind list must be supplied
 * through FillPageSizeList before a kind is chosen by id. Rules from the nested helper feed
 * IDataErrorInfo, rejecting negative margins and sizes below a report control's minimum in the
 * current unit.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Wizards;
using DevExpress.XtraReports.Wizards.Views;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Linq.Expressions;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    /// <summary>
    /// ImplementIDataErrorInfo makes the generated proxy report field errors from the rules that
    /// BuildMetadata registers.
    /// </summary>
    [POCOViewModel(ImplementIDataErrorInfo = true)]
    public class CustomizeLabelPage : DevExpress.Xpf.DataAccess.DataSourceWizard.WizardPageBase, ICustomizeLabelPageView, IReportWizardPage {
        /// <summary>
        /// The explicit interface events forward subscriptions to private delegate fields, so only
        /// the protected On...Changed methods of this class raise them.
        /// </summary>
        event EventHandler ICustomizeLabelPageView.LabelInformationChanged
        {
            add { labelInformationChanged += value; }
            remove { labelInformationChanged -= value; }
        }
        event EventHandler labelInformationChanged;
        event EventHandler selectedPaperKindChanged;
        event EventHandler ICustomizeLabelPageView.SelectedPaperKindChanged
        {
            add { selectedPaperKindChanged += value; }
            remove { selectedPaperKindChanged -= value; }
        }
        event EventHandler unitChanged;
        event EventHandler ICustomizeLabelPageView.UnitChanged
        {
            add { unitChanged += value; }
            remove { unitChanged -= value; }
        }

        /// <summary>
        /// Found through the POCO metadata convention; all validation rules are defined in
        /// LabelSizeValidationHelper.
        /// </summary>
        public static void BuildMetadata(MetadataBuilder<CustomizeLabelPage> builder) {
            LabelSizeValidationHelper.BuildValidation(builder);
        }
        /// <summary>
        /// Every geometry property shares this callback, so a single edit to any of them raises one
        /// LabelInformationChanged notification.
        /// </summary>
        [BindableProperty(OnPropertyChangedMethodName = "OnLabelInformationChanged")]
        public virtual float LeftMargin { get; set; }
        [BindableProperty(OnPropertyChangedMethodName = "OnLabelInformationChanged")]
        public virtual float TopMargin { get; set; }
        [BindableProperty(OnPropertyChangedMethodName = "OnLabelInformationChanged")]
        public virtual float RightMargin { get; set; }
        [BindableProperty(OnPropertyChangedMethodName = "OnLabelInformationChanged")]
        public virtual float BottomMargin { get; set; }
        [BindableProperty(OnPropertyChangedMethodName = "OnLabelInformationChanged")]
        public virtual float Width { get; set; }
        [BindableProperty(OnPropertyChangedMethodName = "OnLabelInformationChanged")]
        public virtual float Height { get; set; }
        [BindableProperty(OnPropertyChangedMethodName = "OnLabelInformationChanged")]
        public virtual float HorizontalPitch { get; set; }
        [BindableProperty(OnPropertyChangedMethodName = "OnLabelInformationChanged")]
        public virtual float VerticalPitch { get; set; }
        [BindableProperty(OnPropertyChangedMethodName = "OnLabelInformationChanged")]
        public virtual int LabelsCountHorz { get; set; }
        [BindableProperty(OnPropertyChangedMethodName = "OnLabelInformationChanged")]
        public virtual int LabelsCountVert { get; set; }
        [BindableProperty(OnPropertyChangedMethodName = "OnLabelInformationChanged")]
        public virtual string PaperKindFormattedText { get; set; }

        public IEnumerable<PaperKindViewInfo> PaperKinds {
            get;
            protected set;
        }

        /// <summary>
        /// The getter requires SelectedPaperKind to be set.
        /// </summary>
        int ICustomizeLabelPageView.SelectedPaperKindId {
            get {
                return SelectedPaperKind.Id;
            }
            set {
                // An id not present in the list falls back to the first paper kind. The list must
                // already be filled, and First throws when the list is empty.
                SelectedPaperKind = PaperKinds.FirstOrDefault(x => x.Id == value) ?? PaperKinds.First();
            }
        }
        void ICustomizeLabelPageView.FillPageSizeList(IEnumerable<PaperKindViewInfo> paperKinds) {
            PaperKinds = paperKinds;
        }


        public virtual PaperKindViewInfo SelectedPaperKind { get; set; }

        protected void OnLabelInformationChanged() {
            this.labelInformationChanged.Raise(this);
        }

        /// <summary>
        /// Invoked through the POCO On[Property]Changed naming convention when SelectedPaperKind
        /// changes.
        /// </summary>
        protected void OnSelectedPaperKindChanged() {
            this.selectedPaperKindChanged.Raise(this);
        }

        public IEnumerable<GraphicsUnit> Units { get; private set; }
        public virtual GraphicsUnit Unit { get; set; }

        /// <summary>
        /// Invoked through the same naming convention when Unit changes.
        /// </summary>
        protected void OnUnitChanged() {
            this.unitChanged.Raise(this);
        }

        public CustomizeLabelPage() {
            // Only these two units are offered. GetMinimumSize converts its bound into whichever
            // unit is selected.
            Units = new[] { GraphicsUnit.Inch, GraphicsUnit.Millimeter };
        }

        public override string Description {
            get { return ReportDesignerStringId.ReportWizard_CustomizeLabel.GetString(); }
        }

        /// <summary>
        /// Holds the validation rules and their messages. The predicates and the message lambdas
        /// communicate through the static fields below.
        /// </summary>
        static class LabelSizeValidationHelper {
            /// <summary>
            /// Each predicate stores the value it just checked here so that the parameterless
            /// message lambda can display it. Because the fields are static, a message shows the
            /// last value checked by any page.
            /// </summary>
            static float tempMargin = 0;
            static float tempSize = 0;
            static GraphicsUnit tempUnits;
            /// <summary>
            /// These property names decide which dimension of the minimum size applies; any other
            /// name uses the minimum height.
            /// </summary>
            static readonly string[] horizontalProperties = new[] { 
                ExpressionHelper.GetPropertyName<CustomizeLabelPage,float>(x => x.Width),
                ExpressionHelper.GetPropertyName<CustomizeLabelPage,float>(x => x.HorizontalPitch)};
            static readonly string[] verticalProperties = new[]{
                ExpressionHelper.GetPropertyName<CustomizeLabelPage,float>(x => x.Height),
                ExpressionHelper.GetPropertyName<CustomizeLabelPage,float>(x => x.VerticalPitch)};

            public static void BuildValidation(MetadataBuilder<CustomizeLabelPage> builder) {
                builder.Property(x => x.LeftMargin).MatchesInstanceRule(
                        (value, page) => IsValidMargin(value),
                        () => GetLessThanValueMessage("Left Margin", tempMargin, 0));
                builder.Property(x => x.TopMargin).MatchesInstanceRule(
                        (value, page) => IsValidMargin(value),
                        () => GetLessThanValueMessage("Top Margin", tempMargin, 0));
                builder.Property(x => x.RightMargin).MatchesInstanceRule(
                        (value, page) => IsValidMargin(value),
                        () => GetLessThanValueMessage("Right Margin", tempMargin, 0));
                builder.Property(x => x.BottomMargin).MatchesInstanceRule(
                        (value, page) => IsValidMargin(value),
                        () => GetLessThanValueMessage("Bottom Margin", tempMargin, 0));
                // Width and horizontal pitch are compared against the minimum width. Height and
                // vertical pitch are compared against the minimum height, following the name lists
                // above.
                builder.Property(x => x.Width).MatchesInstanceRule(
                        (value, page) => IsValidSize(value, page, (CustomizeLabelPage c) => c.Width),
                        () => GetLessThanValueMessage("Label Width", tempSize, GetMinimumSize(tempUnits, (CustomizeLabelPage c) => c.HorizontalPitch)));
                builder.Property(x => x.Height).MatchesInstanceRule(
                        (value, page) => IsValidSize(value, page, (CustomizeLabelPage c) => c.Height),
                        () => GetLessThanValueMessage("Label Height", tempSize, GetMinimumSize(tempUnits, (CustomizeLabelPage c) => c.Height)));
                builder.Property(x => x.HorizontalPitch).MatchesInstanceRule(
                        (value, page) => IsValidSize(value, page, (CustomizeLabelPage c) => c.HorizontalPitch),
                        () => GetLessThanValueMessage("Horizontal pitch", tempSize, GetMinimumSize(tempUnits, (CustomizeLabelPage c) => c.HorizontalPitch)));
                builder.Property(x => x.VerticalPitch).MatchesInstanceRule(
                        (value, page) => IsValidSize(value, page, (CustomizeLabelPage c) => c.VerticalPitch),
                        () => GetLessThanValueMessage("Vertical pitch", tempSize, GetMinimumSize(tempUnits, (CustomizeLabelPage c) => c.VerticalPitch)));
            }
            static bool IsValidSize<T, TProperty>(float value, CustomizeLabelPage page, Expression<Func<T, TProperty>> property) {
                // Records the value and unit before comparing, so the error message reports the
                // same numbers that failed the check.
                tempSize = value;
                tempUnits = page.Unit;
                return value >= GetMinimumSize<T, TProperty>(page.Unit, property);
            }
            static bool IsValidMargin(float value) {
                tempMargin = value;
                // Zero passes; only negative margins fail.
                return value >= 0f;
            }

            static float GetMinimumSize<T, TProperty>(GraphicsUnit units, Expression<Func<T, TProperty>> property) {
                string name = ExpressionHelper.GetPropertyName(property);
                // A fresh control set to pixel DPI reports its minimum size in pixels.
                Size value = new XRControl() {
                    Dpi = ReportUnit.Pixels.ToDpi()
                }.GetMinSize();
                float size = horizontalProperties.Contains(name) ? value.Width : value.Height;
                // Rescales the pixel count from pixel DPI to the selected unit's DPI, so the bound
                // is in the same unit as the entered value.
                return GraphicsUnitConverter.Convert(size, ReportUnit.Pixels.ToDpi(), units.ToDpi());
            }

            static string GetLessThanValueMessage(string property, object value, object minValue) {
                // Fetches System.Drawing's internal SR resource class by reflection. It then
                // formats the "InvalidLowBoundArgumentEx" resource with the field label, the
                // entered value and the minimum; margin rules pass 0 as that minimum.
                Type srType = typeof(PointF).GetAssembly().GetType("System.Drawing.SR");
                MethodInfo inf = srType.GetMethod("GetString", new Type[] { typeof(string), typeof(object[]) });
                return (string)inf.Invoke(null, new object[] { "InvalidLowBoundArgumentEx", new object[] { property, value, minValue } });
            }
            
        }

    }
}
