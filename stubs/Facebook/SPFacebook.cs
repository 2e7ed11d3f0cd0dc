// Stand-in for Stan's Assets' Facebook plugin: SA_Singleton<T> gives the one instance of T, and
// SPFacebook prints what it would post to the player's feed.
using UnityEngine;

public class SA_Singleton<T> where T : class, new()
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null) instance = new T();
            return instance;
        }
    }
}

public class SPFacebook : SA_Singleton<SPFacebook>
{
    public void PostImage(string caption, Texture2D image)
    {
        Debug.Log("Facebook: post image" + (image == null ? " (none)" : "") + ", caption " + caption);
    }

    /// <summary>
    /// Prints only the link fields and checks no sign-in.
    /// </summary>
    public void PostWithAuthCheck(string toId, string link, string linkName, string linkCaption, string linkDescription,
        string picture, string actionName, string actionLink, string reference)
    {
        Debug.Log("Facebook: post link " + link + ", name " + linkName + ", caption " + linkCaption
            + ", description " + linkDescription);
    }
}
