// Stand-in for the Prime31 Facebook plug-in's session: its access token is the local test user's, empty when signed out.
public class P31FB
{
	public class Facebook
	{
		public static readonly Facebook instance = new Facebook();

		public string accessToken
		{
			get
			{
				global::Facebook.Unity.AccessToken t = global::Facebook.Unity.AccessToken.CurrentAccessToken;
				return t == null ? string.Empty : t.TokenString;
			}
		}
	}
}
