/*
 * Cuts actor sprite sheets into per-direction animation frames and carries the timing and looping
 * settings for one body and animation pair. The constructors only record ids and a source; Build
 * copies the frame list, flags and sheet layout from the parsed SpriteVariationSource. A variation
 * derived from another shares that one's sprite arrays instead of cutting its own. Padding, pixels
 * per unit, mesh type and filter come from SpriteVariationManager.current, so that instance must
 * exist before any variation is constructed or built. FixTransparency is a separate helper that
 * works on a whole texture.
 */
using UnityEngine;


public static class EXT
{
    /// <summary>
    /// Gives every fully transparent pixel the RGB of its first neighbour with nonzero alpha,
    /// checked in the order left, right, previous row, next row. Alpha stays 0, so a pixel filled
    /// earlier in the same pass is never used as a source, and each fill comes only from originally
    /// visible pixels. A pixel with no visible neighbour keeps its colour.
    /// </summary>
    public static void FixTransparency(this Texture2D texture)
    {
        Color32[] pixels = texture.GetPixels32();
        int w = texture.width;
        int h = texture.height;
        for (int y = 0; y < h; y++)
        {
            for (int x = 0; x < w; x++)
            {
                int i = y * w + x;
                Color32 p = pixels[i];

                if (p.a == 0)
                {
                    bool neighborFound = false;

                    if (!neighborFound && x > 0)
                        neighborFound = TryAdjacent(ref p, pixels[i - 1]);
                    
                    if (!neighborFound && x < w-1)
                        neighborFound = TryAdjacent(ref p, pixels[i + 1]);
                    
                    if (!neighborFound && y > 0)
                        neighborFound = TryAdjacent(ref p, pixels[i - w]);
                    
                    if (!neighborFound && y < h - 1)
                        neighborFound = TryAdjacent(ref p, pixels[i + w]);

                    pixels[i] = p;
                }
            }
        }
        texture.SetPixels32(pixels);
        // Apply uploads the changed pixels to the GPU; SetPixels32 alone changes only the CPU-side
        // copy.
        texture.Apply();
    }

    /// <summary>
    /// Copies colour but never alpha, and reports whether the neighbour was visible so the caller
    /// stops at the first hit.
    /// </summary>
    static bool TryAdjacent(ref Color32 pixel, Color32 adjacent)
    {
        if (adjacent.a == 0)
            return false;

        pixel.r = adjacent.r;
        pixel.g = adjacent.g;
        pixel.b = adjacent.b;

        return true;
    }
}
public enum Figure
{
    Adult,
    Child,
}
public enum PCCState
{
    Normal,
    Naked,
    Undie,
    ShoesOff,
}


public class SpriteVariation
{
    public Type type;
    public LoopType loopType;

    public string idAnime, idBody, idUnique;


    public string idHandAnime;
    public string cat;
    public SpriteVariationManager.Format format;
    public int totalDir, framesPerDir;
    public Vector2 pivot;
    public SpriteVariationSource source;

    public Texture2D tex;
    public Sprite[,] idle;
    public Sprite[,] main;

    public int[] dirs;
    public Frame[] frames;
    public bool forceAngle;
    public bool exitOnMove;
    public bool isBuilt;
    public bool fixDir;
    public bool cancelMotion;

    public float timeNextFrame = 0.3f;
    public float idleTime = 0.2f;

    public string key => idBody + "_" + idAnime;
    public string keySource => idUnique.IsEmpty() ? idAnime : idAnime + "_" + idUnique;
    public bool flip => format.flip;
    public SpriteVariationManager m => SpriteVariationManager.current;

    bool usingOtherTex;

    public ModItem<Texture2D>  item;
    public SpriteVariation original;

    public SpriteVariation(ModItem<Texture2D> _item)
    {
        item = _item;
        cat = item.parentParent;

        // The id must contain '_', and the part after the first '_' is split on '-'. For example,
        // "a_walk-2" gives idAnime "walk", idUnique "2" and keySource "walk_2", which must already
        // be in mapSource or the lookup throws.
        var split = _item.id.Split('_')[1].Split('-');
        idBody = item.parent;
        idAnime = split[0];
        if (split.Length > 1)
            idUnique = split[1];
        source = m.mapSource[keySource];
    }

    public SpriteVariation(ModItem<Texture2D> _item, string _idBody, string _idAnime, string _idUnique)
    {
        item = _item;
        cat = item.parentParent;
        idBody = _idBody;
        idAnime = _idAnime;
        idUnique = _idUnique;
        
        source = m.mapSource[keySource];
    }

