/*
 * Drives one inline banner through IMobileSdkAdsUnityPlugin: Init copies IDs and settings from the
 * AdData records, then registers and starts the spot. Show and Hide then toggle the visibility of
 * a view that is created on the first Show. The SDK calls the private receivers on this
 * GameObject, which re-raise those callbacks as events.
 */
using AdExtension;
using UnityEngine;

namespace Imobile
{
    /// <summary>
    /// Imobile バナー広告プラグイン
    /// </summary>
    public class ImobileAdBanner : MonoBehaviour
    {
        public delegate void ImobileReceiver(string value);

        /// <summary>
        /// Tracks what was requested: it becomes true on the first Show even though that call only
        /// creates the view.
        /// </summary>
        public bool IsShow { get; private set; }
        public event ImobileReceiver OnReady;
        public event ImobileReceiver OnShow;
        public event ImobileReceiver OnClick;
        public event ImobileReceiver OnClose;
        public event ImobileReceiver OnFaild;

        /// <summary>パブリッシャーID</summary>
        private string publisherid;

        /// <summary>メディアID</summary>
        private string mediaid;

        /// <summary>Spot ID</summary>
        private string spotid;

        /// <summary>広告タイプ</summary>
        private IMobileSdkAdsUnityPlugin.AdType adtype;

        /// <summary>広告表示位置</summary>
        private IMobileSdkAdsUnityPlugin.AdValignPosition point;

        /// <summary>テストモードの利用</summary>
        private bool istestmode;

        /// <summary>広告ユニット毎に一意に識別するID</summary>
        private int adviewid = -1;

        /// <summary>
        /// 初期化処理
        /// </summary>
        public void Init(AdData.ImobileData data, AdData.ImobileData.BannerData bannerdata)
        {
            publisherid = data.PublisherID;
            mediaid = data.MediaID;
            spotid = bannerdata.SpotID;
            adtype = bannerdata.AdType;
            point = bannerdata.Point;
            istestmode = bannerdata.IsTestMode;
            NativeInit();
        }

        #region Native

        private void NativeInit()
        {
            // Registers this GameObject's name as the target through which the receiver methods
            // below are reached.
            IMobileSdkAdsUnityPlugin.addObserver(gameObject.name); // AD-plugin側へ
            IMobileSdkAdsUnityPlugin.setTestMode(istestmode);
            IMobileSdkAdsUnityPlugin.registerInline(publisherid, mediaid, spotid);
           IMobileSdkAdsUnityPlugin.start(spotid);
        }

        public void Show()
        {
            // Repeated Show calls are ignored until Hide resets IsShow.
            if (IsShow) return;
            IsShow = true;
            // On the first call NativeShow creates the view and returns false, so setVisibility is
            // skipped; later calls reuse the view and make it visible.
            if (!NativeShow()) return;
            SetVisibility(true); // 表示
        }

        /// <summary>
        /// 表示処理
        /// </summary>
        /// <returns>false = 初回実行</returns>
        private bool NativeShow()
        {
            bool isanimation = true;
            // -1 means no view exists yet; the id returned by show replaces it, so this branch
            // runs once.
            if (adviewid == -1)
            {
                adviewid = IMobileSdkAdsUnityPlugin.show(spotid, adtype, IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER,
                        point, isanimation);
                return false;
            }
            return true;
        }

        public void Hide()
        {
            if (!IsShow) return;
            IsShow = false;
            SetVisibility(false); // 非表示
        }

        private void SetVisibility(bool isvisibility)
        {
            IMobileSdkAdsUnityPlugin.setVisibility(adviewid, isvisibility);
        }

        private void OnDestroy()
        {
            // Hides the banner when this component is destroyed, using the last id returned by
            // show.
            SetVisibility(false);
        }

        #endregion

        #region Native Receiver

        /// <summary>
        /// Invoked by name from the native side; each forwards its string to the matching event if
        /// it has handlers.
        /// </summary>
        private void imobileSdkAdsSpotDidReady(string value) { if (OnReady != null) OnReady(value); }
        private void imobileSdkAdsSpotDidShow(string value) { if (OnShow != null) OnShow(value); }
        private void imobileSdkAdsSpotDidClick(string value) { if (OnClick != null) OnClick(value); }
        private void imobileSdkAdsSpotDidClose(string value) { if (OnClose != null) OnClose(value); }
        private void imobileSdkAdsSpotDidFail(string spotIdAndFailReason) { if (OnFaild != null) OnFaild(spotIdAndFailReason); }

        #endregion
    }
}
