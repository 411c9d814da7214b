/*
 * Wraps Google Play Games sign-in, leaderboards and achievements behind Unity's Social API. Start
 * makes Play Games the active platform, which the casts in showLeaderboard and LogOut rely on. A
 * successful sign-in stores the user's name and id in App. Outcomes appear as translated messages
 * in a Text passed by the caller.
 */
using UnityEngine;
using UnityEngine.UI;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class GPG : MonoBehaviour
{
		public string leaderboard;

		void Start ()
		{
				PlayGamesPlatform.DebugLogEnabled = true;
				PlayGamesPlatform.Activate ();
		}

		public void LogIn (UnityEngine.UI.Text _textFieldDebug)
		{
				// Authenticate reports through this callback, so the App fields and the text
				// change only when sign-in finishes, not when LogIn returns.
				Social.localUser.Authenticate ((bool success) => {
						if (success) {
								App.googlePlusSynched = true;
								App.googleUserName = Social.localUser.userName;
                                App.googleUserID = Social.localUser.id;
								_textFieldDebug.text = Localizations.getTranslation ("LOGIN SUCCESS");
						} else {
								_textFieldDebug.text = Localizations.getTranslation ("LOGIN FAILED");
						}
				});
		}

		public void sendRecord (long _value, UnityEngine.UI.Text _textFieldDebug )
		{
				// The score is sent only when signed in. Otherwise the text reports that the user
				// is not logged in.
				if (Social.localUser.authenticated) {
						Social.ReportScore (_value, leaderboard, (bool success) => {
								if (success) {
										_textFieldDebug.text = Localizations.getTranslation ("SEND SCORE SUCCESS");
								} else {
										_textFieldDebug.text = Localizations.getTranslation ("SEND SCORE FAILED");
								}
						});
				} else {
						_textFieldDebug.text = Localizations.getTranslation ("NOT LOGGED IN");
				}
		}
		
		/// <summary>
		/// Sends the same score report to the named leaderboard without feedback. The callback is
		/// empty, and nothing happens when not signed in.
		/// </summary>
		public void sendRecord2(long _value, string _leaderboard)
		{
				if (Social.localUser.authenticated) {
						Social.ReportScore (_value, _leaderboard, (bool success) => {
					});
				}
		}
			
		public void showLeaderboard ()
		{
				((PlayGamesPlatform)Social.Active).ShowLeaderboardUI (leaderboard);
		}   
		
		public void showAllLeaderboards ()
		{
			if (Social.localUser.authenticated) {
				Social.ShowLeaderboardUI ();
			}
		}
			
	    public void ShowAchievements()
		{
		    	if (Social.localUser.authenticated) {
						Social.ShowAchievementsUI ();
				}
		}
    
	    public void AddAchievement(string _id)
		{
				// Reporting 100 percent progress unlocks a standard achievement. The result is
				// ignored.
				Social.ReportProgress (_id, 100.0f, (bool success) => {});
		}
		
	    public void AddAchievementInc(string _id, int _value)
		{
				// Incremental achievements take a step count instead of a percentage, so this goes
				// through the Play Games instance directly.
				PlayGamesPlatform.Instance.IncrementAchievement (_id, _value, (bool success) => {});
		}
		
		public void LogOut ()
		{
		  	((PlayGamesPlatform)Social.Active).SignOut();
		}
}
