/*
 * Plays footstep and jump sounds for a networked kinematic character. Every frame, Update reads
 * the controller's motor. While the character stands stable on ground and moves fast enough, it
 * plays a step clip at an interval that shrinks with speed. The controller's JumpEvent triggers
 * the jump clip. Both clips share one AudioSource, get a random pitch, and are scaled by the sound
 * volume from the InterfaceManager settings. Start fetches those settings, and Update plays
 * nothing until they are present.
 */
using General.GameData;
using General.Interface;
using KinematicCharacterControllerNetworked;
using UnityEngine;

public class CharacterSoundEffects : MonoBehaviour
{
    [SerializeField]
    private AudioSource _audioSource; // Источник звука для проигрывания

    [SerializeField]
    private AudioClip _runSound; // Звук бега

    [Header("Footstep Settings")]
    [SerializeField]
    private float _minSpeedToPlaySound = 0.5f; // Минимальная скорость для воспроизведения звука

    [SerializeField]
    private float _footstepInterval = 0.5f; // Интервал между шагами

    [SerializeField]
    private float _speedMultiplier = 1f; // Коэффициент ускорения/замедления интервала

    [SerializeField]
    private float _minPitch = 0.8f; // Минимальный питч звука

    [SerializeField]
    private float _maxPitch = 1.2f; // Максимальный питч звука
    [SerializeField]
    private float _defaultRunVolume = 0.5f; // Громкость бега

    [SerializeField]
    private float _jumpVolume = 0.6f; // Громкость прыжка
    [SerializeField]
    private float _jumpMinPitch = 0.9f; // Минимальный питч для прыжка
    [SerializeField]
    private float _jumpMaxPitch = 1.1f; // Максимальный питч для прыжка

    /// <summary>
    /// Starts at 0, so a step can sound once the first interval has passed since startup.
    /// </summary>
    private float _lastFootstepTime = 0f;
    private bool _isGrounded = false;

    [SerializeField]
    private ExampleCharacterControllerNetworked _characterController;

    private InterfaceManager _interfaceManager;
    [Header("Jump Sound Settings")]
    [SerializeField]
    private AudioClip _jumpSound; // Звук прыжка

    private void Start()
    {
        // Base volume of the source; Unity also multiplies the PlayOneShot volumes below by it.
        _audioSource.volume = _defaultRunVolume;
        // Update does nothing until this is set, because of its null check.
        _interfaceManager = InterfaceManager.Instance;

        // Paired with the removal in OnDestroy, so the handler does not outlive the component.
        if (_characterController != null)
        {
            _characterController.JumpEvent += OnJump;
        }
    }

    private void OnDestroy()
    {
        // Отписка
        if (_characterController != null)
        {
            _characterController.JumpEvent -= OnJump;
        }
    }

    private void OnValidate()
    {
        // In play mode an inspector edit runs this. Removing before adding keeps a single
        // subscription instead of adding one per edit.
        if (_characterController != null && Application.isPlaying)
        {
            // Отписка
            if (_characterController != null)
            {
                _characterController.JumpEvent -= OnJump;
            }

            _characterController.JumpEvent += OnJump;
        }
    }

    private void OnJump()
    {
        PlayJumpSound();
    }

    private void Update()
    {
        if (_characterController == null || _interfaceManager == null) return;

        // Airborne frames play no steps and reset nothing, so the first step after landing goes
        // through the same interval check.
        _isGrounded = _characterController.Motor.GroundingStatus.IsStableOnGround;

        if (_isGrounded)
        {
            float currentSpeed = _characterController.Motor.Velocity.magnitude;

            if (currentSpeed >= _minSpeedToPlaySound)
            {
                // Example: interval 0.5, multiplier 1 and speed 2 give 0.25 seconds between steps.
                // At the minimum speed of 0.5 the gap is 1 second.
                float dynamicInterval = _footstepInterval / (currentSpeed * _speedMultiplier);

                if (Time.time - _lastFootstepTime >= dynamicInterval)
                {
                    PlayFootstepSound(currentSpeed);
                    _lastFootstepTime = Time.time;
                }
            }
        }
    }

    private void PlayFootstepSound(float speed)
    {
        // Рассчитываем громкость, чтобы она уменьшалась при низкой скорости
        float volumeMultiplier = Mathf.Clamp01(speed / _characterController.MaxStableMoveSpeed); // Чем меньше скорость – тем тише звук
        // Example: speed 2 with MaxStableMoveSpeed 10 gives 0.2, so the volume is 0.5 × 0.2 × the
        // settings volume. Speeds above the maximum are clamped to full.
        float dynamicVolume = _defaultRunVolume * volumeMultiplier * _interfaceManager.Setting.SoundVolume;

        // Выбираем случайный питч для разнообразия звука
        float randomPitch = Random.Range(_minPitch, _maxPitch);
        // Pitch belongs to the shared source, so each step or jump sets its own pitch right before
        // playing.
        _audioSource.pitch = randomPitch;

        // Играем звук с учётом громкости
        _audioSource.PlayOneShot(_runSound, dynamicVolume);
    }



    public void PlayJumpSound()
    {
        // With no clip assigned, jumps stay silent.
        if (_jumpSound == null) return;

        float randomPitch = Random.Range(_jumpMinPitch, _jumpMaxPitch);
        _audioSource.pitch = randomPitch;

        // Громкость прыжка с учётом громкости звука из настроек
        float jumpVolume = _jumpVolume * _interfaceManager.Setting.SoundVolume;

        _audioSource.PlayOneShot(_jumpSound, jumpVolume);
    }
}
