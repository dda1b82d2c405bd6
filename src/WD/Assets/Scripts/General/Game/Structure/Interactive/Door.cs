/*
 * Opens and closes a door by setting the animator's isOpen flag. Neither method is an RPC, so each
 * call acts only on the instance it runs on.
 */
using FishNet.Object;
using UnityEngine;

public class Door : NetworkBehaviour
{
    [SerializeField]
    private Animator _animator;

    public void Open()
    {
        _animator.SetBool("isOpen", true);
    }

    public void Close()
    {
        _animator.SetBool("isOpen", false);
    }

}
