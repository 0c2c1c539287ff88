// Stand-in for the Facebook SDK's FB, FBResult and FacebookDelegate. The sign-in service is not rebuilt: never logged in,
// a login is answered at once as not logged in, and nothing is ever sent over the network.
using UnityEngine;

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public string Text;
	public string Error;

	public FBResult(string text, string error = null) { Text = text; Error = error; }
}

public static class FB
{
	public static bool IsLoggedIn { get { return false; } }

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		if (callback != null) callback(new FBResult("{\"is_logged_in\":false}", "Not logged in: the sign-in service is not available here."));
	}

	// Nothing goes out: the post is only noted in the log.
	public static void Feed(string link = "", string linkName = "", string linkCaption = "", string linkDescription = "",
		string picture = "", string reference = "")
	{
		Debug.Log("FB.Feed: not logged in, nothing sent (" + reference + ")");
	}
}
