using UnityEngine.StandIn;

/// <summary>
/// The start: registers the scenes in build order and plays them on the console player, from the
/// loading scene or from the scene named on the command line, as the editor plays the open scene.
/// </summary>
public static class Program
{
    public static void RegisterScenes()
    {
        Engine.RegisterScene("Loading", LoadingScene.Create);
        Engine.RegisterScene("MainMenu", MainMenuScene.Create);
        Engine.RegisterScene("GamePlay", GamePlayScene.Create);
        Engine.RegisterScene("TouchDemo", TouchDemoScene.Create);
        // Mission2 and Mission3 hold only art, which is not rebuilt: blank placeholders.
        Engine.RegisterScene("Mission2", () => { });
        Engine.RegisterScene("Mission3", () => { });
    }

    public static void Main(string[] args)
    {
        RegisterScenes();
        ConsolePlayer.Run(args.Length > 0 ? args[0] : null, System.Console.In);
    }
}
