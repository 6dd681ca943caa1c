#pragma warning disable 1591

namespace AnimalsOfCostaRica.Droid {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public partial class Resource {
        public partial class Drawable {
            
            public const int abc_ab_share_pack_mtrl_alpha = 2131165190;
            
            public const int abc_action_bar_item_background_material = 2131165191;
            
            public const int abc_btn_borderless_material = 2131165192;
            
            public const int abc_btn_check_material = 2131165193;
            
            public const int abc_btn_check_to_on_mtrl_000 = 2131165194;
            
            public const int abc_btn_check_to_on_mtrl_015 = 2131165195;
            
            public const int abc_btn_colored_material = 2131165196;
            
            public const int abc_btn_default_mtrl_shape = 2131165197;
            
            public const int abc_btn_radio_material = 2131165198;
            
            public const int abc_btn_radio_to_on_mtrl_000 = 2131165199;
            
            public const int abc_btn_radio_to_on_mtrl_015 = 2131165200;
            
            public const int abc_btn_switch_to_on_mtrl_00001 = 2131165201;
            
            public const int abc_btn_switch_to_on_mtrl_00012 = 2131165202;
            
            public const int abc_cab_background_internal_bg = 2131165203;
            
            public const int abc_cab_background_top_material = 2131165204;
            
            public const int abc_cab_background_top_mtrl_alpha = 2131165205;
            
            public const int abc_control_background_material = 2131165206;
            
            public const int abc_dialog_material_background = 2131165207;
            
            public const int abc_edit_text_material = 2131165208;
            
            public const int abc_ic_ab_back_material = 2131165209;
            
            public const int abc_ic_arrow_drop_right_black_24dp = 2131165210;
            
            public const int abc_ic_clear_material = 2131165211;
            
            public const int abc_ic_commit_search_api_mtrl_alpha = 2131165212;
            
            public const int abc_ic_go_search_api_material = 2131165213;
            
            public const int abc_ic_menu_copy_mtrl_am_alpha = 2131165214;
            
            public const int abc_ic_menu_cut_mtrl_alpha = 2131165215;
            
            public const int abc_ic_menu_overflow_material = 2131165216;
            
            public const int abc_ic_menu_paste_mtrl_am_alpha = 2131165217;
            
            public const int abc_ic_menu_selectall_mtrl_alpha = 2131165218;
            
            public const int abc_ic_menu_share_mtrl_alpha = 2131165219;
            
            public const int abc_ic_search_api_material = 2131165220;
            
            public const int abc_ic_star_black_16dp = 2131165221;
            
            public const int abc_ic_star_black_36dp = 2131165222;
            
            public const int abc_ic_star_black_48dp = 2131165223;
            
            public const int abc_ic_star_half_black_16dp = 2131165224;
            
            public const int abc_ic_star_half_black_36dp = 2131165225;
            
            public const int abc_ic_star_half_black_48dp = 2131165226;
            
            public const int abc_ic_voice_search_api_material = 2131165227;
            
            public const int abc_item_background_holo_dark = 2131165228;
            
            public const int abc_item_background_holo_light = 2131165229;
            
            public const int abc_list_divider_material = 2131165230;
            
            public const int abc_list_divider_mtrl_alpha = 2131165231;
            
            public const int abc_list_focused_holo = 2131165232;
            
            public const int abc_list_longpressed_holo = 2131165233;
            
            public const int abc_list_pressed_holo_dark = 2131165234;
            
            public const int abc_list_pressed_holo_light = 2131165235;
            
            public const int abc_list_selector_background_transition_holo_dark = 2131165236;
            
            public const int abc_list_selector_background_transition_holo_light = 2131165237;
            
            public const int abc_list_selector_disabled_holo_dark = 2131165238;
            
            public const int abc_list_selector_disabled_holo_light = 2131165239;
            
            public const int abc_list_selector_holo_dark = 2131165240;
            
            public const int abc_list_selector_holo_light = 2131165241;
            
            public const int abc_menu_hardkey_panel_mtrl_mult = 2131165242;
            
            public const int abc_popup_background_mtrl_mult = 2131165243;
            
            public const int abc_ratingbar_indicator_material = 2131165244;
            
            public const int abc_ratingbar_material = 2131165245;
            
            public const int abc_ratingbar_small_material = 2131165246;
            
            public const int abc_scrubber_control_off_mtrl_alpha = 2131165247;
            
            public const int abc_scrubber_control_to_pressed_mtrl_000 = 2131165248;
            
            public const int abc_scrubber_control_to_pressed_mtrl_005 = 2131165249;
            
            public const int abc_scrubber_primary_mtrl_alpha = 2131165250;
            
            public const int abc_scrubber_track_mtrl_alpha = 2131165251;
            
            public const int abc_seekbar_thumb_material = 2131165252;
            
            public const int abc_seekbar_tick_mark_material = 2131165253;
            
            public const int abc_seekbar_track_material = 2131165254;
            
            public const int abc_spinner_mtrl_am_alpha = 2131165255;
            
            public const int abc_spinner_textfield_background_material = 2131165256;
            
            public const int abc_switch_thumb_material = 2131165257;
            
            public const int abc_switch_track_mtrl_alpha = 2131165258;
            
            public const int abc_tab_indicator_material = 2131165259;
            
            public const int abc_tab_indicator_mtrl_alpha = 2131165260;
            
            public const int abc_text_cursor_material = 2131165261;
            
            public const int abc_text_select_handle_left_mtrl_dark = 2131165262;
            
            public const int abc_text_select_handle_left_mtrl_light = 2131165263;
            
            public const int abc_text_select_handle_middle_mtrl_dark = 2131165264;
            
            public const int abc_text_select_handle_middle_mtrl_light = 2131165265;
            
            public const int abc_text_select_handle_right_mtrl_dark = 2131165266;
            
            public const int abc_text_select_handle_right_mtrl_light = 2131165267;
            
            public const int abc_textfield_activated_mtrl_alpha = 2131165268;
            
            public const int abc_textfield_default_mtrl_alpha = 2131165269;
            
            public const int abc_textfield_search_activated_mtrl_alpha = 2131165270;
            
            public const int abc_textfield_search_default_mtrl_alpha = 2131165271;
            
            public const int abc_textfield_search_material = 2131165272;
            
            public const int abc_vector_test = 2131165273;
            
            public const int angel_solis = 2131165274;
            
            public const int avd_hide_password = 2131165275;
            
            public const int avd_show_password = 2131165276;
            
            public const int baseline_lock_white_48 = 2131165277;
            
            public const int carlos_de_la_rosa = 2131165278;
            
            public const int checkmark = 2131165279;
            
            public const int close_button = 2131165280;
            
            public const int cloud_image = 2131165281;
            
            public const int costarica_01 = 2131165282;
            
            public const int costarica_02 = 2131165283;
            
            public const int costarica_03 = 2131165284;
            
            public const int costarica_04 = 2131165285;
            
            public const int costarica_05 = 2131165286;
            
            public const int costarica_06 = 2131165287;
            
            public const int costarica_07 = 2131165288;
            
            public const int Dariel_Sanabria = 2131165289;
            
            public const int design_bottom_navigation_item_background = 2131165290;
            
            public const int design_fab_background = 2131165291;
            
            public const int design_ic_visibility = 2131165292;
            
            public const int design_ic_visibility_off = 2131165293;
            
            public const int design_password_eye = 2131165294;
            
            public const int design_snackbar_background = 2131165295;
            
            public const int erwin_holzer = 2131165296;
            
            public const int home_screen_vertical = 2131165297;
            
            public const int ic_arrow_drop_down_white = 2131165298;
            
            public const int ic_arrow_drop_up_white = 2131165299;
            
            public const int ic_audiotrack_dark = 2131165300;
            
            public const int ic_audiotrack_light = 2131165301;
            
            public const int ic_cloud_download_white = 2131165302;
            
            public const int ic_dialog_close_dark = 2131165303;
            
            public const int ic_dialog_close_light = 2131165304;
            
            public const int ic_errorstatus = 2131165305;
            
            public const int ic_group_collapse_00 = 2131165306;
            
            public const int ic_group_collapse_01 = 2131165307;
            
            public const int ic_group_collapse_02 = 2131165308;
            
            public const int ic_group_collapse_03 = 2131165309;
            
            public const int ic_group_collapse_04 = 2131165310;
            
            public const int ic_group_collapse_05 = 2131165311;
            
            public const int ic_group_collapse_06 = 2131165312;
            
            public const int ic_group_collapse_07 = 2131165313;
            
            public const int ic_group_collapse_08 = 2131165314;
            
            public const int ic_group_collapse_09 = 2131165315;
            
            public const int ic_group_collapse_10 = 2131165316;
            
            public const int ic_group_collapse_11 = 2131165317;
            
            public const int ic_group_collapse_12 = 2131165318;
            
            public const int ic_group_collapse_13 = 2131165319;
            
            public const int ic_group_collapse_14 = 2131165320;
            
            public const int ic_group_collapse_15 = 2131165321;
            
            public const int ic_group_expand_00 = 2131165322;
            
            public const int ic_group_expand_01 = 2131165323;
            
            public const int ic_group_expand_02 = 2131165324;
            
            public const int ic_group_expand_03 = 2131165325;
            
