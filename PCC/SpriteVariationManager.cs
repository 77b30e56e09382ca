/*
 * Holds the shared sprite-cutting settings and named sheet formats, and registers the variations
 * built from mod data. Awake publishes the instance as current, which variations and sources read,
 * so it must run before Init or any lookup. Init registers sources by id without parsing them and
 * builds each custom body texture at once. GetVariation then fills the map lazily, deriving an
 * animation for a body from that body's walk variation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class SpriteVariationManager : MonoBehaviour
{
    /// <summary>
    /// Layout of one sheet. w and h give the grid of direction blocks cut by
    /// SpriteVariation.BuildSprites, and idleIndex names the frame used as the idle sprite.
    /// </summary>
    [Serializable]
    public class Format
    {
        public int[]        dirs;
        public float        minDirTime;
        public bool         fixDir;
        public bool         flip;
        public int          w;
        public int          h;
        public int          idleIndex;
    }

    /// <summary>
    /// SpriteVariationSource.Parse builds a field name from "D" plus the source's format value, so
    /// "8" names D8; an empty value selects D5.
    /// </summary>
    [Serializable]
    public class Formats
    {
        public Format      D1;
        public Format      D2;
        public Format      D3;
        public Format      D4;
        public Format      D5;
        public Format      D8;
        public Format      DTK;
        public Format      DPCC;
    }

    public static SpriteVariationManager current;

    public Dictionary<string, SpriteVariationSource> mapSource = new Dictionary<string, SpriteVariationSource>();
    public Dictionary<string, SpriteVariation> map = new Dictionary<string, SpriteVariation>();
    public List<SpriteVariation> listWalkWithExtra = new List<SpriteVariation>();
    public List<SpriteVariation> listWalk = new List<SpriteVariation>();

    public Formats      formats;
    public int          mtpPlayer;
    public FilterMode   filter;
    public SpriteMeshType meshType;
    public uint         extrudeEdge;
    public float        baseSize;
    public AttachPos    attachPosHeld;
    public Rect         UVPadding;
    public bool         usePadding;

    public Material     matCustomBody;
    public Material     matPCC;


    void Awake()
    {
        current = this;
    }

    /// <summary>
    /// Add throws on duplicate ids, so each actor source id must be unique and Init must run only
    /// once. Each custom body's texture is registered, built, as a variation under its key.
    /// </summary>
    public void Init()
    {
        foreach (var d in MOD.actorSources.list)
        {
            var src = new SpriteVariationSource(d);
            mapSource.Add(src.id, src);
        }
        foreach (var item in MOD.actorTextures)
        {
            var variation = new SpriteVariation(item);
            variation.Build();
            map[variation.key] = variation;
        }
    }

    /// <summary>
    /// Returns a built variation for key idBase_idAnime, or null when no source has id idAnime. A
    /// missing variation is made from idBase's walk variation, which must already be in map or the
    /// indexer throws. It is then cached so later calls reuse it.
    /// </summary>
    public SpriteVariation GetVariation(string idBase, string idAnime)
    {
        var key = idBase + "_" + idAnime;
        var variation = map.TryGetValue(key);

        if (variation == null)
        {
            var source = mapSource.TryGetValue(idAnime);
            if (source == null)
                return null;
            variation = new SpriteVariation(map[idBase + "_walk"], source);
            map[key] = variation;
        }

        variation.Build();

        return variation;
    }

    public class Frames
    {
        public SpriteVariation  variation;
        public Texture2D        tex;
        public Sprite[,]        idle;
        public Sprite[,]        main;
        public int              Length;
    }
}
