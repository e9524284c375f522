-- Rows of the config screen (ConfigController and its pages TextConfig, SystemConfig, SoundConfig,
-- VoiceConfig, ShortcutkeyConfig). The defaults are the inisetting rows in arkadvdata.start.sql.
-- Sprites are uigis/sys/config/<modulename>.png (+ _off / _on for buttons and toggles); many parts
-- share one blank sprite. Positions are on the 1280x720 canvas, from its centre.

INSERT INTO dialog_msg (id, dialog_type, define, button_type, message, language) VALUES (6000, 'Dialog', 'ResetButton_Click', 'DialogYesNo', '設定を初期値に戻しますか？', 'ja');
-- The title button of the config pages (SystemCore.Check_TitleBack; the adventure's title button too).
INSERT INTO dialog_msg (id, dialog_type, define, button_type, message, language) VALUES (6001, 'Dialog', 'TitleButton_Click', 'DialogYesNo', 'タイトル画面に戻りますか？', 'ja');

-- The sample text's own colour (the read colour when the font colour setting is off).
INSERT INTO fontsetting (id, taskname, fontaset, materialpreset, fontcolor, fontcolor_off, fontcolor_over, fontcolor_on, fontsize, space_char, space_par, alignment_side, alignment_length) VALUES (6000, 'config_area_opacitysample', 'MainFont SDF', 'MainFont SDF Outline', '#FFFFFF', '', '', '', 24, 0.0, 0.0, '1', '100');

-- The voice page's characters are voice groups 1 to 3 (avgchar Aoi, Ren, Kana); a uigis row that
-- names a group needs a voice row of it. The voice test plays <identity_value>0001 .. 0002 (sample_number,
-- sample_value) from the character's voice folder (avgchar rows in arkadvdata.graphics.sql).
INSERT INTO voice (id, name, group_value, sample_number, sample_value) VALUES (6001, 'Aoi', 1, 1, 2);
INSERT INTO voice (id, name, group_value, sample_number, sample_value) VALUES (6002, 'Ren', 2, 1, 2);

-- uigis rows by their own fields; the rest: page 'config', enabled, initial = disp position, no
-- animation, the click / cursor sounds.
CREATE TEMP TABLE config_uigis (id, taskname, modulename, visible, x, y, w, h, initial_value, max_value, min_value, group_id, help_text, hpaddress);
INSERT INTO config_uigis VALUES
-- The frame: background, reset, the five page tabs, and each page's title / back / exit buttons and help line.
(6000, 'config_main_bg', 'config_main_bg', 1, 0, 0, 1280, 720, 0, 0, 0, -1, '', ''),
(6001, 'config_btn_reset', 'config_btn', 1, 520, 310, 160, 48, 0, 0, 0, -1, '設定を初期値に戻します。', ''),
(6002, 'config_btn_text', 'config_tab', 1, -480, 310, 150, 40, 0, 0, 0, -1, 'テキストの設定を行います。', ''),
(6003, 'config_btn_system', 'config_tab', 1, -320, 310, 150, 40, 0, 0, 0, -1, 'システムの設定を行います。', ''),
(6004, 'config_btn_sound', 'config_tab', 1, -160, 310, 150, 40, 0, 0, 0, -1, 'サウンドの設定を行います。', ''),
(6005, 'config_btn_voice', 'config_tab', 1, 0, 310, 150, 40, 0, 0, 0, -1, 'キャラクターごとの音声の設定を行います。', ''),
(6006, 'config_btn_help', 'config_tab', 1, 160, 310, 150, 40, 0, 0, 0, -1, 'ショートカットキーの一覧です。', ''),
(6007, 'config_btn_title', 'config_btn', 1, 260, -320, 160, 48, 0, 0, 0, -1, '', ''),
(6008, 'config_btn_back', 'config_btn', 1, 420, -320, 160, 48, 0, 0, 0, -1, '', ''),
(6009, 'config_btn_exit', 'config_btn', 1, 580, -320, 160, 48, 0, 0, 0, -1, '', ''),
(6010, 'config_bg_help', 'config_bg_item', 1, -240, -320, 760, 50, 0, 0, 0, -1, '', ''),
(6011, 'config_area_helptext', 'config_area_helptext', 1, -240, -320, 740, 40, 0, 22, 0, -1, '', ''),
-- Text page: rows, their on / off toggles, the sample window and the colour chips.
(6020, 'config_bg_opacity', 'config_bg_item', 1, -300, 230, 500, 50, 0, 0, 0, -1, 'メッセージウィンドウの不透明度を変更します。', ''),
(6021, 'config_bg_fontcolor', 'config_bg_item', 1, -300, 170, 500, 50, 0, 0, 0, -1, '既読の文章の色を変えるかどうかと、その色を選びます。', ''),
(6022, 'config_btn_fontcolor_on', 'config_radio', 1, 60, 170, 80, 40, 0, 0, 0, -1, '', ''),
(6023, 'config_btn_fontcolor_off', 'config_radio', 1, 160, 170, 80, 40, 0, 0, 0, -1, '', ''),
(6024, 'config_bg_msgspeed', 'config_bg_item', 1, -300, 110, 500, 50, 0, 0, 0, -1, 'メッセージの表示速度を変更します。', ''),
(6025, 'config_bg_autospeed', 'config_bg_item', 1, -300, 50, 500, 50, 0, 0, 0, -1, 'オートモードの待ち時間を変更します。', ''),
(6026, 'config_bg_autocontinue', 'config_bg_item', 1, -300, -10, 500, 50, 0, 0, 0, -1, '選択肢の後もオートモードを続けるかを選びます。', ''),
(6027, 'config_btn_autocontinue_on', 'config_radio', 1, 60, -10, 80, 40, 0, 0, 0, -1, '', ''),
(6028, 'config_btn_autocontinue_off', 'config_radio', 1, 160, -10, 80, 40, 0, 0, 0, -1, '', ''),
(6029, 'config_bg_skipcontinue', 'config_bg_item', 1, -300, -70, 500, 50, 0, 0, 0, -1, '選択肢の後もスキップを続けるかを選びます。', ''),
(6030, 'config_btn_skipcontinue_on', 'config_radio', 1, 60, -70, 80, 40, 0, 0, 0, -1, '', ''),
(6031, 'config_btn_skipcontinue_off', 'config_radio', 1, 160, -70, 80, 40, 0, 0, 0, -1, '', ''),
(6032, 'config_bg_unreadskip', 'config_bg_item', 1, -300, -130, 500, 50, 0, 0, 0, -1, '未読の文章もスキップするかを選びます。', ''),
(6033, 'config_btn_unreadskip_on', 'config_radio', 1, 60, -130, 80, 40, 0, 0, 0, -1, '', ''),
(6034, 'config_btn_unreadskip_off', 'config_radio', 1, 160, -130, 80, 40, 0, 0, 0, -1, '', ''),
(6035, 'config_text_image1', 'config_text_image1', 0, 0, 0, 0, 0, 0, 0, 0, -1, '', ''),
(6036, 'config_text_image2', 'config_text_image2', 0, 0, 0, 0, 0, 0, 0, 0, -1, '', ''),
(6037, 'config_bg_opacitysample', 'config_bg_item', 1, -240, -220, 760, 100, 0, 0, 0, -1, '', ''),
(6038, 'config_area_opacitysample', 'config_area_opacitysample', 1, -240, -220, 740, 90, 0, 24, 0, -1, 'この文章の表示速度と色が、メッセージウィンドウに反映されます。', ''),
-- Font colour chips: hpaddress is the colour; the chips lie over a grid of toggles (initial_value
-- columns, areawidth / areaheight the spacing).
(6040, 'config_btn_fontcolor_select', 'config_radio', 1, 260, 170, 4, 4, 4, 0, 0, -1, '', ''),
(6041, 'config_btn_colortip1', 'config_colortip', 1, 260, 190, 32, 32, 0, 0, 0, -1, '', '#A0A0A0'),
(6042, 'config_btn_colortip2', 'config_colortip', 1, 296, 190, 32, 32, 0, 0, 0, -1, '', '#808080'),
(6043, 'config_btn_colortip3', 'config_colortip', 1, 332, 190, 32, 32, 0, 0, 0, -1, '', '#FFC0C0'),
(6044, 'config_btn_colortip4', 'config_colortip', 1, 368, 190, 32, 32, 0, 0, 0, -1, '', '#C0FFC0'),
(6045, 'config_btn_colortip5', 'config_colortip', 1, 260, 154, 32, 32, 0, 0, 0, -1, '', '#C0C0FF'),
(6046, 'config_btn_colortip6', 'config_colortip', 1, 296, 154, 32, 32, 0, 0, 0, -1, '', '#FFFFC0'),
(6047, 'config_btn_colortip7', 'config_colortip', 1, 332, 154, 32, 32, 0, 0, 0, -1, '', '#C0FFFF'),
(6048, 'config_btn_colortip8', 'config_colortip', 1, 368, 154, 32, 32, 0, 0, 0, -1, '', '#FFC0FF'),
-- System page: a row background and its choices; the resolution choices are in arkadvdata.start.sql.
(6100, 'config_bg_screensize', 'config_bg_item', 1, -300, 230, 500, 50, 0, 0, 0, -1, 'フルスクリーンとウィンドウを切り替えます。', ''),
(6101, 'config_btn_screensize_on', 'config_radio', 1, 60, 230, 80, 40, 0, 0, 0, -1, '', ''),
(6102, 'config_btn_screensize_off', 'config_radio', 1, 160, 230, 80, 40, 0, 0, 0, -1, '', ''),
(6103, 'config_bg_dialog', 'config_bg_item', 1, -300, 170, 500, 50, 0, 0, 0, -1, '確認ダイアログを表示するかを選びます。', ''),
(6104, 'config_btn_dialog_on', 'config_radio', 1, 60, 170, 80, 40, 0, 0, 0, -1, '', ''),
(6105, 'config_btn_dialog_off', 'config_radio', 1, 160, 170, 80, 40, 0, 0, 0, -1, '', ''),
(6106, 'config_bg_reportmsg', 'config_bg_item', 1, -300, 110, 500, 50, 0, 0, 0, -1, 'セーブなどの完了メッセージを表示するかを選びます。', ''),
(6107, 'config_btn_reportmsg_on', 'config_radio', 1, 60, 110, 80, 40, 0, 0, 0, -1, '', ''),
(6108, 'config_btn_reportmsg_off', 'config_radio', 1, 160, 110, 80, 40, 0, 0, 0, -1, '', ''),
(6109, 'config_bg_saveend', 'config_bg_item', 1, -300, 50, 500, 50, 0, 0, 0, -1, 'セーブの後にゲームに戻るかを選びます。', ''),
(6110, 'config_btn_saveend_on', 'config_radio', 1, 60, 50, 80, 40, 0, 0, 0, -1, '', ''),
(6111, 'config_btn_saveend_off', 'config_radio', 1, 160, 50, 80, 40, 0, 0, 0, -1, '', ''),
(6112, 'config_bg_action', 'config_bg_item', 1, -300, -10, 500, 50, 0, 0, 0, -1, '右クリックとEscキーの動作を選びます。', ''),
(6113, 'config_btn_action_config', 'config_radio', 1, 60, -10, 80, 40, 0, 0, 0, -1, '', ''),
(6114, 'config_btn_action_backlog', 'config_radio', 1, 160, -10, 80, 40, 0, 0, 0, -1, '', ''),
(6115, 'config_btn_action_skip', 'config_radio', 1, 260, -10, 80, 40, 0, 0, 0, -1, '', ''),
(6116, 'config_btn_action_auto', 'config_radio', 1, 360, -10, 80, 40, 0, 0, 0, -1, '', ''),
(6117, 'config_btn_action_msghide', 'config_radio', 1, 460, -10, 80, 40, 0, 0, 0, -1, '', ''),
(6118, 'config_bg_tracking', 'config_bg_item', 1, -300, -70, 500, 50, 0, 0, 0, -1, 'カーソルをボタンへ自動で動かすかを選びます。', ''),
(6119, 'config_btn_tracking_on', 'config_radio', 1, 60, -70, 80, 40, 0, 0, 0, -1, '', ''),
(6120, 'config_btn_tracking_off', 'config_radio', 1, 160, -70, 80, 40, 0, 0, 0, -1, '', ''),
(6121, 'config_bg_cursorhide', 'config_bg_item', 1, -300, -130, 500, 50, 0, 0, 0, -1, '操作のないときにカーソルを隠すかを選びます。', ''),
(6122, 'config_btn_cursorhide_on', 'config_radio', 1, 60, -130, 80, 40, 0, 0, 0, -1, '', ''),
(6123, 'config_btn_cursorhide_off', 'config_radio', 1, 160, -130, 80, 40, 0, 0, 0, -1, '', ''),
(6124, 'config_bg_resolution', 'config_bg_item', 1, -300, -190, 500, 50, 0, 0, 0, -1, '画面の解像度を選びます。', ''),
-- Sound page: on / off of each channel, its sample button, click stops voice.
(6200, 'config_bg_mastervol', 'config_bg_item', 1, -300, 230, 500, 50, 0, 0, 0, -1, '全体の音量を変更します。', ''),
(6201, 'config_btn_mastervol_on', 'config_radio', 1, 420, 230, 80, 40, 0, 0, 0, -1, '', ''),
(6202, 'config_btn_mastervol_off', 'config_radio', 1, 500, 230, 80, 40, 0, 0, 0, -1, '', ''),
(6203, 'config_bg_bgm', 'config_bg_item', 1, -300, 170, 500, 50, 0, 0, 0, -1, 'BGMの音量を変更します。', ''),
(6204, 'config_btn_bgm_on', 'config_radio', 1, 420, 170, 80, 40, 0, 0, 0, -1, '', ''),
(6205, 'config_btn_bgm_off', 'config_radio', 1, 500, 170, 80, 40, 0, 0, 0, -1, '', ''),
(6206, 'config_bg_ambient', 'config_bg_item', 1, -300, 110, 500, 50, 0, 0, 0, -1, '環境音の音量を変更します。', ''),
(6207, 'config_btn_ambient_on', 'config_radio', 1, 420, 110, 80, 40, 0, 0, 0, -1, '', ''),
(6208, 'config_btn_ambient_off', 'config_radio', 1, 500, 110, 80, 40, 0, 0, 0, -1, '', ''),
(6209, 'config_ambient_test', 'config_btn', 1, 580, 110, 160, 48, 0, 0, 0, -1, '', ''),
(6210, 'config_bg_soundeffect', 'config_bg_item', 1, -300, 50, 500, 50, 0, 0, 0, -1, '効果音の音量を変更します。', ''),
(6211, 'config_btn_soundeffect_on', 'config_radio', 1, 420, 50, 80, 40, 0, 0, 0, -1, '', ''),
(6212, 'config_btn_soundeffect_off', 'config_radio', 1, 500, 50, 80, 40, 0, 0, 0, -1, '', ''),
(6213, 'config_soundeffect_test', 'config_btn', 1, 580, 50, 160, 48, 0, 0, 0, -1, '', ''),
(6214, 'config_bg_systemse', 'config_bg_item', 1, -300, -10, 500, 50, 0, 0, 0, -1, 'システム効果音の音量を変更します。', ''),
(6215, 'config_btn_systemse_on', 'config_radio', 1, 420, -10, 80, 40, 0, 0, 0, -1, '', ''),
(6216, 'config_btn_systemse_off', 'config_radio', 1, 500, -10, 80, 40, 0, 0, 0, -1, '', ''),
(6217, 'config_systemse_test', 'config_btn', 1, 580, -10, 160, 48, 0, 0, 0, -1, '', ''),
(6218, 'config_bg_voicevol', 'config_bg_item', 1, -300, -70, 500, 50, 0, 0, 0, -1, '音声の音量を変更します。', ''),
(6219, 'config_btn_voicevol_on', 'config_radio', 1, 420, -70, 80, 40, 0, 0, 0, -1, '', ''),
(6220, 'config_btn_voicevol_off', 'config_radio', 1, 500, -70, 80, 40, 0, 0, 0, -1, '', ''),
(6221, 'config_voicevol_test', 'config_btn', 1, 580, -70, 160, 48, 0, 0, 0, -1, '', ''),
(6222, 'config_bg_clickstop', 'config_bg_item', 1, -300, -130, 500, 50, 0, 0, 0, -1, 'クリックで音声を止めるかを選びます。', ''),
(6223, 'config_btn_clickstop_on', 'config_radio', 1, 60, -130, 80, 40, 0, 0, 0, -1, '', ''),
(6224, 'config_btn_clickstop_off', 'config_radio', 1, 160, -130, 80, 40, 0, 0, 0, -1, '', ''),
-- Voice page: characters 1 to 3 are voice groups 1 to 3 (group_id of _test); the _select row's help
-- text names the character's picture.
(6300, 'config_voiceimage_view', 'config_chara1', 1, 380, 0, 400, 600, 0, 0, 0, -1, '', ''),
(6301, 'config_voiceimage_change', 'config_chara1', 1, 380, 0, 400, 600, 0, 0, 0, -1, '', ''),
(6302, 'config_bg_voicechara1', 'config_bg_item', 1, -300, 230, 500, 50, 0, 0, 0, -1, 'Aoiの音声の音量を変更します。', ''),
(6303, 'config_btn_voicechara1_on', 'config_radio', 1, -10, 230, 80, 40, 0, 0, 0, -1, '', ''),
(6304, 'config_btn_voicechara1_off', 'config_radio', 1, 70, 230, 80, 40, 0, 0, 0, -1, '', ''),
(6305, 'config_voicechara1_test', 'config_btn', 1, 150, 230, 160, 48, 0, 0, 0, 1, '', ''),
(6306, 'config_voicechara1_select', 'config_btn', 1, -480, 230, 160, 48, 0, 0, 0, -1, 'config_chara1', ''),
(6307, 'config_bg_voicechara2', 'config_bg_item', 1, -300, 170, 500, 50, 0, 0, 0, -1, 'Renの音声の音量を変更します。', ''),
(6308, 'config_btn_voicechara2_on', 'config_radio', 1, -10, 170, 80, 40, 0, 0, 0, -1, '', ''),
(6309, 'config_btn_voicechara2_off', 'config_radio', 1, 70, 170, 80, 40, 0, 0, 0, -1, '', ''),
(6310, 'config_voicechara2_test', 'config_btn', 1, 150, 170, 160, 48, 0, 0, 0, 2, '', ''),
(6311, 'config_voicechara2_select', 'config_btn', 1, -480, 170, 160, 48, 0, 0, 0, -1, 'config_chara2', ''),
(6312, 'config_bg_voicechara3', 'config_bg_item', 1, -300, 110, 500, 50, 0, 0, 0, -1, 'Kanaの音声の音量を変更します。', ''),
(6313, 'config_btn_voicechara3_on', 'config_radio', 1, -10, 110, 80, 40, 0, 0, 0, -1, '', ''),
(6314, 'config_btn_voicechara3_off', 'config_radio', 1, 70, 110, 80, 40, 0, 0, 0, -1, '', ''),
(6315, 'config_voicechara3_test', 'config_btn', 1, 150, 110, 160, 48, 0, 0, 0, 3, '', ''),
(6316, 'config_voicechara3_select', 'config_btn', 1, -480, 110, 160, 48, 0, 0, 0, -1, 'config_chara3', ''),
-- Shortcut key page: the key help picture.
(6350, 'config_schotcut_image1', 'config_shortcut', 1, 0, 20, 1000, 520, 0, 0, 0, -1, '', '');

-- Sliders: each has its knob (_arow), bar (_controlbar, also the hover sound), fill
-- (_controlknob), -/+ buttons (config_btn_<name>_down / _up) and value text (config_area_<name>_percent,
-- _percent_text for the % sign; max_value is the font size).
CREATE TEMP TABLE config_slider (n, name, y);
INSERT INTO config_slider VALUES
(0, 'opacity', 230), (1, 'msgspeed', 110), (2, 'autospeed', 50),
(3, 'mastervol', 230), (4, 'bgm', 170), (5, 'ambient', 110), (6, 'soundeffect', 50), (7, 'systemse', -10), (8, 'voicevol', -70),
(9, 'voicechara1', 230), (10, 'voicechara2', 170), (11, 'voicechara3', 110);
INSERT INTO config_uigis
SELECT 6400 + n * 7 + k, printf(pattern, name), module, 1, x, y, w, h, 0, size, 0, -1, '', ''
FROM config_slider, (SELECT 0 AS k, 'config_%s_arow' AS pattern, 'config_knob' AS module, 0 AS x, 20 AS w, 30 AS h, 0 AS size
    UNION ALL SELECT 1, 'config_%s_controlbar', 'config_bar', 100, 300, 20, 0
    UNION ALL SELECT 2, 'config_%s_controlknob', 'config_bar', 100, 300, 20, 0
    UNION ALL SELECT 3, 'config_btn_%s_down', 'config_arrow', -70, 24, 24, 0
    UNION ALL SELECT 4, 'config_btn_%s_up', 'config_arrow', 270, 24, 24, 0
    UNION ALL SELECT 5, 'config_area_%s_percent', 'config_area_percent', 300, 60, 30, 24
    UNION ALL SELECT 6, 'config_area_%s_percent_text', 'config_area_percent_text', 340, 30, 30, 24);

-- Rows the pages look up but do not show: decorative images, colour chips 9 to 20, voice
-- characters 4 to 20 (the test rows of 4 to 16 say "no group").
WITH RECURSIVE number(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM number WHERE i < 20)
INSERT INTO config_uigis
SELECT base + i, printf(pattern, i), printf(pattern, i), 0, 0, 0, 0, 0, 0, 0, 0, -1, '', ''
FROM number, (SELECT 6500 AS base, 'config_system_image%d' AS pattern, 1 AS first, 10 AS last
    UNION ALL SELECT 6520, 'config_sound_image%d', 1, 10
    UNION ALL SELECT 6540, 'config_voicechara_image%d', 1, 10
    UNION ALL SELECT 6560, 'config_schotcut_image%d', 2, 10
    UNION ALL SELECT 6580, 'config_btn_colortip%d', 9, 20
    UNION ALL SELECT 6600, 'config_bg_voicechara%d', 4, 20
    UNION ALL SELECT 6620, 'config_voicechara%d_test', 4, 16)
WHERE i BETWEEN first AND last;

INSERT INTO uigis (id, page, modulename, taskname, visible, enabled, initial_x, initial_y, initial_z, disp_x, disp_y, animation, animation_time, animation_wait, animation_loop, group_id, snd_click, snd_cursor, areawidth, areaheight, initial_value, max_value, min_value, help_time, help_text, hpaddress)
SELECT id, 'config', modulename, taskname, visible, 1, x, y, 0.0, x, y, 'none', 0, 0, 0, group_id, 'click', 'cursor', w, h, initial_value, max_value, min_value, 0, help_text, hpaddress FROM config_uigis;
DROP TABLE config_uigis;
DROP TABLE config_slider;
