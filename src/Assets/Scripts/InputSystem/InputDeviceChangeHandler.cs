/*
 * Shows a two-frame animated button prompt whose sprites follow the active control scheme. At
 * Start it reads the scheme from the PlayerInput found, and while enabled it listens for InputUser
 * scheme changes. Each update restarts a repeating Anim every 0.5 seconds that flips between
 * frames 0 and 1 of the gamepad or keyboard sprite array.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Users;

public enum States //Аниматор состояние
{
    bd, Run
}
public enum States2
{
    chill, ak_shoot, glock_shoot, shotgun_shoot, snipe_shoot, uzi_shoot
}

namespace Assets.Scripts.InputSystem
{
    public class InputDeviceChangeHandler : MonoBehaviour
    {
        public SpriteRenderer buttonImage;
        public Sprite[] gamepadImage;
        public Sprite[] keyboardImage;
        byte pic = 0;
        bool gamepad = false;
        protected virtual void Start()
        {
            PlayerInput playerInput = FindObjectOfType<PlayerInput>();

            if (playerInput != null)
            {
                updateButtonImage(playerInput.currentControlScheme);
            }
            else
            {
                // When the scene has no PlayerInput, the default name "Gamepad" is used, so the
                // gamepad sprites are shown.
                updateButtonImage();
            }
        }
        private void OnEnable()
        {
            InputUser.onChange += onInputDeviceChange;
        }
        private void OnDisable()
        {
            InputUser.onChange -= onInputDeviceChange;
        }
        private void onInputDeviceChange(InputUser user, InputUserChange change, InputDevice device)
        {
            if (change == InputUserChange.ControlSchemeChanged)
            {
                updateButtonImage(user.controlScheme.Value.name);
            }
        }
        private void updateButtonImage(string schemeName = "Gamepad")
        {
            if (!(buttonImage is null))
            {
                // Cancelling first keeps one repeating Anim per object. Without it, each scheme
                // change would add another timer, and the frames would flip faster or out of step.
                CancelInvoke(nameof(Anim));
                InvokeRepeating(nameof(Anim), 0f, 0.5f);
                Debug.Log(schemeName);
                // Any scheme name other than exactly "Gamepad" falls through to the keyboard
                // sprites.
                if (schemeName.Equals("Gamepad"))
                {
                    gamepad = true;
                    buttonImage.sprite = gamepadImage[pic];
                }
                else
                {
                    gamepad = false;
                    buttonImage.sprite = keyboardImage[pic];
                }
            }
        }
        /// <summary>
        /// Anim toggles pic between 0 and 1, so both sprite arrays need at least two entries.
        /// </summary>
        private void Anim()
        {
            if (pic == 1)
            {
                pic = 0;
            }
            else
            {
                pic = 1;
            }
            if (gamepad)
            {
                buttonImage.sprite = gamepadImage[pic];
            }
            else
            {
                buttonImage.sprite = keyboardImage[pic];
            }
        }
    }
}
