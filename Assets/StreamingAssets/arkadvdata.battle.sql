-- The battle's BGM (db_enemy.bgm, played by BattleController.EnemyData; AudioController.SetBGMData
-- reads its row by name): sound/bgm/bgm_battle.ogg, looping (halfway_loop 1) as PlayLoopBGM_ForGame
-- plays it.
INSERT INTO bgmmode (id, name, file_name, halfway_loop, loop_position, botton_index, bgm_title, volume_value, title_call) VALUES (9001, 'bgm_battle', 'bgm_battle', 1, 0, 0, '戦闘', 100, 0);
