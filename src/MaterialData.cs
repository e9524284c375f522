/*
 * Pairs a Material with a name, the entry type of the list that MaterialShaderOperation fills.
 */
using UnityEngine;

public class MaterialData
{
    public MaterialData(string materialName, Material material)
    {
        this.MaterialName = materialName;
        this.Material = material;
    }

    public string MaterialName { get; set; }

    public Material Material { get; set; }
}
