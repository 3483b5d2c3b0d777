/*
 * Persists a ReportInfo's key and name as a DataContract document in bytes and rebuilds the info
 * on load. Only those two members survive the round trip. An empty byte array stands for no report
 * in both directions: Save(null) produces it, and Load turns it back into null.
 */
using DevExpress.Xpf.Reports.UserDesigner.Extensions;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace DevExpress.Xpf.Native {
    class PersistentReportInfoSerializer {
        [DataContract]
        class SerializedReportInfo {
            [DataMember]
            public string Key { get; set; }
            [DataMember]
            public string Name { get; set; }
        }
        public ReportInfo Load(byte[] state) {
            if(state.Length == 0) {
                return null;
            }
            try {
                DataContractSerializer serializer = new DataContractSerializer(typeof(SerializedReportInfo));
                using(MemoryStream stream = new MemoryStream(state)) {
                    SerializedReportInfo state1 = (SerializedReportInfo)serializer.ReadObject(stream);
                    // The rebuilt info is created with false as its second argument, whereas the
                    // predefined store passes true.
                    return new ReportInfo(state1.Key, false) { Name = state1.Name };
                }
            }
            catch {
                // Any read or cast failure yields null rather than an exception.
                return null;
            }
        }
        public byte[] Save(ReportInfo item) {
            if(item == null)
                return new byte[] { };
            DataContractSerializer serializer = new DataContractSerializer(typeof(SerializedReportInfo));
            using(MemoryStream stream = new MemoryStream()) {
                serializer.WriteObject(stream, new SerializedReportInfo() { Key = item.Key, Name = item.Name });
                return stream.ToArray();
            }
        }
    }
}
