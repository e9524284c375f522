/*
 * Drives the map event panel. Initialize sets up the images, choice buttons and texts from the DB
 * layout, then hides the buttons and empties the texts. MapEventDisplay then shows one event's
 * image, text frame, message and up to three choices, looking each message up in the G_Text table
 * by id and fading the choice buttons in with iTween. OnClickSel1 to OnClickSel3 attach callbacks
 * to list entries 0 to 2, so the serialized lists must keep choices 1 to 3 in that order.
 */
using System.Collections.Generic;
using CaltaDex;
using CaltaDex.UI;
using UnityEngine;
using UnityEngine.Events;

namespace Labyrinth
{
public class MapEventController : UIBaseObjectController
{
    [SerializeField]
    private TMPro.TextMeshProUGUI mapEventText;

    [SerializeField]
    private List<ImageController> mapEventImage;

    [SerializeField]
    private List<ButtonController> mapSelButtonList;

    [SerializeField]
    private List<TMPro.TextMeshProUGUI> selectTextList;

    [SerializeField]
    private GameObject panel;

    private const string directoryName = "map/";

    public void Initialize()
    {
        foreach (var image in mapEventImage)
        {
            DBUtility_Labyrinth.Instance.UISetupFromDB(image, directoryName, image.name, string.Empty);
        }

        foreach (var image in mapSelButtonList)
        {
            DBUtility_Labyrinth.Instance.UISetupFromDB(image, directoryName, image.name, string.Empty, false, false);

            // Every choice button gets the same map_select sprite. Fading to alpha 0 with zero
            // time and zero delay hides it at once, so MapEventDisplay can fade it back in.
            image.SetupComponent("map/map_select");

            FadeOut(image.gameObject, 0, 0);
        }

        foreach (var txt in selectTextList)
        {
            DBUtility_Labyrinth.Instance.UISetupFromDB(txt, txt.name);

            txt.SetText(string.Empty);
        }

        DBUtility_Labyrinth.Instance.UISetupFromDB(mapEventText, mapEventText.name);
        mapEventText.SetText(string.Empty);
    }

    /// <summary>
    /// Expects mapEventImage to hold at least two images and each choice list at least three
    /// entries. A choice id of 0 hides that button. Any other id must match a G_Text record, as
    /// must textid, because the found record's message is read directly.
    /// </summary>
    public void MapEventDisplay(CaltaDex.Event _event)
    {
        mapEventImage[0].SetupComponent(directoryName + _event.image);

        mapEventImage[1].SetupComponent("map/map_text_frame");

        // Choices are handled from the third down to the first. Each one is independent of the
        // others, so this order does not change the result.
        if (_event.sel3id == 0)
        {
            mapSelButtonList[2].SetActive(false);
        }
        else
        {
            var selMessage = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Text()
                             .Find(x => { return x.id == _event.sel3id; });

            FadeIn(mapSelButtonList[2].gameObject, 5000f, 5000f);
            selectTextList[2].SetText(selMessage.message);
        }

        if (_event.sel2id == 0)
        {
            mapSelButtonList[1].SetActive(false);
        }
        else
        {
            var selMessage = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Text()
                             .Find(x => { return x.id == _event.sel2id; });

            FadeIn(mapSelButtonList[1].gameObject, 5000f, 5000f);
            selectTextList[1].SetText(selMessage.message);
        }

        if (_event.sel1id == 0)
        {
            mapSelButtonList[0].SetActive(false);
        }
        else
        {
            var selMessage = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Text()
                             .Find(x => { return x.id == _event.sel1id; });

            FadeIn(mapSelButtonList[0].gameObject, 5000f, 5000f);
            selectTextList[0].SetText(selMessage.message);
        }

        var eventMessage = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Text()
                           .Find(x => { return x.id == _event.textid; });
        mapEventText.SetText(eventMessage.message);
    }

    /// <summary>
    /// Tweens the object's alpha to 1, starting after _delayTime and lasting _fadeTime; FadeOut
    /// does the same toward 0.
    /// </summary>
    public void FadeIn(GameObject _obj, float _fadeTime, float _delayTime)
    {
        iTween.FadeTo(_obj, iTween.Hash("alpha", 1, "time", _fadeTime, "delay", _delayTime));
    }

    public void FadeOut(GameObject _obj, float _fadeTime, float _delayTime)
    {
        iTween.FadeTo(_obj, iTween.Hash("alpha", 0, "time", _fadeTime, "delay", _delayTime));
    }


    /// <summary>
    /// Each call adds another listener rather than replacing the old one, so calling it twice runs
    /// the action twice per click. A null action is skipped when the click happens.
    /// </summary>
    public void OnClickSel1(UnityAction action)
    {
        mapSelButtonList[0].onClick.AddListener(() => action?.Invoke());
    }

    public void OnClickSel2(UnityAction action)
    {
        mapSelButtonList[1].onClick.AddListener(() => action?.Invoke());
    }


    public void OnClickSel3(UnityAction action)
    {
        mapSelButtonList[2].onClick.AddListener(() => action?.Invoke());
    }

    public void UpdateScene()
    {
    }
}
}
