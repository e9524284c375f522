/*
 * Holds the battle screen's state as fields of a controller built on
 * CaltaDex.UIBaseObjectController. Inspector references cover the backgrounds, the HP, food and
 * chaos gauges, the skill, item and enemy windows, the command icons, the text lists, the turn and
 * result banners, and the effect prefabs. Private flags, animators, a wait timer and HP values sit
 * alongside them. Unity fills the serialized references when it loads the scene or prefab, so an
 * unassigned object reference stays null.
 */
using System.Collections.Generic;
using UnityEngine;
using CaltaDex;
using CaltaDex.UI;
using TMPro;
using DG.Tweening;

namespace Labyrinth
{
    public partial class BattleController : CaltaDex.UIBaseObjectController
    {
        /// <summary>
        /// Serialized so the State can be set and watched in the Inspector. It is a separate field
        /// from the hidden backing field of the battlePhase auto-property, so the two can hold
        /// different values.
        /// </summary>
        [SerializeField] State state;

        /// <summary> バトル処理の流れ </summary>
        public State battlePhase { get; set; }

        /// <summary>
        /// Not serialized, so it starts at the default value of State on each instance and never
        /// appears in the Inspector.
        /// </summary>
        State next_state;

		[SerializeField] CaltaDex.UI.ImageController battleBgDungeonArea;
		[SerializeField] List<CaltaDex.UI.ImageController> battleBgEffectAreaList;


        [SerializeField] CaltaDex.UI.ImageController chaosGaugeBg;		 // ゲージ表示
		[SerializeField] CaltaDex.UI.ImageController chaosGaugeBar;     // ゲージ表示
		[SerializeField] CaltaDex.UI.ImageController infoBg;
		[SerializeField] CaltaDex.UI.ImageController infoHpBer;         // プレイヤー用ゲージ表示
		[SerializeField] CaltaDex.UI.ImageController infoHpSlash;       // プレイヤー用ゲージ表示(点滅)
		[SerializeField] CaltaDex.UI.ImageController enemyHpBer;        // 敵用ゲージ表示
		[SerializeField] CaltaDex.UI.ImageController enemyHpSlash;      // 敵用ゲージ表示(点滅)
		[SerializeField] CaltaDex.UI.ImageController infoFoodGaugeBar;  // 空腹ゲージ表示
		[SerializeField] CaltaDex.UI.ImageController infoFoodSlash;     // 空腹ゲージ表示(点滅)
		[SerializeField] CaltaDex.UI.ImageController windowEnemyActionBg;
		[SerializeField] CaltaDex.UI.ImageController enemyImage;
		[SerializeField] CaltaDex.UI.ImageController infoSkillWindowImage;	 // スキルウィンドウ
		[SerializeField] CaltaDex.UI.ImageController infoItemWindowImage;   // アイテムウィンドウ
		[SerializeField] CaltaDex.UI.ImageController infoEnemyWindowImage;      // 敵用インフォウィンドウ
		[SerializeField] CaltaDex.UI.ImageController infoEnemyActionWindowImage; // 敵用インフォ行動分岐ウィンドウ
		[SerializeField] CaltaDex.UI.ButtonController battleButtonCansell;  // バトル専用キャンセルボタン
		[SerializeField] CaltaDex.UI.ButtonController battleButtonDecision;  // バトル専用決定ボタン
		[SerializeField] GameObject battleEdamegeEffectArea;
		[SerializeField] GameObject battleEbuffEffectArea;
		[SerializeField] GameObject battleFooddamegeEffectArea;
		[SerializeField] GameObject battleDamegeEffectArea;
		[SerializeField] GameObject battleBuffEffectArea;
		/// <summary>
		/// Unity keeps serialized lists in the order set in the Inspector, so each element's index
		/// is fixed by that setup rather than by code.
		/// </summary>
		[SerializeField] List<TextMeshProUGUI> damageTextList;					 // ダメージ表示テキスト
		[SerializeField] List<TextMeshProUGUI> windowEnemyActionTextList;      // モンスター対処選択テキスト
		[SerializeField] List<CaltaDex.UI.ImageController> battleIconList;  // バトルコマンド
		[SerializeField] List<CaltaDex.UI.ImageController> EbattleIconList;  // バトルコマンド(敵)
		[SerializeField] List<CaltaDex.UI.ImageController> battleEnemyBgList; // モンスター行動画像リスト
		[SerializeField] List<CaltaDex.UI.ImageController> battleActionAreaList;// モンスター行動リスト
		[SerializeField] List<CaltaDex.UI.ButtonController> skillAreaList;      // スキルウィンドウ
		[SerializeField] List<CaltaDex.UI.ImageController> itemAreaList;        // アイテムウィンドウ
		[SerializeField] List<TextMeshProUGUI> enemyHpTextList;					 // 敵HP表示テキスト
		[SerializeField] List<TextMeshProUGUI> battleUiTextList;                 // 戦闘中のインフォ表示テキスト
		[SerializeField] List<TextMeshProUGUI> battleEnemyActionTextList;        // 敵の行動表示テキスト
		[SerializeField] List<TextMeshProUGUI> hpTextList;						 // プレイヤーHP表示テキスト
		[SerializeField] List<TextMeshProUGUI> apTextList;						 // プレイヤーMP表示テキスト
		[SerializeField] List<TextMeshProUGUI> foodTextList;					 // 空腹ゲージ表示テキスト
		[SerializeField] List<TextMeshProUGUI> stateTextList;
		[SerializeField] List<TextMeshProUGUI> enemyStateTextList;
		[SerializeField] List<TextMeshProUGUI> infoSkillWindowList;	 // スキルウィンドウ
		[SerializeField] List<TextMeshProUGUI> infoItemWindowList;   // アイテムウィンドウ
		[SerializeField] List<TextMeshProUGUI> infoEnemyWindowList;      // 敵用インフォウィンドウ
		[SerializeField] List<TextMeshProUGUI> infoEnemyActionWindowList; // 敵用インフォ行動分岐ウィンドウ
		[SerializeField] List<TextMeshProUGUI> infoTextList;					 // 戦闘中のパーティHP表示テキスト
		[SerializeField] GameObject panel;
		[SerializeField] GameObject PlayerTurnBanner;
		[SerializeField] GameObject EnemyTurnBanner;
		[SerializeField] GameObject PlayerVictoryBanner;
		[SerializeField] GameObject PlayerLoseBanner;

