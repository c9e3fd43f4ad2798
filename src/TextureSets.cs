/*
 * Static name tables for texture assets, each with a loader that turns the table into a new
 * Texture array via Resources.Load under "Textures/". The index of each texture in a returned
 * array matches its name's index in the table.
 */
using UnityEngine;

public class TextureSets  {

    public static string[] BlockTextures = { "Ice1", "Ice2", "desert1", "desert2", "volcano1", "volcano2" };

    public static string[] GroundTextures = { "grass", "snow", "sand", "gray" };

    /// <summary>
    /// Tower and fence use the same names as the ground table minus "grass", so they load the same
    /// assets, for example "Textures/snow".
    /// </summary>
    public static string[] TowerTextures = { "snow", "sand", "gray" };

    public static string[] FenceTextures = { "snow", "sand", "gray" };

    public static Texture[] GetBlockTextures()
    {
        Texture[] textures = new Texture[BlockTextures.Length];
        for (int i = 0; i < BlockTextures.Length; i++)
        {
            // A missing asset leaves null in its slot rather than throwing, so the array length
            // always equals the table length.
            textures[i] = Resources.Load("Textures/" + BlockTextures[i]) as Texture;
        }

        return textures;
    }

    public static Texture[] GetGroundTextures()
    {
        Texture[] textures = new Texture[GroundTextures.Length];
        for (int i = 0; i < GroundTextures.Length; i++)
        {
            textures[i] = Resources.Load("Textures/" + GroundTextures[i]) as Texture;
        }

        return textures;
    }

    public static Texture[] GetTowerTextures()
    {
        Texture[] textures = new Texture[TowerTextures.Length];
        for (int i = 0; i < TowerTextures.Length; i++)
        {
            textures[i] = Resources.Load("Textures/" + TowerTextures[i]) as Texture;
        }

        return textures;
    }

    public static Texture[] GetFenceTextures()
    {
        Texture[] textures = new Texture[FenceTextures.Length];
        for (int i = 0; i < FenceTextures.Length; i++)
        {
            textures[i] = Resources.Load("Textures/" + FenceTextures[i]) as Texture;
        }

        return textures;
    }
}
