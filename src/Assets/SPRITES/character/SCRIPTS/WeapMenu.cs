/*
 * Runs the in-game weapon menu. On Awake it shows each weapon button whose PlayerPrefs unlock flag
 * is 1, finds the player's Ch_Shooting and subscribes to the open and close input actions. Opening
 * the menu switches input to the menu and slows time. Picking a weapon passes its index to
 * gunchange and then closes the menu, which restores time and input.
 */
using Assets.InputSystem;
using UnityEngine;
namespace Assets.SPRITES.character.SCRIPTS
{
    public class WeapMenu : MonoBehaviour
    {
        public GameObject butak;
        public GameObject butglock;
        public GameObject butsnipe;
        public GameObject butbazooka;
        public GameObject butuzi;
        Ch_Shooting ch_s;
        public GameObject WeaponMenu;

        void Awake()
        {
            // Buttons are only ever switched on here, never off, so a button already active in the
            // scene stays visible whatever its saved flag.
            EnableAK();
            EnableGlock();
            EnableSnipe();
            EnableBazooka();
            EnableUzi();
            ch_s = GameObject.FindGameObjectWithTag("Player").GetComponent<Ch_Shooting>();
            PlayerInputManager.PlayerInput.Player.OpenWeaponsMenu.performed += context =>
            {
                Open();
            };
            PlayerInputManager.PlayerInput.WeapMenu.Close.performed += context => Close();
        }
        void Open()
        {
            PlayerInputManager.OpenWeapMenu();
            WeaponMenu.SetActive(true);
            // Time is slowed to 1% rather than stopped, so the game keeps running very slowly
            // behind the menu.
            Time.timeScale = 0.01f;
        }
        void Close()
        {
            // This check lets Close run when the menu is already shut, for example after Weap or a
            // repeated close input, without touching the time scale or input state.
            if (WeaponMenu.activeSelf)
            {
                WeaponMenu.SetActive(false);
                Time.timeScale = 1f;
                PlayerInputManager.CloseWeapMenu();
            }
        }
        public void Weap1()
        {
            Weap(0);
        }
        public void Weap2()
        {
            Weap(1);
        }
        public void Weap3()
        {
            Weap(2);
        }
        public void Weap4()
        {
            Weap(3);
        }
        public void Weap5()
        {
            Weap(4);
        }
        public void Weap6()
        {
            Weap(5);
        }
        /// <summary>
        /// Weap1 to Weap6 map to indices 0 to 5. If no Ch_Shooting was found, the menu still
        /// closes.
        /// </summary>
        void Weap(byte index)
        {
            if (ch_s != null)
            {
                ch_s.gunchange(index);
            }
            Close();
        }
        public void EnableAK()
        {
            EnableWeapon("AKUNLOCKED", butak);
        }
        public void EnableGlock()
        {
            EnableWeapon("GLOCKUNLOCKED", butglock);
        }
        public void EnableSnipe()
        {
            EnableWeapon("SNIPEUNLOCKED", butsnipe);
        }
        public void EnableBazooka()
        {
            EnableWeapon("BAZOOKAUNLOCKED", butbazooka);
        }
        public void EnableUzi()
        {
            EnableWeapon("UZIUNLOCKED", butuzi);
        }
        void EnableWeapon(string name, GameObject gameObject)
        {
            // GetInt returns 0 for a missing key, so a weapon that was never unlocked keeps its
            // button hidden.
            if (PlayerPrefs.GetInt(name) == 1)
            {
                gameObject.SetActive(true);
            }
        }
    }
}
