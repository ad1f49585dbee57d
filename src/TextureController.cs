/*
 * Switches the main texture of one Material among a list of textures, chosen by name or index.
 * Awake copies each texture's name into a parallel list that Change and GetNowSpriteNum search.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextureController : MonoBehaviour
{
    public List<Texture> change_textures;
    public Material myself;
    

    /// <summary>
    /// Stays aligned with change_textures only if that list isn't changed after Awake.
    /// </summary>
    List<string> name = new List<string>();
    
    void Awake()
    {
        for (int i = 0; i < change_textures.Count; i++)
        {
            name.Add(change_textures[i].name);
        }
    }

    public void Change(string spritename)
    {
        for (int i = 0; i < change_textures.Count; i++)
        {
            // The first texture with a matching name is used; if none matches, the error is
            // logged.
            if (name[i] == spritename)
            {
                myself.mainTexture = change_textures[i];
                return;
            }
        }
        Debug.Log("Error: " + spritename + " is not.");
    }

    public void ChangeNum(int num)
    {
        // num is not range-checked and must be from 0 to change_textures.Count - 1.
        myself.mainTexture = change_textures[num];
    }

    public string GetNowSprite()
    {
        // Returns the current texture's name even if it isn't in change_textures.
        return myself.mainTexture.name;
    }

    
    public int GetNowSpriteNum()
    {
        for (int i = 0; i < change_textures.Count; i++)
        {
            if (name[i] == myself.mainTexture.name)
            {
                return i;
            }
        }
        // -1 when the current main texture's name isn't in the list.
        return -1;
    }
}
