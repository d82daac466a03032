/// <summary>
/// This build's settings: its channel, platform, version and the addresses of its resource and
/// data servers. One instance, made on first use.
/// </summary>
public class GameConfig
{
    private static GameConfig instance;

    public static GameConfig Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameConfig();
            }
            return instance;
        }
    }

    public string gameChannel = GameChannel.Inner.ToString();
    public string channelCategory = "0";
    public GamePlatform gamePlatform = GamePlatform.Default;
    public string gameVersion = "1.0.0";
    public string appID = "0";
    public bool isAppStore = false;
    public bool needControlLogo = false;
    public string dataURL = string.Empty;
    public string resourceURL = string.Empty;
    public string logoURL = string.Empty;
}
