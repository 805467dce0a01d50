/*
 * Static helpers for scene flow. They reset input through PlayerInputManager.Restart when loading
 * a scene or dying, debounce Invoke calls, and run an async scene load that shows a panel with a
 * progress slider.
 */
using Assets.InputSystem;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
namespace Assets.Static
{
    static class GeneralFunctions
    {
        public static void ActivateDeathScene()
        {
            PlayerInputManager.Restart();
            GameObject.FindGameObjectWithTag("death").transform.GetChild(0).gameObject.SetActive(true);
        }
        /// <summary>
        /// Cancelling first means repeated calls within the delay push the call back rather than
        /// stacking. So name runs once, time seconds after the last call.
        /// </summary>
        public static void InvokeRemoveLapseTime(MonoBehaviour objectToRun, String name, float time = 0.1f)
        {
            objectToRun.CancelInvoke(name);
            objectToRun.Invoke(name, time);
        }
        public static void LoadScene(string scene)
        {
            SceneManager.LoadScene(scene);
            PlayerInputManager.Restart();
        }
        public static IEnumerator AsyncLoad(MonoBehaviour mb, string val, GameObject loadpan, Slider bar)
        {
            PlayerInputManager.OpenLoad();
            // The coroutine still advances every frame with time stopped, because yield return
            // null does not depend on timeScale.
            Time.timeScale = 0f;
            loadpan.SetActive(true);
            AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(val);
            asyncLoad.allowSceneActivation = false;
            while (!asyncLoad.isDone)
            {
                bar.value = asyncLoad.progress;
                // With allowSceneActivation false, Unity holds progress at 0.9, so reaching it
                // means loading is finished. Activation is then allowed once, and input is reset
                // and time restored before the switch.
                if (asyncLoad.progress >= 0.9f && !asyncLoad.allowSceneActivation)
                {
                    asyncLoad.allowSceneActivation = true;
                    SetupScene(mb);
                    Time.timeScale = 1f;
                }
                yield return null;
            }
        }
        static void SetupScene(MonoBehaviour mb)
        {
            SetupScene1();
        }
        static void SetupScene1()
        {
            PlayerInputManager.Restart();
        }
    }
}
