/*
 * Builds a debug jump screen. Initialize creates one button per scenario file in the first scroll
 * list, and clicking one fills the second list with a button for each global label mapped to that
 * file. Clicking a label button sets the debug jump flag, loads that scenario at the label and
 * switches to the adventure scene with a black fade. The label map is copied once in Initialize
 * into the parallel keysList and valsList, so ShowLocalLabel relies on Initialize having run
 * first.
 */
namespace CaltaDex.UI
{
    using CaltaDex.AdvSystem;
    using global::System.Collections.Generic;
    using global::System.IO;
    using UnityEngine;
    using UnityEngine.UI;

    public class DebugScreenController : UIBaseObjectController
    {
        // --------------------------
        // member
        // --------------------------
        private GlobalManager globalMgr;
        /// <summary>
        /// Resources path of the button prefab used for both file buttons and label buttons.
        /// </summary>
        private const string DebugButtonPrefabPath = "Prefabs/UI/DebugSceneButton";

        /// <summary>
        /// シナリオファイル一覧
        /// </summary>
        private List<GameObject> scriptNameList = new List<GameObject>();

        /// <summary>
        /// ジャンプリスト単位リスト
        /// </summary>
        private List<GameObject> labelNameList = new List<GameObject>();

        /// <summary>
        /// Parallel lists: keysList[i] is a label name and valsList[i] its file path. Both come
        /// from the same dictionary's Keys and Values, which enumerate in matching order.
        /// </summary>
        private List<string> keysList = new List<string>();
        private List<string> valsList = new List<string>();

        /// <summary>
        /// Reads the ResourceManager singleton each time it is accessed.
        /// </summary>
        private ResourceManager mgr
        {
            get
            {
                return SingletonMonoBehaviour<ResourceManager>.Instance;
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            this.globalMgr = SingletonMonoBehaviour<GlobalManager>.Instance;
            Transform scriptlistTra = transform.Find("ScrollRect").Find("Content");

            if (!StatusManager.isDebugScriptJump)
            {
                StatusManager.isDebugScriptJump = false;
            }

            // シナリオファイルの文字ラベルごとからサーチ用リスト取得
            List<string> keyList = new List<string>(this.globalMgr.GetAllGlobalLabel().Keys);
            List<string> valList = new List<string>(this.globalMgr.GetAllGlobalLabel().Values);

            this.keysList = keyList;
            this.valsList = valList;

            foreach (string file in globalMgr.scrFiles)
            {
                string name = Path.GetFileName(file);

                // The display name is the parent folder plus file name, with the folder dropped
                // for files directly in 'scripts': for example, 'scripts/ch1/a.txt' shows
                // 'ch1/a.txt' and 'scripts/a.txt' shows 'a.txt'.
                string folder = Path.GetFileName(Path.GetDirectoryName(file)) + "/";

                if (folder == "scripts/")
                {
                    folder = string.Empty;
                }

                string showName = folder + name;

                GameObject prefab = mgr.LoadResource<GameObject>(DebugButtonPrefabPath);
                GameObject btnObj = Instantiate(prefab);

                btnObj.transform.SetParent(scriptlistTra);
                // Scale is reset to 1 after the button is parented under the scroll content.
                btnObj.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);

                btnObj.GetComponentInChildren<Text>().text = showName;
                btnObj.GetComponentInChildren<Button>().onClick.AddListener(() =>
                {
                    // The full path is passed because ShowLocalLabel compares it against valsList
                    // entries.
                    this.ShowLocalLabel(file);
                });

                scriptNameList.Add(btnObj);
            }
        }

        public void UpdateScene()
        {
        }

        /// <summary>
        /// ローカルな文字情報を表示
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        private void ShowLocalLabel(string fileName)
        {
            // 生成オブジェクトのクリア
            if (this.labelNameList.Count > 0)
            {
                // Buttons from the previously chosen file are destroyed first, so only one file's
                // labels are listed.
                foreach (GameObject obj in this.labelNameList)
                {
                    Destroy(obj);
                }

                this.labelNameList.Clear();
            }

            Transform labelListTra = transform.Find("ScrollRect2").Find("Content");

            // スクリプトに登録した文字ラベルを一つずつ生成
            int count = 0;
            List<string> temp = new List<string>();

            for (int i = 0; i < this.valsList.Count; i++)
            {
                // 指定ファイル内の文字ラベルを全て作る
                if (this.valsList[i] == fileName)
                {
                    temp.Add(this.keysList[i]);

                    GameObject prefab = mgr.LoadResource<GameObject>(DebugButtonPrefabPath);
                    GameObject btnObj = Instantiate(prefab);
                    // Each button is named by its position in temp; for example, the third
                    // matching label is named '2', and its click handler parses the name back to
                    // read temp[2].
                    btnObj.name = count.ToString();
                    btnObj.transform.SetParent(labelListTra);
                    btnObj.GetComponentInChildren<Text>().text = this.keysList[i];
                    btnObj.GetComponentInChildren<Button>().onClick.AddListener(() =>
                    {
                        this.JumpLocalLabel(fileName, temp[int.Parse(btnObj.name)]);
                    });

                    count++;

                    labelNameList.Add(btnObj);
                }
            }
        }

        /// <summary>
        /// 文字情報ジャンプ
        /// </summary>
        /// <param name="scriptName">スクリプト名</param>
        /// <param name="labelName">文字列</param>
        private void JumpLocalLabel(string scriptName, string labelName)
        {
            // アドベンチャーシーン移行
            string loadname = Path.GetFileName(scriptName);

            // The flag is set before the scenario loads, and only the file name, without folders,
            // is passed to LoadScenarioFile.
            StatusManager.isDebugScriptJump = true;
            GameManager.Instance.AdvSystemCore.LoadScenarioFile(loadname, labelName);
            SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SetScene(new AdventureSceneController(), CaltaDex.AdvSystem.SceneManager.FadeType.Black);
        }
    }
}
