using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CaltaDex.UI
{
	/// <summary>
	/// グラフィックオブジェクトの情報
	/// The strings start empty, as Unity's serializer leaves them, so the effect and easing names
	/// can be converted before a display command has set them.
	/// </summary>
	[Serializable]
	public class GraphicData
	{
		/// <summary>配置枠</summary>
		public DrawPriority.SpType ObjSpType { get; set; }

		/// <summary>画像名(背景・イベント絵・立ち絵)</summary>
		public string CgName { get; set; } = string.Empty;
		/// <summary>表情名</summary>
		public string FaceName { get; set; } = string.Empty;
		/// <summary>キャラクター名</summary>
		public string CharName { get; set; } = string.Empty;
		public int CgIndex { get; set; }
		/// <summary>重なり順(1が最背面)</summary>
		public int ZAxis { get; set; }
		public bool IsStandDelete { get; set; }
		public bool IsDispFlag { get; set; }

		/// <summary>表示エフェクト名(NORMAL・BLEND・WIPE)</summary>
		public string EffectType { get; set; } = string.Empty;
		/// <summary>エフェクト時間(ミリ秒)</summary>
		public int EffectTime { get; set; }
		/// <summary>イージング名</summary>
		public string EasingName { get; set; } = string.Empty;

		/// <summary>位置</summary>
		public Vector3 CgPos { get; set; }
		/// <summary>位置指定(POS)を加えた位置</summary>
		public Vector3 PriorityPos { get; set; }
		/// <summary>回転角度</summary>
		public int AngleValue { get; set; }

		public CanvasGroup CanvasGroup { get; set; }
		public UITransition UITransition { get; set; }
		public GameObject GraphicBaseObject { get; set; }
		public GameObject BodyBaseObject { get; set; }
		public GameObject FaceBaseObject { get; set; }
		/// <summary>体の画像</summary>
		public List<Image> CgImage { get; set; }
		/// <summary>顔の画像</summary>
		public List<Image> FaceImage { get; set; }
		public Sprite CgSprite { get; set; }
		public Sprite FaceSprite { get; set; }
		/// <summary>最後に設定したフィルターのマテリアル</summary>
		public Material CgFilterMaterial { get; set; }
	}
}