            public const int ic_group_expand_04 = 2131165326;
            
            public const int ic_group_expand_05 = 2131165327;
            
            public const int ic_group_expand_06 = 2131165328;
            
            public const int ic_group_expand_07 = 2131165329;
            
            public const int ic_group_expand_08 = 2131165330;
            
            public const int ic_group_expand_09 = 2131165331;
            
            public const int ic_group_expand_10 = 2131165332;
            
            public const int ic_group_expand_11 = 2131165333;
            
            public const int ic_group_expand_12 = 2131165334;
            
            public const int ic_group_expand_13 = 2131165335;
            
            public const int ic_group_expand_14 = 2131165336;
            
            public const int ic_group_expand_15 = 2131165337;
            
            public const int ic_home_white = 2131165338;
            
            public const int ic_info_white = 2131165339;
            
            public const int ic_keyboard_arrow_left_white = 2131165340;
            
            public const int ic_keyboard_arrow_left_white_2 = 2131165341;
            
            public const int ic_keyboard_arrow_right_white = 2131165342;
            
            public const int ic_keyboard_double_arrow_left_white = 2131165343;
            
            public const int ic_media_pause_dark = 2131165344;
            
            public const int ic_media_pause_light = 2131165345;
            
            public const int ic_media_play_dark = 2131165346;
            
            public const int ic_media_play_light = 2131165347;
            
            public const int ic_media_stop_dark = 2131165348;
            
            public const int ic_media_stop_light = 2131165349;
            
            public const int ic_mr_button_connected_00_dark = 2131165350;
            
            public const int ic_mr_button_connected_00_light = 2131165351;
            
            public const int ic_mr_button_connected_01_dark = 2131165352;
            
            public const int ic_mr_button_connected_01_light = 2131165353;
            
            public const int ic_mr_button_connected_02_dark = 2131165354;
            
            public const int ic_mr_button_connected_02_light = 2131165355;
            
            public const int ic_mr_button_connected_03_dark = 2131165356;
            
            public const int ic_mr_button_connected_03_light = 2131165357;
            
            public const int ic_mr_button_connected_04_dark = 2131165358;
            
            public const int ic_mr_button_connected_04_light = 2131165359;
            
            public const int ic_mr_button_connected_05_dark = 2131165360;
            
            public const int ic_mr_button_connected_05_light = 2131165361;
            
            public const int ic_mr_button_connected_06_dark = 2131165362;
            
            public const int ic_mr_button_connected_06_light = 2131165363;
            
            public const int ic_mr_button_connected_07_dark = 2131165364;
            
            public const int ic_mr_button_connected_07_light = 2131165365;
            
            public const int ic_mr_button_connected_08_dark = 2131165366;
            
            public const int ic_mr_button_connected_08_light = 2131165367;
            
            public const int ic_mr_button_connected_09_dark = 2131165368;
            
            public const int ic_mr_button_connected_09_light = 2131165369;
            
            public const int ic_mr_button_connected_10_dark = 2131165370;
            
            public const int ic_mr_button_connected_10_light = 2131165371;
            
            public const int ic_mr_button_connected_11_dark = 2131165372;
            
            public const int ic_mr_button_connected_11_light = 2131165373;
            
            public const int ic_mr_button_connected_12_dark = 2131165374;
            
            public const int ic_mr_button_connected_12_light = 2131165375;
            
            public const int ic_mr_button_connected_13_dark = 2131165376;
            
            public const int ic_mr_button_connected_13_light = 2131165377;
            
            public const int ic_mr_button_connected_14_dark = 2131165378;
            
            public const int ic_mr_button_connected_14_light = 2131165379;
            
            public const int ic_mr_button_connected_15_dark = 2131165380;
            
            public const int ic_mr_button_connected_15_light = 2131165381;
            
            public const int ic_mr_button_connected_16_dark = 2131165382;
            
            public const int ic_mr_button_connected_16_light = 2131165383;
            
            public const int ic_mr_button_connected_17_dark = 2131165384;
            
            public const int ic_mr_button_connected_17_light = 2131165385;
            
            public const int ic_mr_button_connected_18_dark = 2131165386;
            
            public const int ic_mr_button_connected_18_light = 2131165387;
            
            public const int ic_mr_button_connected_19_dark = 2131165388;
            
            public const int ic_mr_button_connected_19_light = 2131165389;
            
            public const int ic_mr_button_connected_20_dark = 2131165390;
            
            public const int ic_mr_button_connected_20_light = 2131165391;
            
            public const int ic_mr_button_connected_21_dark = 2131165392;
            
            public const int ic_mr_button_connected_21_light = 2131165393;
            
            public const int ic_mr_button_connected_22_dark = 2131165394;
            
            public const int ic_mr_button_connected_22_light = 2131165395;
            
            public const int ic_mr_button_connected_23_dark = 2131165396;
            
            public const int ic_mr_button_connected_23_light = 2131165397;
            
            public const int ic_mr_button_connected_24_dark = 2131165398;
            
            public const int ic_mr_button_connected_24_light = 2131165399;
            
            public const int ic_mr_button_connected_25_dark = 2131165400;
            
            public const int ic_mr_button_connected_25_light = 2131165401;
            
            public const int ic_mr_button_connected_26_dark = 2131165402;
            
            public const int ic_mr_button_connected_26_light = 2131165403;
            
            public const int ic_mr_button_connected_27_dark = 2131165404;
            
            public const int ic_mr_button_connected_27_light = 2131165405;
            
            public const int ic_mr_button_connected_28_dark = 2131165406;
            
            public const int ic_mr_button_connected_28_light = 2131165407;
            
            public const int ic_mr_button_connected_29_dark = 2131165408;
            
            public const int ic_mr_button_connected_29_light = 2131165409;
            
            public const int ic_mr_button_connected_30_dark = 2131165410;
            
            public const int ic_mr_button_connected_30_light = 2131165411;
            
            public const int ic_mr_button_connecting_00_dark = 2131165412;
            
            public const int ic_mr_button_connecting_00_light = 2131165413;
            
            public const int ic_mr_button_connecting_01_dark = 2131165414;
            
            public const int ic_mr_button_connecting_01_light = 2131165415;
            
            public const int ic_mr_button_connecting_02_dark = 2131165416;
            
            public const int ic_mr_button_connecting_02_light = 2131165417;
            
            public const int ic_mr_button_connecting_03_dark = 2131165418;
            
            public const int ic_mr_button_connecting_03_light = 2131165419;
            
            public const int ic_mr_button_connecting_04_dark = 2131165420;
            
            public const int ic_mr_button_connecting_04_light = 2131165421;
            
            public const int ic_mr_button_connecting_05_dark = 2131165422;
            
            public const int ic_mr_button_connecting_05_light = 2131165423;
            
            public const int ic_mr_button_connecting_06_dark = 2131165424;
            
            public const int ic_mr_button_connecting_06_light = 2131165425;
            
            public const int ic_mr_button_connecting_07_dark = 2131165426;
            
            public const int ic_mr_button_connecting_07_light = 2131165427;
            
            public const int ic_mr_button_connecting_08_dark = 2131165428;
            
            public const int ic_mr_button_connecting_08_light = 2131165429;
            
            public const int ic_mr_button_connecting_09_dark = 2131165430;
            
            public const int ic_mr_button_connecting_09_light = 2131165431;
            
            public const int ic_mr_button_connecting_10_dark = 2131165432;
            
            public const int ic_mr_button_connecting_10_light = 2131165433;
            
            public const int ic_mr_button_connecting_11_dark = 2131165434;
            
            public const int ic_mr_button_connecting_11_light = 2131165435;
            
            public const int ic_mr_button_connecting_12_dark = 2131165436;
            
            public const int ic_mr_button_connecting_12_light = 2131165437;
            
            public const int ic_mr_button_connecting_13_dark = 2131165438;
            
            public const int ic_mr_button_connecting_13_light = 2131165439;
            
            public const int ic_mr_button_connecting_14_dark = 2131165440;
            
            public const int ic_mr_button_connecting_14_light = 2131165441;
            
            public const int ic_mr_button_connecting_15_dark = 2131165442;
            
            public const int ic_mr_button_connecting_15_light = 2131165443;
            
            public const int ic_mr_button_connecting_16_dark = 2131165444;
            
            public const int ic_mr_button_connecting_16_light = 2131165445;
            
            public const int ic_mr_button_connecting_17_dark = 2131165446;
            
            public const int ic_mr_button_connecting_17_light = 2131165447;
            
            public const int ic_mr_button_connecting_18_dark = 2131165448;
            
            public const int ic_mr_button_connecting_18_light = 2131165449;
            
            public const int ic_mr_button_connecting_19_dark = 2131165450;
            
            public const int ic_mr_button_connecting_19_light = 2131165451;
            
            public const int ic_mr_button_connecting_20_dark = 2131165452;
            
            public const int ic_mr_button_connecting_20_light = 2131165453;
            
            public const int ic_mr_button_connecting_21_dark = 2131165454;
            
            public const int ic_mr_button_connecting_21_light = 2131165455;
            
            public const int ic_mr_button_connecting_22_dark = 2131165456;
            
            public const int ic_mr_button_connecting_22_light = 2131165457;
            
            public const int ic_mr_button_connecting_23_dark = 2131165458;
            
