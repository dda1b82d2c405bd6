/*
 * Loads a client scene and an interface prefab through Addressables, then instantiates the prefab
 * once the scene named Client is loaded. The object survives scene changes, so it stays subscribed
 * to SceneManager.sceneLoaded. After Addressables initializes, OnInit starts both loads, and
 * OnInterfaceLoaded marks the prefab as ready. When Client loads, a timed wait polls that flag and
 * instantiates the prefab a single time.
 */
using General.Interface;
using MasterServerToolkit.Networking;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.AddressableAssets.ResourceLocators;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;

public class AddresablesLoading : MonoBehaviour
{
    [System.Serializable]
    private class AssetsInfo
    {
        [SerializeField] private AssetReference _assetReference;
        public AssetReference Ref
        {
            get => _assetReference;
        }

        public bool IsInstance;
        public bool IsLoaded;
    }

    [SerializeField] private AssetsInfo _clientScene;
    [SerializeField] private AssetsInfo _interface;

    private AsyncOperationHandle<SceneInstance> _sceneHandle;
    private AsyncOperationHandle<GameObject> _interfaceHandle;

    private void Awake()
    {
        // Keeps the loader alive when the client scene replaces the current one, so the
        // sceneLoaded handler can still run.
        DontDestroyOnLoad(gameObject);
    }

    private void OnEnable()
    {
        Addressables.InitializeAsync().Completed += OnInit;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnDestroy()
    {
        Addressables.InitializeAsync().Completed -= OnInit;
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    private void OnInit(AsyncOperationHandle<IResourceLocator> handle)
    {
        // If the scene handle already holds a finished load, no new loads start.
        if (_sceneHandle.IsValid() && _sceneHandle.IsDone)
        {

        }
        else
        {
            // An unset interface reference skips that load silently; only a bad scene reference is
            // logged.
            if (_interface.Ref.RuntimeKeyIsValid())
            {
                _interfaceHandle = Addressables.LoadAssetAsync<GameObject>(_interface.Ref);
                _interfaceHandle.Completed += OnInterfaceLoaded;
            }

            if (_clientScene.Ref.RuntimeKeyIsValid())
            {
                _sceneHandle = Addressables.LoadSceneAsync(_clientScene.Ref);
                _sceneHandle.Completed += OnSceneLoaded;
            }
            else
            {
                Debug.LogError("AssetReference не настроен или недействителен! Убедитесь, что в инспекторе выбран правильный адресуемый объект.");
            }
        }
    }

    private void OnInterfaceLoaded(AsyncOperationHandle<GameObject> handle)
    {
        Debug.Log("Interface loaded");
        // This is the flag the wait in the sceneLoaded handler polls.
        _interface.IsLoaded = true;

        // Завершить подписку
        _interfaceHandle.Completed -= OnInterfaceLoaded;
    }

    /// <summary>
    /// This overload serves the Addressables scene handle; the same-named overload below serves
    /// SceneManager.sceneLoaded.
    /// </summary>
    private void OnSceneLoaded(AsyncOperationHandle<SceneInstance> handle)
    {
        _sceneHandle.Completed -= OnSceneLoaded;
    }

    public void LoadClientScene()
    {
        // Starts a fresh scene load whose handle is not kept, so OnInit's finished-load check does
        // not see it.
        Addressables.LoadSceneAsync(_clientScene.Ref);
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Waits with a limit of 30 for the prefab flag. The callback instantiates only when it
        // receives true and no instance exists yet, so loading Client again does not duplicate the
        // interface.
        if (scene.name == "Client")
            MstTimer.WaitUntil(() => _interface.IsLoaded,
            go =>
            {
               if(go && !_interface.IsInstance)
               {
                    // Создание экземпляра загруженного префаба
                    Instantiate(_interfaceHandle.Result);
                    _interface.IsInstance = true;
               }
            }
            , 30);
    }
}
