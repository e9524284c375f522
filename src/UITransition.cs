/*
 * Drives a wipe-style cut-out on a RawImage under a Mask by animating a material's _Range value
 * between 0 and 1 with coroutines. Start calls Setup to find the components, SetMaterial gives the
 * RawImage its own copy of the fade material, and SetMaskTexture sets the wipe shape as _MaskTex.
 * The coroutines use mat and mask without null checks, so these must run first. A fade-in raises
 * the range to 1, and a fade-out lowers it to 0 and then detaches the texture and material.
 * startFlag and endFlag report whether a fade-out is running or has finished, and
 * FadeoutCanselCoroutine jumps a running fade-out straight to its end state.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UITransition : MonoBehaviour
{
    /// <summary>
    /// Stores the value only; the Range setter is the one that also pushes it to the material.
    /// </summary>
    public float CutOutRange
    {
        get
        {
            return this.cutOutRange;
        }
        set
        {
            this.cutOutRange = value;
        }
    }

    public bool StartFlag
    {
        get
        {
            return this.startFlag;
        }
    }

    public bool EndFlag
    {
        get
        {
            return this.endFlag;
        }
    }

    public Coroutine FadeTransition
    {
        get
        {
            return this.fadeTransition;
        }
        set
        {
            this.fadeTransition = value;
        }
    }

    /// <summary>
    /// Destroys the material copy made by SetMaterial. The other references are only dropped.
    /// </summary>
    public void OnDestroy()
    {
        UnityEngine.Object.Destroy(this.mat);
        this.mat = null;
        this.maskTexture = null;
        this.rt = null;
        this.rawImage = null;
        this.mask = null;
        this.texture = null;
    }

    public float Range
    {
        get
        {
            return this.cutOutRange;
        }
        set
        {
            this.cutOutRange = value;
            this.MaskCutout(this.cutOutRange);
        }
    }

    private void Start()
    {
        this.Setup();
    }

    /// <summary>
    /// The editor calls this when an inspector value changes, so editing cutOutRange is applied to
    /// the material at once.
    /// </summary>
    private void OnValidate()
    {
        this.Range = this.cutOutRange;
    }

    /// <summary>
    /// Components assigned in the inspector are kept; the others are looked up on this GameObject.
    /// endFlag starts true and is cleared here.
    /// </summary>
    public void Setup()
    {
        if (this.rawImage == null)
        {
            this.rawImage = base.gameObject.GetComponent<RawImage>();
        }
        if (this.mask == null)
        {
            this.mask = base.gameObject.GetComponent<Mask>();
        }
        this.endFlag = false;
    }

    /// <summary>
    /// A copy of the loaded material is used so that per-instance _Range and _MaskTex changes do
    /// not alter the shared asset. If the resource is missing, mat is left unset.
    /// </summary>
    public void SetMaterial()
    {
        Material material = Resources.Load<Material>(this.materialPath);
        if (material == null)
        {
            return;
        }
        Material material2 = new Material(material);
        material2.name = "UITransiton";
        this.mat = material2;
        this.rawImage.material = this.mat;
    }

    public void SetTransitionTime(float time)
    {
        this.transitionTime = time;
    }

    /// <summary>
    /// Loads the wipe sprite from maskPath plus the name and keeps only its texture. An empty name
    /// clears the texture. The material is updated only if SetMaterial has already created one.
    /// </summary>
    public void SetMaskTexture(string textureName)
    {
        if (textureName != string.Empty)
        {
            this.maskTexture = Resources.Load<Sprite>(this.maskPath + textureName);
            this.texture = this.maskTexture.texture;
            this.texture.name = "MaterialTex";
            this.maskTexture = null;
        }
        else
        {
            this.texture = null;
        }
        if (this.mat == null)
        {
            return;
        }
        this.mat.SetTexture("_MaskTex", this.texture);
        this.rawImage.material = this.mat;
    }

    /// <summary>
    /// Does nothing until a material exists. Turning the Mask off and on again makes it re-apply to
    /// the masked graphics, so the new _Range shows.
    /// </summary>
    public void MaskCutout(float range)
    {
        if (this.mat == null)
        {
            return;
        }
        this.mat.SetFloat("_Range", range);
        Graphics.Blit(this.texture, this.rt, this.mat);
        if (this.mask == null)
        {
            this.mask = base.GetComponent<Mask>();
        }
        this.mask.enabled = false;
        this.mask.enabled = true;
    }

    /// <summary>
    /// Resets the range to 0 so that the fade-in runs for the full time.
    /// </summary>
    public void FadeInUITransition(float time)
    {
        Debug.Log(this.cutOutRange);
        this.cutOutRange = 0f;
        this.fadeTransition = this.FadeIn(time);
    }

    public void FadeInUITransition(float time, Action action)
    {
        Debug.Log(this.cutOutRange);
        this.cutOutRange = 0f;
        this.fadeTransition = this.FadeIn(time, action);
    }

    /// <summary>
    /// Starts from the caller's cutOutRange (0 for a full fade-in), so the fade takes the part of
    /// time that is left to reach 1.
    /// </summary>
    private IEnumerator FadeinCoroutine(float time, Action action)
    {
        // For example, with time 2 and a start range of 0, endTime is 2 seconds away; after 0.5
        // seconds the range is 1 - 1.5 / 2 = 0.25.
        float endTime = Time.timeSinceLevelLoad + time * (1f - this.cutOutRange);
        while (Time.timeSinceLevelLoad <= endTime)
        {
            this.cutOutRange = 1f - (endTime - Time.timeSinceLevelLoad) / time;
            this.mat.SetFloat("_Range", this.cutOutRange);
            this.mask.enabled = false;
            this.mask.enabled = true;
            yield return new WaitForEndOfFrame();
        }
        this.cutOutRange = 1f;
        if (action != null)
        {
            action();
        }
        yield break;
    }

    /// <summary>
    /// Unlike the overload with a callback, this one does not keep the returned coroutine in
    /// fadeTransition.
    /// </summary>
    public void FadeOutUITransition(float time)
    {
        Debug.Log(this.cutOutRange);
        this.cutOutRange = 1f;
        this.FadeOut(time);
    }

    public void FadeOutUITransition(float time, Action action)
    {
        this.cutOutRange = 1f;
        this.fadeTransition = this.FadeOut(time, action);
    }

    private IEnumerator FadeoutCoroutine(float time, Action action)
    {
        // For example, with time 2 and range 1, endTime is 2 seconds ahead; after 0.5 seconds the
        // range is 1.5 / 2 = 0.75.
        float endTime = Time.timeSinceLevelLoad + time * this.cutOutRange;
        // Kept so that FadeoutCanselCoroutine can still run the callback when it cuts the fade
        // short.
        this.compleate = action;
        this.startFlag = true;
        // Because the loop sets the range to (endTime - now) / time, from the second pass on this
        // test holds while now is at or before endTime. The loop also keeps running while endFlag
        // is true.
        while (Time.timeSinceLevelLoad - time * this.cutOutRange <= endTime || this.endFlag)
        {
            this.cutOutRange = (endTime - Time.timeSinceLevelLoad) / time;
            this.mat.SetFloat("_Range", this.cutOutRange);
            this.mask.enabled = false;
            this.mask.enabled = true;
            yield return new WaitForEndOfFrame();
        }
        // Pins the end state at exactly 0 and detaches the texture and material from the RawImage
        // before the callback runs.
        this.cutOutRange = 0f;
        this.mat.SetFloat("_Range", this.cutOutRange);
        this.mask.enabled = false;
        this.mask.enabled = true;
        this.rawImage.texture = null;
        this.rawImage.material = null;
        this.startFlag = false;
        this.endFlag = true;
        if (action != null)
        {
            action();
        }
        yield return null;
    }

    /// <summary>
    /// Puts the component in the same end state as a finished fade-out and runs the stored
    /// callback. It then stops the coroutine kept in fadeTransition.
    /// </summary>
    public void FadeoutCanselCoroutine()
    {
        this.cutOutRange = 0f;
        this.mat.SetFloat("_Range", this.cutOutRange);
        this.mask.enabled = false;
        this.mask.enabled = true;
        this.rawImage.texture = null;
        this.rawImage.material = null;
        if (this.compleate != null)
        {
            this.compleate();
        }
        this.startFlag = false;
        this.endFlag = true;
        base.StopCoroutine(this.fadeTransition);
        this.fadeTransition = null;
    }

    public Coroutine FadeIn(float time)
    {
        return this.FadeIn(time, null);
    }

    public Coroutine FadeIn(float time, Action action)
    {
        // Stopping every coroutine on this component first means only one fade runs at a time. A
        // fade cut off this way never runs its own callback.
        base.StopAllCoroutines();
        return base.StartCoroutine(this.FadeinCoroutine(time, action));
    }

    public Coroutine FadeOut(float time)
    {
        return this.FadeOut(time, null);
    }

    public Coroutine FadeOut(float time, Action action)
    {
        base.StopAllCoroutines();
        return base.StartCoroutine(this.FadeoutCoroutine(time, action));
    }

    [SerializeField]
    private RawImage rawImage;

    [SerializeField]
    private Mask mask;

    [SerializeField]
    private Material mat;

    [SerializeField]
    private Texture texture;

    [SerializeField]
    [Range(0f, 1f)]
    private float cutOutRange;

    /// <summary>
    /// The callback of the latest fade-out, used by FadeoutCanselCoroutine.
    /// </summary>
    private Action compleate;

    private float transitionTime;

    private RenderTexture rt;

    private Sprite maskTexture;

    private bool startFlag;

    /// <summary>
    /// True until Setup runs, and true again after a fade-out ends or is cancelled.
    /// </summary>
    private bool endFlag = true;

    private Coroutine fadeTransition;

    private string materialPath = "ShaderAndMaterial/FadeMaterials/UI-Mask";

    private string maskPath = "ShaderAndMaterial/wipe/";
}
