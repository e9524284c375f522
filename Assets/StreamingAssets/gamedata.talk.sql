-- The skill every new game starts with (TitleController.ClearGameList gives skill id 1; the id is
-- fixed by that code, outside the id range of issue 7).
INSERT INTO db_skill (id, typeid, name, dispname, level, icon, iconl, type, ap, numberatk, damage, ignoredef, drainhp, poison, defend, avo, defendvalue, chargemultiplier, healnumber, turn, atkbuff, defbuff, atkdebuff, defdebuff, resistdebuff, nextturnapgain, magicdamage, skillusecount, attackcount, enemydebuff, enemypoison, textid) VALUES (1, 1, 'attack', '攻撃', 1, 'icon_skill_attack', 'icon_skill_attack_l', 0, 1, 1, 100, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1000);
INSERT INTO db_text (id, define, message) VALUES (1000, 'skill_attack', '敵を殴る。');
