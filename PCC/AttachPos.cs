using System;

/// <summary>
/// Where a held item attaches to an actor's sprite.
/// </summary>
[Serializable]
public class AttachPos
{
}
