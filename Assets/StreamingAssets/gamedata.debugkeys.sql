-- The test data of the title's debug keys (issue 17, debugmode=1): Z opens the map on floor 1 with
-- items 17, 2 and 4 and skill 19, C a battle with items 1 to 6 (TitleController.UpdateScene). Those
-- ids are fixed by that code, outside every id range; the rest are in the range of issue 17.
-- Items 1 to 3 are in gamedata.battle.sql; sprites reuse the PNGs of the dungeon and battle rows.

INSERT INTO db_floor (id, name, dispname, nameimage, image, bgm) VALUES
(1, 'debug_floor', 'テスト階層', 'map_floorname_8000', 'map_floor_8000', 'bgm_dungeon');

-- Three rooms in a row: the start, a corridor and a guard (enemy 9001 of gamedata.battle.sql).
INSERT INTO db_room (id, floorid, name, dispname, start, pos_x, pos_y, eventid1, eventid2, eventid3, eventid4, eventid5, nextroom1, nextroom2, nextroom3, nextroom1flg, nextroom2flg, nextroom3flg) VALUES
(11001, 1, 'debug_room_1', '入口', 1, 160, -360, 11001, 0, 0, 0, 0, 11002, 0, 0, '0', '0', '0'),
(11002, 1, 'debug_room_2', '通路', 0, 400, -360, 11002, 0, 0, 0, 0, 11003, 0, 0, '0', '0', '0'),
(11003, 1, 'debug_room_3', '番人の間', 0, 640, -360, 11003, 0, 0, 0, 0, 0, 0, 0, '0', '0', '0');

INSERT INTO db_event (id, name, dispname, icon, infoimage, infotextid, type, enemy, scriptname, charaid, image, textid, sel1id, sel2id, sel3id, sel1textid, sel2textid, sel3textid, treasureid) VALUES
(11001, 'debug_ev_start', '入口', 'map_icon_start', 'map_info_start', 11101, 0, 0, '0', 0, '0', 0, 0, 0, 0, 0, 0, 0, 0),
(11002, 'debug_ev_corridor', '通路', 'map_icon_move', 'map_info_move', 11102, 0, 0, '0', 0, '0', 0, 0, 0, 0, 0, 0, 0, 0),
(11003, 'debug_ev_battle', '番人', 'map_icon_battle', 'map_info_battle', 11103, 1, 9001, '0', 0, '0', 0, 0, 0, 0, 0, 0, 0, 0);

-- heal / food mark what a used item restores, by value1; atk / def a held item's buff of value1.
INSERT INTO db_item (id, name, dispname, icon, iconl, se, consumable, value1, value2, value3, heal, food, atk, def, buffturn, debuffturn, antichaos, antifood, antipoison, atkcounttoap, lock, textid) VALUES
(4, '力の護符', '力の護符', 'icon_item_8003', 'icon_item_8003', '', 0, 2, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 11201),
(5, '守りの護符', '守りの護符', 'icon_item_8003', 'icon_item_8003', '', 0, 2, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 11202),
(6, '干し果実', '干し果実', 'icon_item_meat', 'icon_item_meat', '', 1, 10, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 11203),
(17, '秘薬', '秘薬', 'icon_item_potion', 'icon_item_potion', '', 1, 30, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 11204);

INSERT INTO db_skill (id, typeid, name, dispname, level, icon, iconl, type, ap, numberatk, damage, ignoredef, drainhp, poison, defend, avo, defendvalue, chargemultiplier, healnumber, turn, atkbuff, defbuff, atkdebuff, defdebuff, resistdebuff, nextturnapgain, magicdamage, skillusecount, attackcount, enemydebuff, enemypoison, textid) VALUES
(19, 19, '二段斬り', '二段斬り', 1, 'icon_skill_8001', 'icon_skill_8001', 0, 2, 2, 70, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 11205);

INSERT INTO db_text (id, define, message) VALUES
(11101, 'debug_info_start', 'テスト階層の入口。'),
(11102, 'debug_info_corridor', '細い通路が続いている。'),
(11103, 'debug_info_battle', '番人が待ち構えている。'),
(11201, 'debug_item_4', '持っていると攻撃力が2上がる。'),
(11202, 'debug_item_5', '持っていると防御力が2上がる。'),
(11203, 'debug_item_6', '食料を10回復する。'),
(11204, 'debug_item_17', '体力を30回復する。'),
(11205, 'debug_skill_19', '敵を二度斬りつける。');