		[SerializeField] GameObject bannerarea;

		/// <summary>
		/// These references and Animators are private and unserialized, so they stay null until
		/// assigned at runtime.
		/// </summary>
		private GameObject banner;
		private GameObject effectobj;
		private Animator bannerAnim;
		private Animator effectAnim;
		private Animator anim;

		[SerializeField] CaltaDex.UI.ImageController EnameObj;
		 [SerializeField] CaltaDex.UI.ImageController Eaction1Obj;
		[SerializeField] CaltaDex.UI.ImageController Eaction2Obj;	
	
		[SerializeField] GameObject canvas;
		[SerializeField] GameObject Effectcanvas;

		

		private EnemyAnim enemyAnim;

		/// <summary>
		/// The Header attribute only adds this label above Effect01 in the Inspector and has no
		/// runtime effect.
		/// </summary>
		[Header("Effectobj-------------------------------------------------------------")]
		[SerializeField] GameObject Effect01;
		[SerializeField] GameObject EnemyAttackEffect;
		[SerializeField] GameObject BuffEffect;
		[SerializeField] GameObject DeBuffEffect;
		[SerializeField] GameObject HealEffect;
		[SerializeField] GameObject PoisonEffect;
		[SerializeField] GameObject PoisonAttackEffect;

		/// <summary>
		/// Declared without an initializer, so it is null until a dictionary is assigned.
		/// </summary>
		Dictionary<int, int> selectSkillList;

		/// <summary>
		/// Each path fragment ends in a slash, so plain string concatenation can join it with a
		/// name; for example, icondirectoryName + "x" gives "icon/x".
		/// </summary>
		private const string infodirectoryName = "info/";
        private const string icondirectoryName = "icon/";
        private const string battledirectoryName = "battle/";
        private const string directoryCommonName = "common/";
		/// <summary>
		/// Holds a DOTween Tween handle so a running gauge animation can be kept, then later
		/// checked or killed. It is null until a tween is stored.
		/// </summary>
		private Tween hpgauge;
		private bool selectFlg = false;
        private bool playerflg = false;
        private bool enemyflg = false;
        private bool victoryflg = false;

		private bool edamageflg = false;
		private bool damageflg = false;
		private bool fooddamageflg = false;
		private bool effectflg = false;
		private bool Eeffectflg = false;
		private bool battleflag = false;
		private bool commndflag = false;
		private bool startflag = false;
		/// <summary>
		/// Float counter that starts at zero.
		/// </summary>
		private float waitTime = 0;
		private bool loseflag = false;
		/// <summary>
		/// Stores a color as a "#RRGGBB" hex string, the form that TextMeshPro rich-text color tags
		/// and ColorUtility.TryParseHtmlString accept.
		/// </summary>
		private string perturnDeBuffColor = "#d50000";

		/// <summary>
		/// Null until constructed. Dictionary.Add throws on a duplicate key, while the indexer
		/// overwrites it.
		/// </summary>
		private Dictionary<string, GameObject> loadedEffects;

		/// <summary>
		/// A compile-time constant, so every instance shares the HP cap of 1094 and it cannot
		/// change at runtime.
		/// </summary>
		const int maxHp = 1094;
		/// <summary>
		/// Because currentHP is a float, currentHP / maxHp is float division. For example, 547 /
		/// 1094 gives 0.5, whereas dividing two ints would truncate to 0.
		/// </summary>
		float currentHP;

    }
}
