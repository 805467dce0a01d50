/*
 * Switches a single shared Input object between input modes by enabling only the action maps each
 * mode needs. Each mode method records the mode in stage, disables PlayerInput, then enables
 * General, its own map and usually Console. PlayerLevel and CarLevel also record stageGame, which
 * the Close methods for note, dialog, intercom and weapon menu use to return to driving or
 * walking. CloseMenu uses stage to re-enter whichever mode was active before the menu opened.
 */
using static Input;
namespace Assets.InputSystem
{
    public static class PlayerInputManager
    {
        /// <summary>
        /// Normal - 0
        /// Dialog - 1
        /// WeapMenu - 2
        /// Note - 3
        /// Domofon - 4
        /// Mini Game - 5
        /// Player - 6
        /// Car - 7
        /// 
        /// -1 - diasble all
        /// </summary>
        private static int stage = -1;
        /// <summary>
        /// Only PlayerLevel, CarLevel and Disable change this value, so opening an overlay keeps
        /// the last gameplay mode here while stage switches to the overlay.
        /// </summary>
        private static int stageGame = -1; //0 player, 1 car
        /// <summary>
        /// Every method works on whatever instance this property holds at call time, so assigning a
        /// new one through the setter redirects all of them.
        /// </summary>
        public static Input PlayerInput { get; set; } = new Input();

        /// <summary>
        /// Replaces the instance but leaves stage and stageGame as they were, so later Close calls
        /// still act on the previous mode.
        /// </summary>
        public static void Restart()
        {
            PlayerInput.Dispose();
            PlayerInput = new Input();
        }
        public static void GeneralLevel()
        {
            stage = 0;
            PlayerInput.Disable();
            PlayerInput.General.Enable();
        }
        /// <summary>
        /// Leaves stage unchanged, so a later CloseMenu still restores the mode that was active
        /// before loading.
        /// </summary>
        public static void OpenLoad()
        {
            PlayerInput.Disable();
            PlayerInput.Load.Enable();
        }
        public static void OpenDialog()
        {
            stage = 1;
            PlayerInput.Disable();
            PlayerInput.General.Enable();
            PlayerInput.DialogCutscene.Enable();
            PlayerInput.Console.Enable();
        }
        public static void OpenWeapMenu()
        {
            stage = 2;
            PlayerInput.Disable();
            PlayerInput.WeapMenu.Enable();
            PlayerInput.Console.Enable();
        }
        public static void OpenNote()
        {
            stage = 3;
            PlayerInput.Disable();
            PlayerInput.General.Enable();
            PlayerInput.Note.Enable();
            PlayerInput.Console.Enable();
        }
        public static void OpenDomofon()
        {
            stage = 4;
            PlayerInput.Disable();
            PlayerInput.General.Enable();
            PlayerInput.Domofon.Enable();
            PlayerInput.Console.Enable();
        }
        public static void MiniGameLevel()
        {
            stage = 5;
            PlayerInput.Disable();
            PlayerInput.General.Enable();
            PlayerInput.MiniGame.Enable();
            PlayerInput.Console.Enable();
        }
        public static void Disable()
        {
            stage = -1;
            stageGame = -1;
            PlayerInput.Disable();
        }
        /// <summary>
        /// Setting stageGame to 0 is what lets CloseNote, CloseDialog, CloseDomofon and
        /// CloseWeapMenu return here later.
        /// </summary>
        public static void PlayerLevel()
        {
            stage = 6;
            stageGame = 0;
            PlayerInput.Disable();
            PlayerInput.General.Enable();
            PlayerInput.Player.Enable();
            PlayerInput.Console.Enable();
        }
        public static void CarLevel()
        {
            stage = 7;
            stageGame = 1;
            PlayerInput.Disable();
            PlayerInput.General.Enable();
            PlayerInput.Car.Enable();
            PlayerInput.Console.Enable();
        }
        /// <summary>
        /// Leaves stage unchanged, which is how CloseMenu knows which mode to restore.
        /// </summary>
        public static void OpenMenu()
        {
            PlayerInput.Disable();
            PlayerInput.General.Disable();
            PlayerInput.Menu.Enable();
            PlayerInput.Console.Enable();
        }
        public static void CloseMenu()
        {
            // Calling this while the menu is closed does nothing. With stage at -1 after Disable,
            // the menu map is turned off and no mode is re-entered. For example, opening the menu
            // in the car keeps stage at 7, so closing it calls CarLevel and re-enables General,
            // Car and Console.
            if (PlayerInput.Menu.enabled)
            {
                PlayerInput.Menu.Disable();
                if (stage == 6)
                {
                    PlayerLevel();
                }
                else if (stage == 7)
                {
                    CarLevel();
                }
                else if (stage == 0)
                {
                    GeneralLevel();
                }
                else if (stage == 1)
                {
                    OpenDialog();
                }
                else if (stage == 2)
                {
                    OpenWeapMenu();
                }
                else if (stage == 3)
                {
                    OpenNote();
                }
                else if (stage == 4)
                {
                    OpenDomofon();
                }
                else if (stage == 5)
                {
                    MiniGameLevel();
                }
            }
        }
        public static void CloseNote()
        {
            // If stageGame is still -1 because neither PlayerLevel nor CarLevel has run since
            // start or Disable, only the Note map is turned off.
            if (PlayerInput.Note.enabled)
            {
                PlayerInput.Note.Disable();
                if (stageGame == 0)
                {
                    PlayerLevel();
                }
                else if (stageGame == 1)
                {
                    CarLevel();
                }
            }
        }
        public static void CloseDialog()
        {
            // Unlike the other Close methods, this does not check whether the dialog map is
            // enabled. Calling it at any time switches to PlayerLevel or CarLevel when stageGame
            // is set.
            PlayerInput.DialogCutscene.Disable();
            if (stageGame == 0)
            {
                PlayerLevel();
            }
            else if (stageGame == 1)
            {
                CarLevel();
            }
        }
        public static void CloseDomofon()
        {
            if (PlayerInput.Domofon.enabled)
            {
                PlayerInput.Domofon.Disable();
                if (stageGame == 0)
                {
                    PlayerLevel();
                }
                else if (stageGame == 1)
                {
                    CarLevel();
                }
            }
        }
        public static void CloseWeapMenu()
        {
            if (PlayerInput.WeapMenu.enabled)
            {
                PlayerInput.WeapMenu.Disable();
                if (stageGame == 0)
                {
                    PlayerLevel();
                }
                else if (stageGame == 1)
                {
                    CarLevel();
                }
            }
        }
    }
}
