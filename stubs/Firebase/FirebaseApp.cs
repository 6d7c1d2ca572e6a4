// Stand-in for the Firebase app SDK and its tasks (Firebase: FirebaseApp, AppOptions, DependencyStatus, FirebaseException; Firebase.Extensions: ContinueWithOnMainThread), written from the game's calls; the cloud is a local folder (CloudStore.Folder).
using System;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public class AppOptions
    {
        public Uri DatabaseUrl { get; set; }
    }

    public class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();

        public AppOptions Options { get; } = new AppOptions();

        /// <summary>
        /// This stub always answers Available; the Firebase SDK can report missing dependencies,
        /// such as Google Play services on Android.
        /// </summary>
        public static DependencyStatus CheckDependencies() => DependencyStatus.Available;

        public static FirebaseTask<DependencyStatus> FixDependenciesAsync() => new FirebaseTask<DependencyStatus>(CheckDependencies);
    }

    public class FirebaseException : Exception
    {
        public FirebaseException(int errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }

    // The folder standing in for the cloud (database and storage). The host points every data folder at the same one,
    // so that a fresh data folder with the same user finds what was uploaded; by default it lies in the data folder.
    public static class CloudStore
    {
        static string folder;

        public static string Folder
        {
            get => folder ?? Path.Combine(Application.persistentDataPath, "cloud");
            set => folder = value;
        }

        internal static Task Later(Action action)
        {
            TaskCompletionSource<bool> done = new TaskCompletionSource<bool>();
            Action handler = null;
            handler = () =>
            {
                Engine.OnFrame -= handler;
                try
                {
                    action();
                    done.SetResult(true);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done.SetException(e);
                }
            };
            Engine.OnFrame += handler;
            return done.Task;
        }
    }

    // A Firebase call's task: done (or faulted) when returned. Its ContinueWith runs at the next frame on the main thread,
    // as the game's continuations start coroutines and touch the scene.
    public class FirebaseTask<T> : Task<T>
    {
        internal FirebaseTask(Func<T> work) : base(work)
        {
            RunSynchronously();
        }

        public new Task ContinueWith(Action<Task<T>> continuation) => CloudStore.Later(() => continuation(this));
    }

    public class FirebaseTask : Task
    {
        internal FirebaseTask(Action work) : base(work)
        {
            RunSynchronously();
        }

        public new Task ContinueWith(Action<Task> continuation) => CloudStore.Later(() => continuation(this));
    }
}

namespace Firebase.Extensions
{
    // The stand-in's ContinueWith already runs on the main thread, at the next frame.
    public static class TaskExtension
    {
        public static Task ContinueWithOnMainThread<T>(this FirebaseTask<T> task, Action<Task<T>> continuation) => task.ContinueWith(continuation);
    }
}
