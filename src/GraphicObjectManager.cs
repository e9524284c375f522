/*
 * Keeps an ordered list of GraphicObjectController layers and applies batch operations to them:
 * activation, position, fade, quake, filter, transition and reparenting. Most batch operations
 * come in two forms: one acts on every layer, and a SetSp form skips layers whose Data.ObjSpType
 * is SpBase or SpTrans. Layers are matched by Data.ObjSpType or Data.CharName, and most methods
 * read Data without a null check, so each listed layer needs Data set. Removing a layer only drops
 * the list entry and never destroys the object. RemoveAllGrapihcObject moves removed layers into a
 * second list, and the quake tweens from the latest quake call are kept so the next quake can
 * finish them first.
 */
using CaltaDex;
using CaltaDex.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GraphicObjectManager
{
    public enum ChangeFaceFlag
    {
        ALL,
        FACE,
        NONE
    }

    /// <summary>
    /// The getter creates the backing list on first read, so callers never see null. The setter has
    /// no body, so assigning through this property leaves the backing list as it is.
    /// </summary>
    private List<GraphicObjectController> graphicObjectList
    {
        get
        {
            if (this.GraphicObjectList == null)
            {
                this.GraphicObjectList = new List<GraphicObjectController>();
            }
            return this.GraphicObjectList;
        }
        set
        {
        }
    }

    /// <summary>
    /// Works like graphicObjectList, but over TransitionList, which is already created where it is
    /// declared.
    /// </summary>
    private List<GraphicObjectController> transitionList
    {
        get
        {
            if (this.TransitionList == null)
            {
                this.TransitionList = new List<GraphicObjectController>();
            }
            return this.TransitionList;
        }
        set
        {
        }
    }

    /// <summary>
    /// Empties both lists and drops the DrawPriority reference. After this call SetAllPos can no
    /// longer run, because it reads priority; the layer objects themselves are not destroyed here.
    /// </summary>
    public void Destroy()
    {
        this.graphicObjectList.Clear();
        // This goes through the setter, which ignores the value, so the now-empty list stays in
        // place for later calls.
        this.graphicObjectList = null;
        this.transitionList.Clear();
        this.transitionList = null;
        this.priority = null;
    }

    public int GetObjectListCount()
    {
        return this.graphicObjectList.Count;
    }

    /// <summary>
    /// Creates the layer under the given parent and appends it, so its index is the old count. No
    /// SpType is set here, so the caller must fill Data before any type-based lookup can match it.
    /// </summary>
    public GraphicObjectController AddGraphicObject(GameObject parent)
    {
        GraphicObjectController graphicObjectController = UIManager.Create<GraphicObjectController>(parent, "GraphicObject", "GraphicObject", false);
        this.graphicObjectList.Add(graphicObjectController);
        return graphicObjectController;
    }

    /// <summary>
    /// Creates the layer on the canvas, tags it with spType and appends it to the end of the list.
    /// Nothing is returned, so callers find it later by type.
    /// </summary>
    public void AddGraphicObject(DrawPriority.SpType spType)
    {
        GraphicObjectController graphicObjectController = UIManager.Create<GraphicObjectController>(GameManager.Instance.CanvasManager.GetCanvasObject(), "GraphicObject", "GraphicObject", false);
        graphicObjectController.SetSpType(spType);
        this.graphicObjectList.Add(graphicObjectController);
    }

    /// <summary>
    /// Only drops the entry; the object stays alive. An index outside the list makes List.RemoveAt
    /// throw.
    /// </summary>
    public void RemoveAtGraphicObject(int index)
    {
        this.graphicObjectList.RemoveAt(index);
    }

    /// <summary>
    /// Removes from the back, one entry at a time, until the list is empty. No layer is destroyed.
    /// </summary>
    public void RemoveAtAllObject()
    {
        for (int i = this.graphicObjectList.Count - 1; 0 <= i; i--)
        {
            this.graphicObjectList.RemoveAt(i);
        }
    }

    /// <summary>
    /// Gives -1 when obj is not in the list.
    /// </summary>
    public int GetGraphicObjectIndex(GraphicObjectController obj)
    {
        int result = 0;
        result = this.graphicObjectList.IndexOf(obj);
        return result;
    }

    /// <summary>
    /// Removes only the first layer of that type, and does nothing when no layer matches.
    /// </summary>
    public void RemoveGraphicObject(DrawPriority.SpType spType)
    {
        int num = this.graphicObjectList.FindIndex((GraphicObjectController x) => x.Data.ObjSpType == spType);
        if (num < 0)
        {
            return;
        }
        this.graphicObjectList.RemoveAt(num);
    }

    public void RemoveGraphicObject(GraphicObjectController obj)
    {
        this.graphicObjectList.Remove(obj);
    }

    /// <summary>
    /// SetActive is called only on layers whose activeSelf differs from isActive, so layers already
    /// in the wanted state are left alone.
    /// </summary>
    public void SetAllActive(bool isActive)
    {
        for (int i = 0; i < this.graphicObjectList.Count; i++)
        {
            if (this.graphicObjectList[i].gameObject.activeSelf != isActive)
            {
                this.graphicObjectList[i].SetActive(isActive);
            }
        }
    }

    /// <summary>
    /// Each layer is moved by xValue and yValue minus the local position of its target screen,
    /// truncated toward zero. For example, with PosSp at x 100.7 and xValue 50, (int)(-100.7) + 50
    /// gives -50.
    /// </summary>
    public void SetAllPos(int xValue, int yValue)
    {
        for (int i = 0; i < this.graphicObjectList.Count; i++)
        {
            if (i == 0)
            {
                // The first layer in the list is measured against the PosBg screen, and every
                // other layer against PosSp.
                GameObject @object = this.priority.GetTargetScreen(DrawPriority.ScreenType.PosBg).Object;
                Vector3 localPosition = @object.transform.localPosition;
                int xAdd = (int)(-localPosition.x) + xValue;
                int yAdd = (int)(-localPosition.y) + yValue;
                GraphicObjectController graphicObject = this.GetGraphicObject(0);
                this.priority.SetPositon(xAdd, yAdd, graphicObject.transform);
            }
            else
            {
                GameObject object2 = this.priority.GetTargetScreen(DrawPriority.ScreenType.PosSp).Object;
                Vector3 localPosition2 = object2.transform.localPosition;
                int xAdd2 = (int)(-localPosition2.x) + xValue;
                int yAdd2 = (int)(-localPosition2.y) + yValue;
                GraphicObjectController graphicObject2 = this.GetGraphicObject(i);
                this.priority.SetPositon(xAdd2, yAdd2, graphicObject2.transform);
            }
        }
    }

    public void SetAllCgPos(Vector3 pos)
    {
        for (int i = 0; i < this.graphicObjectList.Count; i++)
        {
            this.graphicObjectList[i].SetPosCg(pos);
        }
    }

    /// <summary>
    /// Each layer gets the same position, with both trailing factors fixed at 1.
    /// </summary>
    public void SetAllFacePos(Vector3 pos)
    {
        for (int i = 0; i < this.graphicObjectList.Count; i++)
        {
            this.graphicObjectList[i].SetPosFace(pos, 1f, 1f);
        }
    }

    /// <summary>
    /// Fades out each layer except SpTrans, one by one, even if several layers share a type. When
    /// the fade finishes, the callback clears the easing and destroys the layer, but it
    /// does not remove it from this list.
    /// </summary>
    public void SetAllFadeOut(int fadeTime)
    {
        for (int i = 0; i < this.graphicObjectList.Count; i++)
        {
            if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpTrans)
            {
                // Copying the layer into a local inside the loop gives each callback its own
                // layer, not whatever the loop index points to when the fade ends.
                GraphicObjectController graphicObj = this.graphicObjectList[i];
                graphicObj.SetFadeOut(fadeTime, delegate
                {
                    graphicObj.Data.EasingName = string.Empty;
                    graphicObj.Destroy();
                }, false);
            }
        }
    }

    /// <summary>
    /// No completion callback is passed, so layers stay in the list and alive after fading in.
    /// </summary>
    public void SetAllFadeIn(int fadeTime, bool isActive)
    {
        for (int i = 0; i < this.graphicObjectList.Count; i++)
        {
            this.graphicObjectList[i].SetFadeIn(fadeTime, isActive, null);
        }
    }

    /// <summary>
    /// Shakes every layer and also the adventure UI object. Rolling goes to x and pitching to y, so
    /// rolling 5 and pitching 3 give the vector (5, 3, 0) for the UI shake.
    /// </summary>
    public void SetAllQuake(int rollingValue, int pitchingValue, int quakeTime)
    {
        for (int i = 0; i < this.quakeTweener.Count; i++)
        {
            // A quake from an earlier call that is still running has its onComplete invoked before
            // the new quake starts.
            if (this.quakeTweener[i] != null && this.quakeTweener[i].active)
            {
                this.quakeTweener[i].onComplete();
            }
        }
        // Clearing the list means it holds only the tweens started by this call.
        this.quakeTweener.Clear();
        for (int j = 0; j < this.graphicObjectList.Count; j++)
        {
            this.quakeTweener.Add(this.graphicObjectList[j].SetQuake(rollingValue, pitchingValue, quakeTime));
        }
        // The UI object's shake is added to the same list, so the next quake call finishes it too.
        GameObject uIObject = AdventureController.GetUIObject();
        float moveTime = Calculator.GetCalcMillisecond(quakeTime);
        Vector3 vector = new Vector3((float)rollingValue, (float)pitchingValue, 0f);
        this.quakeTweener.Add(DoTweenOperator.Instance.Quake(uIObject, vector, moveTime, null));
    }

    /// <summary>
    /// Applies the same filter, color and alpha to every layer, including SpBase and SpTrans.
    /// </summary>
    public void SetAllFilter(string filterName, string colorName, int alphaValue)
    {
        for (int i = 0; i < this.graphicObjectList.Count; i++)
        {
            this.graphicObjectList[i].SetFilter(filterName, colorName, alphaValue);
        }
    }

    public void SetAllTransition(int transTime, string textureName, float alphaValue)
    {
        for (int i = 0; i < this.graphicObjectList.Count; i++)
        {
            this.graphicObjectList[i].SetTransition(textureName, "transition", transTime, null);
        }
    }

    /// <summary>
    /// Empties the main list except for SpTrans layers. It walks from the back so that RemoveAt
    /// never shifts an index not yet visited.
    /// </summary>
    public void RemoveAllGrapihcObject()
    {
        if (this.graphicObjectList.Count == 0)
        {
            return;
        }
        for (int i = this.graphicObjectList.Count - 1; 0 <= i; i--)
        {
            if (this.graphicObjectList[i].Data != null)
            {
                // SpTrans layers are skipped, so they stay in the main list.
                if (this.graphicObjectList[i].Data.ObjSpType == DrawPriority.SpType.SpTrans)
                {
                    continue;
                }
                // Inserting at 0 during a backward walk keeps the original order. For [Bg, A,
                // Trans, B], transitionList gains [Bg, A, B] and the main list keeps [Trans]. A
                // layer with null Data is removed without being moved.
                this.transitionList.Insert(0, this.graphicObjectList[i]);
            }
            this.graphicObjectList.RemoveAt(i);
        }
    }

    /// <summary>
    /// Keeps only SpBase and SpTrans layers and drops the rest from the list without destroying
    /// them. It walks backward so removal does not skip entries.
    /// </summary>
    public void RemoveAllSpGraphicObject()
    {
        for (int i = this.graphicObjectList.Count - 1; 0 <= i; i--)
        {
            if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpBase)
            {
                if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpTrans)
                {
                    this.graphicObjectList.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// True as soon as any layer has the given type.
    /// </summary>
    public bool IsGraphicObject(DrawPriority.SpType type)
    {
        for (int i = 0; i < this.graphicObjectList.Count; i++)
        {
            if (this.graphicObjectList[i].Data.ObjSpType == type)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first layer of that type. When none exists it logs a message and returns null.
    /// </summary>
    public GraphicObjectController GetGraphicObject(DrawPriority.SpType type)
    {
        for (int i = 0; i < this.graphicObjectList.Count; i++)
        {
            if (this.graphicObjectList[i].Data.ObjSpType == type)
            {
                GraphicObjectController result = this.graphicObjectList[i];
                return result;
            }
        }
        Debug.Log("オブジェクトに指定されたSpTypeが登録されていません");
        return null;
    }

    /// <summary>
    /// Returns the first layer whose Data.CharName equals charName, or null when none does.
    /// </summary>
    public GraphicObjectController GetGraphicObject(string charName)
    {
        GraphicObjectController result = this.graphicObjectList.Find((GraphicObjectController x) => x.Data.CharName == charName);
        return result;
    }

    /// <summary>
    /// Only the upper bound is checked, so an index past the end gives null. A negative index
    /// passes the check and the list indexer throws.
    /// </summary>
    public GraphicObjectController GetGraphicObject(int index)
    {
        if (this.graphicObjectList.Count - 1 < index)
        {
            return null;
        }
        GraphicObjectController result = this.graphicObjectList[index];
        return result;
    }

    /// <summary>
    /// Besides the end check, this is false when the stored entry is null or a destroyed Unity
    /// object, because UnityEngine.Object equality treats a destroyed object as null.
    /// </summary>
    public bool IsGraphicObjectIndex(int index)
    {
        if (this.graphicObjectList.Count - 1 < index)
        {
            return false;
        }
        GraphicObjectController graphicObjectController = this.graphicObjectList[index];
        return !(graphicObjectController == null);
    }

    /// <summary>
    /// Like SetAllActive, but it skips SpBase and SpTrans layers and toggles only layers whose
    /// state differs.
    /// </summary>
    public void SetSpAllActive(bool isActive)
    {
        for (int i = 0; i < this.graphicObjectList.Count; i++)
        {
            if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpBase)
            {
                if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpTrans)
                {
                    if (this.graphicObjectList[i].gameObject.activeSelf != isActive)
                    {
                        this.graphicObjectList[i].SetActive(isActive);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same type filter as SetSpAllActive, applied to the CG position.
    /// </summary>
    public void SetSpAllCgPos(Vector3 pos)
    {
        for (int i = 0; i < this.graphicObjectList.Count; i++)
        {
            if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpBase)
            {
                if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpTrans)
                {
                    this.graphicObjectList[i].SetPosCg(pos);
                }
            }
        }
    }

    public void SetSpAllFacePos(Vector3 pos)
    {
        for (int i = 0; i < this.graphicObjectList.Count; i++)
        {
            if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpBase)
            {
                if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpTrans)
                {
                    this.graphicObjectList[i].SetPosFace(pos, 1f, 1f);
                }
            }
        }
    }

    /// <summary>
    /// The completion callback first removes the layer's current CG entry by CharName, then
    /// destroys the layer. The layer stays in the list.
    /// </summary>
    public void SetSpAllFadeOut(int fadeTime)
    {
        for (int i = 0; i < this.graphicObjectList.Count; i++)
        {
            if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpBase)
            {
                if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpTrans)
                {
                    // A per-iteration copy, so each callback works on its own layer.
                    GraphicObjectController graphicObj = this.graphicObjectList[i];
                    graphicObj.SetFadeOut(fadeTime, delegate
                    {
                        GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.CgCurrentValue.RemoveSpriteCgCurrent(graphicObj.Data.CharName);
                        graphicObj.Destroy();
                    }, false);
                }
            }
        }
    }

    public void SetSpAllFadeIn(float alphaValue, int fadeTime, bool isActive)
    {
        for (int i = 0; i < this.graphicObjectList.Count; i++)
        {
            if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpBase)
            {
                if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpTrans)
                {
                    this.graphicObjectList[i].SetFadeIn(fadeTime, isActive, null);
                }
            }
        }
    }

    /// <summary>
    /// The stands only: the background (SpNon) is not tinted by the filter meant for them.
    /// </summary>
    public void SetSpAllFilter(string filterName, string colorName, int alphaValue)
    {
        for (int i = 0; i < this.graphicObjectList.Count; i++)
        {
            if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpBase)
            {
                if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpTrans && this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpNon)
                {
                    this.graphicObjectList[i].SetFilter(filterName, colorName, alphaValue);
                }
            }
        }
    }

    /// <summary>
    /// Unlike SetAllQuake, no UI-object shake is added. Any still-active tween from either quake
    /// method is still finished first.
    /// </summary>
    public void SetSpAllQuake(int rollingValue, int pitchingValue, int quakeTime)
    {
        for (int i = 0; i < this.quakeTweener.Count; i++)
        {
            if (this.quakeTweener[i] != null && this.quakeTweener[i].active)
            {
                this.quakeTweener[i].onComplete();
            }
        }
        this.quakeTweener.Clear();
        for (int j = 0; j < this.graphicObjectList.Count; j++)
        {
            if (this.graphicObjectList[j].Data.ObjSpType != DrawPriority.SpType.SpBase)
            {
                if (this.graphicObjectList[j].Data.ObjSpType != DrawPriority.SpType.SpTrans)
                {
                    this.quakeTweener.Add(this.graphicObjectList[j].SetQuake(rollingValue, pitchingValue, quakeTime));
                }
            }
        }
    }

    /// <summary>
    /// Passes an empty second argument where SetAllTransition passes "transition".
    /// </summary>
    public void SetSpAllTransition(int transTime, string textureName)
    {
        for (int i = 0; i < this.graphicObjectList.Count; i++)
        {
            if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpBase)
            {
                if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpTrans)
                {
                    this.graphicObjectList[i].SetTransition(textureName, string.Empty, transTime, null);
                }
            }
        }
    }

    public void SetSpAllMove(Vector3 movePos, int moveTime, string easingType)
    {
        for (int i = 0; i < this.graphicObjectList.Count; i++)
        {
            if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpBase)
            {
                if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpTrans)
                {
                }
            }
        }
    }

    /// <summary>
    /// Clears the CG and face sprite references held in each stand's Data.
    /// </summary>
    public void SetSpAllInitialize()
    {
        for (int i = 0; i < this.graphicObjectList.Count; i++)
        {
            if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpBase)
            {
                if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpTrans)
                {
                    this.graphicObjectList[i].Data.CgSprite = null;
                    this.graphicObjectList[i].Data.FaceSprite = null;
                }
            }
        }
    }

    /// <summary>
    /// Sets the X and Y priority positions separately, with the same values for every stand.
    /// </summary>
    public void SetSpAllPriorityPos(int xPosValue, int yPosValue)
    {
        for (int i = 0; i < this.graphicObjectList.Count; i++)
        {
            if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpBase)
            {
                if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpTrans)
                {
                    this.graphicObjectList[i].SetPriorityLocalPosX(xPosValue);
                    this.graphicObjectList[i].SetPriorityLocalPosY(yPosValue);
                }
            }
        }
    }

    public void SetSpAllDammyScreenParent()
    {
        // DrawPriority.Instance is read here rather than the priority field, so this still works
        // after Destroy has set that field to null.
        DrawPriority instance = DrawPriority.Instance;
        for (int i = 0; i < this.graphicObjectList.Count; i++)
        {
            if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpBase)
            {
                if (this.graphicObjectList[i].Data.ObjSpType != DrawPriority.SpType.SpTrans)
                {
                    instance.SetDammyScreenParent(this.graphicObjectList[i]);
                }
            }
        }
    }

    /// <summary>
    /// Backing list for graphicObjectList; it stays null until that property is first read.
    /// </summary>
    private List<GraphicObjectController> GraphicObjectList;

    private List<GraphicObjectController> TransitionList = new List<GraphicObjectController>();

    /// <summary>
    /// Taken once, when the manager is constructed.
    /// </summary>
    private DrawPriority priority = DrawPriority.Instance;

    /// <summary>
    /// The tweens started by the latest quake call, including null entries if SetQuake returned
    /// any.
    /// </summary>
    private List<Tween> quakeTweener = new List<Tween>();
}