            public const int ic_mr_button_connecting_23_light = 2131165459;
            
            public const int ic_mr_button_connecting_24_dark = 2131165460;
            
            public const int ic_mr_button_connecting_24_light = 2131165461;
            
            public const int ic_mr_button_connecting_25_dark = 2131165462;
            
            public const int ic_mr_button_connecting_25_light = 2131165463;
            
            public const int ic_mr_button_connecting_26_dark = 2131165464;
            
            public const int ic_mr_button_connecting_26_light = 2131165465;
            
            public const int ic_mr_button_connecting_27_dark = 2131165466;
            
            public const int ic_mr_button_connecting_27_light = 2131165467;
            
            public const int ic_mr_button_connecting_28_dark = 2131165468;
            
            public const int ic_mr_button_connecting_28_light = 2131165469;
            
            public const int ic_mr_button_connecting_29_dark = 2131165470;
            
            public const int ic_mr_button_connecting_29_light = 2131165471;
            
            public const int ic_mr_button_connecting_30_dark = 2131165472;
            
            public const int ic_mr_button_connecting_30_light = 2131165473;
            
            public const int ic_mr_button_disabled_dark = 2131165474;
            
            public const int ic_mr_button_disabled_light = 2131165475;
            
            public const int ic_mr_button_disconnected_dark = 2131165476;
            
            public const int ic_mr_button_disconnected_light = 2131165477;
            
            public const int ic_mr_button_grey = 2131165478;
            
            public const int ic_mtrl_chip_checked_black = 2131165479;
            
            public const int ic_mtrl_chip_checked_circle = 2131165480;
            
            public const int ic_mtrl_chip_close_circle = 2131165481;
            
            public const int ic_remove_red_eye_green = 2131165482;
            
            public const int ic_remove_red_eye_green_border = 2131165483;
            
            public const int ic_remove_red_eye_white = 2131165484;
            
            public const int ic_remove_red_eye_white_border = 2131165485;
            
            public const int ic_shopping_cart_white = 2131165486;
            
            public const int ic_star_border_green = 2131165487;
            
            public const int ic_star_border_white = 2131165488;
            
            public const int ic_star_green = 2131165489;
            
            public const int ic_star_white = 2131165490;
            
            public const int ic_successstatus = 2131165491;
            
            public const int ic_vol_type_speaker_dark = 2131165492;
            
            public const int ic_vol_type_speaker_group_dark = 2131165493;
            
            public const int ic_vol_type_speaker_group_light = 2131165494;
            
            public const int ic_vol_type_speaker_light = 2131165495;
            
            public const int ic_vol_type_tv_dark = 2131165496;
            
            public const int ic_vol_type_tv_light = 2131165497;
            
            public const int icon = 2131165498;
            
            public const int icon_details_active = 2131165499;
            
            public const int icon_general_active = 2131165500;
            
            public const int icon_map_active = 2131165501;
            
            public const int icon_similar_active = 2131165502;
            
            public const int icon_toolbar_details_active = 2131165503;
            
            public const int icon_toolbar_details_inactive = 2131165504;
            
            public const int icon_toolbar_thumbs_active = 2131165505;
            
            public const int icon_toolbar_thumbs_inactive = 2131165506;
            
            public const int Jim_Cordoba = 2131165507;
            
            public const int Jorge_San_Gil = 2131165508;
            
            public const int drabevik_gernot = 2131165509;
            
            public const int drabevik_richard = 2131165510;
            
            public const int drabevik_stefan = 2131165511;
            
            public const int layer_cr_AO_trans = 2131165512;
            
            public const int layer_cr_BACKGROUND = 2131165513;
            
            public const int layer_cr_CM_trans = 2131165514;
            
            public const int layer_cr_legend = 2131165515;
            
            public const int layer_cr_NE_trans = 2131165516;
            
            public const int layer_cr_NM_trans = 2131165517;
            
            public const int layer_cr_NW_trans = 2131165518;
            
            public const int layer_cr_PO_trans = 2131165519;
            
            public const int layer_cr_SE_trans = 2131165520;
            
            public const int layer_cr_SM_trans = 2131165521;
            
            public const int layer_cr_SW_trans = 2131165522;
            
            public const int lock_image = 2131165523;
            
            public const int medres_Photo_10040 = 2131165524;
            
            public const int medres_Photo_10041 = 2131165525;
            
            public const int medres_Photo_10055 = 2131165526;
            
            public const int medres_Photo_10056 = 2131165527;
            
            public const int medres_Photo_10057 = 2131165528;
            
            public const int medres_Photo_10115 = 2131165529;
            
            public const int medres_Photo_10116 = 2131165530;
            
            public const int medres_Photo_137 = 2131165531;
            
            public const int medres_Photo_142 = 2131165532;
            
            public const int medres_Photo_143 = 2131165533;
            
            public const int medres_Photo_144 = 2131165534;
            
            public const int medres_Photo_151 = 2131165535;
            
            public const int medres_Photo_152 = 2131165536;
            
            public const int medres_Photo_153 = 2131165537;
            
            public const int medres_Photo_1643 = 2131165538;
            
            public const int medres_Photo_1644 = 2131165539;
            
            public const int medres_Photo_170 = 2131165540;
            
            public const int medres_Photo_171 = 2131165541;
            
            public const int medres_Photo_1814 = 2131165542;
            
            public const int medres_Photo_1815 = 2131165543;
            
            public const int medres_Photo_1816 = 2131165544;
            
            public const int medres_Photo_1817 = 2131165545;
            
            public const int medres_Photo_1818 = 2131165546;
            
            public const int medres_Photo_197 = 2131165547;
            
            public const int medres_Photo_2 = 2131165548;
            
            public const int medres_Photo_208 = 2131165549;
            
            public const int medres_Photo_209 = 2131165550;
            
            public const int medres_Photo_21 = 2131165551;
            
            public const int medres_Photo_22 = 2131165552;
            
            public const int medres_Photo_23 = 2131165553;
            
            public const int medres_Photo_2867 = 2131165554;
            
            public const int medres_Photo_2868 = 2131165555;
            
            public const int medres_Photo_2869 = 2131165556;
            
            public const int medres_Photo_3 = 2131165557;
            
            public const int medres_Photo_347 = 2131165558;
            
            public const int medres_Photo_36 = 2131165559;
            
            public const int medres_Photo_3613 = 2131165560;
            
            public const int medres_Photo_37 = 2131165561;
            
            public const int medres_Photo_3738 = 2131165562;
            
            public const int medres_Photo_3777 = 2131165563;
            
            public const int medres_Photo_3778 = 2131165564;
            
            public const int medres_Photo_3779 = 2131165565;
            
            public const int medres_Photo_4 = 2131165566;
            
            public const int medres_Photo_401 = 2131165567;
            
            public const int medres_Photo_402 = 2131165568;
            
            public const int medres_Photo_405 = 2131165569;
            
            public const int medres_Photo_406 = 2131165570;
            
            public const int medres_Photo_407 = 2131165571;
            
            public const int medres_Photo_415 = 2131165572;
            
            public const int medres_Photo_416 = 2131165573;
            
            public const int medres_Photo_4162 = 2131165574;
            
            public const int medres_Photo_4163 = 2131165575;
            
            public const int medres_Photo_4164 = 2131165576;
            
            public const int medres_Photo_43 = 2131165577;
            
            public const int medres_Photo_432 = 2131165578;
            
            public const int medres_Photo_433 = 2131165579;
            
            public const int medres_Photo_44 = 2131165580;
            
            public const int medres_Photo_45 = 2131165581;
            
            public const int medres_Photo_451 = 2131165582;
            
            public const int medres_Photo_452 = 2131165583;
            
            public const int medres_Photo_454 = 2131165584;
            
            public const int medres_Photo_455 = 2131165585;
            
            public const int medres_Photo_456 = 2131165586;
            
            public const int medres_Photo_5079 = 2131165587;
            
            public const int medres_Photo_5080 = 2131165588;
            
            public const int medres_Photo_5081 = 2131165589;
            
            public const int medres_Photo_5110 = 2131165590;
            
            public const int medres_Photo_5111 = 2131165591;
            
            public const int medres_Photo_5186 = 2131165592;
            
            public const int medres_Photo_5231 = 2131165593;
            
            public const int medres_Photo_5246 = 2131165594;
            
            public const int medres_Photo_5247 = 2131165595;
            
            public const int medres_Photo_5385 = 2131165596;
            
            public const int medres_Photo_5386 = 2131165597;
            
            public const int medres_Photo_5713 = 2131165598;
            
            public const int medres_Photo_5714 = 2131165599;
            
            public const int medres_Photo_5830 = 2131165600;
            
            public const int medres_Photo_5831 = 2131165601;
            
            public const int medres_Photo_6 = 2131165602;
            
            public const int medres_Photo_60 = 2131165603;
            
            public const int medres_Photo_6096 = 2131165604;
            
            public const int medres_Photo_61 = 2131165605;
            
            public const int medres_Photo_618 = 2131165606;
            
            public const int medres_Photo_619 = 2131165607;
            
            public const int medres_Photo_620 = 2131165608;
            
            public const int medres_Photo_621 = 2131165609;
            
            public const int medres_Photo_622 = 2131165610;
            
            public const int medres_Photo_623 = 2131165611;
            
