-- Rows of the battle screen (BattleController and the prefab view BattleSceneController): the
-- layout of its parts (guigis, taskname = the part's name; the modulename is the sprite under
-- gameui/battle/ or gameui/info/, as the code passes the folder), the damage number fonts, the
-- enemies with their action cycles, skills, items, reward pools and texts. Positions are on the
-- 1280x720 canvas, from its top left.

-- Layout: background, enemy, its name, HP, attack and defence, its state icons and next actions.
INSERT INTO guigis (id, page, modulename, taskname, visible, enabled, initial_x, initial_y, initial_z, disp_x, disp_y, animation, animation_time, animation_wait, animation_loop, group_id, snd_click, snd_cursor, areawidth, areaheight, initial_value, max_value, min_value, help_time, help_text, hpaddress) VALUES
    (9001, 'battle', 'battle_bg_dungeon', 'battle_bg_dungeon', 1, 1, 0.0, 0.0, 0.0, 0.0, 0.0, 'none', 0, 0, 0, -1, '', '', 1280, 720, 0, 0, 0, 0, '', ''),
    (9002, 'battle', 'battle_bg_action', 'battle_ebg_1', 1, 1, 0.0, 0.0, 0.0, 940.0, -30.0, 'none', 0, 0, 0, -1, '', '', 320, 80, 0, 0, 0, 0, '', ''),
    (9003, 'battle', 'battle_bg_E', 'battle_ebg_2', 1, 1, 0.0, 0.0, 0.0, 340.0, -30.0, 'none', 0, 0, 0, -1, '', '', 600, 80, 0, 0, 0, 0, '', ''),
    (9004, 'battle', 'battle_bg_turn', 'battle_ebg_3', 1, 1, 0.0, 0.0, 0.0, 20.0, -30.0, 'none', 0, 0, 0, -1, '', '', 160, 80, 0, 0, 0, 0, '', ''),
    (9005, 'battle', 'battle_enemy', 'battle_enemy', 1, 1, 0.0, 0.0, 0.0, 440.0, -160.0, 'none', 0, 0, 0, -1, '', '', 400, 400, 0, 0, 0, 0, '', ''),
    (9006, 'battle', 'battle_window_enemyaction', 'battle_window_enemyaction', 1, 1, 0.0, 0.0, 0.0, 940.0, -110.0, 'none', 0, 0, 0, -1, '', '', 320, 120, 0, 0, 0, 0, '', ''),
    (9007, 'battle', 'battle_ename', 'battle_ename', 1, 1, 0.0, 0.0, 0.0, 340.0, -30.0, 'none', 0, 0, 0, -1, '', '', 600, 40, 0, 0, 0, 0, '', ''),
    (9008, 'battle', 'battle_eaction', 'battle_eaction1', 1, 1, 0.0, 0.0, 0.0, 940.0, -70.0, 'none', 0, 0, 0, -1, '', '', 320, 40, 0, 0, 0, 0, '', ''),
    (9009, 'battle', 'battle_eaction', 'battle_eaction2', 1, 1, 0.0, 0.0, 0.0, 940.0, -110.0, 'none', 0, 0, 0, -1, '', '', 320, 40, 0, 0, 0, 0, '', ''),
    (9010, 'battle', 'battle_Ehpgauge_bar', 'battle_Ehpgauge_bar', 1, 1, 0.0, 0.0, 0.0, 340.0, -80.0, 'none', 0, 0, 0, -1, '', '', 400, 16, 0, 0, 0, 0, '', ''),
    (9011, 'battle', 'battle_Ehp_slash', 'battle_Ehp_slash', 1, 1, 0.0, 0.0, 0.0, 540.0, -80.0, 'none', 0, 0, 0, -1, '', '', 20, 24, 0, 0, 0, 0, '', ''),
    (9012, 'battle', 'battle_icon_1', 'battle_eicon_1', 1, 1, 0.0, 0.0, 0.0, 340.0, -120.0, 'none', 0, 0, 0, -1, '', '', 32, 32, 0, 0, 0, 0, '', ''),
    (9013, 'battle', 'battle_icon_2', 'battle_eicon_2', 1, 1, 0.0, 0.0, 0.0, 380.0, -120.0, 'none', 0, 0, 0, -1, '', '', 32, 32, 0, 0, 0, 0, '', ''),
    (9014, 'battle', 'battle_icon_3', 'battle_eicon_3', 1, 1, 0.0, 0.0, 0.0, 420.0, -120.0, 'none', 0, 0, 0, -1, '', '', 32, 32, 0, 0, 0, 0, '', ''),
    (9015, 'battle', 'battle_icon_4', 'battle_eicon_4', 1, 1, 0.0, 0.0, 0.0, 460.0, -120.0, 'none', 0, 0, 0, -1, '', '', 32, 32, 0, 0, 0, 0, '', ''),
    (9016, 'battle', 'battle_icon_5', 'battle_eicon_5', 1, 1, 0.0, 0.0, 0.0, 500.0, -120.0, 'none', 0, 0, 0, -1, '', '', 32, 32, 0, 0, 0, 0, '', ''),
    (9017, 'battle', 'battle_icon_6', 'battle_eicon_6', 1, 1, 0.0, 0.0, 0.0, 540.0, -120.0, 'none', 0, 0, 0, -1, '', '', 32, 32, 0, 0, 0, 0, '', ''),
    (9018, 'battle', 'battle_icon_7', 'battle_eicon_7', 1, 1, 0.0, 0.0, 0.0, 580.0, -120.0, 'none', 0, 0, 0, -1, '', '', 32, 32, 0, 0, 0, 0, '', ''),
    (9019, 'battle', 'battle_turn', 'battle_turn', 1, 1, 0.0, 0.0, 0.0, 40.0, -40.0, 'none', 0, 0, 0, -1, '', '', 80, 30, 0, 24, 0, 0, '', ''),
    (9020, 'battle', 'battle_enemyname', 'battle_enemyname', 1, 1, 0.0, 0.0, 0.0, 360.0, -30.0, 'none', 0, 0, 0, -1, '', '', 300, 30, 0, 24, 0, 0, '', ''),
    (9021, 'battle', 'battle_eaction_next', 'battle_eaction_next', 1, 1, 0.0, 0.0, 0.0, 960.0, -70.0, 'none', 0, 0, 0, -1, '', '', 280, 30, 0, 24, 0, 0, '', ''),
    (9022, 'battle', 'battle_eaction_now', 'battle_eaction_now', 1, 1, 0.0, 0.0, 0.0, 960.0, -110.0, 'none', 0, 0, 0, -1, '', '', 280, 30, 0, 24, 0, 0, '', ''),
    (9023, 'battle', 'battle_ehp_now', 'battle_ehp_now', 1, 1, 0.0, 0.0, 0.0, 480.0, -80.0, 'none', 0, 0, 0, -1, '', '', 80, 30, 0, 24, 0, 0, '', ''),
    (9024, 'battle', 'battle_ehp_max', 'battle_ehp_max', 1, 1, 0.0, 0.0, 0.0, 560.0, -80.0, 'none', 0, 0, 0, -1, '', '', 80, 30, 0, 24, 0, 0, '', ''),
    (9025, 'battle', 'battle_eatk', 'battle_eatk', 1, 1, 0.0, 0.0, 0.0, 340.0, -160.0, 'none', 0, 0, 0, -1, '', '', 60, 30, 0, 24, 0, 0, '', ''),
    (9026, 'battle', 'battle_eatk_bonus', 'battle_eatk_bonus', 1, 1, 0.0, 0.0, 0.0, 400.0, -160.0, 'none', 0, 0, 0, -1, '', '', 60, 30, 0, 24, 0, 0, '', ''),
    (9027, 'battle', 'battle_edef', 'battle_edef', 1, 1, 0.0, 0.0, 0.0, 460.0, -160.0, 'none', 0, 0, 0, -1, '', '', 60, 30, 0, 24, 0, 0, '', ''),
    (9028, 'battle', 'battle_edef_bonus', 'battle_edef_bonus', 1, 1, 0.0, 0.0, 0.0, 520.0, -160.0, 'none', 0, 0, 0, -1, '', '', 60, 30, 0, 24, 0, 0, '', '');

