/*
 * Loads effect materials from Resources and hands them out through a lazily created shared
 * instance. SetUpShaderMaterial fills a name-and-material list once, and Clear destroys those
 * materials and resets the instance, so the next Instance access builds a new one.
 */
using CaltaDex;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MaterialShaderOperation
{
    public enum EffectTypes
    {
        Sepia,
        NegaPosi,
        Blur,
        Multiply,
        Overlay,
        Divide,
        Dodge,
        Screen,
        Grayscale,
        ScreenOverlay,
        MaxCount
    }

    public static MaterialShaderOperation Instance
    {
        get
        {
            if (MaterialShaderOperation.myInstance == null)
            {
                MaterialShaderOperation.myInstance = new MaterialShaderOperation();
            }
            return MaterialShaderOperation.myInstance;
        }
    }

    /// <summary>
    /// Destroys each cached material, then drops the list and the shared instance. Only Instance
    /// should be used afterwards, because this object's list is now null.
    /// </summary>
    public void Clear()
    {
        foreach (MaterialData current in this.materialDataList)
        {
            UnityEngine.Object.Destroy(current.Material);
        }
        this.materialDataList.Clear();
        this.materialDataList = null;
        MaterialShaderOperation.myInstance = null;
    }

    /// <summary>
    /// Runs only when the list is empty, so a repeat call does not load duplicates.
    /// </summary>
    public void SetUpShaderMaterial()
    {
        if (this.materialDataList.Count != 0)
        {
            return;
        }
        Material[] array = Resources.LoadAll<Material>(this.materialPath);
        for (int i = 0; i < array.Length; i++)
        {
            this.materialDataList.Add(new MaterialData(array[i].name, array[i]));
        }
    }

    /// <summary>
    /// Loads the material by name from materialPath on every call rather than from the cached list.
    /// effectType does not affect the result, and a missing name gives null.
    /// </summary>
    public Material GetShaderMaterial(MaterialShaderOperation.EffectTypes effectType, string effectName)
    {
        Material result = null;
        result = Resources.Load<Material>(this.materialPath + "/" + effectName);
        return result;
    }

    public void SetColorMaterial(Material material, Color color)
    {
        material.color = color;
    }

    private static MaterialShaderOperation myInstance;

    private List<MaterialData> materialDataList = new List<MaterialData>();

    private string materialPath = "ShaderAndMaterial/EffectMaterials";
}