            public const int medres_Photo_659 = 2131165612;
            
            public const int medres_Photo_7 = 2131165613;
            
            public const int medres_Photo_7225 = 2131165614;
            
            public const int medres_Photo_7427 = 2131165615;
            
            public const int medres_Photo_7479 = 2131165616;
            
            public const int medres_Photo_7482 = 2131165617;
            
            public const int medres_Photo_7590 = 2131165618;
            
            public const int medres_Photo_8 = 2131165619;
            
            public const int medres_Photo_8200 = 2131165620;
            
            public const int medres_Photo_8201 = 2131165621;
            
            public const int medres_Photo_8317 = 2131165622;
            
            public const int medres_Photo_8318 = 2131165623;
            
            public const int medres_Photo_8319 = 2131165624;
            
            public const int medres_Photo_8320 = 2131165625;
            
            public const int medres_Photo_84 = 2131165626;
            
            public const int medres_Photo_8684 = 2131165627;
            
            public const int medres_Photo_8718 = 2131165628;
            
            public const int medres_Photo_8719 = 2131165629;
            
            public const int medres_Photo_8737 = 2131165630;
            
            public const int medres_Photo_9107 = 2131165631;
            
            public const int medres_Photo_93 = 2131165632;
            
            public const int medres_Photo_94 = 2131165633;
            
            public const int medres_Photo_9638 = 2131165634;
            
            public const int medres_Photo_9761 = 2131165635;
            
            public const int minor_torres_salazar = 2131165636;
            
            public const int mr_button_connected_dark = 2131165637;
            
            public const int mr_button_connected_light = 2131165638;
            
            public const int mr_button_connecting_dark = 2131165639;
            
            public const int mr_button_connecting_light = 2131165640;
            
            public const int mr_button_dark = 2131165641;
            
            public const int mr_button_light = 2131165642;
            
            public const int mr_dialog_close_dark = 2131165643;
            
            public const int mr_dialog_close_light = 2131165644;
            
            public const int mr_dialog_material_background_dark = 2131165645;
            
            public const int mr_dialog_material_background_light = 2131165646;
            
            public const int mr_group_collapse = 2131165647;
            
            public const int mr_group_expand = 2131165648;
            
            public const int mr_media_pause_dark = 2131165649;
            
            public const int mr_media_pause_light = 2131165650;
            
            public const int mr_media_play_dark = 2131165651;
            
            public const int mr_media_play_light = 2131165652;
            
            public const int mr_media_stop_dark = 2131165653;
            
            public const int mr_media_stop_light = 2131165654;
            
            public const int mr_vol_type_audiotrack_dark = 2131165655;
            
            public const int mr_vol_type_audiotrack_light = 2131165656;
            
            public const int mtrl_snackbar_background = 2131165657;
            
            public const int mtrl_tabs_default_indicator = 2131165658;
            
            public const int navigation_empty_icon = 2131165659;
            
            public const int notification_action_background = 2131165660;
            
            public const int notification_bg = 2131165661;
            
            public const int notification_bg_low = 2131165662;
            
            public const int notification_bg_low_normal = 2131165663;
            
            public const int notification_bg_low_pressed = 2131165664;
            
            public const int notification_bg_normal = 2131165665;
            
            public const int notification_bg_normal_pressed = 2131165666;
            
            public const int notification_icon = 2131165667;
            
            public const int notification_icon_background = 2131165668;
            
            public const int notification_template_icon_bg = 2131165669;
            
            public const int notification_template_icon_low_bg = 2131165670;
            
            public const int notification_tile_bg = 2131165671;
            
            public const int notify_panel_notification_icon_bg = 2131165672;
            
            public const int placeholder_image = 2131165673;
            
            public const int roundedbg = 2131165674;
            
            public const int roundedbgdark = 2131165675;
            
            public const int splash_image = 2131165676;
            
            public const int SplashScreen = 2131165677;
            
            public const int thumb_Package_10 = 2131165678;
            
            public const int thumb_Package_11 = 2131165679;
            
            public const int thumb_Package_13 = 2131165680;
            
            public const int thumb_Package_17 = 2131165681;
            
            public const int thumb_Package_18 = 2131165682;
            
            public const int thumb_Package_2 = 2131165683;
            
            public const int thumb_Package_23 = 2131165684;
            
            public const int thumb_Package_3 = 2131165685;
            
            public const int thumb_Package_4 = 2131165686;
            
            public const int thumb_Package_5 = 2131165687;
            
            public const int thumb_Package_6 = 2131165688;
            
            public const int thumb_Package_7 = 2131165689;
            
            public const int thumb_Package_8 = 2131165690;
            
            public const int thumb_Package_9 = 2131165691;
            
            public const int thumb_Photo_1 = 2131165692;
            
            public const int thumb_Photo_10040 = 2131165693;
            
            public const int thumb_Photo_10057 = 2131165694;
            
            public const int thumb_Photo_10115 = 2131165695;
            
            public const int thumb_Photo_1017 = 2131165696;
            
            public const int thumb_Photo_1023 = 2131165697;
            
            public const int thumb_Photo_1024 = 2131165698;
            
            public const int thumb_Photo_1032 = 2131165699;
            
            public const int thumb_Photo_1039 = 2131165700;
            
            public const int thumb_Photo_1042 = 2131165701;
            
            public const int thumb_Photo_1044 = 2131165702;
            
            public const int thumb_Photo_1047 = 2131165703;
            
            public const int thumb_Photo_1049 = 2131165704;
            
            public const int thumb_Photo_1052 = 2131165705;
            
            public const int thumb_Photo_1055 = 2131165706;
            
            public const int thumb_Photo_1059 = 2131165707;
            
            public const int thumb_Photo_107 = 2131165708;
            
            public const int thumb_Photo_1076 = 2131165709;
            
            public const int thumb_Photo_1121 = 2131165710;
            
            public const int thumb_Photo_1130 = 2131165711;
            
            public const int thumb_Photo_1133 = 2131165712;
            
            public const int thumb_Photo_1136 = 2131165713;
            
            public const int thumb_Photo_1141 = 2131165714;
            
            public const int thumb_Photo_1152 = 2131165715;
            
            public const int thumb_Photo_116 = 2131165716;
            
            public const int thumb_Photo_1163 = 2131165717;
            
            public const int thumb_Photo_1171 = 2131165718;
            
            public const int thumb_Photo_1187 = 2131165719;
            
            public const int thumb_Photo_119 = 2131165720;
            
            public const int thumb_Photo_1190 = 2131165721;
            
            public const int thumb_Photo_1200 = 2131165722;
            
            public const int thumb_Photo_1203 = 2131165723;
            
            public const int thumb_Photo_1209 = 2131165724;
            
            public const int thumb_Photo_121 = 2131165725;
            
            public const int thumb_Photo_1243 = 2131165726;
            
            public const int thumb_Photo_1247 = 2131165727;
            
            public const int thumb_Photo_1248 = 2131165728;
            
            public const int thumb_Photo_1259 = 2131165729;
            
            public const int thumb_Photo_126 = 2131165730;
            
            public const int thumb_Photo_131 = 2131165731;
            
            public const int thumb_Photo_1330 = 2131165732;
            
            public const int thumb_Photo_134 = 2131165733;
            
            public const int thumb_Photo_135 = 2131165734;
            
            public const int thumb_Photo_1371 = 2131165735;
            
            public const int thumb_Photo_138 = 2131165736;
            
            public const int thumb_Photo_1383 = 2131165737;
            
            public const int thumb_Photo_1384 = 2131165738;
            
            public const int thumb_Photo_1388 = 2131165739;
            
            public const int thumb_Photo_1390 = 2131165740;
            
            public const int thumb_Photo_1393 = 2131165741;
            
            public const int thumb_Photo_142 = 2131165742;
            
            public const int thumb_Photo_143 = 2131165743;
            
            public const int thumb_Photo_1435 = 2131165744;
            
            public const int thumb_Photo_1446 = 2131165745;
            
            public const int thumb_Photo_147 = 2131165746;
            
            public const int thumb_Photo_151 = 2131165747;
            
            public const int thumb_Photo_1526 = 2131165748;
            
            public const int thumb_Photo_154 = 2131165749;
            
            public const int thumb_Photo_1565 = 2131165750;
            
            public const int thumb_Photo_1570 = 2131165751;
            
            public const int thumb_Photo_1591 = 2131165752;
            
            public const int thumb_Photo_1596 = 2131165753;
            
            public const int thumb_Photo_163 = 2131165754;
            
            public const int thumb_Photo_1644 = 2131165755;
            
            public const int thumb_Photo_1645 = 2131165756;
            
            public const int thumb_Photo_165 = 2131165757;
            
            public const int thumb_Photo_1661 = 2131165758;
            
            public const int thumb_Photo_167 = 2131165759;
            
            public const int thumb_Photo_170 = 2131165760;
            
            public const int thumb_Photo_171 = 2131165761;
            
            public const int thumb_Photo_1814 = 2131165762;
            
            public const int thumb_Photo_1816 = 2131165763;
            
            public const int thumb_Photo_1818 = 2131165764;
            
            public const int thumb_Photo_1820 = 2131165765;
            
            public const int thumb_Photo_1833 = 2131165766;
            
            public const int thumb_Photo_187 = 2131165767;
            
