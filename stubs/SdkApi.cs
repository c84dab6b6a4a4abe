// Stand-in for the ad SDK, an ad service: no ad server is reached. Its answer is read from the JSON
// file that the SDK_ANSWER environment variable names; without that file it never finishes.
using System.Text.Json.Nodes;
using UnityEngine;

namespace SDK.Api;

public static class ConstantSdk
{
    public static SDKControl sdkControl;
    public static RewaredAdControl rewardAds;
    public static RewardedInfor rewardAdsInforObject;
    public static List<MoreAppObject> listMoreApp;
}

public class SDKControl
{
    internal static JsonNode answer;
    public readonly List<object[]> defaultAds = new();
    public event EventHandler onFinish;

    public void setDefaultAdsAllParam(params object[] values) => defaultAds.Add(values);
    public void setDefaultAds(params object[] values) => defaultAds.Add(values);

    // Finishes on a later frame when the answer is there.
    public void startSDK()
    {
        var path = Environment.GetEnvironmentVariable("SDK_ANSWER");
        answer = File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)) : null;
        if (answer != null)
            Engine.later.Add(() => onFinish?.Invoke(this, EventArgs.Empty));
    }

    public string getMoreApp() => answer?["more_apps"]?.ToJsonString();
}

public class RewaredAdControl
{
    public string getRewardedAdsInfo() => SDKControl.answer?["rewarded"]?.ToJsonString() ?? "";
}

public class InterstitialAdControl
{
    public event EventHandler<AdListenerEventAgr> AdLoaded;
    public event EventHandler<AdListenerEventAgr> AdError;

    public void setAdListener() { }

    // Answers on a later frame: loaded when the answer says that ads fill, else an error.
    public void loadAds(string placement)
    {
        var fill = SDKControl.answer?["fill"]?.GetValue<bool>() == true;
        Engine.later.Add(() => (fill ? AdLoaded : AdError)?.Invoke(this, new AdListenerEventAgr()));
    }

    public void showAds(string placement) => Console.WriteLine("[ad SDK] interstitial shown: " + placement);
}

public class AdListenerEventAgr : EventArgs { }

public class RewardedInfor
{
    public string default_type, main_type, main_id, default_id;
}

public class MoreAppObject
{
    public string icon, name, id, package_name, url;
}
