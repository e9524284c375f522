-- Rows the scenario's graphics read (scripts/graphics.snr: \CG, \DISP, \POS, \MOVE, \ACTPLAY, \QUAKE,
-- \FILTER, \SYNCRO, \CLEAR, \TEXCLEAR). SetAdventureDatabase builds the path tables from them at boot.
-- Art: StreamingAssets/gis/{bg,ev,stand,face,thumbs}/<file>.png. Positions are from the centre of the
-- 1280x720 canvas.

-- Folders: stands and their face layers (stand_path), the message window's face panel (face_path),
-- backgrounds (background.file_path; a background's file name is appended to it).
INSERT INTO rootpath (id, root_value, root_path) VALUES (2001, 'stand', 'gis/stand');
INSERT INTO rootpath (id, root_value, root_path) VALUES (2002, 'face', 'gis/face');
INSERT INTO rootpath (id, root_value, root_path) VALUES (2003, 'bg', 'gis/bg/');
-- Voice folders (avgchar.voice_path): voice/<identity_value>/<identity_value>0001.ogg ... for the voice test.
INSERT INTO rootpath (id, root_value, root_path) VALUES (2004, 'voice', 'voice/aoi');
INSERT INTO rootpath (id, root_value, root_path) VALUES (2005, 'voice', 'voice/ren');

-- Two characters. avgchar.name and show_name must equal charadata.name (SetAdventureDatabase.BodySet and
-- SetPath); with two different body identities every character gets its face-panel path. A voice file whose
-- name holds identity_value is this character's.
INSERT INTO avgchar (id, name, group_value, show_name, stand_path, face_path, voice_path, identity_value, text_color, backlog_image) VALUES (2001, 'Aoi', 1, 'Aoi', 2001, 2002, 2004, 'aoi', '#FFFFFF', '');
INSERT INTO avgchar (id, name, group_value, show_name, stand_path, face_path, voice_path, identity_value, text_color, backlog_image) VALUES (2002, 'Ren', 2, 'Ren', 2001, 2002, 2005, 'ren', '#FFFFFF', '');

-- A stand is a charadata row and the body row at the same index (LoadDatabase.GetGraphicDataSource), so
-- both tables get their rows in the same order. \CG(SpA,<layer>,<stand_name>,<face_name>) shows one.
INSERT INTO charadata (id, name, stand_name, chara_value, backlog_image, x_position, y_position, z_axis, bg_filter, effect_name) VALUES (2001, 'Aoi', 'aoi_uniform', 1, '', 0, 0, 1, 1, '');
INSERT INTO charadata (id, name, stand_name, chara_value, backlog_image, x_position, y_position, z_axis, bg_filter, effect_name) VALUES (2002, 'Ren', 'ren_casual', 2, '', 0, -20, 1, 1, '');
INSERT INTO body (id, stand_name, identity_value, parts1, parts2, parts3, parts4, parts5, parts6, parts7, parts8, parts9, parts10, parts11, parts12, parts13, parts14, parts15) VALUES (2001, 'aoi_uniform', 1, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO body (id, stand_name, identity_value, parts1, parts2, parts3, parts4, parts5, parts6, parts7, parts8, parts9, parts10, parts11, parts12, parts13, parts14, parts15) VALUES (2002, 'ren_casual', 2, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);

-- Body layers: position on the stand (xpos, ypos) and in the face panel (facexpos, faceypos).
INSERT INTO body_parts (id, name, identity_value, parts_id, parts_file, xpos, ypos, facexpos, faceypos, region) VALUES (2001, 'Aoi', 1, 1, 'aoi_body', 0, 0, 0, -40, '');
INSERT INTO body_parts (id, name, identity_value, parts_id, parts_file, xpos, ypos, facexpos, faceypos, region) VALUES (2002, 'Ren', 2, 1, 'ren_body', 0, 0, 0, -40, '');

-- Faces: 'デフォルト' is the face \text takes when none is given. face.body_id and face_parts.body_id
-- are the body's identity_value.
INSERT INTO face (id, name, face_name, body_id, parts1, parts2, parts3, parts4, parts5, parts6, parts7, parts8, parts9, parts10, parts11, parts12, parts13, parts14, parts15) VALUES (2001, 'Aoi', 'デフォルト', 1, 2, 3, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO face (id, name, face_name, body_id, parts1, parts2, parts3, parts4, parts5, parts6, parts7, parts8, parts9, parts10, parts11, parts12, parts13, parts14, parts15) VALUES (2002, 'Aoi', '笑顔', 1, 4, 5, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO face (id, name, face_name, body_id, parts1, parts2, parts3, parts4, parts5, parts6, parts7, parts8, parts9, parts10, parts11, parts12, parts13, parts14, parts15) VALUES (2003, 'Ren', 'デフォルト', 2, 2, 3, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO face (id, name, face_name, body_id, parts1, parts2, parts3, parts4, parts5, parts6, parts7, parts8, parts9, parts10, parts11, parts12, parts13, parts14, parts15) VALUES (2004, 'Ren', '笑顔', 2, 4, 5, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO face_parts (id, name, body_id, parts_id, parts_file, xpos, ypos, facexpos, faceypos, region) VALUES (2001, 'Aoi', 1, 2, 'aoi_eye_normal', 0, 250, 0, 20, '');
INSERT INTO face_parts (id, name, body_id, parts_id, parts_file, xpos, ypos, facexpos, faceypos, region) VALUES (2002, 'Aoi', 1, 3, 'aoi_mouth_normal', 0, 200, 0, -5, '');
INSERT INTO face_parts (id, name, body_id, parts_id, parts_file, xpos, ypos, facexpos, faceypos, region) VALUES (2003, 'Aoi', 1, 4, 'aoi_eye_smile', 0, 250, 0, 20, '');
INSERT INTO face_parts (id, name, body_id, parts_id, parts_file, xpos, ypos, facexpos, faceypos, region) VALUES (2004, 'Aoi', 1, 5, 'aoi_mouth_smile', 0, 200, 0, -5, '');
INSERT INTO face_parts (id, name, body_id, parts_id, parts_file, xpos, ypos, facexpos, faceypos, region) VALUES (2005, 'Ren', 2, 2, 'ren_eye_normal', 0, 240, 0, 20, '');
INSERT INTO face_parts (id, name, body_id, parts_id, parts_file, xpos, ypos, facexpos, faceypos, region) VALUES (2006, 'Ren', 2, 3, 'ren_mouth_normal', 0, 190, 0, -5, '');
INSERT INTO face_parts (id, name, body_id, parts_id, parts_file, xpos, ypos, facexpos, faceypos, region) VALUES (2007, 'Ren', 2, 4, 'ren_eye_smile', 0, 240, 0, 20, '');
INSERT INTO face_parts (id, name, body_id, parts_id, parts_file, xpos, ypos, facexpos, faceypos, region) VALUES (2008, 'Ren', 2, 5, 'ren_mouth_smile', 0, 190, 0, -5, '');

-- Backgrounds: \CG(PosBg,1,<name>). name and file_name alike (\DISP looks the row up by name in a table
-- keyed by file_name). The street's colour filter tints the stands in front of it (ScriptParser.SetFilterDisp).
INSERT INTO background (id, name, file_name, file_path, x_position, y_position, color_filter, envsound_name) VALUES (2001, 'bg_room', 'bg_room', 2003, 0, 0, '', '');
INSERT INTO background (id, name, file_name, file_path, x_position, y_position, color_filter, envsound_name) VALUES (2002, 'bg_street', 'bg_street', 2003, 0, 0, '#FFC8A0', '');

-- The event CG (gis/ev/), shown with \CG(PosBg,1,ev_graphics01) and listed in the CG gallery
-- (gis/thumbs/ev_graphics01_thumb.png) as the sixth view of character 1, after the gallery's own five.
INSERT INTO cgmode (id, chara_value, image_name, thumbnail_image, view_value, view_difference, mode_image) VALUES (2001, 1, 'ev_graphics01', 'ev_graphics01_thumb', 6, 0, '');