            public const int thumb_Photo_1880 = 2131165768;
            
            public const int thumb_Photo_1962 = 2131165769;
            
            public const int thumb_Photo_197 = 2131165770;
            
            public const int thumb_Photo_198 = 2131165771;
            
            public const int thumb_Photo_199 = 2131165772;
            
            public const int thumb_Photo_2 = 2131165773;
            
            public const int thumb_Photo_20 = 2131165774;
            
            public const int thumb_Photo_204 = 2131165775;
            
            public const int thumb_Photo_206 = 2131165776;
            
            public const int thumb_Photo_2065 = 2131165777;
            
            public const int thumb_Photo_207 = 2131165778;
            
            public const int thumb_Photo_2070 = 2131165779;
            
            public const int thumb_Photo_208 = 2131165780;
            
            public const int thumb_Photo_209 = 2131165781;
            
            public const int thumb_Photo_2094 = 2131165782;
            
            public const int thumb_Photo_21 = 2131165783;
            
            public const int thumb_Photo_210 = 2131165784;
            
            public const int thumb_Photo_2104 = 2131165785;
            
            public const int thumb_Photo_2109 = 2131165786;
            
            public const int thumb_Photo_2121 = 2131165787;
            
            public const int thumb_Photo_2128 = 2131165788;
            
            public const int thumb_Photo_2139 = 2131165789;
            
            public const int thumb_Photo_216 = 2131165790;
            
            public const int thumb_Photo_218 = 2131165791;
            
            public const int thumb_Photo_220 = 2131165792;
            
            public const int thumb_Photo_223 = 2131165793;
            
            public const int thumb_Photo_224 = 2131165794;
            
            public const int thumb_Photo_229 = 2131165795;
            
            public const int thumb_Photo_23 = 2131165796;
            
            public const int thumb_Photo_230 = 2131165797;
            
            public const int thumb_Photo_233 = 2131165798;
            
            public const int thumb_Photo_235 = 2131165799;
            
            public const int thumb_Photo_243 = 2131165800;
            
            public const int thumb_Photo_2500 = 2131165801;
            
            public const int thumb_Photo_2567 = 2131165802;
            
            public const int thumb_Photo_266 = 2131165803;
            
            public const int thumb_Photo_27 = 2131165804;
            
            public const int thumb_Photo_2722 = 2131165805;
            
            public const int thumb_Photo_276 = 2131165806;
            
            public const int thumb_Photo_2766 = 2131165807;
            
            public const int thumb_Photo_278 = 2131165808;
            
            public const int thumb_Photo_280 = 2131165809;
            
            public const int thumb_Photo_2826 = 2131165810;
            
            public const int thumb_Photo_283 = 2131165811;
            
            public const int thumb_Photo_2830 = 2131165812;
            
            public const int thumb_Photo_2837 = 2131165813;
            
            public const int thumb_Photo_2856 = 2131165814;
            
            public const int thumb_Photo_2867 = 2131165815;
            
            public const int thumb_Photo_2868 = 2131165816;
            
            public const int thumb_Photo_2872 = 2131165817;
            
            public const int thumb_Photo_2879 = 2131165818;
            
            public const int thumb_Photo_288 = 2131165819;
            
            public const int thumb_Photo_2900 = 2131165820;
            
            public const int thumb_Photo_2902 = 2131165821;
            
            public const int thumb_Photo_2905 = 2131165822;
            
            public const int thumb_Photo_2906 = 2131165823;
            
            public const int thumb_Photo_2907 = 2131165824;
            
            public const int thumb_Photo_2909 = 2131165825;
            
            public const int thumb_Photo_2910 = 2131165826;
            
            public const int thumb_Photo_2917 = 2131165827;
            
            public const int thumb_Photo_2918 = 2131165828;
            
            public const int thumb_Photo_2922 = 2131165829;
            
            public const int thumb_Photo_2924 = 2131165830;
            
            public const int thumb_Photo_2926 = 2131165831;
            
            public const int thumb_Photo_2931 = 2131165832;
            
            public const int thumb_Photo_2936 = 2131165833;
            
            public const int thumb_Photo_2953 = 2131165834;
            
            public const int thumb_Photo_2954 = 2131165835;
            
            public const int thumb_Photo_2957 = 2131165836;
            
            public const int thumb_Photo_297 = 2131165837;
            
            public const int thumb_Photo_2972 = 2131165838;
            
            public const int thumb_Photo_2984 = 2131165839;
            
            public const int thumb_Photo_3 = 2131165840;
            
            public const int thumb_Photo_3014 = 2131165841;
            
            public const int thumb_Photo_3027 = 2131165842;
            
            public const int thumb_Photo_303 = 2131165843;
            
            public const int thumb_Photo_3051 = 2131165844;
            
            public const int thumb_Photo_3059 = 2131165845;
            
            public const int thumb_Photo_3065 = 2131165846;
            
            public const int thumb_Photo_3067 = 2131165847;
            
            public const int thumb_Photo_3069 = 2131165848;
            
            public const int thumb_Photo_3073 = 2131165849;
            
            public const int thumb_Photo_308 = 2131165850;
            
            public const int thumb_Photo_3151 = 2131165851;
            
            public const int thumb_Photo_3154 = 2131165852;
            
            public const int thumb_Photo_317 = 2131165853;
            
            public const int thumb_Photo_321 = 2131165854;
            
            public const int thumb_Photo_322 = 2131165855;
            
            public const int thumb_Photo_333 = 2131165856;
            
            public const int thumb_Photo_334 = 2131165857;
            
            public const int thumb_Photo_339 = 2131165858;
            
            public const int thumb_Photo_34 = 2131165859;
            
            public const int thumb_Photo_343 = 2131165860;
            
            public const int thumb_Photo_344 = 2131165861;
            
            public const int thumb_Photo_345 = 2131165862;
            
            public const int thumb_Photo_3456 = 2131165863;
            
            public const int thumb_Photo_3460 = 2131165864;
            
            public const int thumb_Photo_347 = 2131165865;
            
            public const int thumb_Photo_3504 = 2131165866;
            
            public const int thumb_Photo_3538 = 2131165867;
            
            public const int thumb_Photo_3549 = 2131165868;
            
            public const int thumb_Photo_3579 = 2131165869;
            
            public const int thumb_Photo_36 = 2131165870;
            
            public const int thumb_Photo_3606 = 2131165871;
            
            public const int thumb_Photo_3607 = 2131165872;
            
            public const int thumb_Photo_3608 = 2131165873;
            
            public const int thumb_Photo_361 = 2131165874;
            
            public const int thumb_Photo_3613 = 2131165875;
            
            public const int thumb_Photo_3626 = 2131165876;
            
            public const int thumb_Photo_365 = 2131165877;
            
            public const int thumb_Photo_366 = 2131165878;
            
            public const int thumb_Photo_3671 = 2131165879;
            
            public const int thumb_Photo_369 = 2131165880;
            
            public const int thumb_Photo_374 = 2131165881;
            
            public const int thumb_Photo_375 = 2131165882;
            
            public const int thumb_Photo_376 = 2131165883;
            
            public const int thumb_Photo_377 = 2131165884;
            
            public const int thumb_Photo_3777 = 2131165885;
            
            public const int thumb_Photo_38 = 2131165886;
            
            public const int thumb_Photo_380 = 2131165887;
            
            public const int thumb_Photo_381 = 2131165888;
            
            public const int thumb_Photo_382 = 2131165889;
            
            public const int thumb_Photo_385 = 2131165890;
            
            public const int thumb_Photo_3863 = 2131165891;
            
            public const int thumb_Photo_3869 = 2131165892;
            
            public const int thumb_Photo_3876 = 2131165893;
            
            public const int thumb_Photo_3888 = 2131165894;
            
            public const int thumb_Photo_389 = 2131165895;
            
            public const int thumb_Photo_3900 = 2131165896;
            
            public const int thumb_Photo_3904 = 2131165897;
            
            public const int thumb_Photo_3908 = 2131165898;
            
            public const int thumb_Photo_3912 = 2131165899;
            
            public const int thumb_Photo_3925 = 2131165900;
            
            public const int thumb_Photo_394 = 2131165901;
            
            public const int thumb_Photo_395 = 2131165902;
            
            public const int thumb_Photo_3956 = 2131165903;
            
            public const int thumb_Photo_396 = 2131165904;
            
            public const int thumb_Photo_3963 = 2131165905;
            
            public const int thumb_Photo_399 = 2131165906;
            
            public const int thumb_Photo_401 = 2131165907;
            
            public const int thumb_Photo_402 = 2131165908;
            
            public const int thumb_Photo_405 = 2131165909;
            
            public const int thumb_Photo_408 = 2131165910;
            
            public const int thumb_Photo_41 = 2131165911;
            
            public const int thumb_Photo_411 = 2131165912;
            
            public const int thumb_Photo_412 = 2131165913;
            
            public const int thumb_Photo_415 = 2131165914;
            
            public const int thumb_Photo_4162 = 2131165915;
            
            public const int thumb_Photo_418 = 2131165916;
            
            public const int thumb_Photo_419 = 2131165917;
            
            public const int thumb_Photo_420 = 2131165918;
            
            public const int thumb_Photo_4213 = 2131165919;
            
            public const int thumb_Photo_4216 = 2131165920;
            