    /// <summary>
    /// Takes its animation id from the source and has no item or texture of its own; Build later
    /// gives it the original's layout and sprites.
    /// </summary>
    public SpriteVariation(SpriteVariation _original, SpriteVariationSource _source)
    {
        original = _original;
        source = _source;

        idBody = original.idBody;
        idAnime = _source.id; 
    }

    public void Build(bool buildSprites = true)
    {
        // Runs only once per variation; on the first call the source is parsed and its frame data
        // and flags are copied.
        if (isBuilt)
            return;
        source.Parse();
        isBuilt = true;

        type = source.type;
        loopType = source.loopType;
        idHandAnime = source.idHandAnime;
        forceAngle = source.forceAngle;
        exitOnMove = source.exitOnMove;
        cancelMotion = source.cancelMotion;
        frames = source.frames;


        // A derived variation reuses the original's layout and its very sprite arrays, so the
        // original must already be built. No texture is loaded here, so Kill on a derived
        // variation frees nothing.
        if (original != null)
        {
            format = original.format;
            framesPerDir = original.framesPerDir;
            pivot = original.pivot;
            idle = original.idle;
            main = original.main;
            // Only the walk animation honours the format's fixDir setting.
            fixDir = idAnime == "walk" && format.fixDir;
            dirs = format.dirs;

        }
        else
        {
            format = source.format;
            framesPerDir = source.framesPerDir;
            pivot = source.pivot;
            fixDir = idAnime == "walk" && format.fixDir;
            dirs = format.dirs;

            // A variation that owns its texture cuts its sprites from it.
            if (buildSprites && item != null)
            {
                tex = item.GetObject();
                BuildSprites(tex);
            }
        }

    }

    /// <summary>
    /// The sheet holds format.w columns of direction blocks, each framesPerDir frames wide, and
    /// format.h rows. Example: a 512x512 sheet with w 2, h 4 and 4 frames gives 64x128 cells and 8
    /// directions. Directions fill a column top to bottom, then move right by one block.
    /// </summary>
    public void BuildSprites(Texture2D _tex)
    {
        var iw = format.w;
        var ih = format.h;
        var sw = _tex.width / iw / framesPerDir;
        var sh = _tex.height / ih;
        var xs = 0;
        var ys = 0;

        totalDir = iw * ih;
        // Kept from an earlier cut, so the sprites it made are destroyed below.
        idle ??= new Sprite[totalDir, 1];
        main ??= new Sprite[totalDir, framesPerDir];

        for (var j = 0; j < totalDir; j++)
        {
            for (var i = 0; i < framesPerDir; ++i)
            {
                // Texture y runs up from the bottom, so row ys starts at height - sh*(ys+1); in
                // the example, row 0 starts at y 384.
                var rect = new Rect(sw * (xs + i), _tex.height - sh - sh * ys, sw, sh);
                if (m.usePadding)
                {
                    rect.x += m.UVPadding.x;
                    rect.y += m.UVPadding.y;
                    rect.width += m.UVPadding.width;
                    rect.height += m.UVPadding.height;
                }

                var sprite = Sprite.Create(_tex, rect, pivot, m.baseSize, m.extrudeEdge, m.meshType);

                if (main[j, i] != null)
                    GameObject.DestroyImmediate(main[j, i]);
                main[j, i] = sprite;

                // The idle sprite is the same object as the main frame at idleIndex, not a
                // separate cut.
                if (i == format.idleIndex)
                {
                    if (idle[j, 0] != null)
                        GameObject.DestroyImmediate(idle[j, 0]);
                    idle[j, 0] = sprite;
                }
            }

            ys++;

            if (ys >= ih)
            {
                ys = 0;
                xs += framesPerDir;
            }
        }

        if (m.filter != FilterMode.Point)
            _tex.filterMode = m.filter;
    }

    /// <summary>
    /// Frees only a texture this variation loaded itself; the sprites cut from it are not destroyed
    /// here.
    /// </summary>
    public void Kill()
    {
        if (tex)
        {
            GameObject.DestroyImmediate(tex);
            tex = null;
        }
    }

    public enum Type
    {
        anime,
        walk,
    }

    public enum LoopType
    {
        none,
        pingpong,
        restart,
        stop,
    }
    /// <summary>
    /// index is the frame column within a direction block, and time is that frame's duration in
    /// seconds.
    /// </summary>
    public struct Frame
    {
        public int index;
        public float time;
    }
}
