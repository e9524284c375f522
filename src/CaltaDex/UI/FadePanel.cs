/*
 * Fades the Image on its object between transparent and opaque black. Begin reuses or adds a
 * FadePanel on a target and calls Play, which sets the starting alpha and direction and enables
 * the component. Update then moves Alpha by 1/_duration per second, scaled or unscaled. Once Alpha
 * leaves the open range (0,1), Update stops, turns raycasting off and calls the onFinished
 * callback. The image blocks raycasts while a fade runs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace CaltaDex.UI
{
	/// <summary>
	/// フェードUI
	/// </summary>
	public class FadePanel : UIBaseObjectController
	{
		/// <summary>
		/// フェード状態
		/// </summary>
		private enum FadeState
		{
			None,
			FadeIn,
			FadeOut
		}

		private Image fadepanel;

		[SerializeField] float _duration;
		[SerializeField] bool _ignoreTimeScale = true;

		FadeState _fadeState = FadeState.None;
		event global::System.Action _onFinished;

		/// <summary>
		/// 更新
		/// </summary>
		void Update()
		{
			// Moved to last sibling every frame so it draws above its siblings.
			transform.SetAsLastSibling();

			if (!IsFading) return;

			// Example: a _duration of 0.5 gives 2 per second. At 60 fps each frame changes alpha
			// by about 0.033, so the fade finishes in about 30 frames.
			var deltaTime = 1f / _duration;
			if (_ignoreTimeScale)
			{
				deltaTime *= Time.unscaledDeltaTime;
			}
			else
			{
				deltaTime *= Time.deltaTime;
			}

			Alpha += deltaTime * (_fadeState == FadeState.FadeIn ? 1 : -1);

			// Ends once alpha reaches or passes 0 or 1; any overshoot is not clamped here.
			if (Alpha > 0 && Alpha < 1) return;

			_fadeState = FadeState.None;
			enabled = false;
			fadePanel.raycastTarget = false;

			if (_onFinished != null)
			{
				_onFinished();
			}
		}

		/// <summary>
		/// フェードパネルの取得
		/// </summary>
		Image fadePanel
		{
			get
			{
				// Fetched once and cached; an Image is added if the object has none.
				if (fadepanel == null)
				{
					fadepanel = GetComponent<Image>();
				}

				if (fadepanel == null)
				{
					fadepanel = gameObject.AddComponent<Image>();
				}

				return fadepanel;
			}
			set
			{

			}
		}

		/// <summary>
		/// フェードの実行
		/// </summary>
		/// <param name="target">対象.</param>
		/// <param name="isFadeOut">フェードアウトならばtrue.</param>
		/// <param name="duration">時間.</param>
		static public void Begin(GameObject target, bool isFadeOut, float duration)
		{
			FadePanel cfader = target.GetComponent<FadePanel>();
			if (cfader == null)
			{
				cfader = target.AddComponent<FadePanel>();
			}
			if (cfader != null)
				cfader.enabled = true;
			cfader.Play(isFadeOut, duration);
		}

		/// <summary>
		/// 実行
		/// </summary>
		/// <param name="isFadeOut">フェードアウトならばtrue.</param>
		/// <param name="duration">時間.</param>
		/// <param name="ignoreTimeScale">無視するかどうか.</param>
		/// <param name="onFinished">終了後に実行されるメソッド.</param>
		public void Play(bool isFadeOut, float duration, bool ignoreTimeScale = true, global::System.Action onFinished = null)
		{
			SetActive(true);
			fadePanel.raycastTarget = true;
			enabled = true;
			_ignoreTimeScale = ignoreTimeScale;
			_onFinished = onFinished;

			// A fade-out starts opaque and a fade-in starts transparent.
			Alpha = isFadeOut ? 1 : 0;
			_fadeState = isFadeOut ? FadeState.FadeOut : FadeState.FadeIn;
			_duration = duration;
		}

		/// <summary>
		/// 停止
		/// </summary>
		public void Stop()
		{
			// Hides the object and ends the fade without calling onFinished.
			SetActive(false);
			_fadeState = FadeState.None;
			enabled = false;
		}

		/// <summary>
		/// フェードしているかどうか
		/// </summary>
		public bool IsFading { get { return _fadeState != FadeState.None; } }

		/// <summary>
		/// 時間の取得
		/// </summary>
		public float Duration { get { return _duration; } }

		/// <summary>
		/// アルファの取得・设置
		/// </summary>
		public float Alpha
		{
			get { return fadePanel.color.a; }
			// Setting alpha always resets the color channels to black.
			set { fadePanel.color = new Color(0f, 0f, 0f, value); }
		}
	}
}
