-- Rows of the reward screens (issue 16): the skill-get screen after a won battle (SkillGetScreen, the
-- reward pools of the enemy's db_rewardskill rows in gamedata.battle.sql) and the treasure screen of a
-- map choice (TreasureGetScreen). Both prefab views share the part names below (guigis taskname = the
-- part's name; the sprite is the modulename under gameui/battle/, icon/ or info/, as the code passes
-- the folder). Positions are on the 1280x720 canvas, from its top left.

-- Layout. The reward icons (skill_sel) start empty and show what was rolled; skill_mark marks where
-- the cursor goes for each of them (no sprite of its own: the code looks the mark up by its name);
-- skill_area are the held skills or items, the ones to give up when the slots are full.
INSERT INTO guigis (id, page, modulename, taskname, visible, enabled, initial_x, initial_y, initial_z, disp_x, disp_y, animation, animation_time, animation_wait, animation_loop, group_id, snd_click, snd_cursor, areawidth, areaheight, initial_value, max_value, min_value, help_time, help_text, hpaddress) VALUES
    (10001, 'reward', 'skill_bg', 'skill_bg', 1, 1, 0.0, 0.0, 0.0, 0.0, 0.0, 'none', 0, 0, 0, -1, '', '', 1280, 720, 0, 0, 0, 0, '', ''),
    (10002, 'reward', '', 'skill_text', 1, 1, 0.0, 0.0, 0.0, 240.0, -40.0, 'none', 0, 0, 0, -1, '', '', 800, 40, 0, 28, 0, 0, '', ''),
    (10003, 'reward', '', 'skill_sel_1', 1, 1, 0.0, 0.0, 0.0, 424.0, -160.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (10004, 'reward', '', 'skill_sel_2', 1, 1, 0.0, 0.0, 0.0, 608.0, -160.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (10005, 'reward', '', 'skill_sel_3', 1, 1, 0.0, 0.0, 0.0, 792.0, -160.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (10006, 'reward', '', 'skill_mark_1', 1, 1, 0.0, 0.0, 0.0, 424.0, -160.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (10007, 'reward', '', 'skill_mark_2', 1, 1, 0.0, 0.0, 0.0, 608.0, -160.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (10008, 'reward', '', 'skill_mark_3', 1, 1, 0.0, 0.0, 0.0, 792.0, -160.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (10009, 'reward', 'info_slot', 'skill_area_1', 1, 1, 0.0, 0.0, 0.0, 416.0, -520.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (10010, 'reward', 'info_slot', 'skill_area_2', 1, 1, 0.0, 0.0, 0.0, 496.0, -520.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (10011, 'reward', 'info_slot', 'skill_area_3', 1, 1, 0.0, 0.0, 0.0, 576.0, -520.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (10012, 'reward', 'info_slot', 'skill_area_4', 1, 1, 0.0, 0.0, 0.0, 656.0, -520.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (10013, 'reward', 'info_slot', 'skill_area_5', 1, 1, 0.0, 0.0, 0.0, 736.0, -520.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (10014, 'reward', 'info_slot', 'skill_area_6', 1, 1, 0.0, 0.0, 0.0, 816.0, -520.0, 'none', 0, 0, 0, -1, '', '', 64, 64, 0, 0, 0, 0, '', ''),
    (10015, 'reward', 'skill_btn_skip', 'skill_btn_skip', 1, 1, 0.0, 0.0, 0.0, 540.0, -620.0, 'none', 0, 0, 0, -1, '', '', 200, 60, 0, 0, 0, 0, '', ''),
    (10016, 'reward', 'skill_btn_skip', 'skill_btn_back', 1, 1, 0.0, 0.0, 0.0, 760.0, -620.0, 'none', 0, 0, 0, -1, '', '', 200, 60, 0, 0, 0, 0, '', ''),
    (10017, 'reward', 'common_window_skill', 'skill_window_skill', 1, 1, 0.0, 0.0, 0.0, 460.0, -260.0, 'none', 0, 0, 0, -1, '', '', 360, 200, 0, 0, 0, 0, '', ''),
    (10018, 'reward', '', 'skill_skillinfo_name', 1, 1, 0.0, 0.0, 0.0, 480.0, -270.0, 'none', 0, 0, 0, -1, '', '', 200, 30, 0, 22, 0, 0, '', ''),
    (10019, 'reward', '', 'skill_skillinfo_level', 1, 1, 0.0, 0.0, 0.0, 690.0, -270.0, 'none', 0, 0, 0, -1, '', '', 60, 30, 0, 22, 0, 0, '', ''),
    (10020, 'reward', '', 'skill_skillinfo_text', 1, 1, 0.0, 0.0, 0.0, 480.0, -310.0, 'none', 0, 0, 0, -1, '', '', 320, 120, 0, 18, 0, 0, '', ''),
    (10021, 'reward', '', 'skill_skillinfo_ap', 1, 1, 0.0, 0.0, 0.0, 760.0, -270.0, 'none', 0, 0, 0, -1, '', '', 40, 30, 0, 22, 0, 0, '', ''),
    (10022, 'reward', 'common_window_item', 'skill_window_item', 1, 1, 0.0, 0.0, 0.0, 460.0, -260.0, 'none', 0, 0, 0, -1, '', '', 360, 200, 0, 0, 0, 0, '', ''),
    (10023, 'reward', '', 'skill_iteminfo_name', 1, 1, 0.0, 0.0, 0.0, 480.0, -270.0, 'none', 0, 0, 0, -1, '', '', 200, 30, 0, 22, 0, 0, '', ''),
    (10024, 'reward', '', 'skill_iteminfo_type', 1, 1, 0.0, 0.0, 0.0, 690.0, -270.0, 'none', 0, 0, 0, -1, '', '', 110, 30, 0, 18, 0, 0, '', ''),
    (10025, 'reward', '', 'skill_iteminfo_text', 1, 1, 0.0, 0.0, 0.0, 480.0, -310.0, 'none', 0, 0, 0, -1, '', '', 320, 120, 0, 18, 0, 0, '', '');

-- A chest (a map choice of SelText 31-39 opens the one its db_event.treasureid names): its items are
-- tried in turn, each with its rate in percent, until one hits.
INSERT INTO db_treasure (id, name, itemid1, itemid2, itemid3, itemid4, itemid5, itemid6, itemid7, itemid8, itemid9, itemid10, itemid1rate, itemid2rate, itemid3rate, itemid4rate, itemid5rate, itemid6rate, itemid7rate, itemid8rate, itemid9rate, itemid10rate) VALUES
    (10001, 'chest_exit', 10001, 10002, 0, 0, 0, 0, 0, 0, 0, 0, 50, 50, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO db_item (id, name, dispname, icon, iconl, se, consumable, value1, value2, value3, heal, food, atk, def, buffturn, debuffturn, antichaos, antifood, antipoison, atkcounttoap, lock, textid) VALUES
    (10001, '霊薬', '霊薬', 'icon_item_10001', 'icon_item_10001', '', 1, 30, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 10101),
    (10002, '保存食', '保存食', 'icon_item_10002', 'icon_item_10002', '', 1, 10, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 10102);

-- The dialogs and notices of the two screens (DialogManager_Labyrinth, by define; %c is the reward's
-- name) and the item descriptions.
INSERT INTO db_text (id, define, message) VALUES
    (10001, 'mgs_skill_check', '%cを取得しますか？'),
    (10002, 'mgs_skill_overwrite', 'スキルがいっぱいです。忘れるスキルを選んでください。'),
    (10003, 'mgs_skill_get', '%cを取得しました。'),
    (10004, 'mgs_skill_lvup', '%cのレベルが上がりました。'),
    (10005, 'mgs_item_check', '%cを入手しますか？'),
    (10006, 'mgs_item_overwrite', '持ち物がいっぱいです。手放すアイテムを選んでください。'),
    (10007, 'msg_item_get', '%cを入手しました。'),
    (10101, 'reward_item_10001', '体力を30回復する。'),
    (10102, 'reward_item_10002', '食料を10回復する。');
