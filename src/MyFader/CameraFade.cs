/*
 * Runs screen fades on an overlay object through static methods that forward to the singleton
 * instance. Every write to Alpha also sets the fade image's _Range to 1 - Alpha. Start runs one
 * directional fade: In takes Alpha from 0 to 1, and Out takes it from 1 to 0 once IsFadeLock
 * clears. Trans raises Alpha to 1 and shows typed loading text. It then runs an action, loads a
 * scene, holds for a time or a nested coroutine, and brings Alpha back to 0. The static flags let
 * other code watch a fade, hold it, or skip the loading text once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;

namespace MyFader
{
    public class CameraFade : Singleton<CameraFade>
    {
        public enum Mode
        {
            In = 0,
            Out = 1,
        }

        public enum LoadingTextShow
        {
            OFF = 0,
            ON = 1,
        }

        /// <summary>
        /// Set true when any fade starts. An uncovering fade or SetCameraActive(false) sets it
        /// false again, while a Mode.In fade leaves it true.
        /// </summary>
        public static bool IsActive { get; private set; } = false;

        /// <summary>
        /// While true, it holds a Mode.Out fade before its animation and a Trans after its scene
        /// load. Callers set and clear it.
        /// </summary>
        public static bool IsFadeLock { get; set; } = false;

        /// <summary>
        /// Set from the inspector in Awake. A caller may set it false to skip the loading text for
        /// one Trans, because each Trans ends by setting it back to true.
        /// </summary>
        public static bool IsLoadingTextShow { get; set; } = false;

        /// <summary>
        /// Reads false and ignores writes when no label is assigned. Setting it false also ends the
        /// ILoadingText loop.
        /// </summary>
        protected bool IsLoadingTextActive
        {
            get
            {
                var check = false;

                if (loading_label != null)
                {
                    check = loading_label.gameObject.activeSelf;
                }

                return check;
            }
            private set
            {
                if (loading_label != null)
                {
                    loading_label.gameObject.SetActive(value);
                }
            }
        }

        protected bool IsBodyActive
        {
            get
            {
                return body != null ? body.activeSelf : false;
            }
            set
            {
                if (body != null)
                {
                    body.SetActive(value);
                }
            }
        }

        /// <summary>
        /// Every write also pushes 1 - value to the mask material, so 0.25 sets _Range to 0.75.
        /// </summary>
        protected float Alpha
        {
            get
            {
                return sprite_alpha;
            }
            set
            {
                sprite_alpha = value;
                UpdateMaskCutout(sprite_alpha);
            }
        }

        [SerializeField, Range(0, 1)]
        private float trans_slider;

        /// <summary>
        /// Post-load hold used by Trans when wait is negative, and the scale of the random pause
        /// between loading-text repetitions.
        /// </summary>
        [SerializeField, MyRange(0f, 10f)]
        private float trans_interval = 1.0f;

        [SerializeField]
        private LoadingTextShow isloadtext_show = LoadingTextShow.ON;

        [SerializeField]
        private GameObject body;

        [SerializeField]
        private UnityEngine.UI.Text loading_label;

        [SerializeField]
        private UnityEngine.UI.Image fadeimage;

        public List<Material> fade_materials = new List<Material>();

        private float sprite_alpha;

        [SerializeField]
        private string loading_text = "Now Loading";

        private bool ismaskupdate;

        /// <summary>
        /// If CheckInstance returns true, the object is renamed and kept across scene loads. An
        /// overlay left active in the scene is switched off at once. A missing fade image is looked
        /// up under body, including inactive children.
        /// </summary>
        private void Awake()
        {
            if (CheckInstance())
            {
                gameObject.name = "CameraFade";
                DontDestroyOnLoad(gameObject);
            }

            if (IsBodyActive)
            {
                _SetCameraActive(false);
            }

            if (fadeimage == null)
            {
                fadeimage = body.GetComponentInChildren<UnityEngine.UI.Image>(true);
            }

            IsLoadingTextShow = isloadtext_show == LoadingTextShow.ON;
        }

        void Start()
        {

        }

        /// <summary>
        /// A null scene name skips the load. The returned Coroutine can be yielded to wait until
        /// the fade ends.
        /// </summary>
        public static Coroutine Start(Mode mode, float interval)
        {
            return Instance._Fade(mode, interval, null, null);
        }

        public static Coroutine Start(Mode mode, float interval, string scenename)
        {
            return Instance._Fade(mode, interval, scenename, null);
        }

        public static Coroutine Start(Mode mode, float interval, string scenename, Action action)
        {
            return Instance._Fade(mode, interval, scenename, action);
        }

        /// <summary>
        /// Overloads without a wait pass -1, which makes the hold after the load last
        /// trans_interval.
        /// </summary>
        public static Coroutine Trans(float interval)
        {
            return Instance._Trans(interval, null, -1, null);
        }

        public static Coroutine Trans(float interval, string scenename)
        {
            return Instance._Trans(interval, scenename, -1, null);
        }

        public static Coroutine Trans(float interval, string scenename, System.Collections.IEnumerator ienumerator)
        {
            return Instance._Trans(interval, scenename, ienumerator);
        }

        /// <summary>
        /// Passes an empty scene name, so no scene is loaded; uncovering starts when ienumerator
        /// finishes.
        /// </summary>
        public static Coroutine Trans(float interval, System.Collections.IEnumerator ienumerator)
        {
            return Instance._Trans(interval, string.Empty, ienumerator);
        }

        public static Coroutine Trans(float interval, float wait)
        {
            return Instance._Trans(interval, null, wait, null);
        }

        public static Coroutine Trans(float interval, Action action)
        {
            return Instance._Trans(interval, null, -1, action);
        }

        public static Coroutine Trans(float interval, Action action, float wait)
        {
            return Instance._Trans(interval, null, wait, action);
        }

        public static Coroutine Trans(float interval, float wait, Action action)
        {
            return Instance._Trans(interval, null, wait, action);
        }

        public static Coroutine Trans(float interval, string scenename, float wait)
        {
            return Instance._Trans(interval, scenename, wait, null);
        }

        public static Coroutine Trans(float interval, string scenename, float wait, Action action)
        {
            return Instance._Trans(interval, scenename, wait, action);
        }

        private Coroutine _Fade(Mode mode, float interval, string scenename, Action action)
        {
            return StartCoroutine(IFade(mode, interval, scenename, action));
        }

        private Coroutine _Trans(float interval, string scenename, float wait, Action action)
        {
            return StartCoroutine(IFade(interval, scenename, wait, action));
        }

        private Coroutine _Trans(float interval, string scenename, System.Collections.IEnumerator ienumerator)
        {
            return StartCoroutine(IFade(interval, scenename, ienumerator));
        }

        public static void SetCameraActive(bool isactive)
        {
            Instance._SetCameraActive(isactive);
        }

        /// <summary>
        /// Switches the overlay instantly with no animation. Active gives Alpha 1 and inactive
        /// gives Alpha 0, and the label text is cleared either way.
        /// </summary>
        private void _SetCameraActive(bool isactive)
        {
            IsActive = isactive;
            IsBodyActive = isactive;
            loading_label.text = string.Empty;
            Alpha = isactive ? 1f : 0f;
        }








        /// <summary>
        /// Mode.In moves Alpha from 0 to 1 and leaves the overlay up; Mode.Out moves it from 1 to
        /// 0. The action and scene load run only after the animation ends.
        /// </summary>
        private System.Collections.IEnumerator IFade(Mode mode, float interval, string scenename, Action action)
        {
            IsActive = true;
            IsBodyActive = true;

            var starttime = Time.timeSinceLevelLoad;
            var diff = Time.timeSinceLevelLoad - starttime;

            var min = mode == Mode.In ? 0f : 1f;
            var max = mode == Mode.In ? 1f : 0f;

            Alpha = min;

            if (mode == Mode.Out)
            {
                // starttime was taken before this wait, so time spent locked counts toward
                // interval. A lock held longer than interval makes the first pass jump straight to
                // 0.
                yield return new WaitWhile(() => IsFadeLock);
            }


            while (diff <= interval)
            {
                diff = Time.timeSinceLevelLoad - starttime;
                // Because min moves to the current Alpha on each pass, the curve is front-loaded
                // rather than linear. With interval 1 and Mode.In, passes at 0.2 s and 0.4 s give
                // 0.2, then 0.2 + 0.8 * 0.4 = 0.52. Lerp clamps t at 1, so the last pass, where
                // diff exceeds interval, lands exactly on max.
                Alpha = Mathf.Lerp(min, max, diff / interval);

                min = Alpha;

                loading_label.color = loading_label.color.SetColor(Alpha);

                yield return null;
            }

            if (action != null)
            {
                action();
            }

            if (!string.IsNullOrEmpty(scenename))
            {
                SceneManager.LoadScene(scenename);
            }

            // A darkening fade keeps the screen covered until a brightening one.
            if (mode == Mode.Out)
            {
                IsActive = false;

                IsBodyActive = false;
            }

        }

        /// <summary>
        /// Raises Alpha linearly over interval, then starts the text, runs action, pins the cutout
        /// and loads the scene. Next it waits for the lock and the hold, and finally lowers Alpha
        /// over interval.
        /// </summary>
        private System.Collections.IEnumerator IFade(float interval, string scenename, float wait, Action action)
        {
            IsActive = true;

            IsBodyActive = true;

            var starttime = Time.timeSinceLevelLoad;
            var diff = Time.timeSinceLevelLoad - starttime;

            Alpha = 0;

            while (diff <= interval)
            {
                diff = Time.timeSinceLevelLoad - starttime;

                // This ramp is linear, unlike the Mode fades: with interval 0.5, a pass at 0.25 s
                // gives 0.5.
                Alpha = Mathf.Lerp(0, 1, diff/interval);

                yield return null;
            }

            if (IsLoadingTextShow)
            {
                IsLoadingTextActive = true;
                StartCoroutine(ILoadingText());
            }

            if (action != null)
            {
                action();
            }

            // Rewrites _Range as 0 on every frame through the scene load and the hold, until
            // ismaskupdate is cleared before uncovering.
            StartCoroutine(IUpdateMaskCutout(1));

            if (!string.IsNullOrEmpty(scenename))
            {
                SceneManager.LoadScene(scenename);
            }

            yield return new WaitWhile(() => IsFadeLock);

            IsFadeLock = false;
            // A negative wait, such as the -1 passed by the shorter overloads, selects
            // trans_interval. Zero or a positive wait is used as given.
            var waitinterval = wait >= 0 ? wait : trans_interval;
            yield return new WaitForSeconds(waitinterval);

            if (IsLoadingTextShow)
            {
                IsLoadingTextActive = false;
            }

            ismaskupdate = false;

            // starttime is taken again because Time.timeSinceLevelLoad restarts once the scene
            // load above completes.
            starttime = Time.timeSinceLevelLoad;
            diff = Time.timeSinceLevelLoad - starttime;

            while (diff <= interval)
            {
                diff = Time.timeSinceLevelLoad - starttime;
                Alpha = Mathf.Lerp(1, 0, diff / interval);



                yield return null;
            }

            // Restores the text flag so that a suppression covers only this transition.
            if (!IsLoadingTextShow)
            {
                IsLoadingTextShow = true;
            }


            IsActive = false;

            IsBodyActive = false;
        }

        /// <summary>
        /// Raises and lowers Alpha like the timed Trans. The hold between them lasts until
        /// ienumerator finishes, and this path uses neither an action nor the fade lock.
        /// </summary>
        private System.Collections.IEnumerator IFade(float interval, string scenename, System.Collections.IEnumerator ienumerator)
        {
            IsActive = true;

            IsBodyActive = true;

            var starttime = Time.timeSinceLevelLoad;
            var diff = Time.timeSinceLevelLoad - starttime;

            Alpha = 0;

            while (diff <= interval)
            {
                diff = Time.timeSinceLevelLoad - starttime;

                Alpha = Mathf.Lerp(0, 1, diff / interval);

                yield return null;
            }

            if (IsLoadingTextShow)
            {
                IsLoadingTextActive = true;
                StartCoroutine(ILoadingText());
            }



            StartCoroutine(IUpdateMaskCutout(1));

            if (!string.IsNullOrEmpty(scenename))
            {
                SceneManager.LoadScene(scenename);
            }

            if (ienumerator != null)
            {
                // Started on this object and yielded, so uncovering waits for the nested routine
                // to finish; a null ienumerator moves straight on.
                yield return StartCoroutine(ienumerator);
            }

            if (IsLoadingTextShow)
            {
                IsLoadingTextActive = false;
            }

            ismaskupdate = false;

            starttime = Time.timeSinceLevelLoad;
            diff = Time.timeSinceLevelLoad - starttime;

            while (diff <= interval)
            {
                diff = Time.timeSinceLevelLoad - starttime;
                Alpha = Mathf.Lerp(1, 0, diff / interval);



                yield return null;
            }

            if (!IsLoadingTextShow)
            {
                IsLoadingTextShow = true;
            }

            IsActive = false;

            IsBodyActive = false;
        }

        /// <summary>
        /// Clears the label, then types loading_text one character per wait of at least 0.01 s. It
        /// then pauses trans_interval times a random 0.1 to 0.5, which is 0.1 to 0.5 s at the
        /// default 1.0. It repeats until the label is deactivated.
        /// </summary>
        private System.Collections.IEnumerator ILoadingText()
        {
            while (IsLoadingTextActive)
            {
                loading_label.text = string.Empty;

                for (int i = 0; i < loading_text.Length; i++)
                {
                    var text = PublicMethod.StringBuild(loading_label.text, loading_text[i].ToString());
                    loading_label.text = text;

                    yield return new WaitForSeconds(0.01f);
                }


                yield return new WaitForSeconds(trans_interval * UnityEngine.Random.Range(0.1f, 0.5f));
            }
        }

        private void UpdateMaskCutout(float range)
        {
            if (fadeimage == null)
            {
                return;
            }

            if (fadeimage.material != null)
            {
                fadeimage.material.SetFloat("_Range", 1 - range);
            }
        }

        /// <summary>
        /// A range of 1 writes _Range as 0. The loop ends on the first frame after ismaskupdate
        /// turns false, without a final write.
        /// </summary>
        private System.Collections.IEnumerator IUpdateMaskCutout(float range)
        {
            if (!ismaskupdate)
            {
                ismaskupdate = true;
            }

            while (ismaskupdate)
            {
                UpdateMaskCutout(range);

                yield return null;
            }

        }

    }

}
