// Stand-in for the Facebook SDK: no one signs in or posts unless a test's own call sets FB.signsIn, FB.posts.

namespace Facebook.Unity;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isUnityShown);
public delegate void FacebookDelegate<T>(T result) where T : IResult;

public interface IResult
{
    IDictionary<string, object> ResultDictionary { get; }
    string RawResult { get; }
}

public interface ILoginResult : IResult { }
public interface IShareResult : IResult { }

class Result : ILoginResult, IShareResult
{
    public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object>();
    public string RawResult => string.Join(", ", ResultDictionary);
}

public static class FB
{
    public static bool signsIn, posts;
    public static bool IsInitialized, IsLoggedIn;

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
    {
        IsInitialized = true;
        onInitComplete();
    }

    public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
    {
        var result = new Result();
        if (IsLoggedIn = signsIn)
            result.ResultDictionary["access_token"] = "token";
        callback(result);
    }

    /// <summary>
    /// The link, title, description and photo are ignored and no dialog opens, unlike the Facebook
    /// SDK, whose share dialog uses them.
    /// </summary>
    public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
    {
        var result = new Result();
        result.ResultDictionary["posted"] = posts;
        callback(result);
    }
}

public static class ResultExtensions
{
    public static bool TryGetValue<T>(this IDictionary<string, object> dictionary, string key, out T value)
    {
        bool found = dictionary.TryGetValue(key, out object v) && v is T;
        value = found ? (T)v : default;
        return found;
    }
}