            public const int thumb_Photo_4219 = 2131165921;
            
            public const int thumb_Photo_4224 = 2131165922;
            
            public const int thumb_Photo_4277 = 2131165923;
            
            public const int thumb_Photo_4294 = 2131165924;
            
            public const int thumb_Photo_4295 = 2131165925;
            
            public const int thumb_Photo_43 = 2131165926;
            
            public const int thumb_Photo_4308 = 2131165927;
            
            public const int thumb_Photo_432 = 2131165928;
            
            public const int thumb_Photo_4373 = 2131165929;
            
            public const int thumb_Photo_44 = 2131165930;
            
            public const int thumb_Photo_4406 = 2131165931;
            
            public const int thumb_Photo_4412 = 2131165932;
            
            public const int thumb_Photo_4414 = 2131165933;
            
            public const int thumb_Photo_4416 = 2131165934;
            
            public const int thumb_Photo_4417 = 2131165935;
            
            public const int thumb_Photo_4431 = 2131165936;
            
            public const int thumb_Photo_4436 = 2131165937;
            
            public const int thumb_Photo_451 = 2131165938;
            
            public const int thumb_Photo_4516 = 2131165939;
            
            public const int thumb_Photo_4520 = 2131165940;
            
            public const int thumb_Photo_4533 = 2131165941;
            
            public const int thumb_Photo_4535 = 2131165942;
            
            public const int thumb_Photo_4538 = 2131165943;
            
            public const int thumb_Photo_454 = 2131165944;
            
            public const int thumb_Photo_4540 = 2131165945;
            
            public const int thumb_Photo_4542 = 2131165946;
            
            public const int thumb_Photo_4549 = 2131165947;
            
            public const int thumb_Photo_4552 = 2131165948;
            
            public const int thumb_Photo_4554 = 2131165949;
            
            public const int thumb_Photo_4558 = 2131165950;
            
            public const int thumb_Photo_4560 = 2131165951;
            
            public const int thumb_Photo_4562 = 2131165952;
            
            public const int thumb_Photo_4563 = 2131165953;
            
            public const int thumb_Photo_4569 = 2131165954;
            
            public const int thumb_Photo_4570 = 2131165955;
            
            public const int thumb_Photo_4571 = 2131165956;
            
            public const int thumb_Photo_4572 = 2131165957;
            
            public const int thumb_Photo_4574 = 2131165958;
            
            public const int thumb_Photo_4589 = 2131165959;
            
            public const int thumb_Photo_4591 = 2131165960;
            
            public const int thumb_Photo_4598 = 2131165961;
            
            public const int thumb_Photo_46 = 2131165962;
            
            public const int thumb_Photo_460 = 2131165963;
            
            public const int thumb_Photo_4601 = 2131165964;
            
            public const int thumb_Photo_4604 = 2131165965;
            
            public const int thumb_Photo_4608 = 2131165966;
            
            public const int thumb_Photo_4609 = 2131165967;
            
            public const int thumb_Photo_4610 = 2131165968;
            
            public const int thumb_Photo_4662 = 2131165969;
            
            public const int thumb_Photo_4665 = 2131165970;
            
            public const int thumb_Photo_4669 = 2131165971;
            
            public const int thumb_Photo_4706 = 2131165972;
            
            public const int thumb_Photo_4709 = 2131165973;
            
            public const int thumb_Photo_4712 = 2131165974;
            
            public const int thumb_Photo_4713 = 2131165975;
            
            public const int thumb_Photo_472 = 2131165976;
            
            public const int thumb_Photo_4720 = 2131165977;
            
            public const int thumb_Photo_4721 = 2131165978;
            
            public const int thumb_Photo_4724 = 2131165979;
            
            public const int thumb_Photo_473 = 2131165980;
            
            public const int thumb_Photo_4736 = 2131165981;
            
            public const int thumb_Photo_4743 = 2131165982;
            
            public const int thumb_Photo_475 = 2131165983;
            
            public const int thumb_Photo_478 = 2131165984;
            
            public const int thumb_Photo_480 = 2131165985;
            
            public const int thumb_Photo_481 = 2131165986;
            
            public const int thumb_Photo_4812 = 2131165987;
            
            public const int thumb_Photo_4814 = 2131165988;
            
            public const int thumb_Photo_4816 = 2131165989;
            
            public const int thumb_Photo_4838 = 2131165990;
            
            public const int thumb_Photo_4847 = 2131165991;
            
            public const int thumb_Photo_4856 = 2131165992;
            
            public const int thumb_Photo_4859 = 2131165993;
            
            public const int thumb_Photo_4861 = 2131165994;
            
            public const int thumb_Photo_4875 = 2131165995;
            
            public const int thumb_Photo_4880 = 2131165996;
            
            public const int thumb_Photo_4911 = 2131165997;
            
            public const int thumb_Photo_4922 = 2131165998;
            
            public const int thumb_Photo_4926 = 2131165999;
            
            public const int thumb_Photo_4940 = 2131166000;
            
            public const int thumb_Photo_4945 = 2131166001;
            
            public const int thumb_Photo_4946 = 2131166002;
            
            public const int thumb_Photo_4949 = 2131166003;
            
            public const int thumb_Photo_4962 = 2131166004;
            
            public const int thumb_Photo_4974 = 2131166005;
            
            public const int thumb_Photo_4977 = 2131166006;
            
            public const int thumb_Photo_4978 = 2131166007;
            
            public const int thumb_Photo_4981 = 2131166008;
            
            public const int thumb_Photo_4999 = 2131166009;
            
            public const int thumb_Photo_5 = 2131166010;
            
            public const int thumb_Photo_50 = 2131166011;
            
            public const int thumb_Photo_5007 = 2131166012;
            
            public const int thumb_Photo_5022 = 2131166013;
            
            public const int thumb_Photo_5025 = 2131166014;
            
            public const int thumb_Photo_5027 = 2131166015;
            
            public const int thumb_Photo_5066 = 2131166016;
            
            public const int thumb_Photo_5074 = 2131166017;
            
            public const int thumb_Photo_5076 = 2131166018;
            
            public const int thumb_Photo_5077 = 2131166019;
            
            public const int thumb_Photo_5079 = 2131166020;
            
            public const int thumb_Photo_508 = 2131166021;
            
            public const int thumb_Photo_5085 = 2131166022;
            
            public const int thumb_Photo_509 = 2131166023;
            
            public const int thumb_Photo_5091 = 2131166024;
            
            public const int thumb_Photo_5097 = 2131166025;
            
            public const int thumb_Photo_5101 = 2131166026;
            
            public const int thumb_Photo_5104 = 2131166027;
            
            public const int thumb_Photo_5106 = 2131166028;
            
            public const int thumb_Photo_5110 = 2131166029;
            
            public const int thumb_Photo_5119 = 2131166030;
            
            public const int thumb_Photo_5121 = 2131166031;
            
            public const int thumb_Photo_5131 = 2131166032;
            
            public const int thumb_Photo_5145 = 2131166033;
            
            public const int thumb_Photo_5146 = 2131166034;
            
            public const int thumb_Photo_5147 = 2131166035;
            
            public const int thumb_Photo_5148 = 2131166036;
            
            public const int thumb_Photo_5149 = 2131166037;
            
            public const int thumb_Photo_5150 = 2131166038;
            
            public const int thumb_Photo_5152 = 2131166039;
            
            public const int thumb_Photo_5157 = 2131166040;
            
            public const int thumb_Photo_5158 = 2131166041;
            
            public const int thumb_Photo_5159 = 2131166042;
            
            public const int thumb_Photo_5161 = 2131166043;
            
            public const int thumb_Photo_5162 = 2131166044;
            
            public const int thumb_Photo_5163 = 2131166045;
            
            public const int thumb_Photo_5164 = 2131166046;
            
            public const int thumb_Photo_5166 = 2131166047;
            
            public const int thumb_Photo_5168 = 2131166048;
            
            public const int thumb_Photo_5169 = 2131166049;
            
            public const int thumb_Photo_5170 = 2131166050;
            
            public const int thumb_Photo_5190 = 2131166051;
            
            public const int thumb_Photo_52 = 2131166052;
            
            public const int thumb_Photo_5212 = 2131166053;
            
            public const int thumb_Photo_5214 = 2131166054;
            
            public const int thumb_Photo_5216 = 2131166055;
            
            public const int thumb_Photo_5217 = 2131166056;
            
            public const int thumb_Photo_5218 = 2131166057;
            
            public const int thumb_Photo_5222 = 2131166058;
            
            public const int thumb_Photo_5223 = 2131166059;
            
            public const int thumb_Photo_5224 = 2131166060;
            
            public const int thumb_Photo_5226 = 2131166061;
            
            public const int thumb_Photo_5232 = 2131166062;
            
            public const int thumb_Photo_5235 = 2131166063;
            
            public const int thumb_Photo_5237 = 2131166064;
            
            public const int thumb_Photo_5242 = 2131166065;
            
            public const int thumb_Photo_5246 = 2131166066;
            
            public const int thumb_Photo_53 = 2131166067;
            
            public const int thumb_Photo_5375 = 2131166068;
            
            public const int thumb_Photo_5376 = 2131166069;
            
            public const int thumb_Photo_5399 = 2131166070;
            
