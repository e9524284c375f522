/*
 * Reads the adventure tables from the LoadDatabase held by the DataBaseHolder singleton and fills
 * the lookup dictionaries on GameManager.Instance.RootPathManager with body parts, face parts,
 * stand, face, voice and background root paths, background settings and CG entries. It then
 * indexes the graphic data by stand_name in a static table. Every Avgchar row is paired with every
 * CharaData row, and BodySet and SetPath filter those pairs by name. BodySet writes
 * identity_value_body, and FaceSet and FaceLoop read it, so faces must be processed right after
 * their body. Set runs the load synchronously, while DBLoad does the same work as a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace CaltaDex.System
{
    /// <summary>
    /// 星守の回廊のデータベースを各変数に格納し連想配列を作る
    /// </summary>
    public class SetAdventureDatabase
    {
        /// <summary>
        /// The getter creates an empty dictionary on first access, so callers get an empty table
        /// rather than null before a load has run. The setter replaces the whole shared table.
        /// </summary>
        public static Dictionary<string, GraphicDataSource> GrahicDataTabele
        {
            get {
                if (graphicDataTable == null)
                {
                    graphicDataTable = new Dictionary<string, GraphicDataSource>();
                }
                return graphicDataTable;
            }
            set {
                graphicDataTable = value;
            }
        }

        /// <summary>
        ///  デバック レイヤー
        /// </summary> 
        private void DebugSet()
        {
            // Each writer opens with append set to false, so it overwrites its file, and uses code
            // page 932.
            bodywr = new StreamWriter(@"C:test\bodyset.txt", false, Encoding.GetEncoding(932));
            facewr = new StreamWriter(@"C:test\faceset.txt", false, Encoding.GetEncoding(932));
            standwr = new StreamWriter(@"C:test\standrootpath.txt", false, Encoding.GetEncoding(932));
            standfp = new StreamWriter(@"C:test\facerootpath.txt", false, Encoding.GetEncoding(932));
            standvp = new StreamWriter(@"C:test\voicerootpath.txt", false, Encoding.GetEncoding(932));
            bgrootwrite = new StreamWriter(@"C:test\bgrootpath.txt", false, Encoding.GetEncoding(932));
            cgwrite = new StreamWriter(@"C:test\cgrootpath.txt", false, Encoding.GetEncoding(932));
            backgroundwrite = new StreamWriter(@"C:test\bg.txt", false, Encoding.GetEncoding(932));
            swwrite = new StreamWriter(@"C:test\time.txt", false, Encoding.GetEncoding(932));
            // Header lines go to eight of the nine writers; swwrite gets none.
            bodywr.WriteLine("{0}", "【BodySet】");
            facewr.WriteLine("{0}", "【FaceSet】");
            standwr.WriteLine("{0}", "【SetStandRootPath】");
            standfp.WriteLine("{0}", "【SetFaceRootPath】");
            standvp.WriteLine("{0}", "【SetVoiceRootPath】");
            bgrootwrite.WriteLine("{0}", "【BGRootPath】");
            cgwrite.WriteLine("{0}", "【CGRootPath】");
            backgroundwrite.WriteLine("{0}", "【BG】");
        }


        /// <summary>
        /// FG管理用
        /// </summary>
        private int identity_value_body = -1;

        /// <summary>
        /// アドベンチャーのデータベース参照
        /// </summary>
        private LoadDatabase db;

        /// <summary>
        /// 立ち絵を格納する
        /// </summary>
        public GraphicDataSource[] graphicDataSource;
        private StreamWriter bodywr;
        private StreamWriter facewr;
        private StreamWriter standwr;
        private StreamWriter standfp;
        private StreamWriter standvp;
        private StreamWriter bgrootwrite;
        private StreamWriter backgroundwrite;
        private StreamWriter cgwrite;
        private StreamWriter swwrite;
        /// <summary>
        /// Holds the running identity value that SetPath compares against across calls. It starts
        /// at 0.
        /// </summary>
        private int identityoldvalue;
        /// <summary>
        /// This static backing field is shared by every instance, so whichever load assigns it last
        /// wins.
        /// </summary>
        private static Dictionary<string, GraphicDataSource> graphicDataTable=null;
        private List<RootPathManager.SetVoiceRootPath> checkVoice=new List<RootPathManager.SetVoiceRootPath>();
        private List<string> check=new List<string>();
        private static Func<GraphicDataSource, string> abd;

        /// <summary>
        /// 星守の回廊のデータベースを読み込む
        /// </summary>
        /// <returns></returns>
        private IEnumerator DBLoad()
        {
            // The loop body runs once and leaves through the break, so the table build below runs
            // only after all rows are processed.
            while (true)
            {
                // The database is fetched again on each run, so a reload picks up whatever
                // LoadDatabase the holder currently has.
                db = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase;
                graphicDataSource = db.GetGraphicDataSource();
                int count = 0;
                // This visits every Avgchar × CharaData pair. For example, 3 Avgchar rows and 7
                // CharaData rows make 21 calls each to BodySet and SetPath.
                for (int i = 0; i < db.LoadAvgchar.Length; i++)
                {
                    for (int ii = 0; ii < db.LoadCharaData.Length; ii++)
                    {
                        BodySet(db.LoadAvgchar[i], db.LoadCharaData[ii]); //ボディが持っているデータを構造体に格納
                        SetPath(db.LoadAvgchar[i], db.LoadCharaData[ii]);

                        count++;
                        // This yields one frame after every tenth pair. With 21 pairs, it yields
                        // after pairs 10 and 20 and then goes straight on to the backgrounds.
                        if (count % 10 == 0)
                        {
                            yield return null;
                        }
                    }
                }
                foreach (BackGround bg in db.LoadBackGround)
                {
                    GetBGData(bg);
                }
                // Gives one frame between the background pass and the CG pass.
                yield return null;
                foreach (CgMode cg in db.LoadCgMode)
                {
                    GetCGData(cg);

                }
                break;
            }
            // ToDictionary throws if two graphic entries share a stand_name or if one has a null
            // stand_name, so stand names must be unique.
            GrahicDataTabele = graphicDataSource.ToDictionary(x => x.stand_name);

            yield return null;
        }

        /// <summary>
        /// Runs the same steps as DBLoad in one call without yielding, so a large database blocks
        /// the caller until it finishes.
        /// </summary>
        private void DBLoad_() {
            db = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase;
            graphicDataSource = db.GetGraphicDataSource();
            int count = 0;
            for (int i = 0; i < db.LoadAvgchar.Length; i++)
            {
                for (int ii = 0; ii < db.LoadCharaData.Length; ii++)
                {
                    BodySet(db.LoadAvgchar[i], db.LoadCharaData[ii]); //ボディが持っているデータを構造体に格納
                    SetPath(db.LoadAvgchar[i], db.LoadCharaData[ii]);

                    count++;

                }
            }
            foreach (BackGround bg in db.LoadBackGround)
            {
                GetBGData(bg);
            }
            foreach (CgMode cg in db.LoadCgMode)
            {
                GetCGData(cg);

            }
            GrahicDataTabele = graphicDataSource.ToDictionary(x => x.stand_name);
        }

        /// <summary>
        /// This is the public entry point. Because the RootPathManager dictionaries are filled with
        /// Add, a second call with the same data throws on the first repeated key.
        /// </summary>
        public void Set()
        {
            DBLoad_();
        }

        /// <summary>
        /// ボディをセットする
        /// </summary>
        /// <param name="adv"></param>
        /// <param name="chara"></param>
        private void BodySet(Avgchar adv, CharaData chara)
        {
            // Only pairs whose Avgchar name equals the CharaData name go on; every other pair
            // returns at once.
            string standName = String.Empty;
            Dictionary<string, int> body = new Dictionary<string, int>();
            if (adv.name != chara.name)
            {
                return;
            }
            standName = chara.stand_name;


            // Each graphic entry whose body_stand_name matches the character's stand_name is
            // processed. Its identity_value is stored in the field that FaceSet reads next.
            foreach (var stand in graphicDataSource)
            {
                if (chara.stand_name == stand.body_stand_name)
                {
                    identity_value_body = stand.identity_value;

                    if (stand.parts1 != 0)
                    {
                        // The key is the zero-padded identity followed by the zero-padded part id,
                        // so identity 3 with part 12 gives "0312". Slots holding 0 are skipped,
                        // and two slots with the same id would make Add throw.
                        body.Add(SetZero(identity_value_body) + SetZero(stand.parts1), stand.parts1);
                    }

                    if (stand.parts2 != 0)
                    {
                        body.Add(SetZero(identity_value_body) + SetZero(stand.parts2), stand.parts2);
                    }

                    if (stand.parts3 != 0)
                    {
                        body.Add(SetZero(identity_value_body) + SetZero(stand.parts3), stand.parts3);
                    }

                    if (stand.parts4 != 0)
                    {
                        body.Add(SetZero(identity_value_body) + SetZero(stand.parts4), stand.parts4);
                    }

                    if (stand.parts5 != 0)
                    {
                        body.Add(SetZero(identity_value_body) + SetZero(stand.parts5), stand.parts5);
                    }

                    if (stand.parts6 != 0)
                    {
                        body.Add(SetZero(identity_value_body) + SetZero(stand.parts6), stand.parts6);
                    }

                    if (stand.parts7 != 0)
                    {
                        body.Add(SetZero(identity_value_body) + SetZero(stand.parts7), stand.parts7);
                    }

                    if (stand.parts8 != 0)
                    {
                        body.Add(SetZero(identity_value_body) + SetZero(stand.parts8), stand.parts8);
                    }

                    if (stand.parts9 != 0)
                    {
                        body.Add(SetZero(identity_value_body) + SetZero(stand.parts9), stand.parts9);
                    }

                    if (stand.parts10 != 0)
                    {
                        body.Add(SetZero(identity_value_body) + SetZero(stand.parts10), stand.parts10);
                    }

                    if (stand.parts11 != 0)
                    {
                        body.Add(SetZero(identity_value_body) + SetZero(stand.parts11), stand.parts11);
                    }

                    if (stand.parts12 != 0)
                    {
                        body.Add(SetZero(identity_value_body) + SetZero(stand.parts12), stand.parts12);
                    }

                    if (stand.parts13 != 0)
                    {
                        body.Add(SetZero(identity_value_body) + SetZero(stand.parts13), stand.parts13);
                    }

                    if (stand.parts14 != 0)
                    {
                        body.Add(SetZero(identity_value_body) + SetZero(stand.parts14), stand.parts14);
                    }

                    if (stand.parts15 != 0)
                    {
                        body.Add(SetZero(identity_value_body) + SetZero(stand.parts15), stand.parts15);
                    }

                    // Body parts are registered before the faces. FaceSet only accepts faces whose
                    // face_body_id equals the identity_value_body just set for this stand.
                    Loop(adv, chara, stand, body, identity_value_body);
                    foreach (var item in stand.faceDataList)
                    {
                        FaceSet(stand, item);
                    }
                }

       
            }
         
        }

        /// <summary>
        /// Walks every body_parts row and keeps those whose padded key is in body_parts and whose
        /// name equals the character's. The matches are numbered 1, 2, … in row order.
        /// </summary>
        private void Loop(Avgchar adv,CharaData chara,GraphicDataSource gData,Dictionary<string, int> body_parts, int identity_value_body)
        {
            int count = 0;
            foreach (var item in db.LoadBody_parts)
            {
               
                if (!body_parts.ContainsKey(SetZero(identity_value_body) + SetZero(item.parts_id)))
                {
                    continue;
                }
                if (chara.name != item.name)
                {
                    continue;
                }
                count++;
                // Caps registrations at the number of nonzero part slots. For example, with 2
                // slots and three matching rows, the third row gets count 3 and is skipped.
                if (body_parts.Count < count)
                {
                    continue;
                }
                // The key is name + stand_name + count, so character "A" with stand "B" and count
                // 2 gives "AB2". Add throws if that key already exists.
                GameManager.Instance.RootPathManager.BodySetRootPath.Add(chara.name + chara.stand_name + count.ToString(), new RootPathManager.BodySet(chara.name, chara.stand_name, item.parts_file, count, identity_value_body));
            }
        }

  
        private void FaceSet(GraphicDataSource gData, FaceDataSource face)
        {
            int face_body_id = face.face_body_id;
            Dictionary<string, int> face_parts = new Dictionary<string, int>();

            // Only faces belonging to the body that BodySet just handled are processed, so inside
            // this branch face.face_body_id equals identity_value_body.
            if (face_body_id == identity_value_body)
            {
                face_body_id = gData.body_id;

                if (face.face_parts1 != 0)
                {
                    // The key uses the same padded body-plus-part format as BodySet, so identity 3
                    // with face part 5 gives "0305". Zero slots are skipped, and repeated ids make
                    // Add throw.
                    face_parts.Add(SetZero(face.face_body_id) + SetZero(face.face_parts1), face.face_parts1);
                }

                if (face.face_parts2 != 0)
                {
                    face_parts.Add(SetZero(face.face_body_id) + SetZero(face.face_parts2), face.face_parts2);
                }

                if (face.face_parts3 != 0)
                {
                    face_parts.Add(SetZero(face.face_body_id) + SetZero(face.face_parts3), face.face_parts3);
                }
           
                if (face.face_parts4 != 0)
                {
                    face_parts.Add(SetZero(face.face_body_id) + SetZero(face.face_parts4), face.face_parts4);
                }

                if (face.face_parts5 != 0)
                {
                    face_parts.Add(SetZero(face.face_body_id) + SetZero(face.face_parts5), face.face_parts5);
                }

                if (face.face_parts6 != 0)
                {
                    face_parts.Add(SetZero(face.face_body_id) + SetZero(face.face_parts6), face.face_parts6);
                }

                if (face.face_parts7 != 0)
                {
                    face_parts.Add(SetZero(face.face_body_id) + SetZero(face.face_parts7), face.face_parts7);
                }

                if (face.face_parts8 != 0)
                {
                    face_parts.Add(SetZero(face.face_body_id) + SetZero(face.face_parts8), face.face_parts8);
                }

                if (face.face_parts9 != 0)
                {
                    face_parts.Add(SetZero(face.face_body_id) + SetZero(face.face_parts9), face.face_parts9);
                }

                if (face.face_parts10 != 0)
                {
                    face_parts.Add(SetZero(face.face_body_id) + SetZero(face.face_parts10), face.face_parts10);
                }

                if (face.face_parts11 != 0)
                {
                    face_parts.Add(SetZero(face.face_body_id) + SetZero(face.face_parts11), face.face_parts11);
                }

                if (face.face_parts12 != 0)
                {
                    face_parts.Add(SetZero(face.face_body_id) + SetZero(face.face_parts12), face.face_parts12);
                }

                if (face.face_parts13 != 0)
                {
                    face_parts.Add(SetZero(face.face_body_id) + SetZero(face.face_parts13), face.face_parts13);
                }

                if (face.face_parts14 != 0)
                {
                    face_parts.Add(SetZero(face.face_body_id) + SetZero(face.face_parts14), face.face_parts14);
                }

                if (face.face_parts15 != 0)
                {
                    face_parts.Add(SetZero(face.face_body_id) + SetZero(face.face_parts15), face.face_parts15);
                }

                FaceLoop(face,face_parts);
            }
        }

        /// <summary>
        /// Pads values below 10 with one leading zero, so 7 gives "07" and 12 gives "12". Negative
        /// values also take the first branch, so -1 gives "0-1".
        /// </summary>
        private string SetZero(int index)
        {
            string func = string.Empty;
            if (index < 10)
            {
                func = "0" + index;
            }
            else {
                func = index.ToString();
            }

            return func;
        }

        private void FaceLoop(FaceDataSource face, Dictionary<string, int> face_parts)
        {
            int count = 0;
            foreach (var item in db.LoadFace_parts)
            {
                // A face_parts row is used only when its own body_id and parts_id form a key
                // present in this face's dictionary.
                if (!face_parts.ContainsKey(SetZero(item.body_id) + SetZero(item.parts_id)))
                {
                    continue;
                }
                var val = face_parts.ToList().Find(x => x.Key == SetZero(item.body_id) + SetZero(item.parts_id));
                // count is the 1-based position of the matching key in the dictionary's
                // enumeration. For example, if the key is the second entry, count is 2.
                count = face_parts.ToList().IndexOf(val) + 1;

                // An entry already registered under this face, body and position is left as it is
                // and not replaced.
                if (GameManager.Instance.RootPathManager.FaceSetRootPath.ContainsKey(face.face_name + SetZero(identity_value_body) + count.ToString()))
                {
                    count += 1;
                    continue;
                }

                if (face_parts.Count < count - 1)
                {
                    continue;
                }

                // The key is face_name + padded identity + position, so face "smile", identity 3
                // and position 2 give "smile032". int.Parse turns the padded "03" back into 3.
                GameManager.Instance.RootPathManager.FaceSetRootPath.Add(face.face_name+ SetZero(identity_value_body) + count.ToString(), new RootPathManager.FaceSet(int.Parse( SetZero(identity_value_body)), face.face_name, item.parts_file, count));
            }
        }

        /// <summary>
        /// パスの在処を辞書へ格納
        /// </summary>
        private void SetPath(Avgchar adv, CharaData chara)
        {
            // flag ends up true if any graphic entry's identity differs from the running value,
            // and the running value ends equal to the last entry's identity. flag is false only
            // when every entry equals the value already stored.
            bool flag = false;
            for (int ii = 0; ii < graphicDataSource.Length; ii++)
            {
                if (graphicDataSource[ii].identity_value != identityoldvalue)
                {
                    identityoldvalue = graphicDataSource[ii].identity_value;
                    flag = true;
                }
            }

            // Each root path row is checked against the Avgchar's stand, face and voice path ids
            // separately, so one row can serve more than one of them.
            for (int iii = 0; iii < db.LoadRootpath.Length; iii++)
            {
                if (adv.stand_path == db.LoadRootpath[iii].id)
                {
                    if (adv.show_name != chara.name)
                    {
                        continue;

                    }
                    // The stand path is keyed by name + stand_name. Add throws if the same
                    // character and stand pair is stored twice.
                    GameManager.Instance.RootPathManager.StandRootPath.Add(chara.name + chara.stand_name, new RootPathManager.SetStandRootPath(adv.show_name, chara.stand_name, db.LoadRootpath[iii].root_path));

                }
                if (adv.face_path == db.LoadRootpath[iii].id)
                {
                    if (flag && adv.show_name == chara.name)
                    {
                        // The face path needs both the identity check above and a matching show
                        // name. It uses the same name + stand_name key as the stand path, but in a
                        // separate dictionary.
                        GameManager.Instance.RootPathManager.FaceRootPath.Add(chara.name + chara.stand_name, new RootPathManager.SetFaceRootPath(adv.show_name, chara.stand_name, db.LoadRootpath[iii].root_path));
                    }

                }
                if (adv.voice_path == db.LoadRootpath[iii].id)
                {
                    var val = checkVoice.Find(p => p.identityValue == adv.identity_value);
                    if (val != null)
                    {
                        checkVoice.Add(new RootPathManager.SetVoiceRootPath(adv.identity_value, db.LoadRootpath[iii].root_path));
                    }
                    // Voice paths are keyed by identity_value, and the ContainsKey check keeps the
                    // first root path found for each identity.
                    if (!GameManager.Instance.RootPathManager.VoiceRootPath.ContainsKey(adv.identity_value))
                    {
                        GameManager.Instance.RootPathManager.VoiceRootPath.Add(adv.identity_value, new RootPathManager.SetVoiceRootPath(adv.identity_value, db.LoadRootpath[iii].root_path));
                    }
                }
            }
        }

     

        /// <summary>
        /// 背景 
        /// </summary>
        /// <param name="bg"></param>
        private void GetBGData(BackGround bg)
        {
            // sound_strength stays -1 when the background names an ambient sound that no AmbientSE
            // row matches. It becomes 0 when no sound is named.
            int sound_strength = -1;
            string env_sound_name = string.Empty;
            for (int i = 0; i < db.LoadRootpath.Length; i++)
            {
                if (bg.file_path == db.LoadRootpath[i].id)
                {
                    // One BgRootPath entry and one BgSet entry are added for each root path row
                    // matching file_path. Two matching rows, or two backgrounds with the same
                    // name, make Add throw.
                    GameManager.Instance.RootPathManager.BgRootPath.Add(bg.name, new RootPathManager.SetBgRootPath(bg.name, db.LoadRootpath[i].root_path));
                    if (bg.envsound_name == String.Empty)
                    {
                        env_sound_name = string.Empty;
                        sound_strength = 0;
                    }
                    else
                    {
                        for (int ii = 0; ii < db.LoadAmbientSE.Length; ii++)
                        {
                            // When several AmbientSE rows share the name, the last one's file name
                            // and volume are used.
                            if (bg.envsound_name == db.LoadAmbientSE[ii].name)
                            {
                                env_sound_name = db.LoadAmbientSE[ii].file_name;
                                sound_strength = db.LoadAmbientSE[ii].volume_value;

                            }
                        }
                    }
                    GameManager.Instance.RootPathManager.BgSet.Add(bg.name, new RootPathManager.BackGroundSet(bg.name, bg.file_name, db.LoadRootpath[i].root_path, bg.x_position, bg.y_position, bg.color_filter, env_sound_name, sound_strength));
                }
            }
        }


        /// <summary>
        /// CG 
        /// </summary>
        /// <param name="cg"></param>
        private void GetCGData(CgMode cg)
        {
            // CG entries are keyed by image_name, so each CG image name must be unique.
            GameManager.Instance.RootPathManager.CgSetTable.Add(cg.image_name, new RootPathManager.CgSet(cg.image_name, cg.thumbnail_image, cg.mode_image));

        }
    }
}
