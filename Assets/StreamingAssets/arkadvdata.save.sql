-- Rows of the save / load screen (SaveLoadController, SaveController, LoadController, FilePanelView,
-- FilePanel) and of its dialogs. Sprites are uigis/sys/file/<modulename>.png (+ _off / _on for
-- toggles); many parts share one blank sprite. Positions are on the 1280x720 canvas, from its centre.

-- Confirmations (SaveController.ShowSaveDialog, LoadController.ShowLoadDialog, SaveLoadBase.ShowDeleteDialog;
-- the quick save asks with SaveButton_Click too) and the notice after a save.
INSERT INTO dialog_msg (id, dialog_type, define, button_type, message, language) VALUES (4000, 'Dialog', 'SaveButton_Click', 'DialogYesNo', 'セーブしますか？', 'ja');
INSERT INTO dialog_msg (id, dialog_type, define, button_type, message, language) VALUES (4001, 'Dialog', 'OverwriteSaveButton_Click', 'DialogYesNo', '上書きしてセーブしますか？', 'ja');
INSERT INTO dialog_msg (id, dialog_type, define, button_type, message, language) VALUES (4002, 'Dialog', 'LoadButton_Click', 'DialogYesNo', 'ロードしますか？', 'ja');
INSERT INTO dialog_msg (id, dialog_type, define, button_type, message, language) VALUES (4003, 'Dialog', 'TrushButton_Click', 'DialogYesNo', 'データを削除しますか？', 'ja');
INSERT INTO dialog_msg (id, dialog_type, define, button_type, message, language) VALUES (4004, 'Notice', 'SaveNotice', 'DialogOk', 'セーブしました。', 'ja');

-- uigis rows by their own fields; the rest: page 'file', enabled, initial = disp position, no
-- animation, the click / cursor sounds.
CREATE TEMP TABLE save_uigis (id, taskname, modulename, visible, x, y, w, h, initial_value, max_value, min_value, help_text);
INSERT INTO save_uigis VALUES
-- The frame: background, the save / load tab and its title plate, the title / back / exit buttons
-- and the help line (SystemCommonUI "sl").
(4000, 'sl_main_bg_save', 'sl_main_bg', 1, 0, 0, 1280, 720, 0, 0, 0, ''),
(4001, 'sl_main_bg_load', 'sl_main_bg', 1, 0, 0, 1280, 720, 0, 0, 0, ''),
(4002, 'tab_bg_save', 'sl_tab_bg', 1, -460, 320, 300, 50, 0, 0, 0, ''),
(4003, 'tab_bg_load', 'sl_tab_bg', 1, -460, 320, 300, 50, 0, 0, 0, ''),
(4004, 'sl_btn_save', 'sl_tab', 1, -600, 280, 150, 40, 0, 0, 0, 'セーブ画面に切り替えます。'),
(4005, 'sl_btn_load', 'sl_tab', 1, -440, 280, 150, 40, 0, 0, 0, 'ロード画面に切り替えます。'),
(4006, 'sl_btn_title', 'sl_btn', 1, 200, -320, 160, 48, 0, 0, 0, ''),
(4007, 'sl_btn_back', 'sl_btn', 1, 370, -320, 160, 48, 0, 0, 0, ''),
(4008, 'sl_btn_exit', 'sl_btn', 1, 540, -320, 160, 48, 0, 0, 0, ''),
(4009, 'sl_bg_help', 'sl_bg_help', 1, -250, -320, 760, 40, 0, 0, 0, ''),
(4010, 'sl_area_helptext', 'sl_area_helptext', 1, -250, -320, 740, 36, 0, 20, 0, ''),
(4011, 'sl_bg_save_image1', 'sl_bg_image', 0, 0, 0, 0, 0, 0, 0, 0, ''),
(4012, 'sl_bg_load_image1', 'sl_bg_image', 0, 0, 0, 0, 0, 0, 0, 0, ''),
-- Pages: three of 2 x 2 slots (Save001 to Save012) and the quick page of 3 x 1 slots, which is also
-- the size of the quick save ring (QuickSave001 to QuickSave003).
(4020, 'sl_area_saveloadvalue', 'sl_area_saveloadvalue', 0, 0, 0, 0, 0, 3, 2, 2, ''),
(4021, 'sl_area_qsaveloadvalue', 'sl_area_qsaveloadvalue', 0, 0, 0, 0, 0, 1, 3, 1, ''),
(4022, 'sl_btn_pageno1', 'sl_page', 1, -100, 280, 60, 40, 0, 0, 0, '1ページ目を表示します。'),
(4023, 'sl_btn_pageno2', 'sl_page', 1, -30, 280, 60, 40, 0, 0, 0, '2ページ目を表示します。'),
(4024, 'sl_btn_pageno3', 'sl_page', 1, 40, 280, 60, 40, 0, 0, 0, '3ページ目を表示します。'),
(4025, 'sl_btn_quick', 'sl_page', 1, 110, 280, 60, 40, 0, 0, 0, 'クイックセーブのページを表示します。'),
-- A slot: the plate (cell size, spacing in max / min), thumbnail, texts, new mark and its buttons.
(4030, 'sl_area_saveplate', 'sl_area_saveplate', 1, 0, 0, 560, 200, 0, 20, 20, ''),
(4031, 'sl_btn_saveplate', 'sl_plate', 1, 0, 0, 560, 200, 0, 0, 0, 'このスロットにセーブします。'),
(4032, 'sl_btn_loadplate', 'sl_plate', 1, 0, 0, 560, 200, 0, 0, 0, 'このスロットのデータをロードします。'),
(4033, 'sl_area_thumbnail', 'sl_area_thumbnail', 1, -160, 0, 192, 108, 0, 0, 0, ''),
(4034, 'sl_area_savetext', 'sl_area_savetext', 1, 100, -10, 320, 80, 1, 18, 0, ''),
(4035, 'sl_area_savedate', 'sl_area_savedate', 1, 100, 60, 320, 30, 0, 18, 0, ''),
(4036, 'sl_area_savecount', 'sl_area_savecount', 1, -240, 80, 60, 30, 0, 18, 0, ''),
(4037, 'sl_area_savetext2', 'sl_area_savetext2', 1, 100, 30, 320, 30, 0, 18, 0, ''),
(4038, 'sl_tip_new', 'sl_tip_new', 1, -250, 90, 48, 24, 0, 0, 0, ''),
(4039, 'sl_btn_trush', 'sl_icon', 1, 240, -70, 32, 32, 0, 0, 0, ''),
(4040, 'sl_btn_move', 'sl_icon', 1, 200, -70, 32, 32, 0, 0, 0, ''),
(4041, 'sl_btn_lock', 'sl_lock', 1, 160, -70, 32, 32, 0, 0, 0, '');

INSERT INTO uigis (id, page, modulename, taskname, visible, enabled, initial_x, initial_y, initial_z, disp_x, disp_y, animation, animation_time, animation_wait, animation_loop, group_id, snd_click, snd_cursor, areawidth, areaheight, initial_value, max_value, min_value, help_time, help_text, hpaddress)
SELECT id, 'file', modulename, taskname, visible, 1, x, y, 0.0, x, y, 'none', 0, 0, 0, -1, 'click', 'cursor', w, h, initial_value, max_value, min_value, 0, help_text, '' FROM save_uigis;
DROP TABLE save_uigis;
