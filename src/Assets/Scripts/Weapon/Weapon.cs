/*
 * Describes the player's weapons as data. The abstract Weapon holds ammo, bullet speed and type,
 * Rate and the animator state to use, and each subclass sets these in its constructor along with
 * the PlayerPrefs key that records whether it is unlocked. Unlock status is read lazily from that
 * key and cached per instance. Unlock writes both the key and the cache.
 */
using UnityEngine;

namespace Assets.Scripts.Weapon
{
    public abstract class Weapon
    {
        public int Ammo;
        /// <summary>
        /// Null means PlayerPrefs has not yet been read for this instance. After the first check
        /// the cached value is used, so later outside changes to the key are not seen.
        /// </summary>
        private bool? isUnlocked;

        public float BulletSpeed;
        public int BulletType;
        public void Unlock()
        {
            PlayerPrefs.SetInt(NameUnlocked, 1);
            isUnlocked = true;
        }
        public virtual bool IsUnlocked { get => CheckUnlocked(); private set => isUnlocked = value; }
        bool CheckUnlocked()
        {
            if (isUnlocked == null)
            {
                // A missing key reads as 0, so a weapon counts as locked until Unlock stores 1.
                // Any non-zero value counts as unlocked.
                if (PlayerPrefs.GetInt(NameUnlocked) == 0)
                {
                    isUnlocked = false;
                }
                else
                {
                    isUnlocked = true;
                }
            }
            return isUnlocked.Value;
        }
        public string NameUnlocked { get; protected set; }
        public float Rate { get; set; }
        public States2 State { get; protected set; }
    }
    class WeaponAK : Weapon
    {
        public WeaponAK(int ammo = 20)
        {
            NameUnlocked = "AKUNLOCKED";
            BulletSpeed = 25f;
            BulletType = 1;
            Ammo = ammo;
            Rate = 0.2f;
            State = States2.ak_shoot;
        }
    }
    class WeaponGlock : Weapon
    {
        public WeaponGlock(int ammo = 20)
        {
            NameUnlocked = "GLOCKUNLOCKED";
            BulletSpeed = 20f;
            BulletType = 1;
            Ammo = ammo;
            Rate = 0.4f;
            State = States2.glock_shoot;
        }
    }
    class WeaponShootgun : Weapon
    {
        /// <summary>
        /// The shotgun skips the PlayerPrefs check and is always unlocked, so IsUnlocked never
        /// reads its "NONE" key, though Unlock would still write it.
        /// </summary>
        public override bool IsUnlocked => true;
        public WeaponShootgun(int ammo = 20)
        {
            NameUnlocked = "NONE";
            BulletSpeed = 50f;
            BulletType = 3;
            Ammo = ammo;
            Rate = 1.2f;
            State = States2.shotgun_shoot;
        }
    }
    class WeaponSnipe : Weapon
    {
        public WeaponSnipe(int ammo = 20)
        {
            NameUnlocked = "SNIPEUNLOCKED";
            BulletSpeed = 40f;
            BulletType = 4;
            Ammo = ammo;
            Rate = 1f;
            State = States2.snipe_shoot;
        }
    }
    class WeaponUZI : Weapon
    {
        public WeaponUZI(int ammo = 20)
        {
            NameUnlocked = "UZIUNLOCKED";
            Ammo = ammo;
            BulletSpeed = 20f;
            BulletType = 5;
            Rate = 0.15f;
            State = States2.uzi_shoot;
        }
    }
    class WeaponBazooka : Weapon
    {
        /// <summary>
        /// Unlike the other weapons, the bazooka defaults to 999 ammo and uses the chill state
        /// rather than a shooting state.
        /// </summary>
        public WeaponBazooka(int ammo = 999)
        {
            NameUnlocked = "BAZOOKAUNLOCKED";
            BulletSpeed = 25f;
            BulletType = 1;
            Ammo = ammo;
            Rate = 4f;
            State = States2.chill;
        }
    }
}
