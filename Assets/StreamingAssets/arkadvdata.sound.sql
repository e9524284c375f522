-- Rows of the sound scenario (scripts/sound.snr). Files: sound/bgm/<file_name>.ogg (and <file_name>_loop.ogg
-- for an intro with a loop), sound/se/, sound/amb/, voice/<root_path>/.

-- BGM: \BGM_PLAY names the row by file_name (bgmModeTable) and by name (UiMusicTable), so both are alike.
-- halfway_loop 1 repeats the track (or its loop part); volume_value scales the configured BGM volume.
INSERT INTO bgmmode (id, name, file_name, halfway_loop, loop_position, botton_index, bgm_title, volume_value, title_call) VALUES (3001, 'bgm_snd_a', 'bgm_snd_a', 1, 0, 2, 'サウンドA', 100, 0);
INSERT INTO bgmmode (id, name, file_name, halfway_loop, loop_position, botton_index, bgm_title, volume_value, title_call) VALUES (3002, 'bgm_snd_b', 'bgm_snd_b', 1, 0, 3, 'サウンドB', 50, 0);

-- Sound effects: \SE_PLAY names the row by name and plays sound/se/<file_name>.ogg at volume_value percent.
INSERT INTO soundeffect (id, name, file_name, volume_value, sample_value) VALUES (3001, 'se_snd_chime', 'se_snd_chime', 100, 1);
INSERT INTO soundeffect (id, name, file_name, volume_value, sample_value) VALUES (3002, 'se_snd_knock', 'se_snd_knock', 50, 1);

-- \SE_EFFECT and \VO_EFFECT name an effector; its file_name is the AudioMixer group.
INSERT INTO effector (id, name, file_name) VALUES (3001, 'echo', 'Echo');

-- Ambience: \ENV_PLAY plays sound/amb/<name>.ogg; \ENV_AUTO("ON") plays a background's envsound_name row.
INSERT INTO ambientse (id, name, file_name, volume_value, sample_value) VALUES (3001, 'amb_snd_rain', 'amb_snd_rain', 100, 1);
INSERT INTO background (id, name, file_name, file_path, x_position, y_position, color_filter, envsound_name) VALUES (3001, 'bg_snd_rain', 'bg_snd_rain', 2003, 0, 0, '', 'amb_snd_rain');

-- Voice: a voice file whose name holds identity_value belongs to this character (voice config group_value,
-- voc_chara<group_value>) and is found under the rootpath row voice_path; voice rows feed the voice test.
INSERT INTO rootpath (id, root_value, root_path) VALUES (3001, 'voice', 'voice/kana');
INSERT INTO avgchar (id, name, group_value, show_name, stand_path, face_path, voice_path, identity_value, text_color, backlog_image) VALUES (3001, 'Kana', 3, 'Kana', 0, 0, 3001, 'kana', '#FFFFFF', '');
INSERT INTO voice (id, name, group_value, sample_number, sample_value) VALUES (3001, 'Kana', 3, 1, 2);
