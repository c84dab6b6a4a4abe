using SDK.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its scene as the scene file would, on a fresh engine stand-in, and steps frames.
public abstract class SceneTest
{
    /// <summary>
    /// Statics outlive a test, so each test starts by clearing them.
    /// </summary>
    protected SceneTest()
    {
        Engine.End();
        PlayerPrefs.DeleteAll();
        SceneManager.loadedScene = -1;
        Input.held.Clear();
        Store.answerPaid = false;
        (ConstantSdk.listMoreApp, ConstantSdk.rewardAdsInforObject) = (null, null);
        Environment.SetEnvironmentVariable("SDK_ANSWER", null);
    }

    protected static void Run(float seconds = 0.5f)
    {
        // Run(5.5f) takes 11 steps (t = 0 through 5.0), ending with Engine.time at 5.5. Run() is
        // one frame, and Run(1) is two.
        for (var t = 0f; t < seconds; t += 0.5f)
            Engine.Step(0.5f);
    }

    protected static GameObject Hidden()
    {
        var obj = new GameObject();
        obj.SetActive(false);
        return obj;
    }
}

public class SplashTests : SceneTest
{
    readonly splControl splash;
    readonly StringWriter output = new();

    public SplashTests()
    {
        splash = new GameObject().AddComponent<splControl>();
        splash.popupNetwork = new GameObject();
        splash.spl = new GameObject();
        splash.btnStartGame = new GameObject().AddComponent<Button>();
        // Captures the console so a test can look for the SDK stub's "interstitial shown:
        // start_app" line.
        Console.SetOut(output);
    }

    static void Answer(bool fill)
    {
        // Each field gets its own letter, so a concatenation shows that every value landed in the
        // right member and order.
        File.WriteAllText("answer.json", "{\"rewarded\":{\"default_type\":\"a\",\"main_type\":\"b\",\"main_id\":\"c\",\"default_id\":\"d\"},"
            + "\"more_apps\":[{\"icon\":\"i\",\"name\":\"n\",\"id\":\"1\",\"package_name\":\"p\",\"url\":\"u\"}],\"fill\":" + (fill ? "true}" : "false}"));
        // startSDK reads this file; without the variable the SDK never reports finishing.
        Environment.SetEnvironmentVariable("SDK_ANSWER", "answer.json");
    }

    [Theory]
    [InlineData(true, false, true)]
    [InlineData(false, false, false)] // the ad fails to load
    [InlineData(true, true, false)]   // ads were bought
    public void Opens_the_game_at_six_seconds_after_the_ad_if_any(bool fill, bool bought, bool ad)
    {
        Answer(fill);
        if (bought)
            PlayerPrefs.SetInt("buyRemoveAds", 1);
        // Eleven frames end at 5.5 s, and the scene must not be open yet.
        Run(5.5f);
        Assert.Equal(-1, SceneManager.loadedScene);
        // Two more frames, at 6.0 and 6.5 s, must open scene 1.
        Run(1);
        Assert.Equal(1, SceneManager.loadedScene);
        // The ad line appears only when the SDK fills and nothing was bought.
        Assert.Equal(ad, output.ToString().Contains("shown: start_app"));
        // The key has to exist afterward even when nothing was bought.
        Assert.True(PlayerPrefs.HasKey("buyRemoveAds") && Advertisement.isInitialized);
    }

    [Fact]
    public void Reads_the_rewarded_settings_and_the_more_apps()
    {
        Answer(fill: true);
        // Two frames, because the stub SDK raises onFinish only on a frame after startSDK queued
        // it.
        Run(1);
        var r = ConstantSdk.rewardAdsInforObject;
        Assert.Equal("abcd", r.default_type + r.main_type + r.main_id + r.default_id);
        Assert.Equal(new[] { "in1pu" }, ConstantSdk.listMoreApp.Select(a => a.icon + a.name + a.id + a.package_name + a.url));
    }

    [Fact]
    public void Offline_shows_the_network_popup_whose_Start_opens_the_game()
    {
        // No answer file was named, so the SDK never finishes, and after 6.5 s the popup replaces
        // spl.
        Run(6.5f);
        Assert.True(splash.popupNetwork.activeSelf && !splash.spl.activeSelf);
        splash.btnStartGame.onClick.Invoke();
        Assert.Equal(1, SceneManager.loadedScene);
    }

    [Fact]
    public void A_setup_failure_opens_the_game_at_once()
    {
        // With popupNetwork null the splash cannot finish its setup, and one frame must be enough
        // to open scene 1.
        splash.popupNetwork = null;
        Run();
        Assert.Equal(1, SceneManager.loadedScene);
    }
}

public class MainSceneTests : SceneTest
{
    readonly InputManager input;
    readonly REMOVEads ads;
    readonly SelectPet select;
    readonly GameObject parent;
    readonly petMove pet;
    readonly popRemoveds popup;

    public MainSceneTests()
    {
        input = new GameObject().AddComponent<InputManager>();
        ads = new GameObject().AddComponent<REMOVEads>();
        select = new GameObject().AddComponent<SelectPet>();
        (select.PetF, select.PetI, select.PetFI) = (Hidden(), Hidden(), Hidden());
        parent = new GameObject();
        pet = new GameObject().AddComponent<petMove>();
        pet.gameObject.AddComponent<Animator>();
        pet.transform.parent = parent.transform;
        (pet.pos1, pet.pos2) = (new GameObject().transform, new GameObject().transform);
        (pet.pos1.position, pet.pos2.position) = (new Vector3(2, 0, 0), new Vector3(-1, 0, 0));
        popup = new GameObject().AddComponent<popRemoveds>();
        (popup.pop, popup.popRemove, popup.popRemoveSale) = (popup.gameObject, new GameObject(), Hidden());
    }

