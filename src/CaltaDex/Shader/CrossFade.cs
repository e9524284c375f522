using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace CaltaDex.Shader
{
	/// <summary>
	/// ギャラリーパネルフェード
	/// </summary>
	public class CrossFade : MonoBehaviour
	{
		Material material;

		int texture1Index = 0;

		int texture2Index = 1;

		List<string> thumbnailImage = new List<string>();

		string directoryName = string.Empty;

		bool isFirst = true;

        /// <summary>
        /// 設定時間
        /// </summary>
        float intervalTime = 2f;

		Tween loopTween;

		/// <summary>
		/// Resolved on every access, not cached.
		/// </summary>
		private ResourceManager mgr { get { return SingletonMonoBehaviour<ResourceManager>.Instance; } }
		public void StartFade(Image image, string lastDirectoryName, string[] _thumbnailImage, float speed)
		{
			// The image gets its own copy of its material, so the textures set below stay on it.
			image.material = new Material(image.material);
			for (int i = 0; i < _thumbnailImage.Length; i++)
			{
				thumbnailImage.Add(_thumbnailImage[i]);
			}

			//1枚目を表示
			var texture1 = mgr.GetSprite(lastDirectoryName + thumbnailImage[0]).texture;
			image.GetComponent<RectTransform>().sizeDelta = new Vector2(texture1.width,texture1.height);
			// texture1 is already dereferenced above, so this check runs after its first use.
			if (texture1 == null)
			{
				return;
			}
			image.material.SetTexture("_Texture1", texture1);

			//サムネイル画像が1枚だけなら切り替えない
			if (thumbnailImage.Count < 2)
			{
				return;
			}

			//サムネイル画像があれば2枚目に設定しておく
			var texture2 = mgr.GetSprite(lastDirectoryName + thumbnailImage[1]).texture;
			if (texture2 == null)
			{
				return;
			}
			image.material.SetTexture("_Texture2", texture2);
			image.material.SetFloat("_Blend", 0f);

			// Repeats forever at intervalTime on unscaled time; an earlier loop is killed first,
			// and the loop is killed when this object is destroyed.
			loopTween?.Kill();
			loopTween = DOVirtual.DelayedCall(intervalTime, () =>
			{
				ChangeTexture();
			}, true).SetLoops(-1);

			material = image.material;
			directoryName = lastDirectoryName;
		}

		void ChangeTexture()
		{
			if (thumbnailImage.Count == 1)
			{
				return;
			}

			float value = material.GetFloat("_Blend");

			Texture texture1 = null;

			Texture texture2 = null;

			// Only the texture that is fading out is swapped, while it is hidden; blend values
			// between 0.1 and 0.95 change nothing.
			if (value > 0.95f)
			{
				// The one-second tween finishes inside the two-second interval, so the next tick
				// sees a settled blend.
				material.DOFloat(0, "_Blend", 1);
				// Each slot takes the image after the one the other slot shows, wrapping to 0
				// at the end of the list. With 3 images, slot 1 goes 0, 2, then 1.
				if (texture2Index + 1 >= thumbnailImage.Count)
				{
					texture1Index = 0;
				}
				else
				{
					texture1Index = texture2Index + 1;
				}
				texture1 = mgr.GetSprite(directoryName + thumbnailImage[texture1Index]).texture;
				material.SetTexture("_Texture1", texture1);
			}
			else if (value < 0.1f)
			{
				material.DOFloat(1.0f, "_Blend", 1);
				if (texture1Index + 1 >= thumbnailImage.Count)
				{
					texture2Index = 0;
				}
				else
				{
					texture2Index = texture1Index + 1;
				}
				texture2 = mgr.GetSprite(directoryName + thumbnailImage[texture2Index]).texture;
				material.SetTexture("_Texture2", texture2);
			}
		}

		void OnDestroy()
		{
			loopTween?.Kill();
		}
	}
}
