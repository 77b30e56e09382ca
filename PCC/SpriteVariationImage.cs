using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// UI preview of one character; it forwards to a SpriteProvider and mirrors the object horizontally
/// when the provider reports a flipped direction.
/// </summary>
public class SpriteVariationImage : MonoBehaviour
{
    public Image            image;
    public SpriteProvider   provider = new SpriteProvider();
    public PCC              pcc;
    public string           idBody;
    public float            angle = 180;

    public void SetPCC(PCC _pcc)
    {
        pcc = _pcc;
        // The angle and callbacks must be handed over before the provider is given a PCC or body,
        // so the first sprite it produces faces the angle and reaches the image.
        Init();
        provider.SetPCC(pcc);
        Update();
    }

    public void SetCustomBody(string _idBody)
    {
        idBody = _idBody;
        Init();
        provider.SetCustomBody(idBody);

        Update();
    }

    void Init()
    {
        provider.angle = angle;
        provider.setAngle = a => angle = a;
        provider.onSetSprite = b => image.sprite = b;
    }

    /// <summary>
    /// Runs every frame as well as after setup, so the provider's angle and the flip scale stay in
    /// sync with the field.
    /// </summary>
    void Update()
    {
        provider.angle = angle;
        transform.localScale = provider.IsFlip() ? new Vector3(-1, 1, 1) : new Vector3(1, 1, 1);
    }

    public void NextDir()
    {
        provider.NextDir(15);
    }
    public void PrevDir()
    {
        provider.PrevDir();
    }


    public void Reset()
    {
        provider.Rebuild(PCCState.Normal);
    }

    /// <summary>
    /// Both actions change pcc data in place, so the provider is rebuilt in the Normal state to
    /// pick up the new look.
    /// </summary>
    public void SwitchGender()
    {
        pcc.data.SwitchGender();
        Reset();
    }
    public void Randomize()
    {
        pcc.data.Randomize(pcc.GetBodySet().id);
        Reset();
    }
}
