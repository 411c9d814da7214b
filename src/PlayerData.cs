/*
 * A serializable snapshot of the game's static settings, progress, ad state, achievements and
 * counters held in App. SaveAndLoad calls UpdateVarsFromApp just before serializing this object to
 * the save file, and SaveVarsToApp right after deserializing it. So the two methods must name the
 * same fields for a value to survive a save and load round trip.
 */
using UnityEngine;

/// <summary>
/// Marks the class so BinaryFormatter, as used by SaveAndLoad, can write and read its fields.
/// </summary>
[System.Serializable]
public class PlayerData
{
	public static PlayerData current;

	//settings
	public string language;
	public bool musicOn;
	public bool soundOn;
	public string quality;
	public bool GoogleAutoLogIn;

	//stats
	public int selectedLevel;
	public string selectedLevelName;
	public int selectedCar;
	public string selectedCarName;
	public int ownedMoney;
	public int ownedStars;
	public int allStars;
	public int completedLevels;
	/// <summary>
	/// Starting as empty arrays means a new instance never holds null arrays until
	/// UpdateVarsFromApp replaces them with whatever App holds.
	/// </summary>
	public bool[] completedLevel = new bool[0]; //all levels related, array is to compare and ui nodes group in location screen
	public bool[] gotStarForLevel = new bool[0];
	public int[] localLevelRecord = new int[0];
	public bool[] ownedCars = new bool[0];
	//ads
	public bool ADSEnable;
	public bool adsGarageShown;
	public int racesToAdsCounter;
	public bool openAllMONETIZATION;
	//achivments
	public bool Achiv_buyFirstCar;
	public bool Achiv_completeAutumnCup; //autumn cup levels
	public bool Achiv_completeDesertCup; //desert cup levels
	public bool Achiv_completeWinterCup; //winter cup levels
	public bool Achiv_completeStarAutumnCup; //autumn stars cup levels
	public bool Achiv_completeStarDesertCup; //desert stars cup levels
	public bool Achiv_completeStarWinterCup; //winter stars cup levels
	public bool Achiv_earnMoney; //earn first dollar
	public bool Achiv_getCars; //get all cars
	public bool Achiv_champion; //complete all cups
	public bool Achiv_champion_cupShowed;

	public int totalCoinsEarnedS;
	public int totalIngameTimeS;
	public int racesFinishedS;
	public int barrelKicked;


	//uploading data from current game
	public void UpdateVarsFromApp()
	{
		// Each field takes the current value from the matching static member of App, so the
		// snapshot reflects the game at the moment of saving.
		language = App.language;
		musicOn = App.musicOn;
		soundOn = App.soundOn;
		quality = App.quality;
		GoogleAutoLogIn = App.GoogleAutoLogIn;
		selectedCar = App.selectedCar;
		selectedCarName = App.selectedCarName;
		ownedMoney = App.ownedMoney;
		ownedStars = App.ownedStars;
		allStars = App.allStars;
		completedLevels = App.completedLevels;
		// Arrays are reference types, so this shares the very array with App rather than copying
		// it. Any change App makes to an element before serialization ends up in the saved file.
		completedLevel = App.completedLevel;
		gotStarForLevel = App.gotStarForLevel;
		localLevelRecord = App.localLevelRecord;
		ownedCars = App.ownedCars;
		ADSEnable = App.ADSEnable;
		adsGarageShown = App.adsGarageShown;
		racesToAdsCounter = App.racesToAdsCounter;
		openAllMONETIZATION = App.openAllMONETIZATION;
		Achiv_buyFirstCar = App.Achiv_buyFirstCar;
		Achiv_completeAutumnCup = App.Achiv_completeAutumnCup;
		Achiv_completeDesertCup = App.Achiv_completeDesertCup;
		Achiv_completeWinterCup = App.Achiv_completeWinterCup;
		Achiv_completeStarAutumnCup = App.Achiv_completeStarAutumnCup;
		Achiv_completeStarDesertCup = App.Achiv_completeStarDesertCup;
		Achiv_completeStarWinterCup = App.Achiv_completeStarWinterCup;
		Achiv_earnMoney= App.Achiv_earnMoney;
		Achiv_getCars= App.Achiv_getCars;
		Achiv_champion = App.Achiv_champion;
		Achiv_champion_cupShowed = App.Achiv_champion_cupShowed;

		// These counters are plain ints copied by value, so later changes in App do not reach this
		// snapshot until UpdateVarsFromApp runs again.
		totalCoinsEarnedS = App.totalCoinsEarnedS;
		totalIngameTimeS = App.totalIngameTimeS;
		racesFinishedS = App.racesFinishedS;
		barrelKicked= App.barrelKicked;
	}

	//uploading saved data from serializator to current game
	public void SaveVarsToApp()
	{
		// The reverse of UpdateVarsFromApp. It pushes every loaded value back into App's static
		// members, so the game runs on the restored state.
		App.language = language;
		App.musicOn = musicOn;
		App.soundOn = soundOn;
		App.quality = quality;
		App.GoogleAutoLogIn = GoogleAutoLogIn;
		App.selectedCar = selectedCar;
		App.selectedCarName = selectedCarName;
		App.ownedMoney = ownedMoney;
		App.ownedStars = ownedStars;
		App.allStars = allStars;
		App.completedLevels = completedLevels;
		// After a load, App takes the deserialized array objects themselves, so the lengths come
		// from the save file, not from any current level count.
		App.completedLevel = completedLevel;
		App.gotStarForLevel = gotStarForLevel;
		App.localLevelRecord = localLevelRecord;
		App.ownedCars= ownedCars;
		App.Achiv_buyFirstCar = Achiv_buyFirstCar;
		App.ADSEnable = ADSEnable;
		App.adsGarageShown = adsGarageShown;
		App.racesToAdsCounter = racesToAdsCounter;
		App.openAllMONETIZATION = openAllMONETIZATION;
		App.Achiv_buyFirstCar = Achiv_buyFirstCar;
		App.Achiv_completeAutumnCup = Achiv_completeAutumnCup;
		App.Achiv_completeDesertCup = Achiv_completeDesertCup;
		App.Achiv_completeWinterCup = Achiv_completeWinterCup;
		App.Achiv_completeStarAutumnCup = Achiv_completeStarAutumnCup;
		App.Achiv_completeStarDesertCup = Achiv_completeStarDesertCup;
		App.Achiv_completeStarWinterCup = Achiv_completeStarWinterCup;
		App.Achiv_earnMoney= Achiv_earnMoney;
		App.Achiv_getCars= Achiv_getCars;
		App.Achiv_champion = Achiv_champion;
		App.Achiv_champion_cupShowed = Achiv_champion_cupShowed;

		App.totalCoinsEarnedS = totalCoinsEarnedS;
		App.totalIngameTimeS = totalIngameTimeS;
		App.racesFinishedS = racesFinishedS;
		App.barrelKicked = barrelKicked;
	}

}
