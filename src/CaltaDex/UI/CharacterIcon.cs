/*
 * Holds the ImageController parts of a character icon, which Setup gathers from its children and
 * Start calls automatically. SetIconImage fills in a missing body or face name by looking the
 * character up in the graphic object manager. It returns early when the character name or either
 * resolved name is empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CaltaDex.UI
{
    public class CharacterIcon : MonoBehaviour
    {
        enum CharIconType
        {   //ImageController を取得する順番と同じ
            Body,
            Face,
            Cheek
        }

        List<ImageController> iconPartsList = new List<ImageController>();

        private void Start()
        {
            Setup();
        }

        /// <summary>
        /// 子要素のImageController を取得する
        /// </summary>
        public void Setup()
        {
            // The list is filled in hierarchy order, which the enum above relies on; components on
            // inactive children are not included.
            gameObject.GetComponentsInChildren(iconPartsList);
        }

        public void SetIconImage(string charName, string charBody = "", string charFace = "")
        {
            if (charName == string.Empty)
            {
                return;
            }


            if(charBody == string.Empty)
            {
                //ボディネームが入ってないときはグラフィックから読み込む
                charBody = GetCharBodyFromGraphic(charName);
            }

            if (charFace == string.Empty)
            {
                //フェイスネームが入ってないときはグラフィックから読み込む
                charFace = GetCharFaceFromGraphic(charName);
            }

            if (charBody == string.Empty
                || charFace == string.Empty)
            {
                return;
            }

        }

        /// <summary>
        /// グラフィックオブジェクトから体の名前を取得する
        /// </summary>
        /// <param name="charName"></param>
        /// <returns></returns>
        public string GetCharBodyFromGraphic(string charName)
        {
            // Only this lookup initializes the graphic wrapper first. When SetIconImage needs both
            // names, it calls this lookup before the face lookup.
            GameManager.Instance.WrapperManager.GraphicWrapper.Initialize();

            GraphicObjectManager graphicManager
            = GameManager.Instance.WrapperManager.GraphicWrapper.graphicController.GraphicManager;

            GraphicObjectController obj = graphicManager.GetGraphicObject(charName);
            // An unknown name is logged and returns an empty string, which makes SetIconImage
            // stop.
            if (obj == null)
            {
                Debug.Log("BodyNameNull");
                return string.Empty;
            }

            return obj.Data.CgName;
        }

        /// <summary>
        /// グラフィックオブジェクトから表情差分の名前を取得する
        /// </summary>
        /// <param name="charName"></param>
        /// <returns></returns>
        public string GetCharFaceFromGraphic(string charName)
        {
            GraphicObjectManager graphicManager
                = GameManager.Instance.WrapperManager.GraphicWrapper.graphicController.GraphicManager;

            GraphicObjectController obj = graphicManager.GetGraphicObject(charName);
            if (obj == null)
            {
                Debug.Log("FaceNameNull");
                return string.Empty;
            }

            return obj.Data.FaceName;
        }
    }
}