            public const int thumb_Photo_54 = 2131166071;
            
            public const int thumb_Photo_543 = 2131166072;
            
            public const int thumb_Photo_5452 = 2131166073;
            
            public const int thumb_Photo_5455 = 2131166074;
            
            public const int thumb_Photo_5456 = 2131166075;
            
            public const int thumb_Photo_546 = 2131166076;
            
            public const int thumb_Photo_5464 = 2131166077;
            
            public const int thumb_Photo_55 = 2131166078;
            
            public const int thumb_Photo_5520 = 2131166079;
            
            public const int thumb_Photo_5521 = 2131166080;
            
            public const int thumb_Photo_5523 = 2131166081;
            
            public const int thumb_Photo_5524 = 2131166082;
            
            public const int thumb_Photo_5527 = 2131166083;
            
            public const int thumb_Photo_5528 = 2131166084;
            
            public const int thumb_Photo_5529 = 2131166085;
            
            public const int thumb_Photo_5531 = 2131166086;
            
            public const int thumb_Photo_5533 = 2131166087;
            
            public const int thumb_Photo_5534 = 2131166088;
            
            public const int thumb_Photo_5555 = 2131166089;
            
            public const int thumb_Photo_5574 = 2131166090;
            
            public const int thumb_Photo_5581 = 2131166091;
            
            public const int thumb_Photo_5583 = 2131166092;
            
            public const int thumb_Photo_5587 = 2131166093;
            
            public const int thumb_Photo_56 = 2131166094;
            
            public const int thumb_Photo_560 = 2131166095;
            
            public const int thumb_Photo_5615 = 2131166096;
            
            public const int thumb_Photo_5616 = 2131166097;
            
            public const int thumb_Photo_5617 = 2131166098;
            
            public const int thumb_Photo_5620 = 2131166099;
            
            public const int thumb_Photo_5622 = 2131166100;
            
            public const int thumb_Photo_5623 = 2131166101;
            
            public const int thumb_Photo_5624 = 2131166102;
            
            public const int thumb_Photo_5625 = 2131166103;
            
            public const int thumb_Photo_5627 = 2131166104;
            
            public const int thumb_Photo_5628 = 2131166105;
            
            public const int thumb_Photo_5629 = 2131166106;
            
            public const int thumb_Photo_5630 = 2131166107;
            
            public const int thumb_Photo_5657 = 2131166108;
            
            public const int thumb_Photo_5658 = 2131166109;
            
            public const int thumb_Photo_566 = 2131166110;
            
            public const int thumb_Photo_5673 = 2131166111;
            
            public const int thumb_Photo_5679 = 2131166112;
            
            public const int thumb_Photo_568 = 2131166113;
            
            public const int thumb_Photo_5685 = 2131166114;
            
            public const int thumb_Photo_5695 = 2131166115;
            
            public const int thumb_Photo_5702 = 2131166116;
            
            public const int thumb_Photo_5713 = 2131166117;
            
            public const int thumb_Photo_573 = 2131166118;
            
            public const int thumb_Photo_575 = 2131166119;
            
            public const int thumb_Photo_5751 = 2131166120;
            
            public const int thumb_Photo_5756 = 2131166121;
            
            public const int thumb_Photo_5760 = 2131166122;
            
            public const int thumb_Photo_5770 = 2131166123;
            
            public const int thumb_Photo_5772 = 2131166124;
            
            public const int thumb_Photo_5774 = 2131166125;
            
            public const int thumb_Photo_5775 = 2131166126;
            
            public const int thumb_Photo_5777 = 2131166127;
            
            public const int thumb_Photo_5780 = 2131166128;
            
            public const int thumb_Photo_5783 = 2131166129;
            
            public const int thumb_Photo_5790 = 2131166130;
            
            public const int thumb_Photo_5795 = 2131166131;
            
            public const int thumb_Photo_5797 = 2131166132;
            
            public const int thumb_Photo_58 = 2131166133;
            
            public const int thumb_Photo_580 = 2131166134;
            
            public const int thumb_Photo_5802 = 2131166135;
            
            public const int thumb_Photo_5804 = 2131166136;
            
            public const int thumb_Photo_5806 = 2131166137;
            
            public const int thumb_Photo_5807 = 2131166138;
            
            public const int thumb_Photo_5808 = 2131166139;
            
            public const int thumb_Photo_5811 = 2131166140;
            
            public const int thumb_Photo_5813 = 2131166141;
            
            public const int thumb_Photo_5818 = 2131166142;
            
            public const int thumb_Photo_5821 = 2131166143;
            
            public const int thumb_Photo_5828 = 2131166144;
            
            public const int thumb_Photo_5830 = 2131166145;
            
            public const int thumb_Photo_5833 = 2131166146;
            
            public const int thumb_Photo_5838 = 2131166147;
            
            public const int thumb_Photo_585 = 2131166148;
            
            public const int thumb_Photo_5852 = 2131166149;
            
            public const int thumb_Photo_5856 = 2131166150;
            
            public const int thumb_Photo_5862 = 2131166151;
            
            public const int thumb_Photo_5866 = 2131166152;
            
            public const int thumb_Photo_5867 = 2131166153;
            
            public const int thumb_Photo_5868 = 2131166154;
            
            public const int thumb_Photo_5870 = 2131166155;
            
            public const int thumb_Photo_5873 = 2131166156;
            
            public const int thumb_Photo_5874 = 2131166157;
            
            public const int thumb_Photo_5877 = 2131166158;
            
            public const int thumb_Photo_5878 = 2131166159;
            
            public const int thumb_Photo_5880 = 2131166160;
            
            public const int thumb_Photo_5882 = 2131166161;
            
            public const int thumb_Photo_5883 = 2131166162;
            
            public const int thumb_Photo_5885 = 2131166163;
            
            public const int thumb_Photo_5888 = 2131166164;
            
            public const int thumb_Photo_5889 = 2131166165;
            
            public const int thumb_Photo_5890 = 2131166166;
            
            public const int thumb_Photo_5908 = 2131166167;
            
            public const int thumb_Photo_591 = 2131166168;
            
            public const int thumb_Photo_5918 = 2131166169;
            
            public const int thumb_Photo_5919 = 2131166170;
            
            public const int thumb_Photo_5920 = 2131166171;
            
            public const int thumb_Photo_5924 = 2131166172;
            
            public const int thumb_Photo_5952 = 2131166173;
            
            public const int thumb_Photo_5965 = 2131166174;
            
            public const int thumb_Photo_599 = 2131166175;
            
            public const int thumb_Photo_5992 = 2131166176;
            
            public const int thumb_Photo_5995 = 2131166177;
            
            public const int thumb_Photo_6 = 2131166178;
            
            public const int thumb_Photo_6013 = 2131166179;
            
            public const int thumb_Photo_6015 = 2131166180;
            
            public const int thumb_Photo_6018 = 2131166181;
            
            public const int thumb_Photo_6020 = 2131166182;
            
            public const int thumb_Photo_6032 = 2131166183;
            
            public const int thumb_Photo_6044 = 2131166184;
            
            public const int thumb_Photo_6048 = 2131166185;
            
            public const int thumb_Photo_6049 = 2131166186;
            
            public const int thumb_Photo_6057 = 2131166187;
            
            public const int thumb_Photo_6059 = 2131166188;
            
            public const int thumb_Photo_6068 = 2131166189;
            
            public const int thumb_Photo_6070 = 2131166190;
            
            public const int thumb_Photo_6072 = 2131166191;
            
            public const int thumb_Photo_6074 = 2131166192;
            
            public const int thumb_Photo_6075 = 2131166193;
            
            public const int thumb_Photo_6076 = 2131166194;
            
            public const int thumb_Photo_6077 = 2131166195;
            
            public const int thumb_Photo_6078 = 2131166196;
            
            public const int thumb_Photo_6079 = 2131166197;
            
            public const int thumb_Photo_6081 = 2131166198;
            
            public const int thumb_Photo_609 = 2131166199;
            
            public const int thumb_Photo_6103 = 2131166200;
            
            public const int thumb_Photo_6162 = 2131166201;
            
            public const int thumb_Photo_6166 = 2131166202;
            
            public const int thumb_Photo_618 = 2131166203;
            
            public const int thumb_Photo_619 = 2131166204;
            
            public const int thumb_Photo_62 = 2131166205;
            
            public const int thumb_Photo_620 = 2131166206;
            
            public const int thumb_Photo_621 = 2131166207;
            
            public const int thumb_Photo_6226 = 2131166208;
            
            public const int thumb_Photo_6242 = 2131166209;
            
            public const int thumb_Photo_6248 = 2131166210;
            
            public const int thumb_Photo_6251 = 2131166211;
            
            public const int thumb_Photo_6383 = 2131166212;
            
            public const int thumb_Photo_6387 = 2131166213;
            
            public const int thumb_Photo_6402 = 2131166214;
            
            public const int thumb_Photo_6405 = 2131166215;
            
            public const int thumb_Photo_6447 = 2131166216;
            
            public const int thumb_Photo_6537 = 2131166217;
            
            public const int thumb_Photo_659 = 2131166218;
            
            public const int thumb_Photo_6635 = 2131166219;
            
            public const int thumb_Photo_6636 = 2131166220;
            
            public const int thumb_Photo_6638 = 2131166221;
            
