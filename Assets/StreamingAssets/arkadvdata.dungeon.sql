-- The dungeon map's floor BGM (db_floor.bgm; AudioController.SetBGMData reads its row by name):
-- sound/bgm/bgm_dungeon.ogg, looping (halfway_loop 1) when dungeon.snr plays it.
INSERT INTO bgmmode (id, name, file_name, halfway_loop, loop_position, botton_index, bgm_title, volume_value, title_call) VALUES (8000, 'bgm_dungeon', 'bgm_dungeon', 1, 0, 0, '迷宮', 100, 0);