-- Layout: the player's info bar (HP, AP, food, chaos gauge, attack and defence, state icons).
INSERT INTO guigis (id, page, modulename, taskname, visible, enabled, initial_x, initial_y, initial_z, disp_x, disp_y, animation, animation_time, animation_wait, animation_loop, group_id, snd_click, snd_cursor, areawidth, areaheight, initial_value, max_value, min_value, help_time, help_text, hpaddress) VALUES
    (9029, 'battle', 'info_bg', 'battle_info_bg', 1, 1, 0.0, 0.0, 0.0, 0.0, -560.0, 'none', 0, 0, 0, -1, '', '', 1280, 160, 0, 0, 0, 0, '', ''),
    (9030, 'battle', 'info_hpgauge_bar', 'battle_hpgauge_bar', 1, 1, 0.0, 0.0, 0.0, 40.0, -580.0, 'none', 0, 0, 0, -1, '', '', 300, 16, 0, 0, 0, 0, '', ''),
    (9031, 'battle', 'info_hp_slash', 'battle_hp_slash', 1, 1, 0.0, 0.0, 0.0, 190.0, -580.0, 'none', 0, 0, 0, -1, '', '', 20, 24, 0, 0, 0, 0, '', ''),
    (9032, 'battle', 'info_foodgauge_bar', 'battle_foodgauge_bar', 1, 1, 0.0, 0.0, 0.0, 40.0, -620.0, 'none', 0, 0, 0, -1, '', '', 300, 16, 0, 0, 0, 0, '', ''),
    (9033, 'battle', 'info_food_slash', 'battle_food_slash', 1, 1, 0.0, 0.0, 0.0, 190.0, -620.0, 'none', 0, 0, 0, -1, '', '', 20, 24, 0, 0, 0, 0, '', ''),
    (9034, 'battle', 'map_chaosgauge_bg', 'battle_chaosgauge_bg', 1, 1, 0.0, 0.0, 0.0, 40.0, -660.0, 'none', 0, 0, 0, -1, '', '', 300, 20, 0, 0, 0, 0, '', ''),
    (9035, 'battle', 'map_chaosgauge_bar', 'battle_chaosgauge_bar', 1, 1, 0.0, 0.0, 0.0, 40.0, -660.0, 'none', 0, 0, 0, -1, '', '', 300, 20, 0, 0, 0, 0, '', ''),
    (9036, 'battle', 'battle_icon_1', 'battle_picon_1', 1, 1, 0.0, 0.0, 0.0, 360.0, -580.0, 'none', 0, 0, 0, -1, '', '', 32, 32, 0, 0, 0, 0, '', ''),
    (9037, 'battle', 'battle_icon_2', 'battle_picon_2', 1, 1, 0.0, 0.0, 0.0, 400.0, -580.0, 'none', 0, 0, 0, -1, '', '', 32, 32, 0, 0, 0, 0, '', ''),
    (9038, 'battle', 'battle_icon_3', 'battle_picon_3', 1, 1, 0.0, 0.0, 0.0, 440.0, -580.0, 'none', 0, 0, 0, -1, '', '', 32, 32, 0, 0, 0, 0, '', ''),
    (9039, 'battle', 'battle_icon_4', 'battle_picon_4', 1, 1, 0.0, 0.0, 0.0, 480.0, -580.0, 'none', 0, 0, 0, -1, '', '', 32, 32, 0, 0, 0, 0, '', ''),
    (9040, 'battle', 'battle_icon_5', 'battle_picon_5', 1, 1, 0.0, 0.0, 0.0, 520.0, -580.0, 'none', 0, 0, 0, -1, '', '', 32, 32, 0, 0, 0, 0, '', ''),
    (9041, 'battle', 'battle_icon_6', 'battle_picon_6', 1, 1, 0.0, 0.0, 0.0, 560.0, -580.0, 'none', 0, 0, 0, -1, '', '', 32, 32, 0, 0, 0, 0, '', ''),
    (9042, 'battle', 'battle_icon_7', 'battle_picon_7', 1, 1, 0.0, 0.0, 0.0, 600.0, -580.0, 'none', 0, 0, 0, -1, '', '', 32, 32, 0, 0, 0, 0, '', ''),
    (9043, 'battle', 'battle_hp_now', 'battle_hp_now', 1, 1, 0.0, 0.0, 0.0, 120.0, -560.0, 'none', 0, 0, 0, -1, '', '', 70, 30, 0, 22, 0, 0, '', ''),
    (9044, 'battle', 'battle_hp_max', 'battle_hp_max', 1, 1, 0.0, 0.0, 0.0, 210.0, -560.0, 'none', 0, 0, 0, -1, '', '', 70, 30, 0, 22, 0, 0, '', ''),
    (9045, 'battle', 'battle_ap_now', 'battle_ap_now', 1, 1, 0.0, 0.0, 0.0, 360.0, -620.0, 'none', 0, 0, 0, -1, '', '', 50, 30, 0, 22, 0, 0, '', ''),
    (9046, 'battle', 'battle_ap_max', 'battle_ap_max', 1, 1, 0.0, 0.0, 0.0, 420.0, -620.0, 'none', 0, 0, 0, -1, '', '', 50, 30, 0, 22, 0, 0, '', ''),
    (9047, 'battle', 'battle_ap_turn', 'battle_ap_turn', 1, 1, 0.0, 0.0, 0.0, 480.0, -620.0, 'none', 0, 0, 0, -1, '', '', 50, 30, 0, 22, 0, 0, '', ''),
    (9048, 'battle', 'battle_food_now', 'battle_food_now', 1, 1, 0.0, 0.0, 0.0, 120.0, -600.0, 'none', 0, 0, 0, -1, '', '', 70, 30, 0, 22, 0, 0, '', ''),
    (9049, 'battle', 'battle_food_max', 'battle_food_max', 1, 1, 0.0, 0.0, 0.0, 210.0, -600.0, 'none', 0, 0, 0, -1, '', '', 70, 30, 0, 22, 0, 0, '', ''),
    (9050, 'battle', 'battle_atk', 'battle_atk', 1, 1, 0.0, 0.0, 0.0, 360.0, -660.0, 'none', 0, 0, 0, -1, '', '', 50, 30, 0, 22, 0, 0, '', ''),
    (9051, 'battle', 'battle_atk_bonus', 'battle_atk_bonus', 1, 1, 0.0, 0.0, 0.0, 410.0, -660.0, 'none', 0, 0, 0, -1, '', '', 50, 30, 0, 22, 0, 0, '', ''),
    (9052, 'battle', 'battle_def', 'battle_def', 1, 1, 0.0, 0.0, 0.0, 470.0, -660.0, 'none', 0, 0, 0, -1, '', '', 50, 30, 0, 22, 0, 0, '', ''),
    (9053, 'battle', 'battle_def_bonus', 'battle_def_bonus', 1, 1, 0.0, 0.0, 0.0, 520.0, -660.0, 'none', 0, 0, 0, -1, '', '', 50, 30, 0, 22, 0, 0, '', ''),
    (9054, 'battle', 'battle_playdata', 'battle_playdata', 1, 1, 0.0, 0.0, 0.0, 1040.0, -680.0, 'none', 0, 0, 0, -1, '', '', 200, 30, 0, 22, 0, 0, '', ''),
    (9055, 'battle', 'battle_difficulty', 'battle_difficulty', 1, 1, 0.0, 0.0, 0.0, 1040.0, -650.0, 'none', 0, 0, 0, -1, '', '', 200, 30, 0, 22, 0, 0, '', '');

