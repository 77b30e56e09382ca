/*
 * Reads one actor animation definition from a string dictionary and turns it into a format, timing
 * and frame order. The constructor reads only id and type. Parse reads the rest once, when a
 * SpriteVariation built from this source calls it. Every key read must be present, since the
 * dictionary indexer throws on a missing key, but empty values fall back to defaults.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class SpriteVariationSource
{
    public SpriteVariation.Type         type;
    public SpriteVariation.LoopType     loopType;

    public SpriteVariationManager.Format format;
    public string           id;
    public string           idHandAnime;
    public int              totalDir;
    public int              framesPerDir;
    public Vector2          pivot, size;
    public Dictionary<string, string>   source;


    public Sprite[,]        idle;
    public Sprite[,]        main;

    public int[]            dirs;
    public int[]            stripY;

    public SpriteVariation.Frame[] frames;
    public bool idleFrame => false;
    public float            timeNextFrame = 0.3f;
    public float            idleTime = 0.2f;
    public bool             forceAngle;
    public bool             exitOnMove;
    public bool             isParsed;
    public bool             cancelMotion;


    bool usingOtherTex;

    public SpriteVariationSource(Dictionary<string, string> _source)
    {
        source = _source;

        id = source["id"];
        var type = source["type"];
        this.type = type.IsEmpty() ? SpriteVariation.Type.anime : type.ToEnum<SpriteVariation.Type>();
    }
    
    public void Parse()
    {
        if (isParsed)
            return;
        isParsed = true;

        idHandAnime = source["idHandAnime"];
        forceAngle = source["forceAngle"] == "yes";
        cancelMotion = source["cancelMotion"] == "yes";

        var text = source["format"];
        var formats = SpriteVariationManager.current.formats;
        // Defaults for empty values: format D5, 4 frames per direction, and pingpong looping.
        this.format = text.IsEmpty() ? formats.D5 : ("D" + text).ToField<SpriteVariationManager.Format>(SpriteVariationManager.current.formats);


        text = source["frames"];
        framesPerDir = text.IsEmpty() ? 4 : int.Parse(text);

        text = source["loop"];
        loopType = text.IsEmpty() ? SpriteVariation.LoopType.pingpong : text.ToEnum<SpriteVariation.LoopType>();

        // Size;
        string[] values = source["pivot"].IsEmpty("500,0").Split(',');
        // Pivot is given in thousandths, so "500,250" gives (0.5, 0.25); fewer than two values
        // give (0.5, 0).
        pivot = values.Length > 1 ? new Vector2(int.Parse(values[0]) / 1000.0f, int.Parse(values[1]) / 1000.0f) : new Vector2(0.5f, 0);

        // Size uses the same thousandths, so "1000,500" gives (1, 0.5).
        values = source["size"].IsEmpty("1000,1000").Split(',');
        size = new Vector2(values.Length > 0 ? int.Parse(values[0]) / 1000.0f : 1, 0);
        size.y = values.Length > 1 ? int.Parse(values[1]) / 1000.0f : 1;

        // Only sit and sleep end when the actor moves.
        exitOnMove = id == "sit" || id == "sleep";

        var order = source["frameOrder"];
        var array = order.IsEmpty() ? null : order.Split(',');
        // frameOrder lists the frame columns to play; without it the frames run from 0 to
        // framesPerDir-1.
        var len = array != null ? array.Length : idleFrame ? framesPerDir - 1 : framesPerDir;

        var times = source["frameTime"];
        var tarray = times.IsEmpty() ? null : times.Split(',');
        frames = new SpriteVariation.Frame[len];

        for (var j = 0; j < len; j++)
        {
            frames[j].index = array == null ? j : int.Parse(array[j]);
            // frameTime is in milliseconds and its last value repeats: "100,200" over 4 frames
            // gives 0.1, 0.2, 0.2 and 0.2 seconds. With no list, each frame lasts 0.25 s.
            frames[j].time = tarray == null ? 0.25f : 0.001f * int.Parse(tarray[j >= tarray.Length ? tarray.Length - 1 : j]);

            if (idleFrame)
                frames[j].index++;
        }
    }

}
