/*
 * Settings object for the module, filled by RedGiftConfiguration and injected as a single bound
 * value. Fields start from built-in defaults; redGiftEnabled starts false, and runtimePlatform and
 * versionName stay null until set.
 */
namespace RedGift
{
    public class RedGiftProperties
    {
        /// <summary>
        /// The default comes from a constant, but RedGiftConfiguration always overwrites hbType
        /// with the metadata value.
        /// </summary>
        private int _hbType = RedGift.DefaultHbType;
    
        public bool clientShow = true;
    
        public bool redGiftEnabled = false;
        public int hbType { get => _hbType; set => _hbType = value; }
        private string _providerAndroid = RedGift.ProviderAndroid;
        public string providerAndroid { get => _providerAndroid; set => _providerAndroid = value; }

        private string _providerIos = RedGift.ProviderIos;
        public string providerIos { get => _providerIos; set => _providerIos = value; }

        private string _ruleFileUrl = "http://cdn.example/notice/notice.html";
        public string ruleFileUrl { get => _ruleFileUrl; set => _ruleFileUrl = value; }

        private string _gpvOptionGameId = RedGift.GpvOptionGameId;
        public string gpvOptionGameId { get => _gpvOptionGameId; set => _gpvOptionGameId = value; }
        private string _runtimePlatform;
        public string runtimePlatform { get => _runtimePlatform; set => _runtimePlatform = value; }
        private string _versionName;
        public string versionName { get => _versionName; set => _versionName = value; }
    }
}
