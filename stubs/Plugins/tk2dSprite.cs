// Stand-in for tk2dSprite of 2D Toolkit: the sprite id, looked up by name in one table for all
// sprites (a new name gets the next id: the art itself is a blank placeholder), color and scale; as
// in the engine, the renderer that draws it comes with it.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dSprite : MonoBehaviour
{
    static readonly List<string> names = new List<string> { "" };

    public int spriteId;
    public Color color = Color.white;
    public Vector3 scale = new Vector3(1, 1, 1);

    public int GetSpriteIdByName(string name)
    {
        if (!names.Contains(name)) names.Add(name);
        return names.IndexOf(name);
    }

    // The sprite's name, for the host's "show".
    public string spriteName { get { return names[spriteId]; } }
}
