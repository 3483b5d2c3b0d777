/*
 * Enum converter for ScriptLanguage whose values pass through unchanged. Its dropdown offers only
 * CSharp and VisualBasic, even if the enum defines other members.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.Design;
using DevExpress.Utils.Design;
using DevExpress.XtraReports;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	public class ScriptLanguageTypeConverter : EnumTypeConverter, IXRPropertyConverter {
		public ScriptLanguageTypeConverter() : base(typeof(ScriptLanguage)) { }
		public Type PropertyType { get { return EnumType; } }
		public Type VirtualPropertyType { get { return EnumType; } }
		public object Convert(object value, object owner) { return value; }
		public object ConvertBack(object value, object owner) { return value; }
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
			return new StandardValuesCollection(new ScriptLanguage[] {ScriptLanguage.CSharp, ScriptLanguage.VisualBasic});
		}
	}
}
