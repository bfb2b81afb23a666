/// <summary>
/// Holds 24 compile-time string constants, one per achievement, each paired with an ID string. The
/// field names are lowercase, snake_case and prefixed with achievement_. Because they are const, C#
/// copies the values into every caller when it compiles, so a caller built against an older value
/// keeps that value until it is rebuilt. Nothing in this class reads, checks or groups the IDs. Two
/// fields must not share a name, but nothing here stops two fields from sharing a value.
/// </summary>
public static class GPGIds {
	public const string achievement_hiv_aids_help_centre = "ACHIEVEMENT_ID_01";
	public const string achievement_bada_he_to_behtar_he_finding_90_ml_glass_in_single_attempt = "ACHIEVEMENT_ID_02";
	public const string achievement_fill_the_tadometer_in_first_attempt = "ACHIEVEMENT_ID_03";
	public const string achievement_i_know_how_to_handle_ex_and_current_and_i_do_it_smoothly = "ACHIEVEMENT_ID_04";
	public const string achievement_jallad_ko_5_bar_chakma_do = "ACHIEVEMENT_ID_05";
	public const string achievement_10_ka_20 = "ACHIEVEMENT_ID_06";
	public const string achievement_shikari_is_on_hat_trick = "ACHIEVEMENT_ID_07";
	public const string achievement_traffic_police_love_sumdi_acts = "ACHIEVEMENT_ID_08";
	public const string achievement_turn_mrs_into_miss = "ACHIEVEMENT_ID_09";
	public const string achievement_i_love_popcorns = "ACHIEVEMENT_ID_10";
	public const string achievement_wrong_call_for_murder = "ACHIEVEMENT_ID_11";
	public const string achievement_hello_dhobighat = "ACHIEVEMENT_ID_12";
	public const string achievement_mreinstein = "ACHIEVEMENT_ID_13";
	public const string achievement_its_done_in_the_first_attempt = "ACHIEVEMENT_ID_14";
	public const string achievement_skills_win_hearts_not_gifts = "ACHIEVEMENT_ID_15";
	public const string achievement_love_chocolates = "ACHIEVEMENT_ID_16";
	public const string achievement_it_needs_guts_to_kiss_the_girl_on_the_first_date = "ACHIEVEMENT_ID_17";
	public const string achievement_ek_goli_shikari_when_i_am_drunk_my_confidence_lets_me_win_in_the_first_attempt = "ACHIEVEMENT_ID_18";
	public const string achievement_girls_always_fall_for_flowers = "ACHIEVEMENT_ID_19";
	public const string achievement_gambler = "ACHIEVEMENT_ID_20";
	public const string achievement_rinku_cable_wala = "ACHIEVEMENT_ID_21";
	public const string achievement_rat_ki_rani = "ACHIEVEMENT_ID_22";
	public const string achievement_i_dont_like_speed_breakers_win_the_third_mission_in_single_attempt = "ACHIEVEMENT_ID_23";
	public const string achievement_take_blessings = "ACHIEVEMENT_ID_24";
}
