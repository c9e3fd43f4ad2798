/*
 * Loads fixed lists of material names from the Resources "Materials/" folder as Material objects,
 * in four sets: block, ground, tower and fence. Each getter builds a new array the same length as
 * its name list and loads one material per name, so each result lines up by index with its name
 * array.
 */
using UnityEngine;

public class MaterialSets 
{
    /// <summary>
    /// The block list holds two entries for each of the Ice, Desert and Volcano names, six in all.
    /// The other lists hold one entry for each of those three.
    /// </summary>
    public static string[] BlockMaterials = new string[6] { "Ice_Block0", "Ice_Block1", "Desert_Block0", "Desert_Block1", "Volcano_Block0", "Volcano_Block1" };
    public static string[] GroundMaterials = new string[3] { "Ice_Ground", "Desert_Ground", "Volcano_Ground" };
    public static string[] TowerMaterials = new string[3] { "Ice_Tower", "Desert_Tower", "Volcano_Tower" };
    public static string[] FenceMaterials = new string[3] { "Ice_Fence", "Desert_Fence", "Volcano_Fence" };

    public static Material[] GetBlockMaterials()
    {
        Material[] materials = new Material[BlockMaterials.Length];

        for(int i = 0; i < BlockMaterials.Length; i++)
        {
            // Resources.Load returns null when no asset exists at the path, and the "as Material"
            // cast gives null for an asset of another type. A missing or wrong asset therefore
            // leaves a null slot instead of throwing.
            materials[i] = Resources.Load("Materials/" + BlockMaterials[i]) as Material;
        }

        return materials;
    }

    public static Material[] GetGroundMaterials()
    {
        Material[] materials = new Material[GroundMaterials.Length];

        for (int i = 0; i < GroundMaterials.Length; i++)
        {
            materials[i] = Resources.Load("Materials/" + GroundMaterials[i]) as Material;
        }

        return materials;
    }

    public static Material[] GetTowerMaterials()
    {
        Material[] materials = new Material[TowerMaterials.Length];

        for (int i = 0; i < TowerMaterials.Length; i++)
        {
            materials[i] = Resources.Load("Materials/" + TowerMaterials[i]) as Material;
        }

        return materials;
    }

    public static Material[] GetFenceMaterials()
    {
        Material[] materials = new Material[FenceMaterials.Length];

        for (int i = 0; i < FenceMaterials.Length; i++)
        {
            materials[i] = Resources.Load("Materials/" + FenceMaterials[i]) as Material;
        }

        return materials;
    }
}
