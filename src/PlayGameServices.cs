/*
 * Sets up Google Play Games as the active Social platform on Start and offers sign-in, achievement
 * unlocking and the achievement screen through a static instance. Each achievement id is a public
 * string field that the inspector can set and that callers pass to UnlockAchievement.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class PlayGameServices : MonoBehaviour
{
    public static PlayGameServices instance;

    private static Action<bool> lc;
    private static Action<bool> ld;

    public string mr_einstein = "ACHIEVEMENT_ID_01";
	public string hello_dhobi_ghat = "ACHIEVEMENT_ID_02";
    public string wrong_call_from_murder = "ACHIEVEMENT_ID_03";
    public string dus_ka_20 = "ACHIEVEMENT_ID_04";
    public string rat_ki_rani = "ACHIEVEMENT_ID_05";
    public string rinku_cable_wala = "ACHIEVEMENT_ID_06";
    public string hiv_aids_help_centre = "ACHIEVEMENT_ID_07";
    public string turn_mr_into_miss = "ACHIEVEMENT_ID_08";
    public string ek_goli_shikari = "ACHIEVEMENT_ID_09";
    public string bada_hai_to_behtar_hai = "ACHIEVEMENT_ID_10";
    public string love_chocolates = "ACHIEVEMENT_ID_11";
    public string its_done_in_first_attempt = "ACHIEVEMENT_ID_12";
    public string girls_always_fall = "ACHIEVEMENT_ID_13";
    public string i_need_guts_to_kiss = "ACHIEVEMENT_ID_14";
    public string gambler = "ACHIEVEMENT_ID_15";
    public string shikari_is_on_hattrick = "ACHIEVEMENT_ID_16";
    public string skill_win_hearts = "ACHIEVEMENT_ID_17";
    public string jallad_ko_5_bar_chakma = "ACHIEVEMENT_ID_18";
    public string traffic_police_love_sumdi = "ACHIEVEMENT_ID_19";
    public string take_blessings = "ACHIEVEMENT_ID_20";
    public string fill_tado_meter = "ACHIEVEMENT_ID_21";
    public string i_love_popcorn = "ACHIEVEMENT_ID_22";
    public string i_dont_like_speed_breakers = "ACHIEVEMENT_ID_23";
    public string i_know_how_to_handle_ex = "ACHIEVEMENT_ID_24";
	void Start()
    {
        instance = this;
        // The default configuration must be initialized before Activate, which routes the Social
        // calls below through Play Games.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
    }

    // signin
    public void LoginGPG()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                print("login Success");
            }

        });
    }

    public void UnlockAchievement(string achievementID)
    {
        // A progress of 100 marks the achievement as unlocked; only a successful report is logged.
        Social.ReportProgress(achievementID, 100, (bool success) =>
        {
            if (success)
            {
                print("achievement unlocked Success");
            }

        });
    }

    public void ShowAchievements()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            // When the user is not signed in, this only starts sign-in, and the caller must call
            // again to see the screen.
            LoginGPG();
        }
    }
}
