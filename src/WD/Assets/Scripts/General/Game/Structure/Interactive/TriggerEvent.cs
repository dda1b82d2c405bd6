/*
 * Turns this object into a kinematic trigger volume that reports team-layer colliders entering and
 * leaving. Awake forces the rigidbody to kinematic and the collider to trigger mode.
 * OnTriggerEnter filters by the two team raycast layers and records each collider in a set.
 * Listeners therefore get one enter per collider until it exits, and exit events fire only for
 * recorded colliders.
 */
using FishNet.Object;
using General;
using General.GameData;
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Collider))]
public class TriggerEvent : NetworkBehaviour
{
    public event Action<Collider[]> OnTriggerEnterEvent;
    public event Action<Collider> OnTriggerExitEvent;

    /// <summary>
    /// Destroyed colliders compare equal to null and stay in this set until CleanupDestroyedObjects
    /// removes them.
    /// </summary>
    private HashSet<Collider> _currentColliders = new HashSet<Collider>();

    public override void Awake()
    {
        base.Awake();
        InitializeRigidbody();
    }

    private void InitializeRigidbody()
    {
        Rigidbody rb = GetComponent<Rigidbody>();
        rb.isKinematic = true;

        Collider col = GetComponent<Collider>();
        if (col != null)
        {
            col.isTrigger = true;
        }
    }

    public void CleanupDestroyedObjects()
    {
        _currentColliders.RemoveWhere(collider => collider == null);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other != null)
        {
            int combinedMask = GeneralFunc.Instance.Const.LayerRaycastFirstTeam |
                               GeneralFunc.Instance.Const.LayerRaycastSecondTeam;

            // Example: layer 8 gives 1 << 8 = 256, which passes only if that bit is set in either
            // team mask.
            if (((1 << other.gameObject.layer) & combinedMask) != 0)
            {
                if (!_currentColliders.Contains(other))
                {
                    _currentColliders.Add(other);
                    // Listeners receive a one-element array holding just the entering collider.
                    OnTriggerEnterEvent?.Invoke(new Collider[] { other });
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other != null)
        {
            if (_currentColliders.Contains(other))
            {
                _currentColliders.Remove(other);
                OnTriggerExitEvent?.Invoke(other);
            }
        }
    }

    private void OnDisable()
    {
        // Clearing on disable forgets any colliders still inside, so they produce no exit event
        // afterwards.
        _currentColliders.Clear();
    }
}
