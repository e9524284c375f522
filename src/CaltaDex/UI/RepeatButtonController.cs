/*
 * Adds a hold-to-repeat behavior to a button. The first left press raises onDown and starts a
 * delay, and Update then raises onLongPress repeatedly while the button is held. Releasing raises
 * onUp and re-arms the first-press path.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace CaltaDex.UI
{
	public class RepeatButtonController : ButtonController
	{
		public UnityEvent onLongPress = new UnityEngine.Events.UnityEvent();

		public bool IsPressed { get; private set; }
		/// <summary>
		/// frame grows by 0.1 in each Update. With nextTime at 3, the first onLongPress comes after
		/// about 30 held updates, and each later one after about 10 more.
		/// </summary>
		float nextTime = 0;
		float frame = 0;
		float intervalAction = 1;
		bool callEventFirstPress = true;

		public override void OnPointerDown(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left)
			{
				IsPressed = true;
				if (callEventFirstPress)
				{
					// 初回のボタン押下時は処理を呼びながら一定時間は処理終了
					callEventFirstPress = false;
					onDown.Invoke();
					frame = 0;
					nextTime = 3; // frameが3を超えるまでは何もしない
				}
				else
				{
					// 2回目以降のボタン押下時は連続間隔だけ時間を設定
					nextTime = frame + intervalAction;
				}
			}
		}
		public override void OnPointerUp(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left)
			{
				IsPressed = false;
				callEventFirstPress = true;
				onUp.Invoke();
			}
		}

		// Update is called once per frame
		void Update()
		{
			if (IsPressed)
			{
				if (nextTime < frame)
				{
					onLongPress.Invoke();
					nextTime = frame + intervalAction;
				}
			}
			frame += 1 / 10f;
		}
	}
}
