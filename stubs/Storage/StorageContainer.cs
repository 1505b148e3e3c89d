// Stand-in for XNA 4's Microsoft.Xna.Framework.Storage.StorageContainer: a container is a
// folder under the StorageDevice's folder, named by the container's display name; its files
// are plain files there.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageContainer : IDisposable
    {
        readonly string path;

        internal StorageContainer(string path)
        {
            this.path = path;
        }

        public string[] GetFileNames()
        {
            string[] files = Directory.GetFiles(path);
            for (int i = 0; i < files.Length; i++)
                files[i] = Path.GetFileName(files[i]);
            return files;
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(path, file));
        }

        public Stream OpenFile(string file, FileMode mode)
        {
            return File.Open(Path.Combine(path, file), mode);
        }

        public Stream CreateFile(string file)
        {
            return File.Create(Path.Combine(path, file));
        }

        public void DeleteFile(string file)
        {
            File.Delete(Path.Combine(path, file));
        }

        public void Dispose()
        {
        }
    }
}
