/*
 * Keeps items in a folder: each item is a data file and a metadata file named by its key, a new
 * GUID. The folder is created on the first write. A null data or metadata in UpdateItem leaves that
 * part as it is; a missing item gives null on read.
 */
using System;
using System.IO;
using System.Linq;

namespace DevExpress.Xpf.Native {
    class FileSystemStore {
        const string DataExtension = ".data";
        const string MetadataExtension = ".metadata";
        readonly string directory;
        public FileSystemStore(string directory) {
            this.directory = directory;
        }
        public string Directory { get { return directory; } }
        string GetPath(string key, string extension) {
            if(string.IsNullOrEmpty(key) || key.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                throw new ArgumentException("Invalid key.", "key");
            return Path.Combine(directory, key + extension);
        }
        static byte[] Read(string path) {
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }
        void Write(string path, byte[] bytes) {
            System.IO.Directory.CreateDirectory(directory);
            File.WriteAllBytes(path, bytes);
        }
        public string AddItem(byte[] data, byte[] metadata) {
            string key = Guid.NewGuid().ToString("N");
            Write(GetPath(key, DataExtension), data ?? new byte[0]);
            Write(GetPath(key, MetadataExtension), metadata ?? new byte[0]);
            return key;
        }
        public void UpdateItem(string key, byte[] data, byte[] metadata) {
            if(data != null)
                Write(GetPath(key, DataExtension), data);
            if(metadata != null)
                Write(GetPath(key, MetadataExtension), metadata);
        }
        public byte[] GetItem(string key) {
            return Read(GetPath(key, DataExtension));
        }
        public byte[] GetMetadata(string key) {
            return Read(GetPath(key, MetadataExtension));
        }
        public string[] GetKeys() {
            if(!System.IO.Directory.Exists(directory))
                return new string[0];
            return System.IO.Directory.GetFiles(directory, "*" + DataExtension).Select(Path.GetFileNameWithoutExtension).OrderBy(x => x, StringComparer.Ordinal).ToArray();
        }
        public void RemoveItem(string key) {
            File.Delete(GetPath(key, DataExtension));
            File.Delete(GetPath(key, MetadataExtension));
        }
    }
}