-- Layout: skill and item slots, the chosen skills of this turn, the decision and cancel buttons.
INSERT INTO guigis (id, page, modulename, taskname, visible, enabled, initial_x, initial_y, initial_z, disp_x, disp_y, animation, animation_time, animation_wait, animation_loop, group_id, snd_click, snd_cursor, areawidth, areaheight, initial_value, max_value, min_value, help_time, help_text, hpaddress) VALUES
    (9056, 'battle', 'icon_skill_null', 'battle_skill_1', 1, 1, 0.0, 0.0, 0.0, 600.0, -560.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (9057, 'battle', 'icon_skill_null', 'battle_skill_2', 1, 1, 0.0, 0.0, 0.0, 670.0, -560.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (9058, 'battle', 'icon_skill_null', 'battle_skill_3', 1, 1, 0.0, 0.0, 0.0, 740.0, -560.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (9059, 'battle', 'icon_skill_null', 'battle_skill_4', 1, 1, 0.0, 0.0, 0.0, 810.0, -560.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (9060, 'battle', 'icon_skill_null', 'battle_skill_5', 1, 1, 0.0, 0.0, 0.0, 880.0, -560.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (9061, 'battle', 'icon_skill_null', 'battle_skill_6', 1, 1, 0.0, 0.0, 0.0, 950.0, -560.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (9062, 'battle', 'icon_item_null', 'battle_item_1', 1, 1, 0.0, 0.0, 0.0, 600.0, -640.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (9063, 'battle', 'icon_item_null', 'battle_item_2', 1, 1, 0.0, 0.0, 0.0, 670.0, -640.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (9064, 'battle', 'icon_item_null', 'battle_item_3', 1, 1, 0.0, 0.0, 0.0, 740.0, -640.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (9065, 'battle', 'icon_item_null', 'battle_item_4', 1, 1, 0.0, 0.0, 0.0, 810.0, -640.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (9066, 'battle', 'icon_item_null', 'battle_item_5', 1, 1, 0.0, 0.0, 0.0, 880.0, -640.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (9067, 'battle', 'icon_item_null', 'battle_item_6', 1, 1, 0.0, 0.0, 0.0, 950.0, -640.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (9068, 'battle', 'icon_skill_null', 'battle_action_1', 1, 1, 0.0, 0.0, 0.0, 400.0, -440.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (9069, 'battle', 'icon_skill_null', 'battle_action_2', 1, 1, 0.0, 0.0, 0.0, 470.0, -440.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (9070, 'battle', 'icon_skill_null', 'battle_action_3', 1, 1, 0.0, 0.0, 0.0, 540.0, -440.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (9071, 'battle', 'icon_skill_null', 'battle_action_4', 1, 1, 0.0, 0.0, 0.0, 610.0, -440.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (9072, 'battle', 'icon_skill_null', 'battle_action_5', 1, 1, 0.0, 0.0, 0.0, 680.0, -440.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (9073, 'battle', 'icon_skill_null', 'battle_action_6', 1, 1, 0.0, 0.0, 0.0, 750.0, -440.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (9074, 'battle', 'battle_btn_decision', 'battle_btn_decision', 1, 1, 0.0, 0.0, 0.0, 840.0, -440.0, 'none', 0, 0, 0, -1, '', '', 160, 60, 0, 0, 0, 0, '', ''),
    (9075, 'battle', 'battle_btn_cancel', 'battle_btn_cancel', 1, 1, 0.0, 0.0, 0.0, 1020.0, -440.0, 'none', 0, 0, 0, -1, '', '', 160, 60, 0, 0, 0, 0, '', '');

-- Layout: the skill, item, enemy and enemy action windows shown while the pointer is on one.
INSERT INTO guigis (id, page, modulename, taskname, visible, enabled, initial_x, initial_y, initial_z, disp_x, disp_y, animation, animation_time, animation_wait, animation_loop, group_id, snd_click, snd_cursor, areawidth, areaheight, initial_value, max_value, min_value, help_time, help_text, hpaddress) VALUES
    (9076, 'battle', 'common_window_skill', 'battle_window_skill', 1, 1, 0.0, 0.0, 0.0, 840.0, -260.0, 'none', 0, 0, 0, -1, '', '', 400, 200, 0, 0, 0, 0, '', ''),
    (9077, 'battle', 'common_window_item', 'battle_window_item', 1, 1, 0.0, 0.0, 0.0, 840.0, -260.0, 'none', 0, 0, 0, -1, '', '', 400, 200, 0, 0, 0, 0, '', ''),
    (9078, 'battle', 'info_window_enemy', 'battle_window_enemy', 1, 1, 0.0, 0.0, 0.0, 840.0, -260.0, 'none', 0, 0, 0, -1, '', '', 400, 200, 0, 0, 0, 0, '', ''),
    (9079, 'battle', 'info_window_enemyaction', 'battle_window_eaction', 1, 1, 0.0, 0.0, 0.0, 840.0, -260.0, 'none', 0, 0, 0, -1, '', '', 400, 200, 0, 0, 0, 0, '', ''),
    (9080, 'battle', 'battle_skillinfo_name', 'battle_skillinfo_name', 1, 1, 0.0, 0.0, 0.0, 860.0, -270.0, 'none', 0, 0, 0, -1, '', '', 360, 30, 0, 20, 0, 0, '', ''),
    (9081, 'battle', 'battle_skillinfo_level', 'battle_skillinfo_level', 1, 1, 0.0, 0.0, 0.0, 860.0, -270.0, 'none', 0, 0, 0, -1, '', '', 360, 30, 0, 20, 0, 0, '', ''),
    (9082, 'battle', 'battle_skillinfo_text', 'battle_skillinfo_text', 1, 1, 0.0, 0.0, 0.0, 860.0, -300.0, 'none', 0, 0, 0, -1, '', '', 360, 30, 0, 20, 0, 0, '', ''),
    (9083, 'battle', 'battle_skillinfo_ap', 'battle_skillinfo_ap', 1, 1, 0.0, 0.0, 0.0, 860.0, -270.0, 'none', 0, 0, 0, -1, '', '', 360, 30, 0, 20, 0, 0, '', ''),
    (9084, 'battle', 'battle_iteminfo_name', 'battle_iteminfo_name', 1, 1, 0.0, 0.0, 0.0, 860.0, -270.0, 'none', 0, 0, 0, -1, '', '', 360, 30, 0, 20, 0, 0, '', ''),
    (9085, 'battle', 'battle_iteminfo_type', 'battle_iteminfo_type', 1, 1, 0.0, 0.0, 0.0, 860.0, -270.0, 'none', 0, 0, 0, -1, '', '', 360, 30, 0, 20, 0, 0, '', ''),
    (9086, 'battle', 'battle_iteminfo_text', 'battle_iteminfo_text', 1, 1, 0.0, 0.0, 0.0, 860.0, -300.0, 'none', 0, 0, 0, -1, '', '', 360, 30, 0, 20, 0, 0, '', ''),
    (9087, 'battle', 'battle_enemyinfo_name', 'battle_enemyinfo_name', 1, 1, 0.0, 0.0, 0.0, 860.0, -270.0, 'none', 0, 0, 0, -1, '', '', 360, 30, 0, 20, 0, 0, '', ''),
    (9088, 'battle', 'battle_enemyinfo_text', 'battle_enemyinfo_text', 1, 1, 0.0, 0.0, 0.0, 860.0, -300.0, 'none', 0, 0, 0, -1, '', '', 360, 30, 0, 20, 0, 0, '', ''),
    (9089, 'battle', 'battle_eactioninfo_name', 'battle_eactioninfo_name', 1, 1, 0.0, 0.0, 0.0, 860.0, -270.0, 'none', 0, 0, 0, -1, '', '', 360, 30, 0, 20, 0, 0, '', ''),
    (9090, 'battle', 'battle_eactioninfo_text', 'battle_eactioninfo_text', 1, 1, 0.0, 0.0, 0.0, 860.0, -300.0, 'none', 0, 0, 0, -1, '', '', 360, 30, 0, 20, 0, 0, '', '');

-- Layout and fonts: the damage numbers over the enemy, the player and the food gauge.
INSERT INTO guigis (id, page, modulename, taskname, visible, enabled, initial_x, initial_y, initial_z, disp_x, disp_y, animation, animation_time, animation_wait, animation_loop, group_id, snd_click, snd_cursor, areawidth, areaheight, initial_value, max_value, min_value, help_time, help_text, hpaddress) VALUES
    (9091, 'battle', 'battle_damage_enemy', 'battle_damage_enemy', 1, 1, 0.0, 0.0, 0.0, 540.0, -210.0, 'none', 0, 0, 0, -1, '', '', 200, 60, 0, 48, 0, 0, '', ''),
    (9092, 'battle', 'battle_damage_player', 'battle_damage_player', 1, 1, 0.0, 0.0, 0.0, 140.0, -510.0, 'none', 0, 0, 0, -1, '', '', 200, 60, 0, 48, 0, 0, '', ''),
    (9093, 'battle', 'battle_damage_food', 'battle_damage_food', 1, 1, 0.0, 0.0, 0.0, 140.0, -590.0, 'none', 0, 0, 0, -1, '', '', 200, 60, 0, 48, 0, 0, '', '');
INSERT INTO gd_fontsetting (id, taskname, fontaset, materialpreset, fontcolor, fontcolor_off, fontcolor_over, fontcolor_on, fontsize, space_char, space_par, alignment_side, alignment_length, fontbold, fontitalic) VALUES
    (9001, 'battle_damage_enemy', 'MainFont SDF', 'TsukuMinPr5-R_number_orange', '#FFFFFF', '', '', '', 48, 0.0, 0.0, '2', '200', 1, 0),
    (9002, 'battle_damage_player', 'MainFont SDF', 'TsukuMinPr5-R_number_orange', '#FFFFFF', '', '', '', 48, 0.0, 0.0, '2', '200', 1, 0),
    (9003, 'battle_damage_food', 'MainFont SDF', 'TsukuMinPr5-R_number_orange', '#FFFFFF', '', '', '', 48, 0.0, 0.0, '2', '200', 1, 0);

-- Enemies. Enemy 1 is the one the title's debug key C fights (TitleController names it, skills 61
-- and 91 and items 1 to 3 below; skill 1 is in gamedata.talk.sql); it wins to :dungeon. 9001 (the
-- map's battle room) gives reward skills: the skill-get screen. 9002 wins to :dungeon_talk, which
-- plays and goes back to the map. An enemy runs action1..10 in turn, one a turn, then starts again.
-- label_lose is the script file of the defeat; 0 loads gameover.snr.
INSERT INTO db_enemy (id, name, dispname, bgm, bg, image, type, hp, atk, def, cri, avo, resistpoison, resistdebuff, autoheal, autodamage, autoatkup, autoatkdown, autodefup, autodefdown, action1, action2, action3, action4, action5, action6, action7, action8, action9, action10, rewardskillid1, rewardskillid2, rewardskillid3, textid, label_win, label_lose) VALUES
    (1, 'slime', 'スライム', 'bgm_battle', 'battle_bg_cave', 'battle_enemy_slime', 0, 24, 6, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 9008, 9001, 9001, 9010, 9001, 9002, 9001, 9008, 9001, 9010, 0, 0, 0, 9001, ':dungeon', '0'),
    (9001, 'goblin', 'ゴブリン', 'bgm_battle', 'battle_bg_cave', 'battle_enemy_goblin', 0, 30, 6, 2, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 9003, 9004, 9005, 9003, 9006, 9003, 9004, 9005, 9003, 9006, 9001, 9002, 9003, 9002, '0', '0'),
    (9002, 'orc', 'オーク', 'bgm_battle', 'battle_bg_cave', 'battle_enemy_orc', 0, 60, 10, 3, 0, 0, 0, 0, 2, 0, 0, 0, 0, 0, 9003, 9008, 9003, 9009, 9007, 9003, 9008, 9003, 9009, 9007, 0, 0, 0, 9003, ':dungeon_talk', '0');
INSERT INTO db_enemy_action (id, name, dispname, numberatk, damage, ignoredef, drainhp, poison, stun, damagehunger, defend, defendvalue, chargemultiplier, healnumber, turn, atkbuff, defbuff, atkdebuff, defdebuff, textid) VALUES
    (9001, '体当たり', '体当たり', 1, 100, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 9101),
    (9002, '身を守る', '身を守る', 1, 0, 0, 0, 0, 0, 0, 1, 3, 0, 0, 0, 0, 0, 0, 0, 9102),
    (9003, '切りつけ', '切りつけ', 1, 120, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 9103),
    (9004, '毒液', '毒液', 1, 50, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 9104),
    (9005, '雄叫び', '雄叫び', 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 2, 150, 0, 0, 0, 9105),
    (9006, '威圧', '威圧', 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 2, 0, 0, 70, 70, 9106),
    (9007, '吸い取る', '吸い取る', 1, 80, 0, 5, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 9107),
    (9008, '力を溜める', '力を溜める', 1, 0, 0, 0, 0, 0, 0, 0, 0, 150, 0, 0, 0, 0, 0, 0, 9108),
    (9009, '叩きつけ', '叩きつけ', 1, 150, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 9109),
    (9010, '再生', '再生', 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 10, 0, 0, 0, 0, 0, 9110);

-- Skills. A skill's levels 1 to 5 are five consecutive ids, and a level-up is the next id
-- (SkillGetScreenController, MapListManager.SetHaveSkill; level 5 is the top): drain 9001-9005,
-- charge 9006-9010, guard 9011-9015. The reward pools name their level 1.
INSERT INTO db_skill (id, typeid, name, dispname, level, icon, iconl, type, ap, numberatk, damage, ignoredef, drainhp, poison, defend, avo, defendvalue, chargemultiplier, healnumber, turn, atkbuff, defbuff, atkdebuff, defdebuff, resistdebuff, nextturnapgain, magicdamage, skillusecount, attackcount, enemydebuff, enemypoison, textid) VALUES
    (61, 61, '毒牙', '毒牙', 1, 'icon_skill_poison', 'icon_skill_poison', 0, 2, 1, 60, 0, 0, 1, 0, 0, 0, 0, 0, 2, 0, 0, 0, 30, 0, 0, 0, 0, 0, 0, 0, 9202),
    (91, 91, '影走り', '影走り', 1, 'icon_skill_shadow', 'icon_skill_shadow', 0, 1, 1, 0, 0, 0, 0, 0, 1, 0, 0, 0, 2, 150, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 9203),
    (9001, 9001, '吸血', '吸血', 1, 'icon_skill_drain', 'icon_skill_drain', 0, 2, 1, 80, 0, 5, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 9204),
    (9002, 9001, '吸血', '吸血', 2, 'icon_skill_drain', 'icon_skill_drain', 0, 2, 1, 100, 0, 8, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 9204),
    (9003, 9001, '吸血', '吸血', 3, 'icon_skill_drain', 'icon_skill_drain', 0, 2, 1, 120, 0, 11, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 9204),
    (9004, 9001, '吸血', '吸血', 4, 'icon_skill_drain', 'icon_skill_drain', 0, 2, 1, 140, 0, 14, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 9204),
    (9005, 9001, '吸血', '吸血', 5, 'icon_skill_drain', 'icon_skill_drain', 0, 2, 1, 160, 0, 17, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 9204),
    (9006, 9006, '溜め', '溜め', 1, 'icon_skill_charge', 'icon_skill_charge', 0, 1, 1, 0, 0, 0, 0, 0, 0, 0, 150, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 9205),
    (9007, 9006, '溜め', '溜め', 2, 'icon_skill_charge', 'icon_skill_charge', 0, 1, 1, 0, 0, 0, 0, 0, 0, 0, 200, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 9205),
    (9008, 9006, '溜め', '溜め', 3, 'icon_skill_charge', 'icon_skill_charge', 0, 1, 1, 0, 0, 0, 0, 0, 0, 0, 250, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 9205),
    (9009, 9006, '溜め', '溜め', 4, 'icon_skill_charge', 'icon_skill_charge', 0, 1, 1, 0, 0, 0, 0, 0, 0, 0, 300, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 9205),
    (9010, 9006, '溜め', '溜め', 5, 'icon_skill_charge', 'icon_skill_charge', 0, 1, 1, 0, 0, 0, 0, 0, 0, 0, 350, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 9205),
    (9011, 9011, '身構え', '身構え', 1, 'icon_skill_guard', 'icon_skill_guard', 0, 1, 1, 0, 0, 0, 0, 1, 0, 3, 0, 0, 2, 0, 150, 0, 0, 0, 0, 0, 0, 0, 0, 0, 9206),
    (9012, 9011, '身構え', '身構え', 2, 'icon_skill_guard', 'icon_skill_guard', 0, 1, 1, 0, 0, 0, 0, 1, 0, 5, 0, 0, 2, 0, 200, 0, 0, 0, 0, 0, 0, 0, 0, 0, 9206),
    (9013, 9011, '身構え', '身構え', 3, 'icon_skill_guard', 'icon_skill_guard', 0, 1, 1, 0, 0, 0, 0, 1, 0, 7, 0, 0, 2, 0, 250, 0, 0, 0, 0, 0, 0, 0, 0, 0, 9206),
    (9014, 9011, '身構え', '身構え', 4, 'icon_skill_guard', 'icon_skill_guard', 0, 1, 1, 0, 0, 0, 0, 1, 0, 9, 0, 0, 2, 0, 300, 0, 0, 0, 0, 0, 0, 0, 0, 0, 9206),
    (9015, 9011, '身構え', '身構え', 5, 'icon_skill_guard', 'icon_skill_guard', 0, 1, 1, 0, 0, 0, 0, 1, 0, 11, 0, 0, 2, 0, 350, 0, 0, 0, 0, 0, 0, 0, 0, 0, 9206);
INSERT INTO db_rewardskill (id, name, skillid1, skillid2, skillid3, skillid4, skillid5, skillid6, skillid7, skillid8, skillid9, skillid10, skillid1rate, skillid2rate, skillid3rate, skillid4rate, skillid5rate, skillid6rate, skillid7rate, skillid8rate, skillid9rate, skillid10rate) VALUES
    (9001, 'goblin_1', 9001, 9006, 0, 0, 0, 0, 0, 0, 0, 0, 50, 50, 0, 0, 0, 0, 0, 0, 0, 0),
    (9002, 'goblin_2', 9006, 9011, 0, 0, 0, 0, 0, 0, 0, 0, 50, 50, 0, 0, 0, 0, 0, 0, 0, 0),
    (9003, 'goblin_3', 9011, 9001, 0, 0, 0, 0, 0, 0, 0, 0, 50, 50, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO db_item (id, name, dispname, icon, iconl, se, consumable, value1, value2, value3, heal, food, atk, def, buffturn, debuffturn, antichaos, antifood, antipoison, atkcounttoap, lock, textid) VALUES
    (1, '傷薬', '傷薬', 'icon_item_potion', 'icon_item_potion', '', 1, 20, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 9301),
    (2, '干し肉', '干し肉', 'icon_item_meat', 'icon_item_meat', '', 1, 10, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 9302),
    (3, '毒消し', '毒消し', 'icon_item_antidote', 'icon_item_antidote', '', 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 9303);

-- Descriptions shown while the pointer is on an enemy, an action, a skill or an item.
INSERT INTO db_text (id, define, message) VALUES
    (9001, 'battle_enemy_slime', 'ぷるぷるした弱い魔物。'),
    (9002, 'battle_enemy_goblin', '素早く、毒を使う小鬼。'),
    (9003, 'battle_enemy_orc', '傷を癒やしながら力を溜める大男。'),
    (9101, 'battle_action_tackle', '体ごとぶつかってくる。'),
    (9102, 'battle_action_guard', '防御を固める。'),
    (9103, 'battle_action_slash', '刃物で切りつけてくる。'),
    (9104, 'battle_action_venom', '毒液を浴びせてくる。'),
    (9105, 'battle_action_roar', '攻撃力が上がる。'),
    (9106, 'battle_action_threat', '攻撃力と防御力を下げてくる。'),
    (9107, 'battle_action_drain', '体力を吸い取る。'),
    (9108, 'battle_action_charge', '次の攻撃の威力が上がる。'),
    (9109, 'battle_action_smash', '重い一撃。しびれて動けなくなる。'),
    (9110, 'battle_action_regen', '体力を回復する。'),
    (9202, 'battle_skill_poison', '毒を与え、敵の防御力を下げる。'),
    (9203, 'battle_skill_shadow', '攻撃力を上げ、次の攻撃を一度かわす。'),
    (9204, 'battle_skill_drain', '攻撃し、体力を吸い取る。'),
    (9205, 'battle_skill_charge', '次の攻撃の威力を上げ、次のターンのAPが増える。'),
    (9206, 'battle_skill_guard', '防御を固める。'),
    (9301, 'battle_item_potion', '体力を回復する。'),
    (9302, 'battle_item_meat', '空腹を満たす。'),
    (9303, 'battle_item_antidote', '毒を防ぐ。');
