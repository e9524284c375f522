-- The dungeon map (issue 14): one small floor, 8000, that \FLOORSET("8000") in dungeon.snr opens, with
-- a room of each event type (MapController room click: 0 move, 1 battle, 2 script scene, 3 character
-- event, 4 choice window), the items and skill the script hands out, and the map's layout and texts.
-- Sprites are StreamingAssets/gameui/<map|icon|info>/<name>.png, read by LoadSpriteTexture.

INSERT INTO db_floor (id, name, dispname, nameimage, image, bgm) VALUES
(8000, 'dungeon_b1', '試しの迷宮　地下一階', 'map_floorname_8000', 'map_floor_8000', 'bgm_dungeon');

-- Rooms are numbered 1.. in id order (MapListManager.SetRoomData); the player starts in room 1, and
-- a room can be entered from the room whose nextroom1..3 names its id. Positions are from the map's
-- top left; a room at x >= 980 shows its preview on the left (MapController room enter).
-- Room 3 rolls between two events (RoomObject.Probability2).
INSERT INTO db_room (id, floorid, name, dispname, start, pos_x, pos_y, eventid1, eventid2, eventid3, eventid4, eventid5, nextroom1, nextroom2, nextroom3, nextroom1flg, nextroom2flg, nextroom3flg) VALUES
(8001, 8000, 'dungeon_room_1', '入口', 1, 160, -360, 8001, 0, 0, 0, 0, 8002, 8003, 0, '0', '0', '0'),
(8002, 8000, 'dungeon_room_2', '泉の間', 0, 400, -200, 8002, 0, 0, 0, 0, 8004, 0, 0, '0', '0', '0'),
(8003, 8000, 'dungeon_room_3', '通路', 0, 400, -520, 8003, 8008, 0, 0, 0, 8004, 0, 0, '0', '0', '0'),
(8004, 8000, 'dungeon_room_4', '広間', 0, 640, -360, 8004, 0, 0, 0, 0, 8005, 8006, 0, '0', '0', '0'),
(8005, 8000, 'dungeon_room_5', '番人の間', 0, 880, -200, 8005, 0, 0, 0, 0, 8007, 0, 0, '0', '0', '0'),
(8006, 8000, 'dungeon_room_6', '案内人の間', 0, 880, -520, 8006, 0, 0, 0, 0, 8007, 0, 0, '0', '0', '0'),
(8007, 8000, 'dungeon_room_7', '出口', 0, 1100, -360, 8007, 0, 0, 0, 0, 0, 0, 0, '0', '0', '0');

-- sel1id..3 are the choice labels (db_text), sel1textid..3 what a choice does (MapController.SelText:
-- 21 text, 51 HP +10, 52 food -1, 53 chaos -5, 60 text, 31 treasure). infotextid 20 shows its text as a
-- notice and moves on instead of opening the choice window. The battle room fights enemy 9001 of
-- gamedata.battle.sql, whose win goes through the skill-get screen back to the map.
INSERT INTO db_event (id, name, dispname, icon, infoimage, infotextid, type, enemy, scriptname, charaid, image, textid, sel1id, sel2id, sel3id, sel1textid, sel2textid, sel3textid, treasureid) VALUES
(8001, 'ev_start', '入口', 'map_icon_start', 'map_info_start', 8101, 0, 0, '0', 0, '0', 0, 0, 0, 0, 0, 0, 0, 0),
(8002, 'ev_spring', '泉', 'map_icon_event', 'map_info_event', 8102, 4, 0, '0', 0, 'map_event_spring', 8111, 8121, 8122, 8123, 21, 51, 53, 0),
(8003, 'ev_corridor', '通路', 'map_icon_move', 'map_info_move', 8103, 0, 0, '0', 0, '0', 0, 0, 0, 0, 0, 0, 0, 0),
(8004, 'ev_talk', '話し声', 'map_icon_talk', 'map_info_talk', 8104, 2, 0, ':dungeon_talk', 0, '0', 0, 0, 0, 0, 0, 0, 0, 0),
(8005, 'ev_battle', '番人', 'map_icon_battle', 'map_info_battle', 8105, 1, 9001, '0', 0, '0', 0, 0, 0, 0, 0, 0, 0, 0),
(8006, 'ev_chara', '案内人', 'map_icon_chara', 'map_info_chara', 8106, 3, 0, '0', 8001, '0', 0, 0, 0, 0, 0, 0, 0, 0),
(8007, 'ev_exit', '出口', 'map_icon_event', 'map_info_event', 8107, 4, 0, '0', 0, 'map_event_exit', 8112, 8124, 8125, 8126, 52, 60, 31, 10001),
(8008, 'ev_echo', '通路', 'map_icon_move', 'map_info_move', 20, 4, 0, '0', 0, '0', 0, 0, 0, 0, 0, 0, 0, 0);

