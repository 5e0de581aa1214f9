/// <summary>
/// The game's settings for the store, sign-in and support mail.
/// </summary>
public class AppEventHandlerData {

	public static readonly AppEventHandlerData Instance = new AppEventHandlerData();

	public string LeaderboardId = "leaderboard.distance";
	public string GameName = "Plane Game";
	public string BundleVersion = "1.0";
}
