/*
 * Sends the local nickname from settings to the server, which stores it in a SyncVar so clients
 * receive the value. Init starts this, and FishNet by default accepts a ServerRpc only from the
 * object's owner.
 */
using FishNet.CodeGenerating;
using FishNet.Object;
using FishNet.Object.Synchronizing;
using General.Interface;
using UnityEngine;

public class NicknameView : NetworkBehaviour
{
    [AllowMutableSyncType]
    public SyncVar<string> Nickname = new SyncVar<string>();

    public override void OnStartClient()
    {
    }


    public void Init()
    {
        Server_SetNickname(InterfaceManager.Instance.Setting.GetNickname());
    }


    [ServerRpc]
    private void Server_SetNickname(string nickname)
    {
        Nickname.Value = nickname;
        // Because of RunLocally, this observers RPC also runs on the server that calls it.
        ObserversRpc_SetNickname(nickname);
    }

    [ObserversRpc(RunLocally = true)]
    private void ObserversRpc_SetNickname(string nickname)
    {
    }
}
