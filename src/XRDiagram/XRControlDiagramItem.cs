/*
 * Mirrors an XRControl's font, fore color and text alignment as dependency properties of a diagram
 * item, and keeps them in step with the item's WPF text properties (font family, size, style,
 * weight, decorations, foreground and alignments). InitializeCore binds these combined properties
 * one way into the control, seeds them from the control and then restores the values the control
 * inherits. Edits on either side are converted through WinFontHelper, and two lockers stop each
 * conversion from setting off the reverse one. The class also drives border display, the data
 * binding icon, a lazily built text model for in-place editing and the list of editable
 * properties.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using Font = System.Drawing.Font;
using TextAlignment = DevExpress.XtraPrinting.TextAlignment;
using BorderSide = DevExpress.XtraPrinting.BorderSide;
using Locker = DevExpress.Xpf.Core.Locker;
using ReportExtensions = DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public abstract class XRControlDiagramItem : XRComponentDiagramItemBase {
        public static readonly DependencyProperty FontProperty;
        public static readonly DependencyProperty ForeColorProperty;
        public static readonly DependencyProperty XRTextAlignmentProperty;
        /// <summary>
        /// Obtained in InitializeCore; its DataBindingsInvalidated event keeps the binding icon and
        /// HasDataBindings current.
        /// </summary>
        ReportExtensions.XRControlInvalidator xrObjectInvalidator;
        static readonly Size defaultSize;
        /// <summary>
        /// Built on first access of Text, and yields null when the item was constructed without
        /// in-place editing support.
        /// </summary>
        Lazy<XRPropertyModel<string>> text;
        readonly bool supportInplaceEditing;
        public Font Font { get { return (Font)GetValue(FontProperty); } set { SetValue(FontProperty, value); } }
        public Color ForeColor { get { return (Color)GetValue(ForeColorProperty); } set { SetValue(ForeColorProperty, value); } }
        public TextAlignment XRTextAlignment { get { return (TextAlignment)GetValue(XRTextAlignmentProperty); } set { SetValue(XRTextAlignmentProperty, value); } }
        /// <summary>
        /// The order matters: the control's current values and their "is set" flags are read first,
        /// then the bindings are attached, then the values are pushed back through them, and
        /// finally any value that was not explicitly set is reset.
        /// </summary>
        protected override void InitializeCore() {
            base.InitializeCore();
            // These are captured before binding because the bindings and assignments below write
            // into XRObject and would otherwise overwrite them.
            float dpi = XRObject.Dpi;
            Font xrObjectFont = XRObject.Font;
            bool isFontSet = XRObject.InnerStyle.IsSetFont;
            TextAlignment xrObjectTextAlignment = XRObject.TextAlignment;
            bool isTextAlignmentSet = XRObject.InnerStyle.IsSetTextAlignment;
            System.Drawing.Color xrObjectForeColor = XRObject.ForeColor;
            bool isForeColorSet = XRObject.InnerStyle.IsSetForeColor;
            SetBinding(XRDiagramItemBase.DpiProperty, new Binding(DevExpress.Mvvm.BindableBase.GetPropertyName<float>(() => XRObject.Dpi)) { Source = XRObject, Mode = BindingMode.OneWayToSource });
            // OneWayToSource means the item writes to the control and changes made on the control
            // do not flow back through this binding.
            SetBinding(FontProperty, new Binding(DevExpress.Mvvm.BindableBase.GetPropertyName<Font>(() => XRObject.Font)) { Source = XRObject, Mode = System.Windows.Data.BindingMode.OneWayToSource, Converter = Native.IncorrectValuePreventer.Create(() => XRObject.Font) });
            SetBinding(XRTextAlignmentProperty, new Binding(DevExpress.Mvvm.BindableBase.GetPropertyName<TextAlignment>(() => XRObject.TextAlignment)) { Source = XRObject, Mode = BindingMode.OneWayToSource, Converter = Native.IncorrectValuePreventer.Create(() => XRObject.TextAlignment) });
            SetBinding(ForeColorProperty, new Binding(DevExpress.Mvvm.BindableBase.GetPropertyName<System.Drawing.Color>(() => XRObject.ForeColor)) { Source = XRObject, Mode = BindingMode.OneWayToSource, Converter = new DrawingColorToMediaColorConverter() });
            SetDpi(this, dpi);
            Font = xrObjectFont;
            XRTextAlignment = xrObjectTextAlignment;
            ForeColor = WinFontHelper.ColorToColor(xrObjectForeColor);
            // Assigning through the bindings stores the value on the control itself, so a value
            // that was only inherited is reset to keep it inherited.
            if(!isFontSet)
                XRObject.ResetFont();
            if(!isTextAlignmentSet)
                XRObject.ResetTextAlignment();
            if(!isForeColorSet)
                XRObject.ResetForeColor();
            ReportExtensions.XRControlInvalidator.GetInvalidator(XRObject, out xrObjectInvalidator);
            xrObjectInvalidator.DataBindingsInvalidated += (s, e) => OnDataBindingInvalidated();
            text = new Lazy<XRPropertyModel<string>>(() => {
                if(!supportInplaceEditing)
                    return null;
                return CreateTextPropertyModel();
            });
            // Character combs always show the diagram border; other controls recompute it whenever
            // XRObject.Borders changes.
            if(!(this is XRCharacterCombDiagramItem))
                this.BindDiagramItemToXRObject(() => {
                    SetShowBorders(this, ShouldShowDiagramBorders(XRObject));
                }, () => XRObject.Borders);
            else
                SetShowBorders(this, true);
            // One-way, so the icon follows HasDataBindings; OnDataBindingInvalidated also sets it
            // directly when the control's bindings change.
            BindDiagramItem<bool>(ShowBindingIconProperty, () => HasDataBindings, BindingMode.OneWay, null);
            BindAnchorsProperty();
            // Only items with in-place editing are marked as text items and get their text bound
            // two way to the Text model.
            if(supportInplaceEditing) {
                TextItemAspect.SetIsTextItem(this, true);
                BindDiagramItem<string>(TextItemAspect.TextProperty, () => Text.Value, Text, BindingMode.TwoWay, null);
            }
        }
        /// <summary>
        /// Character combs return true and cross-band lines return false. Otherwise the diagram
        /// border is hidden only when all four sides are in effect: Left|Top gives true, while
        /// Left|Top|Right|Bottom gives false.
        /// </summary>
        internal static bool ShouldShowDiagramBorders(XRControl control) {
            if(control is XRCharacterComb) return true;
            if(control is XRCrossBandLine) return false;
            return control.GetEffectiveBorders() != (BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom);
        }
        /// <summary>
        /// Updates the attached icon flag and raises a change for HasDataBindings, whose value is
        /// computed from the control's DataBindings and so raises no change by itself.
        /// </summary>
        void OnDataBindingInvalidated() {
            SetShowBindingIcon(this, HasDataBindings);
            RaisePropertyChanged(() => HasDataBindings);
        }
        public new XRControl XRObject { get { return (XRControl)base.XRObject; } }
        protected ReportExtensions.XRControlDesignSite DesignSite { get { return (ReportExtensions.XRControlDesignSite)XRObject.Site; } }
        public static Size DefaultSize { get { return defaultSize; } }
        public override bool HasDataBindings { get { return XRObject.DataBindings.Any(); } }
        /// <summary>
        /// Reads XRObject.Text and writes new text through Tracker.Set rather than assigning the
        /// property directly.
        /// </summary>
        protected virtual XRPropertyModel<string> CreateTextPropertyModel() {
            return XRPropertyModel.Create(XRObject, () => this, () => XRObject.Text, () => XRObject.Text, text => Tracker.Set(XRObject, x => x.Text, text));
        }
        public XRPropertyModel<string> Text { get { return text.Value; } }
        protected virtual void BindAnchorsProperty() {
        }
        protected override System.Collections.Generic.IEnumerable<System.ComponentModel.PropertyDescriptor> GetEditableProperties() {
            // Exposes the report-style Font, TextAlignment and ForeColor, and hides the WPF-level
            // font, foreground and alignment properties. Bold, italic, underline and strikethrough
            // are added as boolean flags mapped onto FontWeight, FontStyle and TextDecorations.
            // The underline and strikethrough setters both write TextDecorations and pass in the
            // current decorations to compute the new value.
            return base.GetEditableProperties()
                .InjectProperty(XRDiagramItemProperties.FontProperty)
                .InjectProperty(XRDiagramItemProperties.TextAlignmentProperty)
                .InjectProperty(XRDiagramItemProperties.ForeColorProperty)
                .Concat(new NonBrowsablePropertyDescriptor(XRDiagramItemProperties.ForegroundProperty).Yield())
                .Concat(new NonBrowsablePropertyDescriptor(XRDiagramItemProperties.FontFamilyProperty).Yield())
                .Concat(new NonBrowsablePropertyDescriptor(XRDiagramItemProperties.FontStyleProperty).Yield())
                .Concat(new NonBrowsablePropertyDescriptor(XRDiagramItemProperties.FontWeightProperty).Yield())
                .Concat(new NonBrowsablePropertyDescriptor(XRDiagramItemProperties.TextHorizontalAlignmentProperty).Yield())
                .Concat(new NonBrowsablePropertyDescriptor(XRDiagramItemProperties.VerticalContentAlignmentProperty).Yield())
                .Concat(new NonBrowsablePropertyDescriptor(XRDiagramItemProperties.TextDecorationsProperty).Yield())
                .Concat(new NonBrowsablePropertyDescriptor(new FontSizePropertyDescriptor()).Yield())
                .Concat(
                    new FontFlagPropertyDescriptor(XRDiagramItemProperties.FontWeightProperty, "IsFontBold", item => DevExpress.Diagram.Core.Native.FontHelper.FontWeightToIsBold(item.FontWeight.ToCoreFontWeight()), (item, value) => item.FontWeight = DevExpress.Diagram.Core.Native.FontHelper.IsBoldToFontWeight(value).ToPlatformFontWeight()).Yield()
                    .Concat(new FontFlagPropertyDescriptor(XRDiagramItemProperties.FontStyleProperty, "IsFontItalic", item => DevExpress.Diagram.Core.Native.FontHelper.FontStyleToIsItalic(item.FontStyle.ToCoreFontStyle()), (item, value) => item.FontStyle = DevExpress.Diagram.Core.Native.FontHelper.IsItalicToFontStyle(value).ToPlatformFontStyle()).Yield())
                    .Concat(new FontFlagPropertyDescriptor(XRDiagramItemProperties.TextDecorationsProperty, "IsFontUnderline", item => DevExpress.Diagram.Core.Native.FontHelper.TextDecorationsToIsUnderline(item.TextDecorations.ToCoreTextDecoration()), (item, value) => item.TextDecorations = DevExpress.Diagram.Core.Native.FontHelper.IsUnderlineToTextDecorations(value, item.TextDecorations.ToCoreTextDecoration()).ToPlatformTextDecoration()).Yield())
                    .Concat(new FontFlagPropertyDescriptor(XRDiagramItemProperties.TextDecorationsProperty, "IsFontStrikethrough", item => DevExpress.Diagram.Core.Native.FontHelper.TextDecorationsToIsStrikethrough(item.TextDecorations.ToCoreTextDecoration()), (item, value) => item.TextDecorations = DevExpress.Diagram.Core.Native.FontHelper.IsStrikethroughToTextDecorations(value, item.TextDecorations.ToCoreTextDecoration()).ToPlatformTextDecoration()).Yield())
                )
                .InjectProperty(XRDiagramItemProperties.BackColorProperty)
                .InjectProperty(XRDiagramItemProperties.BorderColorProperty)
                .InjectProperty(XRDiagramItemProperties.BordersProperty)
                .InjectProperty(XRDiagramItemProperties.BorderDashStyleProperty)
                .InjectProperty(XRDiagramItemProperties.BorderWidthProperty)
                .InjectProperty(XRDiagramItemProperties.PaddingProperty);
        }
        /// <summary>
        /// Sealed so that subclasses customize only InitializeNewXRControl, which runs only for a
        /// control without a parent that the report factory reports as new.
        /// </summary>
        protected sealed override void InitializeXRObjectIfNeeded() {
            base.InitializeXRObjectIfNeeded();
            if(XRObject.Parent == null && Report.Factory.IsNew(XRObject))
                InitializeNewXRControl();
        }
        protected virtual void InitializeNewXRControl() {
        }
        /// <summary>
        /// Registers the three combined properties with change callbacks that split an incoming
        /// value back into the WPF text properties; the default size is taken from XRLabel's
        /// defaults.
        /// </summary>
        static XRControlDiagramItem() {
            defaultSize = XRDefaults<XRLabel>.Size;
            DevExpress.Mvvm.UI.Native.DependencyPropertyRegistrator<XRControlDiagramItem>.New()
                .Register(d => d.Font, out FontProperty, null, d => d.OnFontChanged())
                .Register(d => d.ForeColor, out ForeColorProperty, default(Color), d => d.OnForeColorChanged())
                .Register(d => d.XRTextAlignment, out XRTextAlignmentProperty, default(TextAlignment), d => d.OnXRTextAlignmentChanged());
        }
        /// <summary>
        /// Held while the WPF font, foreground and alignment properties are written from a combined
        /// value, so that OnPropertyChanged does not rebuild the combined value from them.
        /// </summary>
        readonly Locker fontPropertiesLocker = new Locker();
        /// <summary>
        /// Held while a combined property is computed from the WPF properties, so that its change
        /// callback does not write back into them.
        /// </summary>
        readonly Locker fontLocker = new Locker();
        /// <summary>
        /// The combined Font, alignment and fore color are computed from the item's initial WPF
        /// properties before InitializeCore replaces them with the control's values.
        /// </summary>
        public XRControlDiagramItem(bool supportInplaceEditing) {
            this.supportInplaceEditing = supportInplaceEditing;
            UpdateFont();
            UpdateXRTextAlignment();
            UpdateForeColor();
        }
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
            base.OnPropertyChanged(e);
            // Any change to a font-related WPF property rebuilds Font, an alignment change
            // rebuilds XRTextAlignment, and a Foreground change rebuilds ForeColor.
            fontPropertiesLocker.DoIfNotLocked(() => {
                if(e.Property == FontFamilyProperty || e.Property == FontSizeProperty || e.Property == FontStyleProperty || e.Property == FontWeightProperty || e.Property == TextDecorationsProperty) {
                    UpdateFont();
                } else
                    if(e.Property == TextAlignmentProperty || e.Property == VerticalContentAlignmentProperty) {
                        UpdateXRTextAlignment();
                    } else
                        if(e.Property == ForegroundProperty) {
                            UpdateForeColor();
                        }
            });
        }
        /// <summary>
        /// Combines the first family name with the controller's font traits into a point-based
        /// System.Drawing.Font; the size is cast from the traits value to float.
        /// </summary>
        void UpdateFont() {
            var traits = Controller.GetFontTraits();
            var familyName = FontFamily.FamilyNames.First().Value;
            var fontStyle = WinFontHelper.GetFontStyle(traits);
            float fontSize = (float)traits.FontSize;
            fontLocker.DoLockedAction(() => {
                Font = new Font(familyName, fontSize, fontStyle, System.Drawing.GraphicsUnit.Point);
            });
        }
        void OnFontChanged() {
            fontLocker.DoIfNotLocked(() => {
                // A null Font leaves the WPF properties unchanged.
                if(Font == null)
                    return;
                var traits = Controller.GetFontTraits();
                var family = WinFontHelper.FontToFontFamily(Font);
                var size = Font.SizeInPoints;
                // Splits Font into family, size in points and style traits, so a 12 pt bold Arial
                // sets the family to Arial, the size to 12 and the traits to bold.
                fontPropertiesLocker.DoLockedAction(() => {
                    FontFamily = new FontFamily(Font.FontFamily.Name);
                    traits.FontSize = size;
                    WinFontHelper.SetFontStyle(traits, Font.Style);
                });
            });
        }
        /// <summary>
        /// Only a SolidColorBrush carries a single color; any other or missing brush gives
        /// Transparent.
        /// </summary>
        void UpdateForeColor() {
            fontLocker.DoLockedAction(() => {
                var brush = Foreground as SolidColorBrush;
                ForeColor = brush != null ? brush.Color : Colors.Transparent;
            });
        }
        /// <summary>
        /// Replaces Foreground with a new solid brush of the chosen color.
        /// </summary>
        void OnForeColorChanged() {
            fontLocker.DoIfNotLocked(() => {
                var color = ForeColor;
                fontPropertiesLocker.DoLockedAction(() => Foreground = new SolidColorBrush(color));
            });
        }
        /// <summary>
        /// Horizontal TextAlignment and VerticalContentAlignment together map to one combined
        /// report alignment value.
        /// </summary>
        void UpdateXRTextAlignment() {
            fontLocker.DoLockedAction(() => XRTextAlignment = WinFontHelper.ConvertToXtraTextAlignment(TextAlignment, VerticalContentAlignment));
        }
        /// <summary>
        /// Splits the combined alignment back into its horizontal and vertical parts and sets both
        /// under one lock, so that neither change rebuilds XRTextAlignment halfway through.
        /// </summary>
        void OnXRTextAlignmentChanged() {
            fontLocker.DoIfNotLocked(() => {
                var alignment = XRTextAlignment;
                fontPropertiesLocker.DoLockedAction(() => {
                    TextAlignment = WinFontHelper.ConvertToTextAlignment(alignment);
                    VerticalContentAlignment = WinFontHelper.ConvertToVerticalAlignment(alignment);
                });
            });
        }
    }
}
