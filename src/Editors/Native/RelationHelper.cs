/*
 * Builds a new `Relation` from a `MasterDetailInfo`, taking the relations that already exist into
 * account.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.DataAccess.Native;
using DevExpress.DataAccess.Sql;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public static class RelationHelper {
        public static Relation CreateRelation(MasterDetailInfo masterDetail, IEnumerable<Relation> relations) {
            // An explicit name is kept when the info has a custom name, or when the same master
            // and detail pair already exists. Otherwise the relation gets no name and later falls
            // back to the derived one.
            if(masterDetail.HasCustomName || relations.Any(x => x.MasterTableName == masterDetail.MasterQueryName && x.DetailTableName == masterDetail.DetailQueryName)) {
                string name = masterDetail.Name;
                // When that name is already used, `PrefixNameGenerator` builds a new name from it,
                // using "_" and a starting value of 1. It keeps generating until no existing
                // relation has the name.
                if(relations.Any(x => x.Name == name)) {
                    name = new PrefixNameGenerator(name, "_", 1).GenerateName(x => relations.Any(relation => relation.Name == x));
                }
                return new Relation(masterDetail.MasterQueryName, masterDetail.DetailQueryName, name);
            }
            return new Relation(masterDetail.MasterQueryName, masterDetail.DetailQueryName);
        }
    }
}
