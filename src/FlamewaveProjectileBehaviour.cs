using UnityEngine;

/// <summary>
/// One flame of the wave that SkillFlamewave fans out around the character; it moves, hurts and
/// ends as a flamethrower flame does.
/// </summary>
public class FlamewaveProjectileBehaviour : FlamethrowerProjectileBehaviour {
}
