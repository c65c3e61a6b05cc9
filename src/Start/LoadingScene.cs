/*
 * Builds the first scene: a loading canvas whose InitialSceneLoading names MainMenu as the next
 * scene, plus the objects for dialogues, ads, game services, sound and in-app purchases. Two small
 * helpers make an empty fill bar and a named AudioSource child. The dialogue manager receives two
 * built objects, a dialogue box and a loading screen.
 */
using AdsManagerManual;
using DialogueManagerManual;
using DialogueManagerManual.Dialogues;
using DialogueManagerManual.Loading;
using InAppManagerManual;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The first scene, "Loading": the loader with its bar, and the objects kept across scenes (dialogues,
/// ads, game services, sound, in-app purchases).
/// </summary>
static class LoadingScene
{
    public static void Create()
    {
        GameObject loading = Ui("Loading", null);
        // pecentage and loadingBar are filled by the same Bar helper the loading-screen object
        // uses.
        Add<InitialSceneLoading>(loading, "sceneName", "MainMenu", "pecentage", Text("Percentage", loading), "loadingBar", Bar("LoadingBar", loading));

        Add<DialogueManager>(Obj("DialogueManager"), "dialogueBoxPrefab", DialogueBoxPrefab(), "loadingPrefab", LoadingPrefab());
        Add<AdsManager>(Obj("AdsManager"), "admobAppId", "admob-app", "bannerID", "admob-banner", "interstitialID", "admob-interstitial",
            "rewardedVideoID", "admob-rewarded", "unityAdsID", "unity-ads-game", "appID", "chartboost-app", "appSignature", "chartboost-signature");
        // Loads the recorder from Resources, so an asset at the path GPGSDataRecorder must exist
        // there.
        Add<GPGSHandler>(Obj("GPGSHandler"), "gpgsDataRecorder", Resources.Load<GPGSDataRecorder>("GPGSDataRecorder"));
        GameObject sound = Obj("SoundController");
        // Background music loops; the click source does not.
        Add<SoundController>(sound, "bgMusicSource", Source("BackgroundMusic", sound, true), "buttonClickSource", Source("ButtonClick", sound, false),
            "buttonClickClip", Asset<AudioClip>("ButtonClick"), "achievementClip", Asset<AudioClip>("Achievement"));
        // Uses the same StoreData asset path as the gameplay and main menu scenes.
        Add<InAppManager>(Obj("InAppManager"), "storeScriptable", Resources.Load<StoreScriptable>("StoreData"));
    }

    static Image Bar(string name, GameObject parent)
    {
        Image bar = Image(name, parent);
        // Starts empty, at a fill of 0.
        bar.fillAmount = 0;
        return bar;
    }

    static AudioSource Source(string name, GameObject parent, bool loop)
    {
        AudioSource source = Obj(name, parent).AddComponent<AudioSource>();
        source.loop = loop;
        return source;
    }

    static GameObject DialogueBoxPrefab()
    {
        GameObject box = Engine.Prefab("DialogueBox");
        // Adding a RectTransform replaces the plain Transform, so the box can be laid out as UI.
        box.AddComponent<RectTransform>();
        box.AddComponent<Image>();
        Add<DialogueBox>(box, "titleTxt", Text("Title", box), "descTxt", Text("Description", box), "acceptBtn", Button("AcceptButton", box, "OK"));
        return box;
    }

    static GameObject LoadingPrefab()
    {
        GameObject screen = Engine.Prefab("LoadingScreen");
        screen.AddComponent<RectTransform>();
        screen.AddComponent<Image>();
        Add<LoadingScreen>(screen, "pecentage", Text("LoadingPercentage", screen), "loadingBar", Bar("LoadingScreenBar", screen));
        return screen;
    }
}
