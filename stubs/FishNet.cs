// Stand-in for FishNet networking in host mode: server and client are one process, so an RPC is a plain call.
using System;
using UnityEngine;

namespace FishNet.Object
{
    public class NetworkBehaviour : MonoBehaviour
    {
        public virtual void Awake() { }
        public virtual void OnStartClient() { }
    }

    public class NetworkObject : MonoBehaviour { }

    public class ServerRpcAttribute : Attribute { }

    public class ObserversRpcAttribute : Attribute
    {
        public bool RunLocally { get; set; }
    }
}

namespace FishNet.Object.Synchronizing
{
    public class SyncVar<T>
    {
        /// <summary>
        /// Setting Value syncs nothing here, unlike FishNet.
        /// </summary>
        public T Value { get; set; }
    }
}

namespace FishNet.CodeGenerating
{
    public class AllowMutableSyncTypeAttribute : Attribute { }
}
