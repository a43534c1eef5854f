namespace RedGift {
    /// <summary>
    /// The access token of the signed-in account, set by the sign-in reply and read by every request.
    /// </summary>
    public static class AccessTokenHolder {
        public static string accessToken { get; set; }
    }
}
