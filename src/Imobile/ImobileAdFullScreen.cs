/*
 * Registers one full-screen spot with IMobileSdkAdsUnityPlugin and shows it on request; the SDK's
 * callbacks arrive on the private receivers, which re-raise them as events. Init must run first,
 * since Show uses the spot id it stores.
 */
using AdExtension;
using UnityEngine;

namespace Imobile
{
    /// <summary>
    /// Imobile フルスクリーン広告プラグイン
    /// </summary>
    public class ImobileAdFullScreen : MonoBehaviour
    {
        /// <summary>
        /// 広告タイプ
        /// </summary>
        public enum AdType
        {
            INSTE,
            TEXT,
            FULLSCREEN
        }
        public delegate void ImobileReceiver(string value);

        public event ImobileReceiver OnReady;
        public event ImobileReceiver OnShow;
        public event ImobileReceiver OnClick;
        public event ImobileReceiver OnClose;
        public event ImobileReceiver OnFaild;
        private string spotid = string.Empty;

        /// <summary>
        /// 初期化処理
        /// </summary>
        public void Init(AdData.ImobileData data,AdData.ImobileData.InsteData instedata)
        {
            var publisherid = data.PublisherID;
            var mediaid = data.MediaID;
            spotid = instedata.SpotID;
            // Test mode comes from the InsteData record and is applied before the spot is
            // registered and started.
            IMobileSdkAdsUnityPlugin.setTestMode(instedata.IsTestMode);
            IMobileSdkAdsUnityPlugin.registerFullScreen(publisherid,mediaid,spotid);
            IMobileSdkAdsUnityPlugin.start(spotid);
        }

        #region Native

        public void Show()
        {
            // The single-argument show keeps no view id; each call asks the SDK to show the spot.
            IMobileSdkAdsUnityPlugin.show(spotid);
        }

        #endregion

        #region Native Receiver

        /// <summary>
        /// Called by name from the native side; each passes its string on to the matching event
        /// when subscribed.
        /// </summary>
        private void imobileSdkAdsSpotDidReady(string value) { if (OnReady != null) OnReady(value); }
        private void imobileSdkAdsSpotDidShow(string value) { if (OnShow != null) OnShow(value); }
        private void imobileSdkAdsSpotDidClick(string value) { if (OnClick != null) OnClick(value); }
        private void imobileSdkAdsSpotDidClose(string value) { if (OnClose != null) OnClose(value); }
        private void imobileSdkAdsSpotDidFail(string spotIdAndFailReason) { if (OnFaild != null) OnFaild(spotIdAndFailReason); }

        #endregion
    }
}
