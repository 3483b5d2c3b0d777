/*
 * Turns a multi-binding into the service bundle the data-source property editor needs. The
 * converter takes a report diagram item and an owner object. From these it builds a parameter
 * service, picks the data-source wizard extensions, and gathers the designer's services registry
 * and wizard settings into an immutable view model. The markup extension lets XAML create the
 * converter inline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.DataAccess.UI.Wizard;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.DataAccess.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
	public class DataSourcePropertyEditorViewModel : ImmutableObject {
		public DataSourcePropertyEditorViewModel(IParameterService parameterService, IDataSourceWizardExtensions extension, IEnumerable<EntryBase> registries, DataSourceWizardSettings settings) {
			ParameterService = parameterService;
			DataSourceWizardExtensions = extension;
			ServicesRegistry = registries;
			DataSourceWizardSettings = settings;
		}
		public IParameterService ParameterService { get; private set; }
		public IDataSourceWizardExtensions DataSourceWizardExtensions { get; private set; }
		public IEnumerable<EntryBase> ServicesRegistry { get; private set; }
		public DataSourceWizardSettings DataSourceWizardSettings { get; private set; }
	}

	public class DataSourcePropertyEditorViewModelConveter : System.Windows.Data.IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// While either bound value is null or still unset, the editor gets no model. Because
			// of this check, the Guard calls below only fire on wrong types.
			if (values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return null;
			// values[0] must be an XtraReportDiagramItem; any other type makes Guard throw.
			var component = Guard.ArgumentMatchType<XtraReportDiagramItem>(values[0], "values[0]");
			Guard.ArgumentNotNull(values[1], "values[1]");
			var owner = values[1];
			IParameterService parameterService = new ReportDesignerParameterService(component);
			// When the owner is the diagram's selection model itself, the editor is editing the
			// report, so the report's own extensions are used. Any other owner, such as a
			// collection editor, gets extensions built for that component and owner.
			IDataSourceWizardExtensions extension = (object)component.Diagram.SelectionModel == owner
				? component.DataSourceWizardExtensions
				: new CollectionEditorsDataSourceWizardExtensions(component, owner);
			var report = ReportDesigner.GetDesigner(component);
			var registries = report.ServicesRegistry;
			// The registry and the wizard settings both come from the same designer found for the
			// component.
			return new DataSourcePropertyEditorViewModel(parameterService, extension, registries, report.With(x => x.DataSourceWizardSettings));
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			// One-way only: the editor never pushes a model back to its sources.
			throw new NotSupportedException();
		}
	}

	public class DataSourcePropertyEditorViewModelConverterExtension : MarkupExtension<DataSourcePropertyEditorViewModelConveter> {}
}
