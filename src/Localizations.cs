/*
 * Maps fixed lookup keys to display text in the language held by App.language, and lets Unity UI
 * Text components fill themselves from such a key. getTranslation first switches on the key, then
 * tests App.language against the literals "English" and "Russian" in that order and returns the
 * first match. A key that matches no case, or a matched key under any other language value, falls
 * through to an empty string. LocalizeItem stores one key per Text component and writes the lookup
 * result into that Text once in Start and again on each call to refresh. Labels therefore change
 * language only when refresh runs after App.language is updated.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Localization text, selectable between English and Russian 
/// </summary>
public class Localizations {

	/// <summary>
	/// The constructor does nothing; all translation goes through the static getTranslation, so no
	/// instance is ever needed to look up text.
	/// </summary>
	public Localizations () {
	
	}
	
	/// <summary>
	/// Returns the text for _str in the current App.language. Keys are matched exactly, case and
	/// spacing included, so "Play" finds nothing while "PLAY" does. For example, with App.language
	/// set to "Russian", getTranslation("EXIT") fails the English test, passes the Russian one and
	/// returns "ВЫХОД".
	/// </summary>
	public static string getTranslation (string _str) {
	
	// A null _str matches no case label, so it skips the whole switch and reaches the empty-string
	// return at the end instead of throwing.
	switch (_str) {
		
			// Keys need not equal the English output: the English text adds quotes around the game
			// title that the key does not have.
			case "I Set New Record In Hill Riders Off-road!":
				if (App.language ==  ("English"))
					return "I Set New Record In 'Hill Riders Off-road!'";
				if (App.language == ("Russian"))
					return "Я установил новый рекорд в игре 'Покорители скал. Внедорожники!'";
				// Reached only when App.language is neither of the two names; break leaves the
				// switch and the method returns string.Empty. Every case below ends the same way.
				break;
		// Callers pass "SHARE YOUR SCORE" but English players see "SHARE WITH FRIENDS", so trace a
		// label by its key, not by the text shown on screen.
		case "SHARE YOUR SCORE": 
				if (App.language ==  ("English"))
					return "SHARE WITH FRIENDS";
				if (App.language == ("Russian"))
					return "ПОДЕЛИТЬСЯ";
				break;
			case "LOADING": 
				if (App.language ==  ("English"))
					return "LOADING";
				if (App.language == ("Russian"))
					return "ЗАГРУЗКА";
				break;
			case "PLAY": 
				if (App.language ==  ("English"))
					return "PLAY";
				if (App.language == ("Russian"))
					return "НАЧАТЬ ИГРУ";
				break;
			case "OPTIONS": 
				if (App.language ==  ("English"))
					return "OPTIONS";
				if (App.language == ("Russian"))
					return "НАСТРОЙКИ";
				break;
			case "EXIT": 
				if (App.language ==  ("English"))
					return "EXIT";
				if (App.language == ("Russian"))
					return "ВЫХОД";
				break;
			case "SOUND OPTIONS": 
				if (App.language ==  ("English"))
					return "SOUND OPTIONS";
				if (App.language == ("Russian"))
					return "НАСТРОЙКИ ЗВУКА";
				break;
			case "MUSIC": 
				if (App.language ==  ("English"))
					return "MUSIC";
				if (App.language == ("Russian"))
					return "МУЗЫКА";
				break;

			case "SOUND": 
				if (App.language ==  ("English"))
					return "SOUND";
				if (App.language == ("Russian"))
					return "ЗВУКИ";
				break;
		
			case "GRAPHICS OPTIONS": 
				if (App.language ==  ("English"))
					return "GRAPHICS OPTIONS";
				if (App.language == ("Russian"))
					return "НАСТРОЙКИ ГРАФИКИ";
				break;

			case "NORMAL": 
				if (App.language ==  ("English"))
					return "NORMAL";
				if (App.language == ("Russian"))
					return "СРЕДНИЕ";
				break;

			case "HIGH": 
				if (App.language ==  ("English"))
					return "HIGH";
				if (App.language == ("Russian"))
					return "ВЫСОКИЕ";
				break;

			// Both languages return identical text here, so a change to one branch alone makes the
			// two languages show different labels.
			case "GOOGLE PLAY GAMES": 
				if (App.language ==  ("English"))
					return "GOOGLE PLAY GAMES";
				if (App.language == ("Russian"))
					return "GOOGLE PLAY GAMES";
				break;

			case "AUTO LOG IN": 
				if (App.language ==  ("English"))
					return "AUTO LOG IN";
				if (App.language == ("Russian"))
					return "ВХОДИТЬ АВТОМАТИЧЕСКИ";
				break;

			case "ON": 
				if (App.language ==  ("English"))
					return "ON";
				if (App.language == ("Russian"))
					return "ВКЛ.";
				break;
		
			case "OFF": 
				if (App.language ==  ("English"))
					return "OFF";
				if (App.language == ("Russian"))
					return "ВЫКЛ.";
				break;

			case "CLEAR SAVE DATA": 
				if (App.language ==  ("English"))
					return "CLEAR SAVE DATA";
				if (App.language == ("Russian"))
					return "УДАЛИТЬ СОХРАНЕНИЯ";
				break;
	
			case "CHOOSE YOUR LANGUAGE": 
				if (App.language ==  ("English"))
					return "CHOOSE YOUR LANGUAGE";
				if (App.language == ("Russian"))
					return "ВЫБЕРИТЕ ЯЗЫК";
				break;

			// Language names come back in their own language whatever App.language holds, so the
			// language picker reads the same in both modes; the English branch of "RUSSIAN"
			// returns Cyrillic text.
			case "ENGLISH": 
				if (App.language ==  ("English"))
					return "ENGLISH";
				if (App.language == ("Russian"))
					return "ENGLISH";
				break;	
			case "RUSSIAN": 
				if (App.language ==  ("English"))
					return "РУССКИЙ";
				if (App.language == ("Russian"))
					return "РУССКИЙ";
				break;
			// The \n escapes split this prompt across two lines in a UI Text, and the break falls
			// at a different point in each language.
			case "CLEAR SAVE DATA ATTENTION": 
				if (App.language ==  ("English"))
					return "THIS ACTION WILL CLEAR ALL SAVE DATA \n ARE YOU SURE ?";
				if (App.language == ("Russian"))
					return "ЭТО ДЕЙСТВИЕ ПРИВЕДЁТ К УДАЛЕНИЮ \n ИГРОВОГО ПРОГРЕССА. ПРОДОЛЖИТЬ?";
				break;
	
			case "SELECT A SERIES": 
				if (App.language ==  ("English"))
					return "SELECT A SERIES";
				if (App.language == ("Russian"))
					return "ВЫБЕРИ ЧЕМПИОНАТ";
				break;

			// The key says COURSE but both outputs speak of a track; renaming the key would blank
			// every LocalizeItem whose key field still holds the old string.
			case "SELECT A COURSE": 
				if (App.language ==  ("English"))
					return "SELECT A TRACK";
				if (App.language == ("Russian"))
					return "ВЫБЕРИ ТРАССУ";
				break;

			// Unlike the statistics keys further down, the colon here is part of the key itself,
			// so "PRIZE" without it returns an empty string.
			case "PRIZE:": 
				if (App.language ==  ("English"))
					return "PRIZE:";
				if (App.language == ("Russian"))
					return "НАГРАДА:";
				break;

			case "UNLOCK": 
				if (App.language ==  ("English"))
					return "UNLOCK";
				if (App.language == ("Russian"))
					return "ОТКРЫТЬ";
				break;

			case "EVERYTHING": 
				if (App.language ==  ("English"))
					return "EVERYTHING";
				if (App.language == ("Russian"))
					return "ВСЁ";
				break;

			case "ADS FREE": 
				if (App.language ==  ("English"))
					return "ADS FREE";
				if (App.language == ("Russian"))
					return "БЕЗ РЕКЛАМЫ";
				break;	

			case "VERSION": 
				if (App.language ==  ("English"))
					return "VERSION";
				if (App.language == ("Russian"))
					return "ВЕРСИЯ";
				break;
		
			case "LOG IN": 
				if (App.language ==  ("English"))
					return "LOG IN";
				if (App.language == ("Russian"))
					return "ВОЙТИ";
				break;
		
			case "LOG OUT": 
				if (App.language ==  ("English"))
					return "LOG OUT";
				if (App.language == ("Russian"))
					return "ВЫЙТИ";
				break;
		
			case "CANCEL": 
				if (App.language ==  ("English"))
					return "CANCEL";
				if (App.language == ("Russian"))
					return "ОТМЕНА";
				break;
		
			case "PLEASE WAIT": 
				if (App.language ==  ("English"))
					return "PLEASE WAIT";
				if (App.language == ("Russian"))
					return "ОЖИДАНИЕ ОТВЕТА";
				break;

			case "ALREADY LOGGED IN": 
				if (App.language ==  ("English"))
					return "ALREADY LOGGED IN";
				if (App.language == ("Russian"))
					return "УЖЕ ВОШЁЛ";
				break;

			case "NOT LOGGED IN": 
				if (App.language ==  ("English"))
					return "NOT LOGGED IN";
				if (App.language == ("Russian"))
					return "НЕ ВОШЁЛ";
				break;

			case "LOGIN SUCCESS": 
				if (App.language ==  ("English"))
					return "LOGIN SUCCESS";
				if (App.language == ("Russian"))
					return "УСПЕШНО ВОШЁЛ";
				break;

			case "LOGIN FAILED": 
				if (App.language ==  ("English"))
					return "LOGIN FAILED";
				if (App.language == ("Russian"))
					return "ОШИБКА ВХОДА";
				break;

			case "SEND SCORE SUCCESS": 
				if (App.language ==  ("English"))
					return "SEND SCORE SUCCESS";
				if (App.language == ("Russian"))
					return "РЕЗУЛЬТАТ ОБНОВЛЕН";
				break;

			case "SEND SCORE FAILED": 
				if (App.language ==  ("English"))
					return "SEND SCORE FAILED";
				if (App.language == ("Russian"))
					return "ОШИБКА";
				break;

			case "ACHIEVEMENTS": 
				if (App.language ==  ("English"))
					return "ACHIEVEMENTS";
				if (App.language == ("Russian"))
					return "ДОСТИЖЕНИЯ";
				break;
	
			case "LEADERBOARDS": 
				if (App.language ==  ("English"))
					return "LEADERBOARDS";
				if (App.language == ("Russian"))
					return "РЕКОРДЫ";
				break;
	
			case "DELETE": 
				if (App.language ==  ("English"))
					return "DELETE";
				if (App.language == ("Russian"))
					return "УДАЛИТЬ";
				break;
		
			case "RACE FINISHED!": 
				if (App.language ==  ("English"))
					return "RACE FINISHED!";
				if (App.language == ("Russian"))
					return "ГОНКА ЗАВЕРШЕНА!";
				break;
		
			case "YOU'VE GOT A STAR!": 
				if (App.language ==  ("English"))
					return "YOU'VE GOT A STAR!";
				if (App.language == ("Russian"))
					return "ТЫ ПОЛУЧИЛ ЗВЕЗДУ!";
				break;

			case "NEW RECORD!": 
				if (App.language ==  ("English"))
					return "NEW RECORD!";
				if (App.language == ("Russian"))
					return "НОВЫЙ РЕКОРД!";
				break;
	
			case "RACE:": 
				if (App.language ==  ("English"))
					return "RACE:";
				if (App.language == ("Russian"))
					return "ГОНКА:";
				break;
	
			case "STAR TIME:": 
				if (App.language ==  ("English"))
					return "STAR TIME:";
				if (App.language == ("Russian"))
					return "ЗВЕЗДНОЕ ВРЕМЯ:";
				break;

			case "COINS:": 
				if (App.language ==  ("English"))
					return "COINS:";
				if (App.language == ("Russian"))
					return "МОНЕТЫ:";
				break;

			case "TOTAL:": 
				if (App.language ==  ("English"))
					return "TOTAL:";
				if (App.language == ("Russian"))
					return "ВСЕГО:";
				break;

			// Short in-race labels such as LAP and GAS are returned as bare words; any counter or
			// value shown beside them is not part of this lookup.
			case "LAP": 
				if (App.language ==  ("English"))
					return "LAP";
				if (App.language == ("Russian"))
					return "КРУГ";
				break;

			case "GAS": 
				if (App.language ==  ("English"))
					return "GAS";
				if (App.language == ("Russian"))
					return "ГАЗ";
				break;
		
			// Single-letter label returned unchanged in both languages.
			case "R": 
				if (App.language ==  ("English"))
					return "R";
				if (App.language == ("Russian"))
					return "R";
				break;

			// The key has no line break, while both outputs insert \n so the label stacks on two
			// lines.
			case "LEVEL LEADERBOARD": 
				if (App.language ==  ("English"))
					return "LEVEL \n LEADERBOARD";
				if (App.language == ("Russian"))
					return "ТАБЛИЦА \n РЕКОРДОВ";
				break;
	
			case "PAUSE": 
				if (App.language ==  ("English"))
					return "PAUSE";
				if (App.language == ("Russian"))
					return "ПАУЗА";
				break;
		
			// RESUME and CONTINUE return the same Russian word, so the two keys differ on screen
			// only in English.
			case "RESUME": 
				if (App.language ==  ("English"))
					return "RESUME";
				if (App.language == ("Russian"))
					return "ПРОДОЛЖИТЬ";
				break;

			// The short key RESTART yields the longer English label "RESTART RACE".
			case "RESTART": 
				if (App.language ==  ("English"))
					return "RESTART RACE";
				if (App.language == ("Russian"))
					return "ПЕРЕИГРАТЬ";
				break;

			case "CONTINUE": 
				if (App.language ==  ("English"))
					return "CONTINUE";
				if (App.language == ("Russian"))
					return "ПРОДОЛЖИТЬ";
				break;
		
			case "BACK": 
				if (App.language ==  ("English"))
					return "BACK";
				if (App.language == ("Russian"))
					return "НАЗАД";
				break;
		
			case "CONGRATULATIONS!": 
				if (App.language ==  ("English"))
					return "CONGRATULATIONS!";
				if (App.language == ("Russian"))
					return "ПОЗДРАВЛЯЕМ!";
				break;
		
			// Keys ending in "info" stand for longer sentences rather than the text itself; here
			// the English output shares no words with the key.
			case "Champion info": 
				if (App.language ==  ("English"))
					return "You are the Champion!";
				if (App.language == ("Russian"))
					return "Вы стали чемпионом!";
				break;
		
			case "STATISTICS": 
				if (App.language ==  ("English"))
					return "STATISTICS";
				if (App.language == ("Russian"))
					return "СТАТИСТИКА";
				break;
		
			// This key and the two after it have no colon, but their outputs end with one. By
			// contrast, RACE:, COINS: and TOTAL: carry the colon in the key.
			case "TOTAL INGAME TIME": 
				if (App.language ==  ("English"))
					return "TOTAL INGAME TIME:";
				if (App.language == ("Russian"))
					return "ОБЩЕЕ ВРЕМЯ ИГРЫ:";
				break;
		
			case "TOTAL COINS EARNED": 
				if (App.language ==  ("English"))
					return "TOTAL COINS EARNED:";
				if (App.language == ("Russian"))
					return "ВСЕГО ЗАРАБОТАНО МОНЕТ:";
				break;
		
			case "RACES FINISHED": 
				if (App.language ==  ("English"))
					return "RACES FINISHED:";
				if (App.language == ("Russian"))
					return "ГОНОК ЗАВЕРШЕНО:";
				break;

			// "RACE" and "RACE:" are separate keys with different Russian outputs, so the colon
			// decides which word appears.
			case "RACE": 
				if (App.language ==  ("English"))
					return "RACE";
				if (App.language == ("Russian"))
					return "СТАРТ";
				break;
		
			case "LEVEL SELECT": 
				if (App.language ==  ("English"))
					return "LEVEL SELECT";
				if (App.language == ("Russian"))
					return "ВЫБОР УРОВНЯ";
				break;

			case "SELECT A CAR": 
				if (App.language ==  ("English"))
					return "SELECT A CAR";
				if (App.language == ("Russian"))
					return "ВЫБЕРИ МАШИНУ";
				break;

			case "WATCH": 
				if (App.language ==  ("English"))
					return "WATCH";
				if (App.language == ("Russian"))
					return "СМОТРЕТЬ";
				break;
		
			// Both outputs carry a \n partway through and end after the verb, without naming the
			// reward.
			case "WATCH info": 
				if (App.language ==  ("English"))
					return "Watch a short commercial \n and get FREE";
				if (App.language == ("Russian"))
					return "Посмотри короткую \n рекламу и получи";
				break;

			// "Come back later!2" is a separate key with a longer two-line message; the trailing 2
			// is part of the key string and must be passed exactly.
			case "Come back later!": 
				if (App.language ==  ("English"))
					return "Come back later!";
				if (App.language == ("Russian"))
					return "Возвращайся позже!";
				break;
		
			case "PRICE": 
				if (App.language ==  ("English"))
					return "PRICE";
				if (App.language == ("Russian"))
					return "ЦЕНА";
				break;

			case "BUY": 
				if (App.language ==  ("English"))
					return "BUY";
				if (App.language == ("Russian"))
					return "КУПИТЬ";
				break;

			case "CAR SHOP": 
				if (App.language ==  ("English"))
					return "CAR SHOP";
				if (App.language == ("Russian"))
					return "МАГАЗИН";
				break;
		
			case "IN GARAGE": 
				if (App.language ==  ("English"))
					return "IN GARAGE";
				if (App.language == ("Russian"))
					return "В ГАРАЖЕ";
				break;
		
			case "MAX SPEED": 
				if (App.language ==  ("English"))
					return "MAX SPEED";
				if (App.language == ("Russian"))
					return "СКОРОСТЬ";
				break;
		
			case "ENGINE POWER": 
				if (App.language ==  ("English"))
					return "ENGINE POWER";
				if (App.language == ("Russian"))
					return "МОЩНОСТЬ";
				break;
		
			case "TRACTION": 
				if (App.language ==  ("English"))
					return "TRACTION";
				if (App.language == ("Russian"))
					return "СЦЕПЛЕНИЕ";
				break;

			case "BRAKES": 
				if (App.language ==  ("English"))
					return "BRAKES";
				if (App.language == ("Russian"))
					return "ТОРМОЗА";
				break;
			case "Your reward:": 
				if (App.language ==  ("English"))
					return "Your reward:";
				if (App.language == ("Russian"))
					return "Твоя награда:";
				break;
		
	

			case "Come back later!2": 
				if (App.language ==  ("English"))
					return "Come back later! \n More stars = more coins!";
				if (App.language == ("Russian"))
					return "Приходи позже! \n Больше звёзд = больше монет!";
				break;
			// The English and Russian wordings differ in length here: the Russian output names the
			// advertisement explicitly while the English one does not.
			case "Do not skip!": 
				if (App.language ==  ("English"))
					return "Do not skip!";
				if (App.language == ("Russian"))
					return "Не пропускайте рекламу!";
				break;
		case "Skip info": 
				if (App.language ==  ("English"))
					return "Sorry, no reward for skipped commercial :(";
				if (App.language == ("Russian"))
					return "Извините, не награждаем за пропущенную рекламу :(";
				break;
			case "Ooops!": 
				if (App.language ==  ("English"))
					return "Ooops!";
				if (App.language == ("Russian"))
					return "Упс!";
				break;
			case "Ooops! info": 
				if (App.language ==  ("English"))
					return "Check your internet connection \n or try later";
				if (App.language == ("Russian"))
					return "Проверьте ваше интернет соединение \n или попробуйте позже";
				break;
			// VIPtext1 and NOADStext1 return the same text in both languages, yet stay distinct
			// keys so each screen's heading can be changed on its own.
			case "VIPtext1": 
				if (App.language ==  ("English"))
					return "THANK YOU!";
				if (App.language == ("Russian"))
					return "СПАСИБО!";
				break;
			// The unlock counts are written into the string in both languages, so they have to be
			// edited by hand in both branches if the counts shown need to change.
			case "VIPtext2": 
				if (App.language ==  ("English"))
					return " You have unlocked: \n \n - 3 championship series \n -15 tracks \n - 8 cars \n - No in-game Ads";
				if (App.language == ("Russian"))
					return " Вы разблокировали: \n \n - 3 чемпионата \n - 15 трасс \n - 8 машин \n - Реклама отключена";
				break;
			case "NOADStext1": 
				if (App.language ==  ("English"))
					return "THANK YOU!";
				if (App.language == ("Russian"))
					return "СПАСИБО!";
				break;
			case "NOADStext2": 
				if (App.language ==  ("English"))
					return " You have unlocked: \n \n - No in-game Ads \n - 1000 coins";
				if (App.language == ("Russian"))
					return " Вы разблокировали: \n \n - Реклама отключена \n - 1000 монет";
				break;
			// BUY_error and BUY_error2 use underscores where most keys use spaces; callers must
			// pass this exact form.
			case "BUY_error":
				if (App.language ==  ("English"))
					return "Could not provide a purchase.";
				if (App.language == ("Russian"))
					return "Невозможно совершить операцию.";
				break;
			case "BUY_error2":
				if (App.language ==  ("English"))
					return "You already have this item.";
				if (App.language == ("Russian"))
					return "Вы уже купили эту опцию.";
				break;
		// Looked up the same way as the others despite its different indentation; the switch does
		// not depend on layout.
		case "TAP TO SKIP":
			if (App.language ==  ("English"))
				return "TAP TO SKIP";
			if (App.language == ("Russian"))
				return "НАЖМИТЕ ЧТОБЫ ПРОПУСТИТЬ";
			break;
	
		//CAR INFOS
		case "ClosedCar": 
				// Car description keys are single tokens without spaces, unlike the upper-case
				// phrases above. A car whose key is not listed gets an empty description.
				if (App.language ==  ("English"))
					return "Buy a car to start your carrier!";
				if (App.language == ("Russian"))
					return "Купи машину, чтобы начать карьеру!";
				break;
			// Each car key returns a full sentence meant for a description field, not a short
			// label like the keys above.
			case "Chinook150x": 
				if (App.language ==  ("English"))
					return "Rusty pick-up. Has some engine problems, but it is good for its price tag.";
				if (App.language == ("Russian"))
					return "Ржавый пикап. Есть проблемы с двигателем, но отличный вариант для своей цены.";
				break;
			case "HursterTT": 
				if (App.language ==  ("English"))
					return "Though looks rusty and broken, it is good for fast racing.";
				if (App.language == ("Russian"))
					return "Хоть и выглядит ржавой и разбитой, отлично подходит для скоростной езды.";
				break;
			case "ShayenSport95": 
				if (App.language ==  ("English"))
					return "When it's about getting hills this is a car you can rely on. ";
				if (App.language == ("Russian"))
					return "На эту машину можно смело положиться, если дело касается крутых холмов.";
				break;
			case "SkyriderSX": 
				if (App.language ==  ("English"))
					return "Taste of speed. Good car for good trial records!";
				if (App.language == ("Russian"))
					return "Ощути вкус скорости. Отличная машина для скоростных рекордов!";
				break;
			case "WingLander2200": 
				if (App.language ==  ("English"))
					return "Trial classic. Will do it's job good in almost every track you take.";
				if (App.language == ("Russian"))
					return "Классика джип-триала. Выполнит свою задачу практически на любой трассе.";
				break;
			case "SandRaider250x": 
				if (App.language ==  ("English"))
					return "Fast, mad, immortal pickup, made for fast racing.";
				if (App.language == ("Russian"))
					return "Быстрый, свирепый и надёжный пикап для быстрой езды.";
				break;
			case "HillRiserST": 
				if (App.language ==  ("English"))
					return "Conquer the highest peaks like it's nothing. Period.";
				if (App.language == ("Russian"))
					return "Покоряй самые высокие скалы без особых усилий.";
				break;
			case "BullRunnerSL": 
				if (App.language ==  ("English"))
					return "Tame Hill Monster. Control the Beast!";
				if (App.language == ("Russian"))
					return "Приручи горного Зверя. Управляй Монстром!";
				break;

		//LEVEL LIST
		 case "LEVEL INFO": 
				// The \n keeps this long instruction on two lines; the Russian version places a
				// comma before the break.
				if (App.language ==  ("English"))
					return "COMPLETE RACE AS FAST \n AS YOU CAN TO GET MORE MONEY";
				if (App.language == ("Russian"))
					return "ЗАВЕРШИ ГОНКУ КАК МОЖНО БЫСТРЕЕ, \n ЧТОБЫ ПОЛУЧИТЬ БОЛЬШЕ ДЕНЕГ";
				break;
			case "LOCKED": 
				if (App.language ==  ("English"))
					return "LOCKED";
				if (App.language == ("Russian"))
					return "ЗАКРЫТО";
				break;
			// The key says COURSE while the English output says TRACK, matching the "SELECT A
			// COURSE" entry earlier.
			case "COMPLETE PREVIOUS COURSE": 
				if (App.language ==  ("English"))
					return "COMPLETE \n PREVIOUS TRACK";
				if (App.language == ("Russian"))
					return "ЗАВЕРШИ \n ПРЕДЫДУЩУЮ ГОНКУ";
				break;
		// Track names are keyed by their English name in capitals, and the English branch mostly
		// returns the key unchanged.
		case "AUTUMN HILL": 
				if (App.language ==  ("English"))
					return "AUTUMN HILL";
				if (App.language == ("Russian"))
					return "ОСЕННИЙ ХОЛМ";
				break;
			case "RED VALLEY": 
				if (App.language ==  ("English"))
					return "RED VALLEY";
				if (App.language == ("Russian"))
					return "ОСЕННЯЯ ДОЛИНА";
				break;
			case "SWAMP": 
				if (App.language ==  ("English"))
					return "SWAMP";
				if (App.language == ("Russian"))
					return "БОЛОТО";
				break;
			case "CONSTRUCTION YARD": 
				if (App.language ==  ("English"))
					return "CONSTRUCTION YARD";
				if (App.language == ("Russian"))
					return "СТРОИТЕЛЬНАЯ ПЛОЩАДКА";
				break;
			case "RAINY HILL": 
				if (App.language ==  ("English"))
					return "RAINY HILL";
				if (App.language == ("Russian"))
					return "ДОЖДЛИВЫЙ ХОЛМ";
				break;
			case "SAND TEMPLE": 
				if (App.language ==  ("English"))
					return "SAND TEMPLE";
				if (App.language == ("Russian"))
					return "ПЕСЧАНЫЙ ХРАМ";
				break;
			case "DESERT VILLAGE": 
				if (App.language ==  ("English"))
					return "DESERT VILLAGE";
				if (App.language == ("Russian"))
					return "ПУСТЫННОЕ СЕЛО";
				break;
			// The key is spelled CONYON while the English output reads CANYON; callers must pass
			// the key spelling, or the lookup returns an empty string.
			case "RED CONYON": 
				if (App.language ==  ("English"))
					return "RED CANYON";
				if (App.language == ("Russian"))
					return "КРАСНЫЙ КАНЬОН";
				break;
			case "SERPENT PASSAGE": 
				if (App.language ==  ("English"))
					return "SERPENT PASSAGE";
				if (App.language == ("Russian"))
					return "ЗМЕИНЫЙ КОРИДОР";
				break;
			case "STORMY CONYON": 
				if (App.language ==  ("English"))
					return "STORMY CANYON";
				if (App.language == ("Russian"))
					return "ШТОРМОВОЙ КАНЬОН";
				break;
			case "SNOW MOUNTAIN": 
				if (App.language ==  ("English"))
					return "SNOW MOUNTAIN";
				if (App.language == ("Russian"))
					return "СНЕЖНАЯ ГОРА";
				break;
			case "COAL FACTORY": 
				if (App.language ==  ("English"))
					return "COAL FACTORY";
				if (App.language == ("Russian"))
					return "УГОЛЬНАЯ СТАНЦИЯ";
				break;
			// FROZEN LAKE SHORT and FROZEN LAKE are separate keys; in Russian this one is the
			// plain name and the other gets a trailing 2.
			case "FROZEN LAKE SHORT": 
				if (App.language ==  ("English"))
					return "FROZEN LAKE SHORT";
				if (App.language == ("Russian"))
					return "ЛЕДЯНОЕ ОЗЕРО";
				break;
			case "FOREST BLIZZARD": 
				if (App.language ==  ("English"))
					return "FOREST BLIZZARD";
				if (App.language == ("Russian"))
					return "ЛЕСНАЯ МЕТЕЛЬ";
				break;
			case "FROZEN LAKE": 
				if (App.language ==  ("English"))
					return "FROZEN LAKE";
				if (App.language == ("Russian"))
					return "ЛЕДЯНОЕ ОЗЕРО 2";
				break;
		
			// Credits are one multi-line string per language joined with \n. Only the section
			// headings are translated, and the names are the same in both branches.
			case "CREDITS": 
				if (App.language ==  ("English"))
					return "CREDITS: \n LORVOLOR Games Studio \n \n SPECIAL THANKS: \n Tester01 \n Tester02 \n Tester03 \n Jane Example \n \n MUSIC: \n Composer Example";
				if (App.language == ("Russian"))
					return "АВТОРЫ: \n LORVOLOR Games Studio \n \n БЛАГОДАРНОСТЬ: \n Tester01 \n Tester02 \n Tester03 \n Jane Example \n \n МУЗЫКА: \n Composer Example";

				break;

	}
		
	// Shared fallback for unknown keys, null keys and unsupported languages. An empty string
	// blanks the Text component instead of showing the raw key.
	return string.Empty;
		
	}
}


/// <summary>
/// Attach to a GameObject that has a UI Text component. It replaces that Text's content with the
/// translation of key whenever Start or refresh runs.
/// </summary>
public class LocalizeItem : MonoBehaviour {

	/// <summary>
	/// Lookup key passed unchanged to getTranslation. As a public field on a MonoBehaviour, Unity
	/// serializes it, so each object can set its own key in the Inspector.
	/// </summary>
	public string key;

	// Use this for initialization
	void Start () {

		
		Text thisText; 
		// The Text is fetched from the same GameObject on every run rather than cached; refresh
		// repeats the same fetch.
		thisText = GetComponent<Text>();
		
		// Start runs once per component, so this assignment alone never follows later changes to
		// App.language.
		thisText.text = Localizations.getTranslation(key);
	}
	
	/// <summary>
	/// Repeats the lookup Start performs; call it after App.language changes so labels already on
	/// screen switch language.
	/// </summary>
	public void refresh () {
		Text thisText; 
		thisText = GetComponent<Text>();
		
		// An empty or unknown key writes an empty string here, clearing whatever text the
		// component had before.
		thisText.text = Localizations.getTranslation(key);
	}
}
