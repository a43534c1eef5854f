using System.Collections;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;

namespace RedGift
{
    /// <summary>
    /// Shows the linked social account's nickname and avatar, and asks the context to start
    /// authorisation for provider "7".
    /// </summary>
    public class RedGiftWechatView : RedGiftBaseView
    {
        public Button ConnectButton;
        public Image HeadImage;
        public Text NicknameText;
        private IEventDispatcher _ctxDispather;
        
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher contextDispatcher
        {
            get { return _ctxDispather; }
            set { _ctxDispather = value; }
        }

        public void Init()
        {
            ConnectButton.onClick.AddListener(ConnectButtonClick);
        }

        private void ConnectButtonClick()
        {
            contextDispatcher.Dispatch(RedGiftEvents.SocialAuthorizeReq, "7");     
        }

        public void SetImageUrl(string imageUrl)
        {
            // An inactive GameObject cannot start a coroutine, so the avatar load is skipped while
            // the view is hidden.
            if (!gameObject.activeSelf)
                return;
            StartCoroutine(LoadSpriteCoroutine(imageUrl));
        }

        private IEnumerator LoadSpriteCoroutine(string imageUrl)
        {
            WWW scriptDownload = new WWW(imageUrl);

            yield return scriptDownload;

            // On a download error the previous sprite is kept.
            if (scriptDownload.isDone && string.IsNullOrEmpty(scriptDownload.error))
            {
                Texture2D texture = scriptDownload.texture;
                // The pivot is at the centre and the sprite covers the whole downloaded texture.
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                HeadImage.sprite = sprite;
            }
            scriptDownload.Dispose();
        }
        

        public void SetNickname(string nickname)
        {
            NicknameText.text = nickname;
        }
    }
}
