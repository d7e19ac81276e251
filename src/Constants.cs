/// <summary>
/// The PlayerPrefs keys, each its own name, and the static state that the scenes' scripts share
/// during a run.
/// </summary>
public static class Constants
{
	public const string car0 = "car0";
	public const string car1 = "car1";
	public const string car2 = "car2";
	public const string car3 = "car3";
	public const string car4 = "car4";
	public const string totalWinTroffy = "totalWinTroffy";
	public const string totalCoins = "totalCoins";
	public const string totalBottles = "totalBottles";
	public const string env1bestScore = "env1bestScore";
	public const string env2bestScore = "env2bestScore";
	public const string env3bestScore = "env3bestScore";
	public const string env2Unlock = "env2Unlock";
	public const string env3Unlock = "env3Unlock";
	public const string Achievement1 = "Achievement1";
	public const string Achievement2 = "Achievement2";
	public const string Achievement3 = "Achievement3";
	public const string Achievement4 = "Achievement4";
	public const string Achievement5 = "Achievement5";
	public const string Achievement6 = "Achievement6";
	public const string Achievement7 = "Achievement7";
	public const string Achievement8 = "Achievement8";
	public const string Achievement9 = "Achievement9";
	public const string Achievement10 = "Achievement10";
	public const string selectedControlls = "selectedControlls";

	public static bool pointerDown, gameOver, petrolFinish, racePressed;
	public static int selectedCar, selectedEnv, totalFuelBottles;
	public static float distance, playerHealth;
	// The starting fuel; below 100, so that AddPetrol lets a pickup add fuel.
	public static float petrolMaxValue = 50;
}
