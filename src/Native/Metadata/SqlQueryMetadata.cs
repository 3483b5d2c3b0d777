/*
 * Sets how SqlQuery objects appear in the report designer's property grid: a themed editor for the
 * query as a whole and separate handling for its Parameters.
 */
using System.Linq.Expressions;
using DevExpress.DataAccess.Sql;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
	public class SqlQueryMetadata : IMetadataProvider<SqlQuery> {
		public void BuildMetadata(MetadataBuilder<SqlQuery> builder) {
			builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_SqlQuery_PropertyGridEditor"));
			// Parameters gets both a themed editor key and UseCollectionEditor, so it is edited as
			// a collection.
			builder.Property(x => x.Parameters).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_QueryParameterCollection_PropertyGridEditor")).UseCollectionEditor();
		}
	}
}