            public const int thumb_Photo_6690 = 2131166222;
            
            public const int thumb_Photo_67 = 2131166223;
            
            public const int thumb_Photo_6704 = 2131166224;
            
            public const int thumb_Photo_6705 = 2131166225;
            
            public const int thumb_Photo_6720 = 2131166226;
            
            public const int thumb_Photo_6723 = 2131166227;
            
            public const int thumb_Photo_6761 = 2131166228;
            
            public const int thumb_Photo_6762 = 2131166229;
            
            public const int thumb_Photo_6777 = 2131166230;
            
            public const int thumb_Photo_6779 = 2131166231;
            
            public const int thumb_Photo_6799 = 2131166232;
            
            public const int thumb_Photo_6808 = 2131166233;
            
            public const int thumb_Photo_6812 = 2131166234;
            
            public const int thumb_Photo_682 = 2131166235;
            
            public const int thumb_Photo_6832 = 2131166236;
            
            public const int thumb_Photo_6849 = 2131166237;
            
            public const int thumb_Photo_687 = 2131166238;
            
            public const int thumb_Photo_6880 = 2131166239;
            
            public const int thumb_Photo_6888 = 2131166240;
            
            public const int thumb_Photo_689 = 2131166241;
            
            public const int thumb_Photo_690 = 2131166242;
            
            public const int thumb_Photo_6900 = 2131166243;
            
            public const int thumb_Photo_6907 = 2131166244;
            
            public const int thumb_Photo_6913 = 2131166245;
            
            public const int thumb_Photo_6932 = 2131166246;
            
            public const int thumb_Photo_6939 = 2131166247;
            
            public const int thumb_Photo_694 = 2131166248;
            
            public const int thumb_Photo_6959 = 2131166249;
            
            public const int thumb_Photo_696 = 2131166250;
            
            public const int thumb_Photo_6961 = 2131166251;
            
            public const int thumb_Photo_699 = 2131166252;
            
            public const int thumb_Photo_700 = 2131166253;
            
            public const int thumb_Photo_7001 = 2131166254;
            
            public const int thumb_Photo_7013 = 2131166255;
            
            public const int thumb_Photo_7017 = 2131166256;
            
            public const int thumb_Photo_702 = 2131166257;
            
            public const int thumb_Photo_704 = 2131166258;
            
            public const int thumb_Photo_7041 = 2131166259;
            
            public const int thumb_Photo_7044 = 2131166260;
            
            public const int thumb_Photo_7045 = 2131166261;
            
            public const int thumb_Photo_7050 = 2131166262;
            
            public const int thumb_Photo_7057 = 2131166263;
            
            public const int thumb_Photo_7060 = 2131166264;
            
            public const int thumb_Photo_7061 = 2131166265;
            
            public const int thumb_Photo_707 = 2131166266;
            
            public const int thumb_Photo_709 = 2131166267;
            
            public const int thumb_Photo_711 = 2131166268;
            
            public const int thumb_Photo_716 = 2131166269;
            
            public const int thumb_Photo_7168 = 2131166270;
            
            public const int thumb_Photo_717 = 2131166271;
            
            public const int thumb_Photo_719 = 2131166272;
            
            public const int thumb_Photo_7190 = 2131166273;
            
            public const int thumb_Photo_721 = 2131166274;
            
            public const int thumb_Photo_722 = 2131166275;
            
            public const int thumb_Photo_723 = 2131166276;
            
            public const int thumb_Photo_7238 = 2131166277;
            
            public const int thumb_Photo_724 = 2131166278;
            
            public const int thumb_Photo_7242 = 2131166279;
            
            public const int thumb_Photo_7246 = 2131166280;
            
            public const int thumb_Photo_7249 = 2131166281;
            
            public const int thumb_Photo_7251 = 2131166282;
            
            public const int thumb_Photo_7252 = 2131166283;
            
            public const int thumb_Photo_7273 = 2131166284;
            
            public const int thumb_Photo_7274 = 2131166285;
            
            public const int thumb_Photo_7313 = 2131166286;
            
            public const int thumb_Photo_7323 = 2131166287;
            
            public const int thumb_Photo_7324 = 2131166288;
            
            public const int thumb_Photo_733 = 2131166289;
            
            public const int thumb_Photo_7359 = 2131166290;
            
            public const int thumb_Photo_7360 = 2131166291;
            
            public const int thumb_Photo_738 = 2131166292;
            
            public const int thumb_Photo_741 = 2131166293;
            
            public const int thumb_Photo_746 = 2131166294;
            
            public const int thumb_Photo_7479 = 2131166295;
            
            public const int thumb_Photo_758 = 2131166296;
            
            public const int thumb_Photo_7580 = 2131166297;
            
            public const int thumb_Photo_759 = 2131166298;
            
            public const int thumb_Photo_7590 = 2131166299;
            
            public const int thumb_Photo_7621 = 2131166300;
            
            public const int thumb_Photo_770 = 2131166301;
            
            public const int thumb_Photo_7728 = 2131166302;
            
            public const int thumb_Photo_785 = 2131166303;
            
            public const int thumb_Photo_788 = 2131166304;
            
            public const int thumb_Photo_789 = 2131166305;
            
            public const int thumb_Photo_79 = 2131166306;
            
            public const int thumb_Photo_795 = 2131166307;
            
            public const int thumb_Photo_802 = 2131166308;
            
            public const int thumb_Photo_805 = 2131166309;
            
            public const int thumb_Photo_809 = 2131166310;
            
            public const int thumb_Photo_812 = 2131166311;
            
            public const int thumb_Photo_817 = 2131166312;
            
            public const int thumb_Photo_818 = 2131166313;
            
            public const int thumb_Photo_821 = 2131166314;
            
            public const int thumb_Photo_822 = 2131166315;
            
            public const int thumb_Photo_8247 = 2131166316;
            
            public const int thumb_Photo_83 = 2131166317;
            
            public const int thumb_Photo_830 = 2131166318;
            
            public const int thumb_Photo_8317 = 2131166319;
            
            public const int thumb_Photo_8397 = 2131166320;
            
            public const int thumb_Photo_84 = 2131166321;
            
            public const int thumb_Photo_840 = 2131166322;
            
            public const int thumb_Photo_8407 = 2131166323;
            
            public const int thumb_Photo_843 = 2131166324;
            
            public const int thumb_Photo_8433 = 2131166325;
            
            public const int thumb_Photo_86 = 2131166326;
            
            public const int thumb_Photo_860 = 2131166327;
            
            public const int thumb_Photo_862 = 2131166328;
            
            public const int thumb_Photo_8647 = 2131166329;
            
            public const int thumb_Photo_867 = 2131166330;
            
            public const int thumb_Photo_8684 = 2131166331;
            
            public const int thumb_Photo_869 = 2131166332;
            
            public const int thumb_Photo_87 = 2131166333;
            
            public const int thumb_Photo_870 = 2131166334;
            
            public const int thumb_Photo_8718 = 2131166335;
            
            public const int thumb_Photo_873 = 2131166336;
            
            public const int thumb_Photo_8737 = 2131166337;
            
            public const int thumb_Photo_874 = 2131166338;
            
            public const int thumb_Photo_8763 = 2131166339;
            
            public const int thumb_Photo_8764 = 2131166340;
            
            public const int thumb_Photo_878 = 2131166341;
            
            public const int thumb_Photo_882 = 2131166342;
            
            public const int thumb_Photo_887 = 2131166343;
            
            public const int thumb_Photo_890 = 2131166344;
            
            public const int thumb_Photo_891 = 2131166345;
            
            public const int thumb_Photo_905 = 2131166346;
            
            public const int thumb_Photo_910 = 2131166347;
            
            public const int thumb_Photo_912 = 2131166348;
            
            public const int thumb_Photo_9124 = 2131166349;
            
            public const int thumb_Photo_913 = 2131166350;
            
            public const int thumb_Photo_915 = 2131166351;
            
            public const int thumb_Photo_917 = 2131166352;
            
            public const int thumb_Photo_918 = 2131166353;
            
            public const int thumb_Photo_920 = 2131166354;
            
            public const int thumb_Photo_93 = 2131166355;
            
            public const int thumb_Photo_9351 = 2131166356;
            
            public const int thumb_Photo_9504 = 2131166357;
            
            public const int thumb_Photo_9638 = 2131166358;
            
            public const int thumb_Photo_9704 = 2131166359;
            
            public const int thumb_Photo_9761 = 2131166360;
            
            public const int thumb_Photo_9865 = 2131166361;
            
            public const int thumb_Photo_987 = 2131166362;
            
            public const int thumb_Photo_99 = 2131166363;
            
            public const int thumb_Photo_9987 = 2131166364;
            
            public const int tooltip_frame_dark = 2131166365;
            
            public const int tooltip_frame_light = 2131166366;
        }
        
        public partial class Id {
            
            public const int CloseButton = 2131230720;
            
            public const int DotIndicators = 2131230721;
            
            public const int ImageZoomView = 2131230722;
            
            public const int Slider = 2131230723;
        }
        
        public partial class Layout {
            
            public const int App_Splash_Screen = 2131427328;
            
            public const int ImageZoomSlider = 2131427329;
            
            public const int ImageZoomSliderItem = 2131427330;
        }
    }
}
#pragma warning restore 1591
