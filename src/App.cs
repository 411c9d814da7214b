/*
 * Holds the game state as static fields shared by every script: settings, the current session,
 * level and car progress, achievements, ad pacing, Google account info and play statistics. The
 * per-level arrays have 15 slots, matching allStars and the 15 values in prizeMoneyForLevel and
 * starsForLevel. returnDefault puts progress and session values back to their new-game state but
 * leaves the constant tables and several counters as they are.
 */
using System;

[Serializable]

public class App {

	public static bool UseTouchInput = true;

	//SETTINGS
	public static string language="English";
	public static bool musicOn=true;
	public static bool soundOn=true;
	public static string quality="low";
	public static bool GoogleAutoLogIn = true;
	
	public static int RES_w_default=0;
	public static int RES_h_default=0;
	
	//GAME SESSION
	public static int selectedLevel = 1;
	public static string selectedLevelName="Autumn1";
	/// <summary>
	/// 100 is the starting car number, paired with the ClosedCar name, whose info text is the buy
	/// prompt and whose stats are all zero.
	/// </summary>
	public static int selectedCar=100;
	public static string selectedCarName="ClosedCar";
	public static int ownedMoney=150;
	public static int levelMoneyPrize=0;
	public static int collectedCoins=0;
	public static float starTimeBonusMultiplier=.65f;
	
	//RECORDS
	public static int ownedStars=0;
	public static int allStars=15;
	public static int completedLevels=0;
	
	
	//LEVEL DATA
	public static int[] needStarsForCup = {0,3,7};
	/// <summary>
	/// Fifteen prize values, one for each slot in the 15-element level progress arrays below.
	/// </summary>
	public static int[] prizeMoneyForLevel ={25, 35, 30, 45, 25, 25, 45, 35, 45, 40, 45, 45, 40, 50, 45};
	public static int[] starsForLevel ={1,1,1,1,1,1,1,1,1,1,1,1,1,1,1};
	/// <summary>
	/// returnDefault clears these arrays by looping over each one's own Length, so resizing an
	/// array needs no change there.
	/// </summary>
	public static bool[] completedLevel = new bool[15];
	public static bool[] gotStarForLevel= new bool[15];
	public static int[] localLevelRecord= new int [15];//in seconds
	
	//CARS DATA
	public static bool[] ownedCars =new bool[13];
	/// <summary>
	/// These two tables run in parallel, so one position gives a car's star and money requirement;
	/// for example, position 2 needs 2 stars and 160 money.
	/// </summary>
	public static int[] needStarsForCar ={0,0,2,4,6,8,10,14};
	public static int[] needMoneyForCar={150,130, 160, 230, 260, 300, 340, 600};
	//ClosedCar
	public static int[] statCarClosedCar={0,0,0,0};
	//Chinook150x
	public static int[] statCarChinook150x={1,2,3,3};
	//HursterTT
	public static int[] statCarHursterTT={3,1,1,3};
	//ShayenSport95
	public static int[] statCarShayenSport95={2,3,3,2};
	//SkyriderSX
	public static int[] statCarSkyriderSX={4,2,2,3};//Speed, Stability Jump, Durability (1-5)
	//WingLander2200
	public static int[] statCarWingLander2200={2,4,4,3};
	//SandRaider250x
	public static int[] statCarSandRaider250x={4,3,3,3};
	//HillRiserST
	public static int[] statCarHillRiserST={3,4,4,3};
	//BullRunnerSL
	public static int[] statCarBullRunnerSL={4,5,4,4};
	
	//CAR INFO TEXT
	public static string infoCarClosedCar = "Buy a car";
	public static string infoCarChinook150x = "Rusty pick-up. Has some engine problems, but it is good for its price tag.";
	public static string infoCarHursterTT = "Though looks rusty and broken, it is good for fast racing.";
	public static string infoCarShayenSport95 = "Balanced version between speed and power. It is a save option for an amature racer.";
	public static string infoCarWingLander2200 = "Trial classic. Will do it's job good in almost every track you take.";
	public static string infoCarSkyriderSX = "Taste of speed. Good car for good trial records!";
	public static string infoCarSandRaider250x = "Fast, mad, immortal pickup, made for fast racing.";
	public static string infoCarHillRiserST = "Conquer the highest peaks like it's nothing. Period.";
	public static string infoCarBullRunnerSL = "Tame Hill Monster. Control the Beast!";
	
