/*
 * Holds a data source and a member name, and turns them into a report binding for a given control
 * property. Parameter sources are handled apart: the member is looked up as a parameter name.
 * Equality and hashing use both source and member, so the instances work as dictionary keys and in
 * comparisons.
 */
using System;

using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Native.Parameters;
using DevExpress.Data;
using DevExpress.XtraReports.Parameters;
using DevExpress.Utils;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions {
    public class BindingData {
        readonly object source;
        readonly string member;
        public BindingData(object source, string member) {
            // Only the member is checked; a null source is allowed.
            Guard.ArgumentNotNull(member, "member");
            this.source = source;
            this.member = member;
        }
        public object Source { get { return source; } }
        public string Member { get { return member; } }
        public XRBinding GetXRBinding(string propertyName, string formatString) {
            var parameters = source as ParametersDataSource;
            // For a parameters source, the member is used as a parameter name and the binding
            // targets the parameter found by that name; any other source binds through the source
            // and member path.
            if (parameters != null) return new XRBinding(ParameterHelper.GetByName(parameters.Parameters, member), propertyName, formatString);
            return new XRBinding(propertyName, source, member, formatString);
        }
        public override string ToString() {
            return Member;
        }
        public override int GetHashCode() {
            // A null source hashes as a boxed 0, whose hash is 0, so it matches the == rule where
            // two null sources are equal; for example, two instances with null source and member
            // "Name" both hash to "Name".GetHashCode().
            return (source ?? 0).GetHashCode() ^ member.GetHashCode();
        }
        public static bool operator ==(BindingData a, BindingData b) {
            bool aNull = ReferenceEquals(a, null);
            bool bNull = ReferenceEquals(b, null);
            // Both null gives true; exactly one null gives false; otherwise sources are compared
            // by Equals and members ordinally, so "name" and "Name" differ.
            if (aNull) { if (bNull) return true; }
            if (aNull || bNull) return false;
            return Object.Equals(a.Source, b.Source) && string.Equals(a.Member, b.Member, StringComparison.Ordinal);
        }
        public static bool operator !=(BindingData a, BindingData b) {
            return !(a == b);
        }
        public override bool Equals(object obj) {
            // A non-BindingData argument casts to null, so it compares unequal to this instance.
            return this == (obj as BindingData);
        }
    }
}