-- The guide's talk plays once: its clear variable is declared in dungeon_chara.snr, which sets it.
INSERT INTO db_charaevent (id, charaId, displayName, icon, adult, dispvariable1, dispvariable2, label, clearvariable) VALUES
(8001, 8001, '案内人', 'map_icon_chara', 0, '0', '0', ':dungeon_chara', '$dungeon_chara_clear');

INSERT INTO db_item (id, name, dispname, icon, iconl, se, consumable, value1, value2, value3, heal, food, atk, def, buffturn, debuffturn, antichaos, antifood, antipoison, atkcounttoap, lock, textid) VALUES
(8001, '干し肉', '干し肉', 'icon_item_8001', 'icon_item_8001', '', 1, 5, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 8131),
(8002, '傷薬', '傷薬', 'icon_item_8002', 'icon_item_8002', '', 1, 20, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 8132),
(8003, 'お守り', 'お守り', 'icon_item_8003', 'icon_item_8003', '', 0, 2, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 8133);

INSERT INTO db_skill (id, typeid, name, dispname, level, icon, iconl, type, ap, numberatk, damage, ignoredef, drainhp, poison, defend, avo, defendvalue, chargemultiplier, healnumber, turn, atkbuff, defbuff, atkdebuff, defdebuff, resistdebuff, nextturnapgain, magicdamage, skillusecount, attackcount, enemydebuff, enemypoison, textid) VALUES
(8001, 8001, '斬撃', '斬撃', 1, 'icon_skill_8001', 'icon_skill_8001', 0, 2, 1, 120, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 8134);

-- Ids 20, 21, 51, 52, 53 and 60 are fixed in MapController (the infotextid 20 notice and SelText).
INSERT INTO db_text (id, define, message) VALUES
(20, 'map_notice_20', '足音が遠くで響いた。'),
(21, 'map_seltext_21', '水面に自分の顔が映っている。'),
(51, 'map_seltext_51', '泉の水を飲んだ。体力が10回復した。'),
(52, 'map_seltext_52', '出口を探して歩き回った。食料を1消費した。'),
(53, 'map_seltext_53', '祈りを捧げた。カオスゲージが5下がった。'),
(60, 'map_seltext_60', '扉の向こうから風が吹いてくる。'),
(8101, 'dungeon_info_start', '迷宮の入口。'),
(8102, 'dungeon_info_spring', '澄んだ泉がある。'),
(8103, 'dungeon_info_corridor', '細い通路が続いている。'),
(8104, 'dungeon_info_talk', '話し声が聞こえる。'),
(8105, 'dungeon_info_battle', '番人が待ち構えている。'),
(8106, 'dungeon_info_chara', '案内人がいる。'),
(8107, 'dungeon_info_exit', '出口の扉。'),
(8111, 'dungeon_event_spring', '澄んだ泉がある。どうする？'),
(8112, 'dungeon_event_exit', '重い扉の前に出た。どうする？'),
(8121, 'dungeon_sel_look', '覗き込む'),
(8122, 'dungeon_sel_drink', '水を飲む'),
(8123, 'dungeon_sel_pray', '祈る'),
(8124, 'dungeon_sel_search', '歩き回る'),
(8125, 'dungeon_sel_listen', '耳を澄ます'),
(8126, 'dungeon_sel_chest', '宝箱を開ける'),
(8131, 'dungeon_item_8001', '食料を5回復する。'),
(8132, 'dungeon_item_8002', '体力を20回復する。'),
(8133, 'dungeon_item_8003', '持っているだけのお守り。'),
(8134, 'dungeon_skill_8001', '敵を斬りつける。'),
(8140, 'msg_use_item', 'このアイテムを使いますか？');

