using System.Collections.Generic;

namespace Zalrevik {

    /// <summary>
    /// This class is responsible for holding responses from the authentication 
    /// service. Upon successful authentication this class will hold the state
    /// of the user. Otherwise, the errors and err codes will be present that can
    /// help in diagnosing the problem.
    /// </summary>
    public class WechatResponse {


        /// <summary>
        /// Holds the instance of a class whose keys are strings and values are objects. 
        /// </summary>
        public IDictionary<string, object> _data;

        /// <summary>
        /// Gets the error code created by the authenticator.
        /// </summary>
        /// <value>The error code. Defaults to 0.</value>
        public int errcode { get { return GetInt32ValueOrDefault("errcode", 0); } }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <value>The error message. Defaults to <code>null</code>.</value>
        public string errmsg { get { return GetValueOrDefault(Constants.KeyWechatResponseErrmsg); } }

        /// <summary>
        /// Gets the callback code that will be fetched after authentication.
        /// </summary>
        /// <value>The code that is returned after a <code>SUCCESS</code> authentication. 
        /// The code can be exchanged for <code>accessToken</code>.
        /// Defaults to <code>null</code>.</value>
        public string code { get { return GetValueOrDefault("code"); } }

        /// <summary>
        /// Gets the access token.
        /// </summary>
        /// <value>The access token. Defaults to <code>null</code>.</value>
        public string accessToken { get { return GetValueOrDefault("access_token"); } }

        /// <summary>
        /// Gets the refresh token.
        /// </summary>
        /// <value>The refresh token. Defaults to <code>null</code>.</value>
        public string refreshToken { get { return GetValueOrDefault("refresh_token"); } }

        /// <summary>
        /// Gets the regional open ID.
        /// </summary>
        /// <value>The regional open ID. Defaults to <code>null</code>.</value>
        public string openid { get { return GetValueOrDefault("openid"); } }

        /// <summary>
        /// Gets the unique open ID of a user for the scope snsapi_userinfo and global for the developer.
        /// </summary>
        /// <value>The unique open ID of a user. Defaults to <code>null</code>.</value>
        public string unionid { get { return GetValueOrDefault("unionid"); } }

        /// <summary>
        /// Gets the nickname.
        /// </summary>
        /// <value>The nickname. Defaults to <code>null</code>.</value>
        public string nickname { get { return GetValueOrDefault("nickname"); } }

        /// <summary>
        /// Gets the head img URL.
        /// </summary>
        /// <value>The head img URL. Defaults to <code>null</code>.</value>
        public string headimgurl { get { return GetValueOrDefault("headimgurl"); } }

        /// <summary>
        /// Gets a value indicating whether this <see cref="T:Zalrevik.WechatResponse"/> is successful.
        /// </summary>
        /// <value><c>true</c> if is successful; otherwise, <c>false</c>.</value>
        public bool isSuccess { get { return 0 == errcode; } }

        public WechatResponse(IDictionary<string, object> data) {
            _data = data;

        }

        /// <summary>
        /// 获取指定key的字符串值
        /// </summary>
        /// <returns>指定key的字符串值</returns>
        /// <param name="key">Key.</param>
        private string GetValueOrDefault(string key)
        {

            if (_data.ContainsKey(key))
                return _data[key] == null ? null : _data[key].ToString();

            return null;
        }

        /// <summary>
        /// 获取指定key的Int32数值
        /// </summary>
        /// <returns>指定key的Int32数值</returns>
        /// <param name="key">Key.</param>
        /// <param name="defaultValue">无法获取时的默认值</param>
        private int GetInt32ValueOrDefault(string key, int defaultValue = 0)
        {
            int r;
            if (int.TryParse(GetValueOrDefault(key), out r))
                return r;

            return defaultValue;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.</returns>
        public override string ToString()
        {
            return ObjectUtils.NullSafeToString(_data);
        }
    }



}