	//ACHIVEMENTS
	public static bool Achiv_buyFirstCar=false;
	public static bool Achiv_completeAutumnCup=false;
	public static bool Achiv_completeDesertCup=false;
	public static bool Achiv_completeWinterCup=false;
	public static bool Achiv_completeStarAutumnCup=false;
	public static bool Achiv_completeStarDesertCup=false;
	public static bool Achiv_completeStarWinterCup=false;
	public static bool Achiv_earnMoney=false;
	public static bool Achiv_getCars=false;
	public static bool Achiv_champion=false;
	public static bool Achiv_champion_cupShowed = false;
	
	//ADS
	public static bool ADSEnable = true;
	public static int adsReward = 30;
	public static int adsRewardMultiplier = 2;
	/// <summary>
	/// Cooldown length in seconds. ADStimer counts adsCulldownTimer_curr down and sets it back to
	/// this value once it reaches zero.
	/// </summary>
	public static float adsCulldownTimer = 180.0f;
	public static float adsCulldownTimer_curr = 0.0f;
	/// <summary>
	/// ADStimer clears this flag when the cooldown runs out.
	/// </summary>
	public static bool adsGarageShown = false;
	
	/// <summary>
	/// Both start at 2. returnDefault resets only the counter.
	/// </summary>
	public static int racesToAdsEx=2;
	public static int racesToAdsCounter=2;
	
	
	
	//GOOGLE NICK
	
	public static bool googlePlusSynched = false;
	/// <summary>
	/// GPG.LogIn fills these in after a successful sign-in. They stay empty until then.
	/// </summary>
	public static string googleUserName=string.Empty;
	public static string googleUserID=string.Empty;
	
	//MONETIZATION
	
	public static bool openAllMONETIZATION=false;
	public static int totalCoinsEarnedS=150;
	public static int totalIngameTimeS=0;
	public static int racesFinishedS=0;
	/// <summary>
	/// Barrel1 raises this by one on the first hit of each barrel.
	/// </summary>
	public static int barrelKicked=0;
	
	/// <summary>
	/// Restores new-game values for settings, session, records, level and car flags, achievements
	/// and the race-ad counter. It leaves the constant tables, allStars, starTimeBonusMultiplier,
	/// the ad timer and flags, the Google fields, UseTouchInput and the statistics counters
	/// untouched.
	/// </summary>
	public static void returnDefault()
	{
	
		//SETTINGS
		language="English";
		musicOn=true;
		soundOn=true;
		quality="low";
		GoogleAutoLogIn = true;
	
		RES_w_default=0;
		RES_h_default=0;
	
	//GAME SESSION
		selectedLevel = 1;
		selectedLevelName="Autumn1";
		selectedCar=100;
		selectedCarName="ClosedCar";
		ownedMoney=150;
		levelMoneyPrize=0;
		collectedCoins=0;
	
	//RECORDS
		ownedStars=0;
		completedLevels=0;
	
	
	//LEVEL DATA
		for(int i=0; i < completedLevel.Length; i++){ completedLevel[i] = false; }
		for(int i=0; i < gotStarForLevel.Length; i++){ gotStarForLevel[i] = false; }
		for(int i=0; i < ownedCars.Length; i++){ ownedCars[i]=false; }
		
		for(int i=0; i < localLevelRecord.Length; i++){ localLevelRecord[i] = 0; }
	
	//ACHIVEMENTS
		racesToAdsCounter=2;
		Achiv_buyFirstCar=false;
		Achiv_completeAutumnCup=false;
		Achiv_completeDesertCup=false;
		Achiv_completeWinterCup=false;
		Achiv_completeStarAutumnCup=false;
		Achiv_completeStarDesertCup=false;
		Achiv_completeStarWinterCup=false;
		Achiv_earnMoney=false;
		Achiv_getCars=false;
		Achiv_champion=false;
		Achiv_champion_cupShowed = false;
		
	}

	

}
