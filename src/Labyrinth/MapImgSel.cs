/*
 * Shows the left and right map choice previews. Initialize sets up each preview image, the shared
 * caption text and the caption background from the DB, then hides them. MapSelLeft or MapSelRight
 * fills one side from a room event's info image and message.
 */
using System.Collections.Generic;
using CaltaDex;
using CaltaDex.UI;
using UnityEngine;

namespace Labyrinth
{
public class MapImgSel : UIBaseObjectController
{
    [SerializeField]
    private ImageController mapSelTextBg;

    [SerializeField]
    private List<ImageController> mapImgSelList;

    [SerializeField]
    private TMPro.TextMeshProUGUI mapSelText;

    private const string directoryName = "map/";

    public void Initialize()
    {
        // The caption text and background setup sits inside the loop, so it repeats once per
        // preview image, with the same result each time.
        foreach (var image in mapImgSelList)
        {
            DBUtility_Labyrinth.Instance.UISetupFromDB(image, directoryName, image.name, string.Empty);
            image.SetActive(false);
            DBUtility_Labyrinth.Instance.UISetupFromDB(mapSelText, mapSelText.name);
            mapSelText.SetText(string.Empty);
            DBUtility_Labyrinth.Instance.UISetupFromDB(mapSelTextBg, directoryName, mapSelTextBg.name, string.Empty);
            mapSelTextBg.SetActive(false);
        }
    }

    /// <summary>
    /// num indexes MapListManager.Instance.s_roomEventList. A textid of 0 leaves the caption as it
    /// was; any other id must match a G_Text record.
    /// </summary>
    public void MapSelRight(int num)
    {
        var eventData = MapListManager.Instance.s_roomEventList[num];

        mapImgSelList[(int)mapImgSel.right].SetupComponent(directoryName + eventData.infoimage);
        mapImgSelList[(int)mapImgSel.right].SetActive(true);

        if (eventData.textid != 0)
        {
            G_Text eventMessage = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Text()
                                  .Find(x => { return x.id == eventData.textid; });

            mapSelText.SetText(eventMessage.message);
        }
    }

    public void MapSelLeft(int num)
    {
        var eventData = MapListManager.Instance.s_roomEventList[num];

        mapImgSelList[(int)mapImgSel.left].SetupComponent(directoryName + eventData.infoimage);
        mapImgSelList[(int)mapImgSel.left].SetActive(true);

        if (eventData.textid != 0)
        {
            G_Text eventMessage = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Text()
                                  .Find(x => { return x.id == eventData.textid; });

            mapSelText.SetText(eventMessage.message);
        }
    }

    private void UpdateScene()
    {
    }

    /// <summary>
    /// These values index mapImgSelList, with left as 0 and right as 1, so the serialized list must
    /// hold the left image first.
    /// </summary>
    enum mapImgSel
    {
        left,
        right
    }
}
}
