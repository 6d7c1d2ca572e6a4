// Stand-in for Firebase Storage (Firebase.Storage), written from the game's calls: a reference is a file under CloudStore.Folder/storage; upload copies a local file there, download copies it back, a missing file fails.
using System;
using System.IO;

namespace Firebase.Storage
{
    public class StorageMetadata
    {
    }

    public class FirebaseStorage
    {
        public static FirebaseStorage DefaultInstance { get; } = new FirebaseStorage();

        // The bucket's url names the root.
        public StorageReference GetReferenceFromUrl(string fullUrl) => new StorageReference("");
    }

    public class StorageReference
    {
        readonly string path;

        internal StorageReference(string path)
        {
            this.path = path;
        }

        public StorageReference Child(string pathString) => new StorageReference(path + "/" + pathString);

        string CloudFile => Path.Combine(CloudStore.Folder, "storage", path.TrimStart('/'));

        public FirebaseTask<StorageMetadata> PutFileAsync(string filePath) => new FirebaseTask<StorageMetadata>(() =>
        {
            Directory.CreateDirectory(Path.GetDirectoryName(CloudFile));
            File.Copy(LocalPath(filePath), CloudFile, true);
            return new StorageMetadata();
        });

        public FirebaseTask GetFileAsync(string destinationFilePath) => new FirebaseTask(() =>
        {
            File.Copy(Existing(), LocalPath(destinationFilePath), true);
        });

        public FirebaseTask<Uri> GetDownloadUrlAsync() => new FirebaseTask<Uri>(() => new Uri(Path.GetFullPath(Existing())));

        string Existing() => File.Exists(CloudFile) ? CloudFile : throw new FirebaseException(404, "no object at " + path);

        // The game names local files as plain paths or as "file://" + path.
        static string LocalPath(string file) => file.StartsWith("file://") ? file.Substring("file://".Length) : file;
    }
}
