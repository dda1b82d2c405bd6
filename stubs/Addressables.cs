// Stand-in for Unity Addressables: the host's Catalog maps a key to its prefab or scene name; operations complete on the next Engine.Frame.
using System;
using System.Collections.Generic;
using UnityEngine.AddressableAssets.ResourceLocators;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;

namespace UnityEngine.AddressableAssets
{
    [Serializable]
    public class AssetReference
    {
        [SerializeField] private string _key;

        public AssetReference(string key) => _key = key;

        public object RuntimeKey => _key;
        /// <summary>
        /// Any non-empty key passes here; Unity's check needs the key to parse as an asset GUID.
        /// </summary>
        public bool RuntimeKeyIsValid() => !string.IsNullOrEmpty(_key);
    }

    public static class Addressables
    {
        public static readonly Dictionary<object, object> Catalog = new Dictionary<object, object>();

        private static AsyncOperationHandle<IResourceLocator> _initialization;

        /// <summary>
        /// Completes with a null locator, unlike Unity's catalog locator.
        /// </summary>
        public static AsyncOperationHandle<IResourceLocator> InitializeAsync() =>
            _initialization.IsValid() ? _initialization : _initialization = AsyncOperationHandle<IResourceLocator>.Run(() => null);

        /// <summary>
        /// A key missing from Catalog throws out of Engine.Frame here; Unity instead fails the
        /// operation with an InvalidKeyException.
        /// </summary>
        public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key) => AsyncOperationHandle<T>.Run(() => (T)Catalog[Key(key)]);

        public static AsyncOperationHandle<SceneInstance> LoadSceneAsync(object key) => AsyncOperationHandle<SceneInstance>.Run(() =>
        {
            SceneManager.LoadScene((string)Catalog[Key(key)]);
            return new SceneInstance();
        });

        private static object Key(object key) => key is AssetReference reference ? reference.RuntimeKey : key;
    }
}

namespace UnityEngine.AddressableAssets.ResourceLocators
{
    public interface IResourceLocator { }
}

namespace UnityEngine.ResourceManagement.ResourceProviders
{
    public struct SceneInstance { }
}

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public struct AsyncOperationHandle<T>
    {
        private class Operation
        {
            public bool IsDone;
            public T Result;
            public Action<AsyncOperationHandle<T>> Completed;
        }

        private Operation _operation;

        public bool IsValid() => _operation != null;
        public bool IsDone => _operation.IsDone;
        public T Result => _operation.Result;

        // As in Unity, a callback added late runs on the next frame.
        public event Action<AsyncOperationHandle<T>> Completed
        {
            add
            {
                AsyncOperationHandle<T> handle = this;
                if (IsDone) Engine.Pending.Add(() => { value(handle); return true; });
                else _operation.Completed += value;
            }
            remove => _operation.Completed -= value;
        }

        internal static AsyncOperationHandle<T> Run(Func<T> work)
        {
            AsyncOperationHandle<T> handle = new AsyncOperationHandle<T> { _operation = new Operation() };
            Operation operation = handle._operation;
            Engine.Pending.Add(() =>
            {
                operation.Result = work();
                operation.IsDone = true;
                operation.Completed?.Invoke(handle);
                return true;
            });
            return handle;
        }
    }
}
