/*
 * Unity view for the social-account panel. Its button dispatches an authorisation request for the
 * WeChat provider on the context bus. The mediator then feeds back the nickname and an avatar URL,
 * which is downloaded and turned into a sprite.
 */
using System.Collections;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;

namespace RedGift
{
    /// <summary>
    /// Shows the linked social account's nickname and avatar, and asks the context to start
    /// authorisation for the WeChat provider.
    /// </summary>
    public class RedGiftWechatView : RedGiftBaseView
    {
        public Button ConnectButton;
        public Image HeadImage;
        public Text NicknameText;
        private IEventDispatcher _ctxDispatcher;
        
        /// <summary>
        /// Injected under the context-dispatcher key, so events reach context-wide listeners rather
        /// than only this view's own dispatcher.
        /// </summary>
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher contextDispatcher
        {
            get { return _ctxDispatcher; }
            set { _ctxDispatcher = value; }
        }

        /// <summary>
        /// Adds a click listener each time it is called; the mediator calls it once in OnRegister.
        /// </summary>
        public void Init()
        {
            ConnectButton.onClick.AddListener(ConnectButtonClick);
        }

        private void ConnectButtonClick()
        {
            contextDispatcher.Dispatch(RedGiftEvents.SocialAuthorizeReq, RedGift.SocialProviderWechat);     
        }

        public void SetImageUrl(string imageUrl)
        {
            // Unity cannot start a coroutine on an inactive object, so the avatar is not loaded
            // while the panel is hidden.
            if (!gameObject.activeSelf)
                return;
            StartCoroutine(LoadSpriteCoroutine(imageUrl));
        }

        private IEnumerator LoadSpriteCoroutine(string imageUrl)
        {
            WWW imageDownload = new WWW(imageUrl);

            yield return imageDownload;

            // On a download error, the previous sprite is left in place.
            if (imageDownload.isDone && string.IsNullOrEmpty(imageDownload.error))
            {
                Texture2D texture = imageDownload.texture;
                // The sprite covers the whole texture with a centred pivot, e.g. a 128x128 image
                // gives Rect(0,0,128,128).
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                HeadImage.sprite = sprite;
            }
            // Disposed whether or not the download succeeded.
            imageDownload.Dispose();
        }
        

        public void SetNickname(string nickname)
        {
            NicknameText.text = nickname;
        }
    }
}