-- Layout (DBUtility_Labyrinth.UISetupFromDB by object name): the sprite is <folder>/<modulename>, the
-- folder given by the caller (map/, info/, icon/, common/). Texts take their size from here and their
-- look from gd_fontsetting. Map buttons sound through system_se 'click' / 'cursor'.
INSERT INTO guigis (id, page, modulename, taskname, visible, enabled, initial_x, initial_y, initial_z, disp_x, disp_y, animation, animation_time, animation_wait, animation_loop, group_id, snd_click, snd_cursor, areawidth, areaheight, initial_value, max_value, min_value, help_time, help_text, hpaddress) VALUES
(8001, 'map', 'map_floor_8000', 'map_bg', 1, 1, 0, 0, 0, 0, 0, 'none', 0, 0, 0, -1, '', '', 1280, 720, 0, 0, 0, 0, '', ''),
(8002, 'map', 'map_player', 'map_player', 1, 1, 0, 0, 0, 160, -360, 'none', 0, 0, 0, -1, '', '', 48, 48, 0, 0, 0, 0, '', ''),
(8003, 'map', 'map_floorname_bg_01', 'map_floorname_bg', 1, 1, 0, 0, 0, 20, -20, 'none', 0, 0, 0, -1, '', '', 320, 60, 0, 0, 0, 0, '', ''),
(8004, 'map', '', 'map_floorname_text', 1, 1, 0, 0, 0, 180, -50, 'none', 0, 0, 0, -1, '', '', 320, 60, 0, 24, 0, 0, '', ''),
(8005, 'map', 'map_chaosgauge_bg', 'map_chaosgauge_bg', 1, 1, 0, 0, 0, 900, -20, 'none', 0, 0, 0, -1, '', '', 320, 24, 0, 0, 0, 0, '', ''),
(8006, 'map', 'map_chaosgauge_bar', 'map_chaosgauge_bar', 1, 1, 0, 0, 0, 910, -24, 'none', 0, 0, 0, -1, '', '', 300, 16, 0, 0, 0, 0, '', ''),
(8007, 'map', 'info_bg', 'map_info_bg', 1, 1, 0, 0, 0, 20, -500, 'none', 0, 0, 0, -1, '', '', 400, 200, 0, 0, 0, 0, '', ''),
(8008, 'map', 'info_hpgauge_bar', 'map_hpgauge_bar', 1, 1, 0, 0, 0, 40, -540, 'none', 0, 0, 0, -1, '', '', 200, 16, 0, 0, 0, 0, '', ''),
(8009, 'map', 'info_hp_slash', 'map_hp_slash', 1, 1, 0, 0, 0, 300, -530, 'none', 0, 0, 0, -1, '', '', 24, 24, 0, 0, 0, 0, '', ''),
(8010, 'map', 'info_foodgauge_bar', 'map_foodgauge_bar', 1, 1, 0, 0, 0, 40, -600, 'none', 0, 0, 0, -1, '', '', 200, 16, 0, 0, 0, 0, '', ''),
(8011, 'map', 'info_food_slash', 'map_food_slash', 1, 1, 0, 0, 0, 300, -590, 'none', 0, 0, 0, -1, '', '', 24, 24, 0, 0, 0, 0, '', ''),
(8012, 'map', '', 'map_hp_now', 1, 1, 0, 0, 0, 270, -530, 'none', 0, 0, 0, -1, '', '', 60, 30, 0, 22, 0, 0, '', ''),
(8013, 'map', '', 'map_hp_max', 1, 1, 0, 0, 0, 340, -530, 'none', 0, 0, 0, -1, '', '', 60, 30, 0, 22, 0, 0, '', ''),
(8014, 'map', '', 'map_ap_now', 1, 1, 0, 0, 0, 270, -560, 'none', 0, 0, 0, -1, '', '', 60, 30, 0, 22, 0, 0, '', ''),
(8015, 'map', '', 'map_ap_max', 1, 1, 0, 0, 0, 340, -560, 'none', 0, 0, 0, -1, '', '', 60, 30, 0, 22, 0, 0, '', ''),
(8016, 'map', '', 'map_ap_turn', 1, 1, 0, 0, 0, 390, -560, 'none', 0, 0, 0, -1, '', '', 40, 30, 0, 22, 0, 0, '', ''),
(8017, 'map', '', 'map_food_now', 1, 1, 0, 0, 0, 270, -590, 'none', 0, 0, 0, -1, '', '', 60, 30, 0, 22, 0, 0, '', ''),
(8018, 'map', '', 'map_food_max', 1, 1, 0, 0, 0, 340, -590, 'none', 0, 0, 0, -1, '', '', 60, 30, 0, 22, 0, 0, '', ''),
(8019, 'map', '', 'map_atk', 1, 1, 0, 0, 0, 60, -630, 'none', 0, 0, 0, -1, '', '', 60, 30, 0, 22, 0, 0, '', ''),
(8020, 'map', '', 'map_atk_bonus', 1, 1, 0, 0, 0, 120, -630, 'none', 0, 0, 0, -1, '', '', 60, 30, 0, 22, 0, 0, '', ''),
(8021, 'map', '', 'map_def', 1, 1, 0, 0, 0, 200, -630, 'none', 0, 0, 0, -1, '', '', 60, 30, 0, 22, 0, 0, '', ''),
(8022, 'map', '', 'map_def_bonus', 1, 1, 0, 0, 0, 260, -630, 'none', 0, 0, 0, -1, '', '', 60, 30, 0, 22, 0, 0, '', ''),
(8023, 'map', '', 'map_playdata', 1, 1, 0, 0, 0, 1100, -680, 'none', 0, 0, 0, -1, '', '', 80, 30, 0, 18, 0, 0, '', ''),
(8024, 'map', '', 'map_difficulty', 1, 1, 0, 0, 0, 1180, -680, 'none', 0, 0, 0, -1, '', '', 100, 30, 0, 18, 0, 0, '', ''),
(8025, 'map', 'info_slot', 'map_skill_01', 1, 1, 0, 0, 0, 440, -620, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
(8026, 'map', 'info_slot', 'map_skill_02', 1, 1, 0, 0, 0, 510, -620, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
(8027, 'map', 'info_slot', 'map_skill_03', 1, 1, 0, 0, 0, 580, -620, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
(8028, 'map', 'info_slot', 'map_skill_04', 1, 1, 0, 0, 0, 650, -620, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
(8029, 'map', 'info_slot', 'map_skill_05', 1, 1, 0, 0, 0, 720, -620, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
(8030, 'map', 'info_slot', 'map_skill_06', 1, 1, 0, 0, 0, 790, -620, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
(8031, 'map', 'info_slot', 'map_item_01', 1, 1, 0, 0, 0, 440, -550, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
(8032, 'map', 'info_slot', 'map_item_02', 1, 1, 0, 0, 0, 510, -550, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
(8033, 'map', 'info_slot', 'map_item_03', 1, 1, 0, 0, 0, 580, -550, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
(8034, 'map', 'info_slot', 'map_item_04', 1, 1, 0, 0, 0, 650, -550, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
(8035, 'map', 'info_slot', 'map_item_05', 1, 1, 0, 0, 0, 720, -550, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
(8036, 'map', 'info_slot', 'map_item_06', 1, 1, 0, 0, 0, 790, -550, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
(8037, 'map', 'common_window_skill', 'map_skillwindow', 1, 1, 0, 0, 0, 440, -380, 'none', 0, 0, 0, -1, '', '', 360, 200, 0, 0, 0, 0, '', ''),
(8038, 'map', '', 'map_skill_name', 1, 1, 0, 0, 0, 460, -400, 'none', 0, 0, 0, -1, '', '', 200, 30, 0, 22, 0, 0, '', ''),
(8039, 'map', '', 'map_skill_level', 1, 1, 0, 0, 0, 680, -400, 'none', 0, 0, 0, -1, '', '', 60, 30, 0, 22, 0, 0, '', ''),
(8040, 'map', '', 'map_skill_text', 1, 1, 0, 0, 0, 460, -440, 'none', 0, 0, 0, -1, '', '', 320, 90, 0, 18, 0, 0, '', ''),
(8041, 'map', '', 'map_skill_ap', 1, 1, 0, 0, 0, 740, -400, 'none', 0, 0, 0, -1, '', '', 40, 30, 0, 22, 0, 0, '', ''),
(8042, 'map', 'common_window_item', 'map_itemwindow', 1, 1, 0, 0, 0, 440, -380, 'none', 0, 0, 0, -1, '', '', 360, 200, 0, 0, 0, 0, '', ''),
(8043, 'map', '', 'map_item_name', 1, 1, 0, 0, 0, 460, -400, 'none', 0, 0, 0, -1, '', '', 200, 30, 0, 22, 0, 0, '', ''),
(8044, 'map', '', 'map_item_type', 1, 1, 0, 0, 0, 680, -400, 'none', 0, 0, 0, -1, '', '', 100, 30, 0, 18, 0, 0, '', ''),
(8045, 'map', '', 'map_item_text', 1, 1, 0, 0, 0, 460, -440, 'none', 0, 0, 0, -1, '', '', 320, 90, 0, 18, 0, 0, '', ''),
(8046, 'map', 'btn_save', 'map_btn_save', 1, 1, 0, 0, 0, 880, -640, 'none', 0, 0, 0, -1, 'click', 'cursor', 96, 40, 0, 0, 0, 0, '', ''),
(8047, 'map', 'btn_load', 'map_btn_load', 1, 1, 0, 0, 0, 980, -640, 'none', 0, 0, 0, -1, 'click', 'cursor', 96, 40, 0, 0, 0, 0, '', ''),
(8048, 'map', 'btn_menu', 'map_btn_menu', 1, 1, 0, 0, 0, 1080, -640, 'none', 0, 0, 0, -1, 'click', 'cursor', 96, 40, 0, 0, 0, 0, '', ''),
(8049, 'map', 'btn_config', 'map_btn_config', 1, 1, 0, 0, 0, 1180, -640, 'none', 0, 0, 0, -1, 'click', 'cursor', 96, 40, 0, 0, 0, 0, '', ''),
(8050, 'map', 'btn_qsave', 'map_btn_qsave', 1, 1, 0, 0, 0, 880, -590, 'none', 0, 0, 0, -1, 'click', 'cursor', 96, 40, 0, 0, 0, 0, '', ''),
(8051, 'map', 'btn_qload', 'map_btn_qload', 1, 1, 0, 0, 0, 980, -590, 'none', 0, 0, 0, -1, 'click', 'cursor', 96, 40, 0, 0, 0, 0, '', ''),
(8052, 'map', 'map_icon_blank', 'map_room_01', 1, 1, 0, 0, 0, 0, 0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
(8053, 'map', 'map_icon_blank', 'map_room_02', 1, 1, 0, 0, 0, 0, 0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
(8054, 'map', 'map_icon_blank', 'map_room_03', 1, 1, 0, 0, 0, 0, 0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
(8055, 'map', 'map_icon_blank', 'map_room_04', 1, 1, 0, 0, 0, 0, 0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
(8056, 'map', 'map_icon_blank', 'map_room_05', 1, 1, 0, 0, 0, 0, 0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
(8057, 'map', 'map_icon_blank', 'map_room_06', 1, 1, 0, 0, 0, 0, 0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
(8058, 'map', 'map_icon_blank', 'map_room_07', 1, 1, 0, 0, 0, 0, 0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
(8059, 'map', 'map_text_frame', 'map_event_image', 1, 1, 0, 0, 0, 320, -100, 'none', 0, 0, 0, -1, '', '', 640, 360, 0, 0, 0, 0, '', ''),
(8060, 'map', 'map_text_frame', 'map_event_frame', 1, 1, 0, 0, 0, 240, -460, 'none', 0, 0, 0, -1, '', '', 800, 200, 0, 0, 0, 0, '', ''),
(8061, 'map', '', 'map_event_text', 1, 1, 0, 0, 0, 280, -480, 'none', 0, 0, 0, -1, '', '', 720, 80, 0, 24, 0, 0, '', ''),
(8062, 'map', 'map_select', 'map_sel_1', 1, 1, 0, 0, 0, 400, -560, 'none', 0, 0, 0, -1, '', '', 480, 56, 0, 0, 0, 0, '', ''),
(8063, 'map', 'map_select', 'map_sel_2', 1, 1, 0, 0, 0, 400, -600, 'none', 0, 0, 0, -1, '', '', 480, 56, 0, 0, 0, 0, '', ''),
(8064, 'map', 'map_select', 'map_sel_3', 1, 1, 0, 0, 0, 400, -640, 'none', 0, 0, 0, -1, '', '', 480, 56, 0, 0, 0, 0, '', ''),
(8065, 'map', '', 'map_sel_text_1', 1, 1, 0, 0, 0, 420, -570, 'none', 0, 0, 0, -1, '', '', 440, 36, 0, 22, 0, 0, '', ''),
(8066, 'map', '', 'map_sel_text_2', 1, 1, 0, 0, 0, 420, -610, 'none', 0, 0, 0, -1, '', '', 440, 36, 0, 22, 0, 0, '', ''),
(8067, 'map', '', 'map_sel_text_3', 1, 1, 0, 0, 0, 420, -650, 'none', 0, 0, 0, -1, '', '', 440, 36, 0, 22, 0, 0, '', ''),
(8068, 'map', 'map_imgsel_text_bg', 'map_imgsel_text_bg', 1, 1, 0, 0, 0, 0, 0, 'none', 0, 0, 0, -1, '', '', 320, 60, 0, 0, 0, 0, '', ''),
(8069, 'map', 'map_info_move', 'map_imgsel_left', 1, 1, 0, 0, 0, 40, -120, 'none', 0, 0, 0, -1, '', '', 320, 180, 0, 0, 0, 0, '', ''),
(8070, 'map', 'map_info_move', 'map_imgsel_right', 1, 1, 0, 0, 0, 920, -120, 'none', 0, 0, 0, -1, '', '', 320, 180, 0, 0, 0, 0, '', ''),
(8071, 'map', '', 'map_imgsel_text', 1, 1, 0, 0, 0, 480, -80, 'none', 0, 0, 0, -1, '', '', 320, 40, 0, 20, 0, 0, '', '');

-- Alignment: side 1 left / 2 centre / 4 right, ORed with 100 top / 200 middle (TextAlignmentOptions).
INSERT INTO gd_fontsetting (id, taskname, fontaset, materialpreset, fontcolor, fontcolor_off, fontcolor_over, fontcolor_on, fontsize, space_char, space_par, alignment_side, alignment_length, fontbold, fontitalic) VALUES
(8001, 'map_floorname_text', 'MainFont SDF', 'MainFont SDF Outline', '#FFFFFF', '', '', '', 24, 0, 0, '1', '200', 1, 0),
(8002, 'map_hp_now', 'MainFont SDF', 'MainFont SDF', '#FFFFFF', '', '', '', 22, 0, 0, '4', '200', 0, 0),
(8003, 'map_hp_max', 'MainFont SDF', 'MainFont SDF', '#FFFFFF', '', '', '', 22, 0, 0, '1', '200', 0, 0),
(8004, 'map_ap_now', 'MainFont SDF', 'MainFont SDF', '#FFFFFF', '', '', '', 22, 0, 0, '4', '200', 0, 0),
(8005, 'map_ap_max', 'MainFont SDF', 'MainFont SDF', '#FFFFFF', '', '', '', 22, 0, 0, '1', '200', 0, 0),
(8006, 'map_ap_turn', 'MainFont SDF', 'MainFont SDF', '#FFFFFF', '', '', '', 22, 0, 0, '1', '200', 0, 0),
(8007, 'map_food_now', 'MainFont SDF', 'MainFont SDF', '#FFFFFF', '', '', '', 22, 0, 0, '4', '200', 0, 0),
(8008, 'map_food_max', 'MainFont SDF', 'MainFont SDF', '#FFFFFF', '', '', '', 22, 0, 0, '1', '200', 0, 0),
(8009, 'map_event_text', 'MainFont SDF', 'MainFont SDF', '#FFFFFF', '', '', '', 24, 0, 0, '1', '100', 0, 0),
(8010, 'map_sel_text_1', 'MainFont SDF', 'MainFont SDF', '#FFFFFF', '', '', '', 22, 0, 0, '2', '200', 0, 0),
(8011, 'map_sel_text_2', 'MainFont SDF', 'MainFont SDF', '#FFFFFF', '', '', '', 22, 0, 0, '2', '200', 0, 0),
(8012, 'map_sel_text_3', 'MainFont SDF', 'MainFont SDF', '#FFFFFF', '', '', '', 22, 0, 0, '2', '200', 0, 0);