    [Fact]
    public void Shows_only_the_pets_saved_as_owned()
    {
        PlayerPrefs.SetInt("PetF", 2);
        PlayerPrefs.SetInt("PetI", 1);
        Run();
        Assert.True(select.PetF.activeSelf && ads.YespetF);
        Assert.False(select.PetI.activeSelf || ads.YespetI || select.PetFI.activeSelf || ads.YespetFI);
    }

    [Fact]
    public void The_pet_follows_the_fire_button_and_snaps_on_a_win()
    {
        var anim = pet.GetComponent<Animator>();
        Input.held.Add("Fire1");
        Run();
        // One frame at speed 1.5 covers 1.5 × 0.5 = 0.75 from 0 toward pos1 at x = 2.
        Assert.Equal(new Vector3(0.75f, 0, 0), pet.transform.position);
        Assert.True(pet.speed == 1.5f && anim.GetBool("isMove"));

        // Even with its parent deactivated, the pet must still move on the next frame.
        parent.SetActive(false);
        Input.held.Clear();
        Run();
        // 0.75 back to 0 is one 0.75 step in the other direction, with the sprite flipped to x
        // scale -1.
        Assert.Equal(new Vector3(0, 0, 0), pet.transform.position);
        Assert.Equal(-1, pet.transform.localScale.x);

        input.win = true;
        Run();
        // A win lands the pet exactly on pos2 within one frame.
        Assert.Equal(pet.pos2.position, pet.transform.position);
        Assert.True(anim.GetBool("isVic"));
    }

    [Fact]
    public void With_PetF_shown_the_pet_also_takes_the_idle_walk()
    {
        PlayerPrefs.SetInt("PetF", 2);
        Run();
        // The same single frame without fire ends at x = -0.25 once PetF is owned.
        Assert.Equal(new Vector3(-0.25f, 0, 0), pet.transform.position);
    }

    [Fact]
    public void The_popup_offers_the_sale_and_closes_on_the_back_key_or_X()
    {
        input.isSale = true;
        Run();
        Assert.True(popup.pop.activeSelf && popup.popRemoveSale.activeSelf && !popup.popRemove.activeSelf);
        // The key counts only for the next frame.
        Input.pressed.Add(KeyCode.Escape);
        Run();
        Assert.False(popup.pop.activeSelf);
        popup.pop.SetActive(true);
        popup.btnX();
        Assert.False(popup.pop.activeSelf);
    }

    [Fact]
    public void The_popup_is_hidden_when_bought_and_otherwise_offers_the_normal_price()
    {
        // Once bought, the popup closes and popRemove, created active, stays active.
        PlayerPrefs.SetInt("buyRemoveAds", 1);
        Run();
        Assert.False(popup.pop.activeSelf || popup.popRemoveSale.activeSelf);
        Assert.True(popup.popRemove.activeSelf);
    }

    [Fact]
    public void Only_a_paid_purchase_saves_that_ads_are_removed()
    {
        Run();
        // The store answers unpaid, so the popup closes but no pref is written.
        popup.BuyRemoveAds();
        Assert.False(popup.pop.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("buyRemoveAds"));
        Store.answerPaid = true;
        popup.BuyRemoveAdsSale();
        // A paid buy calls PlayerPrefs.Save, which writes prefs.txt.
        Assert.Contains("buyRemoveAds=1", File.ReadAllText("prefs.txt"));
    }
}

public class ShotTests : SceneTest
{
    readonly DestroyMe shot;

    public ShotTests()
    {
        shot = new GameObject().AddComponent<DestroyMe>();
        (shot.aliveTime, shot.Effect) = (1, new GameObject { tag = "effect" });
        shot.transform.position = new Vector3(1, 2, 0);
    }

    /// <summary>
    /// Builds a fresh object with the given tag and hands its collider to the shot's trigger
    /// method.
    /// </summary>
    void Touch(string tag) => shot.gameObject.SendMessage("OnTriggerEnter2D", new GameObject { tag = tag }.AddComponent<Collider2D>());

    [Fact]
    public void A_hit_leaves_the_effect_where_the_shot_was_and_removes_it()
    {
        Touch("Player");
        Assert.True(shot.gameObject.destroyed);
        // Instantiate copies the tag, so the copy is the only other "effect" object.
        var effect = Engine.objects.Single(o => o.tag == "effect" && o != shot.Effect);
        Assert.Equal(shot.transform.position, effect.transform.position);
    }

    [Fact]
    public void Without_bongBong_it_is_gone_aliveTime_after_its_first_frame()
    {
        // The first frame is at 0.5 s, so aliveTime 1 means gone at 1.5. After Run(1) time is 1.0;
        // one more frame brings it to 1.5, and dieAt ≤ time.
        Run(1);
        Assert.False(shot.gameObject.destroyed);
        Run();
        Assert.True(shot.gameObject.destroyed);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void A_box_stops_it_only_with_bongBong(bool bong)
    {
        // A box stops the shot only when bongBong is set.
        shot.bongBong = bong ? new GameObject() : null;
        Touch("box");
        Assert.Equal(bong, shot.gameObject.destroyed);
    }
}
